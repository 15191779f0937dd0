/*
 * Declares a PowerShell cmdlet that takes Connection objects and an output type and declares
 * high-impact ShouldProcess support. Its overrides are limited to BeginCommand, which creates and
 * applies a SecurityProtocolManager, and EndCommand, which resets it. Because they share that
 * field, BeginCommand must run before EndCommand. No record validation is overridden.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System.Security.Cryptography.X509Certificates;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// With SupportsShouldProcess true, PowerShell offers -WhatIf and -Confirm. ConfirmImpact High
    /// means that under the default $ConfirmPreference of High, confirmation is requested
    /// automatically whenever ShouldProcess is called.
    /// </summary>
    [Cmdlet(VerbsCommunications.Send, "HPEiLOSystemRecoveryEvent", ConfirmImpact = ConfirmImpact.High,RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = true, SupportsTransactions = false)]
    [Product(Company= "DRARORO",Device="iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SendHPEiLOSystemRecoveryEvent : CmdletBase
    {
        private Response.Connection[] m_Connection;
        // Connection is mandatory and bound from position 0 or from the pipeline. Null, empty or
        // null-element arrays are refused.
        [Parameter(Mandatory= true, Position= 0, ValueFromPipeline=true,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)][ValidateNotNullOrEmpty()]
        public Response.Connection[] Connection
        {
            get { return m_Connection;}
            set { m_Connection = value;}
        }

        // OutputType defaults to "Object", and values from the set are accepted in any case.
        private string m_OutputType = "Object";
        /// <summary>
        /// To specify the type of ouput
        /// </summary>
        [Parameter(Mandatory = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        // BeginCommand assigns this field and EndCommand reads it; it is null until BeginCommand
        // runs.
        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        #region Post Execution
        // EndCommand resets the protocol through the manager that BeginCommand created.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Post Execution Handler
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
