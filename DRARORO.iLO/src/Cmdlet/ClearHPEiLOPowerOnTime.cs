/*
 * Registers the Clear-HPEiLOPowerOnTime cmdlet, with the Connection targets and an output format
 * as its bound inputs. The command body shown is limited to the begin and end overrides. Both use
 * one SecurityProtocolManager field: the first creates it and sets the protocol, and the last
 * resets it. The set call has to come before the reset.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Declares ShouldProcess support with High impact, so -WhatIf and -Confirm exist. Under
    /// default preferences, confirmation is requested whenever ShouldProcess is consulted.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLOPowerOnTime",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class ClearHPEiLOPowerOnTime : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;

        // Binds from the pipeline, from a Connection property on piped objects, or as the first
        // positional argument. An empty array is refused.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }


        // Case-insensitive choice among Object, RawRequest and RawResponse, defaulting to
        // "Object". The stored string keeps the casing the caller typed.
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
            // Valid only after BeginCommand has filled securityProtocolMgr.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
