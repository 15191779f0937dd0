/*
 * Declares a PowerShell cmdlet whose parameters take target connections, a power cap value and a
 * limit-exception action, and which wraps command processing in a security protocol change.
 * PowerShell binds and checks the arguments through the attributes on each property, and the
 * backing fields only hold the bound values. BeginCommand creates a SecurityProtocolManager and
 * sets the protocol. EndCommand resets it through the same instance, so the two calls must run in
 * that order.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Sets the power cap value and the limit exception action of the specified host network connection
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Set", "HPEiLOPowerCapSetting", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOPowerCapSetting : CmdletBase
    {
        #region Input Params
        private Response.Connection[] m_Connection;
        private UInt32[] m_PowerCap;
        private string[] m_LimitException;
        // Default used when OutputType is not supplied; the property writes straight to this
        // field, so a bound value replaces it.
        string m_OutputType = "Object";

        // Connection is the only mandatory parameter and sits at position 0, so it can be passed
        // without its name, piped in directly, or taken from the Connection property of a piped
        // object.
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // PowerCap is UInt32, so negative numbers fail conversion during binding; with no range
        // attribute, any value from 0 to 4294967295 binds, while an empty array or null is
        // rejected.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public UInt32[] PowerCap
        {
            get { return m_PowerCap; }
            set { m_PowerCap = value; }
        }

        // ValidateSet checks each element against the four action names without regard to case, so
        // hardpoweroff passes, and the stored string keeps the casing the caller typed.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("NoAction", "HardPowerOff", "LogEventOnly", "Oem", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] LimitException
        {
            get { return m_LimitException; }
            set { m_LimitException = value; }
        }

        // OutputType is a single string with the CmdletGlobal handler rather than Replicate,
        // limited to Object, RawRequest or RawResponse, case ignored.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        #endregion
        // Null until BeginCommand assigns it; EndCommand reads it.
        private Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// This method will be called before process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager for each invocation; EndCommand resets through this same instance.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method will be called after process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on securityProtocolMgr from BeginCommand; if BeginCommand had not run, this
            // dereference would throw NullReferenceException.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
