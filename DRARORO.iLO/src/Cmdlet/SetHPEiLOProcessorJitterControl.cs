/*
 * Declares a PowerShell cmdlet that takes target connections, an optional jitter control mode, an
 * optional frequency limit in MHz and a Force switch, and changes the security protocol around
 * command processing. PowerShell binding enforces the allowed modes and the 0 to 10000 range
 * before any command code runs. BeginCommand creates a SecurityProtocolManager and sets the
 * protocol. EndCommand resets it through the same instance, so EndCommand depends on BeginCommand
 * having run first.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Sets the processor jitter control mode and the processor jitter control frequency limit of the specified host network connection.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Set", "HPEiLOProcessorJitterControl", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOProcessorJitterControl : CmdletBase
    {
        #region Input Params
        private Response.Connection[] m_Connection;
        private string[] m_Mode;
        // Unsigned, so negative input fails type conversion; the range attribute on the property
        // adds the upper bound.
        private UInt32[] m_FrequencyLimitMHz;
        // Backs the Force switch; false unless -Force is given.
        private bool m_Force;
        // Default for OutputType when the caller omits it.
        string m_OutputType = "Object";

        // Mandatory and at position 0: a connection can be passed unnamed, piped directly, or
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

        // Optional, so a call may leave Mode out; each element given must be Auto, Disabled or
        // Manual, in any case.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Auto", "Disabled", "Manual", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        // ValidateRange applies to each element: 0 and 10000 pass, while 10001 is rejected at
        // binding before the command sees it.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, 10000)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public UInt32[] FrequencyLimitMHz
        {
            get { return m_FrequencyLimitMHz; }
            set { m_FrequencyLimitMHz = value; }
        }

        // A single value shared across the invocation through the CmdletGlobal handler, limited to
        // three output names with case ignored.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Present means true; leaving it out keeps m_Force false.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion
        // Holds the manager between BeginCommand and EndCommand.
        private Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// This method will be called before process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A fresh manager for each invocation, so EndCommand resets the one created here.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method will be called after process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Must run after BeginCommand, because the field is only assigned there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
