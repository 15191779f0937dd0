/*
 * Declares the Set-HPEiLOAccessSetting PowerShell cmdlet on top of CmdletBase. Each setting is
 * held in a private field that starts null, so a setting the caller leaves out stays null and can
 * be told apart from one that was given. OutputType is the only setting that starts with a value.
 * PowerShell parameter binding fills the fields, and the validation attributes on each property
 * reject bad input before it reaches the field. BeginCommand and EndCommand share one
 * SecurityProtocolManager: the first creates it and sets the protocol, and the second resets it on
 * that same instance, so EndCommand depends on BeginCommand having run first. Because
 * SupportsShouldProcess is false, the command offers no -WhatIf or -Confirm.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;

using DRARORO.Framework.Core;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// PowerShell Cmdlet
    /// Allows you to set access setting for iLO
    /// </summary>
    [ProductAttribute(Company = "DRARORO", Device = "iLO")]
    [CmdletAttribute("Set", "HPEiLOAccessSetting",
        SupportsPaging = false, SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, SupportsTransactions = false,
        RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    public class SetHPEiLOAccessSetting : CmdletBase
    {
        #region Member

        // Target connections. The NotNullOrEmpty check on the property rejects a null array, an
        // empty array and null elements, so once bound this holds at least one connection. The
        // class attribute names Connection as its target identifier.
        Response.Connection[] m_Connection = null;
        // Each int[] field holds numbers that already passed the property's range or set check. A
        // null field means the parameter was not bound, which is different from an array holding
        // 0.
        int[] m_SessionTimeoutMinutes = null;
        // Each Yes/No String[] field keeps the text exactly as typed. The set check ignores case
        // but does not rewrite the value, so "yes" or "NO" arrive here unchanged and any later
        // comparison must also ignore case.
        String[] m_iLORBSUEnabled = null;
        int[] m_HTTPPort = null;
        String[] m_HTTPProtocolEnabled = null;
        int[] m_HTTPSPort = null;
        String[] m_HTTPSProtocolEnabled = null;
        int[] m_RemoteConsolePort = null;
        String[] m_RemoteConsoleProtocolEnabled = null; 
        String[] m_FederationEnabled = null; 
        int[] m_MinimumPasswordLength = null;
        int[] m_VirtualMediaPort = null;
        String[] m_XMLReplyEnabled = null;
        String[] m_RequiredLoginForiLORBSU = null;
        int[] m_SSHPort = null;
        String[] m_SSHProtocolEnabled = null;
        // Holds one of three mode labels rather than Yes/No, in whatever casing the caller used.
        String[] m_SerialCLIStatus = null;
        int[] m_SerialCLISpeed = null;
        String[] m_RBSUPostIP = null;
        String[] m_EnforceAES3DESEncryption = null;
        String[] m_AuthenticationFailureLoggingThreshold = null;
        int[] m_AuthenticationFailureDelayTimeSeconds = null;
        int[] m_AuthenticationFailuresBeforeDelay = null;
        String[] m_SNMPProtocolEnabled = null;
        int[] m_SNMPPort = null;
        int[] m_SNMPTrapPort = null;
        String[] m_IPMIProtocolEnabled = null;
        String[] m_SerialOverLANLoggingEnabled = null;
        String[] m_SSDPNotifyIPv6Scope = null;
        int[] m_SSDPNotifyMulticastIntervalSeconds = null;
        int[] m_SSDPNotifyTTL = null;
        String[] m_SSDPProtocolEnabled = null;
        String[] m_VirtualMediaProtocolEnabled = null;
        String[] m_RIBCLEnabled = null;
        int[] m_IPMIPort = null;
        String[] m_VSPLogDownloadEnabled = null;
        String[] m_VSPDlLoggingEnabled = null;
        // Unlike most string settings, this can hold empty-string elements, because the property
        // allows "" and only rejects null.
        String[] m_ServerFQDN = null;
        String[] m_ServerName = null;
        String[] m_LockConfiguration = null;
        // A single string, not an array, and the only field with a starting value. It reads
        // "Object" whenever the caller omits OutputType, and the property's NotNullOrEmpty check
        // keeps it from being bound to null or "".
        String m_OutputType = "Object";

        // Assigned only in BeginCommand and used again in EndCommand. Until BeginCommand runs it
        // is null, so EndCommand called on its own would throw a NullReferenceException.
        SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Parameters

        // Mandatory and at position 0, so the first unnamed argument binds here. It can also bind
        // from a piped Connection object itself or from a piped object's Connection property.
        // Every other setting binds only by name or from a piped object's property of the same
        // name, never from the whole piped object.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]        
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            // Stores the reference it is given; no copy is made, so the field and the bound array
            // are the same object.
            set { m_Connection = value; }
        }

        // ValidateSet compares the text form of each int, so 30 passes while 45 fails binding, and
        // IgnoreCase has no effect on digits. Here 0 is one of the accepted values.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("0", "15", "30", "60", "120", IgnoreCase = true)]
        public int[] SessionTimeoutMinutes
        {
            get { return m_SessionTimeoutMinutes; }
            set { m_SessionTimeoutMinutes = value; }
        }

        // Every element must be Yes or No in any casing. The same check guards each of the other
        // Yes/No switches in this class.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] iLORBSUEnabled
        {
            get { return m_iLORBSUEnabled; }
            set { m_iLORBSUEnabled = value; }
        }

        // Every element must lie in 1 through 65535, the range of a TCP/UDP port number, so 0 or
        // 70000 fails binding. HTTPSPort, RemoteConsolePort, VirtualMediaPort, SSHPort, SNMPPort,
        // SNMPTrapPort and IPMIPort use the same range.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] HTTPPort
        {
            get { return m_HTTPPort; }
            set { m_HTTPPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] HTTPProtocolEnabled
        {
            get { return m_HTTPProtocolEnabled; }
            set { m_HTTPProtocolEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] HTTPSPort
        {
            get { return m_HTTPSPort; }
            set { m_HTTPSPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] HTTPSProtocolEnabled
        {
            get { return m_HTTPSProtocolEnabled; }
            set { m_HTTPSProtocolEnabled = value; }
        }

        // The alias lets scripts pass -KVMIPPort instead. Both names bind to the same parameter,
        // so giving both in one call is a binding error.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        [Alias("KVMIPPort")]
        public int[] RemoteConsolePort
        {
            get { return m_RemoteConsolePort; }
            set { m_RemoteConsolePort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] RemoteConsoleProtocolEnabled
        {
            get { return m_RemoteConsoleProtocolEnabled; }
            set { m_RemoteConsoleProtocolEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] FederationEnabled
        {
            get { return m_FederationEnabled; }
            set { m_FederationEnabled = value; }
        }

        // Inclusive range 0 through 39. Unlike the port settings, 0 is accepted here, while 40
        // fails binding.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(0, 39)]
        public int[] MinimumPasswordLength
        {
            get { return m_MinimumPasswordLength; }
            set { m_MinimumPasswordLength = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] VirtualMediaPort
        {
            get { return m_VirtualMediaPort; }
            set { m_VirtualMediaPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] XMLReplyEnabled
        {
            get { return m_XMLReplyEnabled; }
            set { m_XMLReplyEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] RequiredLoginForiLORBSU
        {
            get { return m_RequiredLoginForiLORBSU; }
            set { m_RequiredLoginForiLORBSU = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] SSHPort
        {
            get { return m_SSHPort; }
            set { m_SSHPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] SSHProtocolEnabled
        {
            get { return m_SSHProtocolEnabled; }
            set { m_SSHProtocolEnabled = value; }
        }

        // Takes one of three status labels instead of Yes/No. A near miss such as "Enabled" alone
        // fails binding rather than reaching the field.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Disabled", "Enabled-NoAuthenticationRequired", "Enabled-AuthenticationRequired", IgnoreCase = true)]
        public String[] SerialCLIStatus
        {
            get { return m_SerialCLIStatus; }
            set { m_SerialCLIStatus = value; }
        }

        // Only the five listed baud rates pass. Each int is checked through its text form, so
        // 19200 matches "19200", but 14400 fails.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("9600", "19200", "38400", "57600", "115200", IgnoreCase = true)]
        public int[] SerialCLISpeed
        {
            get { return m_SerialCLISpeed; }
            set { m_SerialCLISpeed = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] RBSUPostIP
        {
            get { return m_RBSUPostIP; }
            set { m_RBSUPostIP = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] EnforceAES3DESEncryption
        {
            get { return m_EnforceAES3DESEncryption; }
            set { m_EnforceAES3DESEncryption = value; }
        }

        // Takes one of five fixed threshold labels. The value stays the label string; nothing here
        // turns "Enabled-Every3rdFailure" into a number.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Disabled", "Enabled-EveryFailure", "Enabled-Every2ndFailure", "Enabled-Every3rdFailure", "Enabled-Every5thFailure", IgnoreCase = true)]
        public String[] AuthenticationFailureLoggingThreshold
        {
            get { return m_AuthenticationFailureLoggingThreshold; }
            set { m_AuthenticationFailureLoggingThreshold = value; }
        }

        // The allowed delays are 2, 5, 10 or 30. Any other int, including 0, fails binding.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("2", "5", "10", "30", IgnoreCase = true)]
        public int[] AuthenticationFailureDelayTimeSeconds
        {
            get { return m_AuthenticationFailureDelayTimeSeconds; }
            set { m_AuthenticationFailureDelayTimeSeconds = value; }
        }

        // Accepts 0, 1, 3 or 5, so 0 is valid here while 2 or 4 fail binding.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("0", "1", "3", "5", IgnoreCase = true)]
        public int[] AuthenticationFailuresBeforeDelay
        {
            get { return m_AuthenticationFailuresBeforeDelay; }
            set { m_AuthenticationFailuresBeforeDelay = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] SNMPProtocolEnabled
        {
            get { return m_SNMPProtocolEnabled; }
            set { m_SNMPProtocolEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] SNMPPort
        {
            get { return m_SNMPPort; }
            set { m_SNMPPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] SNMPTrapPort
        {
            get { return m_SNMPTrapPort; }
            set { m_SNMPTrapPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] IPMIProtocolEnabled
        {
            get { return m_IPMIProtocolEnabled; }
            set { m_IPMIProtocolEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] SerialOverLANLoggingEnabled
        {
            get { return m_SerialOverLANLoggingEnabled; }
            set { m_SerialOverLANLoggingEnabled = value; }
        }

        // Both checks apply. NotNullOrEmpty rejects a null or empty array and null elements, and
        // the set then accepts only Link, Site or Organization, in any casing.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Link", "Site", "Organization", IgnoreCase = true)]
        public String[] SSDPNotifyIPv6Scope
        {
            get { return m_SSDPNotifyIPv6Scope; }
            set { m_SSDPNotifyIPv6Scope = value; }
        }

        // Eight allowed intervals, from 0 up to 1800. A value between two of them, such as 45,
        // fails binding.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("0", "30", "60", "120", "300", "600", "900", "1800", IgnoreCase = true)]
        public int[] SSDPNotifyMulticastIntervalSeconds
        {
            get { return m_SSDPNotifyMulticastIntervalSeconds; }
            set { m_SSDPNotifyMulticastIntervalSeconds = value; }
        }

        // Has no validation attribute, so any int, including 0 or a negative number, binds
        // unchanged into the field.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        public int[] SSDPNotifyTTL
        {
            get { return m_SSDPNotifyTTL; }
            set { m_SSDPNotifyTTL = value;}
        }

        // Uses the same Yes/No set as the other switches, plus a NotNullOrEmpty check.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public String[] SSDPProtocolEnabled
        {
            get { return m_SSDPProtocolEnabled; }
            set { m_SSDPProtocolEnabled = value;}
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] VirtualMediaProtocolEnabled
        {
            get { return m_VirtualMediaProtocolEnabled; }
            set { m_VirtualMediaProtocolEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] RIBCLEnabled
        {
            get { return m_RIBCLEnabled; }
            set { m_RIBCLEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateRange(1, 65535)]
        public int[] IPMIPort
        {
            get { return m_IPMIPort; }
            set { m_IPMIPort = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] VSPLogDownloadEnabled
        {
            get { return m_VSPLogDownloadEnabled; }
            set { m_VSPLogDownloadEnabled = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] VSPDlLoggingEnabled
        {
            get { return m_VSPDlLoggingEnabled; }
            set { m_VSPDlLoggingEnabled = value; }
        }

        // NotNull rejects a null array or null elements, while AllowEmptyString lets an element be
        // "", so an empty name can be passed as a value.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNull()]
        [AllowEmptyString()]
        public String[] ServerFQDN
        {
            get { return m_ServerFQDN; }
            set { m_ServerFQDN = value; }
        }

        // Follows the same rules as ServerFQDN: "" elements pass and null ones do not.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNull()]
        [AllowEmptyString()]
        public String[] ServerName
        {
            get { return m_ServerName; }
            set { m_ServerName = value; }
        }

        // A Yes/No switch like the others. The value is kept exactly as typed.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public String[] LockConfiguration
        {
            get { return m_LockConfiguration; }
            set { m_LockConfiguration = value; }
        }

        // Unlike every other parameter, this is a single String marked CmdletGlobal rather than
        // Replicate. It takes neither pipeline input nor a position, so it can be set only by
        // naming it on the command line.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public String OutputType
        {
            // Returns "Object" when the caller omits the parameter, because the field's
            // initializer supplies that value.
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        #endregion

        #region override
        // Ignores the record list it receives. Each call replaces securityProtocolMgr with a new
        // manager and applies that manager's protocol setting.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The instance is kept in the field, so EndCommand resets through the same object that
            // made the change.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Reverses the setting made in BeginCommand. It calls through securityProtocolMgr without
        // a null check, so it relies on BeginCommand having assigned the field first.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets through the instance BeginCommand created. If BeginCommand ran more than
            // once, only the most recently created manager is reset here.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
