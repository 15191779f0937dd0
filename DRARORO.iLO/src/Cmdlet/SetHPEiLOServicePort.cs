/*
 * Declares the Set-HPEiLOServicePort cmdlet. It takes one or more iLO connections and an output
 * format, plus four optional Yes or No settings: the service port, the USB flash drive, mass
 * storage authentication and the USB Ethernet adapters. Every property wraps a private field,
 * validation happens during binding through the attributes, and the class does no per-record
 * checks. BeginCommand stores a new SecurityProtocolManager after calling SetSecurityProctocol on
 * it, and EndCommand calls ResetSecurityProtocol on that stored instance.
 */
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
    /// This commandlet is to configure iLO Service Port.
    /// </summary>
	[CmdletCustomAttribute(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOServicePort", ConfirmImpact = System.Management.Automation.ConfirmImpact.None,
               RemotingCapability = System.Management.Automation.RemotingCapability.None, SupportsPaging = false,
               SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOServicePort : DRARORO.Framework.Core.CmdletBase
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
        // Mandatory and validated as non-null and non-empty, so every invocation has at least one
        // connection to target.
        private Connection[] m_Connection;

        /// <summary>
        /// When enabled, this option allows connection to the remote iLO via the iLO Service Port.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		[ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public String[] iLOServicePortEnabled
        {
            get { return m_iLOServicePortEnabled; }
            set { m_iLOServicePortEnabled = value; }
        }
        // Optional, so it stays null when the caller leaves it out; a supplied value must be Yes
        // or No in any case and cannot be empty.
        private String[] m_iLOServicePortEnabled;
        /// <summary>
        /// When enabled, allows a USB flash drive to communicate with the iLO.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public String[] USBFlashDriveEnabled
        {
            get { return m_USBFlashDriveEnabled; }
            set { m_USBFlashDriveEnabled = value; }
        }
        // Same rules as iLOServicePortEnabled: optional, null when omitted, and each element Yes
        // or No, ignoring case.
        private String[] m_USBFlashDriveEnabled;
        /// <summary>
        /// Requires authentication to require mass storage authentication for install set login credentials.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public String[] MassStorageAuthenticationRequired
        {
            get { return m_MassStorageAuthenticationRequired; }
            set { m_MassStorageAuthenticationRequired = value; }
        }
        // Also an optional Yes or No; none of the four settings is mandatory, so binding accepts a
        // call that supplies only Connection.
        private String[] m_MassStorageAuthenticationRequired;
        /// <summary>
        /// When disabled, disables all USB Ethernet adapters of iLO Service Port.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public String[] USBEthernetAdaptersEnabled
        {
            get { return m_USBEthernetAdaptersEnabled; }
            set { m_USBEthernetAdaptersEnabled = value; }
        }
        // Optional like the others; an empty string or any value other than Yes or No fails
        // binding before any command code runs.
        private String[] m_USBEthernetAdaptersEnabled;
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
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Defaults to "Object"; binding allows only Object, RawRequest or RawResponse, ignoring
        // case.
        private String m_OutputType = "Object";

        #endregion

        // Holds the manager between the two overrides: written in BeginCommand and read in
        // EndCommand.
        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // Paired with the ResetSecurityProtocol call in EndCommand on the same object.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Takes the record list as BeginCommand does but does not read it; it only undoes the
        // protocol change.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // If BeginCommand has not assigned the field, it is null here and the call throws a
            // NullReferenceException.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
