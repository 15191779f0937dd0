/*
 * Defines a PowerShell cmdlet that takes one or more connections and an output type, and declares
 * High confirm impact with ShouldProcess support. The class overrides only BeginCommand and
 * EndCommand. These bracket the whole run by setting and then resetting the security protocol
 * through one shared SecurityProtocolManager, so BeginCommand must run before EndCommand.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

/// <summary>
/// Cmdlet to Set HPEiLOFactoryDefault i.e to Reset back to Factory settings
/// </summary>
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// SupportsShouldProcess adds -WhatIf and -Confirm. High impact matches PowerShell's default
    /// ConfirmPreference of High, so any ShouldProcess check made for this cmdlet prompts unless
    /// -Confirm:$false is passed.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HPEiLOFactoryDefault", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class SetHPEiLOFactoryDefault : DRARORO.Framework.Core.CmdletBase
    {
        // Backing array for Connection, which can be bound from the pipeline either whole or by
        // property name.
        private DRARORO.iLO.Response.Connection[] m_Connection;

        /// <summary>
        /// Specifies connection object
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0, Mandatory = true)]
        [ValidateNotNullOrEmpty()]
        public DRARORO.iLO.Response.Connection[] Connection { get { return m_Connection; } set { this.m_Connection = value; } }

        /// <summary>
        /// Specifies output type of cmdlet
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        public string OutputType { get { return m_OutputType; } set { this.m_OutputType = value; } }
        // Defaults to "Object" when OutputType is omitted. It is one CmdletGlobal value, not one
        // per connection.
        private string m_OutputType = "Object";

        // Null until BeginCommand creates it. EndCommand calls ResetSecurityProtocol on this same
        // instance.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Performs one-time, pre-processing of command. BeginCommand is called before ValidateCmdletRecord
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Set the security protocol
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Applied once before any per-connection work and undone once in EndCommand.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Performs one-time, post-processing of command
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Reset the security protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
