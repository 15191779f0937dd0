/*
 * Registers the Clear-HPEiLOUnlockedRepositoryComponent cmdlet, which binds Connection targets and
 * an OutputType choice. Setup and teardown share one SecurityProtocolManager field. BeginCommand
 * creates it and applies the protocol setting, and EndCommand resets the setting through it. The
 * overrides are only consistent when BeginCommand runs before EndCommand.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// High confirm impact plus ShouldProcess support gives -WhatIf and -Confirm. ShouldProcess
    /// calls prompt under the default $ConfirmPreference of High.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLOUnlockedRepositoryComponent",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class ClearHPEiLOUnlockedRepositoryComponent : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;

        // Mandatory at position 0; accepts piped Connection objects or objects exposing a
        // Connection property. Empty or null input fails validation.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }


        // Allowed values are Object, RawRequest and RawResponse, in any case. The parameter falls
        // back to "Object", and a given value keeps its original casing.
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
            // Needs the manager assigned in BeginCommand; the field is null otherwise.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
