/*
 * Declares the Set-HPEiLOSecureBoot cmdlet. It takes one or more iLO connections together with a
 * Yes or No value for UEFI Secure Boot, an output format and a Force switch. Each parameter is a
 * plain property over a private field, and PowerShell enforces the null, empty and allowed-value
 * rules from the attributes during binding. The class overrides only BeginCommand, which builds a
 * SecurityProtocolManager and calls SetSecurityProctocol, and EndCommand, which calls
 * ResetSecurityProtocol on the instance BeginCommand stored.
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
    /// This commandlet is to configure iLO Secure Boot setting.
    /// </summary>
	[CmdletCustomAttribute(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSecureBoot", ConfirmImpact = System.Management.Automation.ConfirmImpact.None,
               RemotingCapability = System.Management.Automation.RemotingCapability.None, SupportsPaging = false,
               SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOSecureBoot : DRARORO.Framework.Core.CmdletBase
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
        // ValidateNotNullOrEmpty refuses a null or empty connection array during binding, so a
        // bound array has at least one element.
        private Connection[] m_Connection;

        /// <summary>
        /// A required property that determines if UEFI Secure Boot is enabled in this server.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public string[] SecureBootEnable
        {
            get { return m_SecureBootEnable; }
            set { m_SecureBootEnable = value; }
        }
        // Each element must be "Yes" or "No" in any letter case; because the parameter is
        // mandatory and marked NotNullOrEmpty, neither a missing value nor an empty string gets
        // through binding.
        private string[] m_SecureBootEnable;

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
        // The default "Object" applies when OutputType is not given; otherwise binding limits it
        // to Object, RawRequest or RawResponse, regardless of case.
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
        // Backing bool for Force; it is false unless the switch is present.
        private bool m_Force;
        #endregion

        // Shared by the two overrides below: assigned in BeginCommand and read in EndCommand.
        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // The manager is kept in the field rather than a local variable so that EndCommand can
            // reset the same object later.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on BeginCommand having assigned the field; if it is still null, this line
            // throws a NullReferenceException.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
