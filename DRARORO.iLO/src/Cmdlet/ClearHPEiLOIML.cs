/*
 * Registers the Clear-HPEiLOIML cmdlet and binds its inputs: one or more Connection objects, by
 * position 0 or from the pipeline, and an OutputType choice. The only behaviour written here wraps
 * the command's lifetime. BeginCommand creates a SecurityProtocolManager and applies its protocol
 * setting, and EndCommand reverts it through the same field, so the two overrides must run in that
 * order.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// SupportsShouldProcess adds -WhatIf and -Confirm. With ConfirmImpact High and PowerShell's
    /// default $ConfirmPreference of High, any ShouldProcess call prompts unless the caller passes
    /// -Confirm:$false.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLOIML",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class ClearHPEiLOIML : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;


        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Accepts only Object, RawRequest or RawResponse, in any letter case. ValidateSet does not
        // change the value, so rawresponse is stored as typed. When the parameter is omitted, the
        // value stays "Object".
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
            // Depends on BeginCommand having assigned securityProtocolMgr, which is null until
            // then.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
