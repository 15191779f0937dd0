/*
 * Declares the Set-HPEiLOAHSStatus PowerShell cmdlet. PowerShell binds iLO connections, Yes/No
 * AHSEnabled values, an output type and a force switch onto the properties below, and the
 * CmdletBase framework receives the work as a list of CmdletRecord objects. BeginCommand creates a
 * SecurityProtocolManager and calls SetSecurityProctocol. EndCommand calls ResetSecurityProtocol
 * on that same instance, so the shared field must be set by BeginCommand before EndCommand runs.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Management.Automation;


namespace DRARORO.iLO.Cmdlet
{
    #region Cmdlet Definition

    /// <summary>
    /// Connection is named as the target identifier for the framework. SupportsShouldProcess is
    /// false, so PowerShell adds no -WhatIf or -Confirm parameters to this cmdlet.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOAHSStatus", SupportsShouldProcess = false , ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOAHSStatus : CmdletBase
    {

        #endregion Cmdlet Definition

        #region Declaration

        // Stays null until BeginCommand assigns it, and EndCommand reads it again, so the two
        // calls must run in that order.
        SecurityProtocolManager securityProtocolMgr;

        #endregion Declaration

        #region Cmdlet Parameters

        DRARORO.iLO.Response.Connection[] m_Connection;
        string[] m_AHSEnabled;
        // Plain bool backing the Force property; SwitchParameter converts implicitly to and from
        // bool in both accessors.
        bool m_Force;

        /// <summary>
        /// The ILO Connection object
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Indicates if AHS should be enabled
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AHSEnabled
        {
            // ValidateSet with IgnoreCase lets "yes" or "NO" bind and rejects any other word
            // before this setter runs. ValidateNotNullOrEmpty also rejects an empty array and any
            // null or empty element.
            get { return m_AHSEnabled; }
            set { m_AHSEnabled = value; }
        }

        // Kept as "Object" when -OutputType is not supplied. Otherwise ValidateSet lets only
        // Object, RawRequest or RawResponse through, in any casing.
        private string m_OutputType = "Object";

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion Cmdlet Parameters

        #region Cmdlet Outputs

        #endregion Cmdlet Outputs

        // Receives the full record list. A new manager is created on every call, so each
        // invocation works with its own instance.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();

        }
   
        // Restores the protocol through the instance stored by BeginCommand. If BeginCommand never
        // ran, the field is null and this call throws NullReferenceException.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
