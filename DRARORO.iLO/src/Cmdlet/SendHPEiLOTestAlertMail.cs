/*
 * Declares a PowerShell cmdlet that accepts Connection objects and an output type. Its overrides
 * are only BeginCommand, which creates and applies a SecurityProtocolManager, and EndCommand,
 * which resets it through the same field. That shared state requires BeginCommand to run first. No
 * per-record validation is overridden here.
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
    /// ShouldProcess is unsupported and ConfirmImpact is None, so there is no confirmation step.
    /// Records are keyed by "Connection" as the target identifier.
    /// </summary>
    [Cmdlet(VerbsCommunications.Send, "HPEiLOTestAlertMail", ConfirmImpact = ConfirmImpact.None,RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company= "DRARORO",Device="iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SendHPEiLOTestAlertMail : CmdletBase
    {
        private Response.Connection[] m_Connection;
        // Connection is mandatory and comes from position 0 or the pipeline, by value or by
        // property name. Null, empty or null-element arrays are rejected.
        [Parameter(Mandatory= true, Position= 0, ValueFromPipeline=true,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValidateNotNullOrEmpty()][ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection;}
            set { m_Connection = value;}
        }

        // OutputType defaults to "Object", and ValidateSet accepts the three values regardless of
        // case.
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


        // This field carries the manager from BeginCommand to EndCommand and is null before
        // BeginCommand.
        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        #region Post Execution
        // EndCommand reverses BeginCommand's protocol setting through the same manager.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Post Execution Handler
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
