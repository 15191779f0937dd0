/*
 * Declares a PowerShell cmdlet that takes target connections, a required power regulator mode and
 * a Force switch, and brackets command processing with a security protocol change. Argument
 * checking is left to PowerShell binding through the attributes on each property. BeginCommand
 * builds a SecurityProtocolManager and sets the protocol. EndCommand resets it through that same
 * instance, so the calls must pair in that order.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Sets the power regulator mode for the specified host network connection
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Set", "HPEiLOPowerRegulatorSetting", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOPowerRegulatorSetting : CmdletBase
    {
        #region Input Params
        private Response.Connection[] m_Connection;
        private string[] m_Mode;
        // Stays Object unless OutputType is bound; the property reads and writes this field
        // directly.
        string m_OutputType = "Object";
        // Stored as bool; the Force property converts to and from SwitchParameter implicitly, so
        // an absent switch reads as false.
        private bool m_Force;


        // Mandatory and at position 0, so connections can be given unnamed, piped directly, or
        // taken from a Connection property of a piped object.
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Mode is mandatory like Connection, so binding fails, or prompts in an interactive
        // session, when it is missing; each element must match one of the four names, case
        // ignored.
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Dynamic", "Max", "Min", "OSControl", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // A switch: its presence means true with no value needed; like OutputType it uses the
        // CmdletGlobal handler rather than Replicate.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        #endregion

        // Null until BeginCommand assigns it; EndCommand depends on that assignment.
        private Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// This method will be called before process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Created and applied before any record is processed; the matching reset happens in
            // EndCommand.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method will be called after process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the change made in BeginCommand through the same manager instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
