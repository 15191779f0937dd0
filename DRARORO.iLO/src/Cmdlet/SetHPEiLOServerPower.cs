using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Security;
using System.Security.Authentication;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This commandlet is to set the Server power settings.
    /// </summary>
	[CmdletCustomAttribute(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOServerPower", ConfirmImpact = System.Management.Automation.ConfirmImpact.None,
               RemotingCapability = System.Management.Automation.RemotingCapability.None, SupportsPaging = false,
               SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOServerPower : DRARORO.Framework.Core.CmdletBase
    {
        #region Parameters

        /// <summary>
        /// iLO connection information object containing network address(IP or Hostname), credentials, and/or session.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0, ValueFromRemainingArguments = false)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmptyAttribute]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public Connection[] Connection
        {
            // Each connection becomes its own record, and records may run on several threads
            // (MultiThreadSupport).
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Connection[] m_Connection;

        /// <summary>
        /// Power settings to modify the state of the server. Possible values are: On , Off , Reset , MomentaryPress , PressAndHold , ColdBoot , AuxCycle, NMI.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("On", "Off", "Reset", "MomentaryPress", "PressAndHold", "ColdBoot", "AuxCycle", "NMI", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public string[] Power
        {
            // The value is checked against the ValidateSet list without regard to case. Adding a
            // power action means extending that list too.
            get { return m_Power; }
            set { m_Power = value; }
        }
        private string[] m_Power;

        /// <summary>
        /// Determines format of command output
        /// Supported 
        /// Object-Return Output Object 
        /// RawRequest-Return Web request sent to device 
        /// RawResponse-Return Raw response from device in Debug stream
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmptyAttribute]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        private string m_OutputType = "Object";

        /// <summary>
        /// Force parameter not required to override Confirm actions
		/// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        private bool m_Force;
        #endregion

        private SecurityProtocolManager securityProtocolMgr;
        // The security protocol is set once for the whole command, not per device, so every
        // parallel record shares the same setting.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Restores the protocol changed in BeginCommand. It relies on BeginCommand having run
        // first on this same instance.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
