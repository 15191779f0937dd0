/*
 * Registers the Clear-HPEiLORestAPIState cmdlet, binding one or more Connection targets and an
 * OutputType selector. A shared SecurityProtocolManager field carries state from start to finish.
 * BeginCommand instantiates the manager and applies its protocol setting, and EndCommand restores
 * it via the same object. The order matters because EndCommand reads the field that BeginCommand
 * assigns.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Because ConfirmImpact is High and ShouldProcess is supported, PowerShell's default
    /// $ConfirmPreference causes ShouldProcess calls to prompt, and -Confirm:$false suppresses the
    /// prompt.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLORestAPIState",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class ClearHPEiLORestAPIState : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;


        // Mandatory and validated as non-null and non-empty. It can arrive by position 0, by
        // pipeline value or by a Connection property name.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }


        // Must be Object, RawRequest or RawResponse, ignoring case. It defaults to "Object", and a
        // supplied value is stored in the caller's casing.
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
            // Works on the instance created in BeginCommand; before that the field is null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
