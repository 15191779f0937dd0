/*
 * Registers the Disable-HPEiLOFunctionality cmdlet, taking Connection targets and an OutputType
 * selector as bound parameters. The lifetime overrides share one SecurityProtocolManager field.
 * BeginCommand constructs it and applies the protocol setting, and EndCommand resets that setting
 * through the same object. EndCommand therefore relies on BeginCommand having been called earlier
 * in the run.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;


namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Verb Disable with High confirm impact and ShouldProcess support adds -WhatIf and -Confirm.
    /// Under default preferences, ShouldProcess calls prompt before proceeding.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Disable, "HPEiLOFunctionality",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class DisableHPEiLOFunctionality : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;

        // Mandatory at position 0, and also bindable from the pipeline or a Connection property. A
        // null or empty array is refused.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Only Object, RawRequest or RawResponse pass, compared without case. When omitted the
        // value is "Object", and a supplied value keeps the caller's casing.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        protected override void BeginCommand(List<DRARORO.Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<DRARORO.Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            // Requires BeginCommand to have assigned securityProtocolMgr; before that it is null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
