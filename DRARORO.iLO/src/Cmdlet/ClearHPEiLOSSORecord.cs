/*
 * Registers the Clear-HPEiLOSSORecord cmdlet and binds its Connection targets and output format.
 * The code written here covers only setup and teardown. BeginCommand makes a
 * SecurityProtocolManager and calls its set method, and EndCommand calls the matching reset on
 * that same field. A run therefore needs BeginCommand before EndCommand.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// SupportsShouldProcess with ConfirmImpact High adds -WhatIf and -Confirm, and causes prompts
    /// on ShouldProcess calls under PowerShell's default confirmation preference.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLOSSORecord",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class ClearHPEiLOSSORecord : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;

        // Position 0 and pipeline input both feed this array. A null array, an empty array, or a
        // null element is rejected by validation.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Limited to the three listed names, matched case-insensitively. The default is "Object",
        // and supplied text is stored unchanged in case.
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
            // Expects securityProtocolMgr to be set by BeginCommand; it starts as null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
