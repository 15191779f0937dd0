/*
 * Declares the Clear-HPEiLOESKMLog PowerShell cmdlet, with a mandatory connection array and an
 * OutputType that defaults to Object. BeginCommand makes a SecurityProtocolManager and calls
 * SetSecurityProctocol on it. EndCommand calls ResetSecurityProtocol on that stored instance. This
 * ties the two hooks together through one field and requires BeginCommand to run first.
 */
namespace DRARORO.iLO.Cmdlet
{
    using DRARORO.Framework.Core;
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using DRARORO.iLO.Common;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    #region Clear-HPEiLOESKMLog
    /// <summary>
    /// Clear-HPEiLOESKMLog cmdlet is used to clear the ESKM log entries.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLOESKMLog", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsTransactions = false)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class ClearHPEiLOESKMLog : CmdletBase
    {
        #region Variables

        // No access modifier is written, so C# makes this field private.
        DRARORO.iLO.Response.Connection[] m_Connection;
        // Assigned in BeginCommand and dereferenced in EndCommand, so it must be set before
        // teardown.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region Parameter

        /// <summary>
        /// Build-in parameter. Specify connection
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            // Mandatory at position 0 and bindable from the pipeline, so connection objects can be
            // piped straight in. An empty array fails ValidateNotNullOrEmpty.
            get { return this.m_Connection; }
            set { this.m_Connection = value; }
        }

        /// <summary>
        /// Specify output type
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";
        #endregion

        #region Custom command method

        // The class is marked SupportsShouldProcess with High ConfirmImpact, which gives it the
        // -WhatIf and -Confirm parameters. This hook does not look at lstCmdletRecord.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager replaces whatever the field held before.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Throws a NullReferenceException if BeginCommand never ran, since that is the only
            // place the field is set.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
    #endregion
}
