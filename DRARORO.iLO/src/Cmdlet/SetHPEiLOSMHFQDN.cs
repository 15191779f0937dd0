/*
 * Declares the Set-HPEiLOSMHFQDN cmdlet. Its parameters take one or more iLO connections, the SMH
 * FQDN values to apply, an output format and a Force switch, and each property is backed by a
 * private field. PowerShell's validation attributes check the input during binding, and the class
 * adds no per-record logic of its own. BeginCommand creates a SecurityProtocolManager and calls
 * SetSecurityProctocol on it, and EndCommand calls ResetSecurityProtocol on that same stored
 * instance, so within one invocation the pair must run in that order.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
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
    /// This commandlet is to configure the iLO SMH host name.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustomAttribute(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSMHFQDN", ConfirmImpact = System.Management.Automation.ConfirmImpact.None,
               RemotingCapability = System.Management.Automation.RemotingCapability.None, SupportsPaging = false,
               SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOSMHFQDN : DRARORO.Framework.Core.CmdletBase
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
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        // Holds the bound connections; ValidateNotNullOrEmpty on the property makes PowerShell
        // reject a null or zero-length array before it is stored.
        private Connection[] m_Connection;

        /// <summary>
        /// This option allows to configure the iLO SMH host name
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public String[] SMHFQDN
        {
            get { return m_SMHFQDN; }
            set { m_SMHFQDN = value; }
        }
        // Only the array itself must be non-null: AllowEmptyString lets an element be "", which
        // PowerShell would otherwise refuse for a mandatory parameter.
        private String[] m_SMHFQDN;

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
        // Stays "Object" when the caller omits OutputType; a supplied value must be Object,
        // RawRequest or RawResponse, compared without regard to case.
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
        // Stored as bool; the property converts to and from SwitchParameter implicitly, so an
        // omitted switch reads as false.
        private bool m_Force;
        #endregion

        // Set only in BeginCommand and read in EndCommand, so both overrides work on one manager
        // instance.
        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets through the instance created in BeginCommand; if BeginCommand had not run,
            // the field would still be null and this call would throw a NullReferenceException.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
