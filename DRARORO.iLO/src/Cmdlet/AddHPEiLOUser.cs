/*
 * Declares the Add-HPEiLOUser PowerShell cmdlet as parameter properties over private backing
 * fields, plus two CmdletBase hooks. PowerShell binds arguments into those fields through the
 * setters, and for most parameters it also binds matching properties of piped objects. The
 * validation attributes reject bad values before a setter runs. BeginCommand builds a
 * SecurityProtocolManager and calls SetSecurityProctocol on it, and EndCommand later calls
 * ResetSecurityProtocol on that same stored instance. The manager field is the only state the two
 * hooks share, so BeginCommand has to run before EndCommand.
 */
namespace DRARORO.iLO.Cmdlet
{
    using DRARORO.Framework.Core;
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using DRARORO.iLO.Common;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    #region Add-HPEiLOUser
    /// <summary>
    /// Add-HPEiLOUser cmdlet is used to add new user account.
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "HPEiLOUser", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsTransactions = false)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class AddHPEiLOUser : CmdletBase
    {
        #region Variables

        // Backing fields for the parameters below. Each setter stores exactly what PowerShell
        // binds, so a field stays null when its optional parameter is not given; it does not
        // default to No.
        private string[] m_Username;
        // Written without an access modifier, which in C# makes it private like its neighbours.
        DRARORO.iLO.Response.Connection[] m_Connection;
        private string[] m_UserConfigPrivilege;
        private string[] m_HostBIOSConfigPrivilege;
        private string[] m_HostNICConfigPrivilege;
        private string[] m_HostStorageConfigPrivilege;
        private string[] m_iLOConfigPrivilege;
        private string[] m_LoginPrivilege;
        private string[] m_LoginName;
        private string[] m_Password;
        // Holds the bound passwords as a plain string array, the same type as every other text
        // parameter in this class.
        private string[] m_RemoteConsolePrivilege;
        private string[] m_SystemRecoveryConfigPrivilege;
        private string[] m_VirtualMediaPrivilege;
        private string[] m_VirtualPowerAndResetPrivilege;
        private string[] m_ServiceAccount;
        // Holds the Force switch as a bool. SwitchParameter converts implicitly to and from bool,
        // so -Force stores true, and an omitted switch or -Force:$false stores false.
        private bool m_Force;
        // Assigned only in BeginCommand and read in EndCommand, so one manager instance is carried
        // from the start of the command to its end.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region Parameter

        /// <summary>
        /// Build-in parameter. Specify connection
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler=ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            // Connection is the only parameter here that binds pipeline input by value. Because it
            // is mandatory at position 0, a connection can be piped in or passed first without
            // naming the parameter.
            get { return this.m_Connection; }
            set { this.m_Connection = value; }
        }

        /// <summary>
        /// Specify new user account configuration privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes","No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UserConfigPrivilege
        {
            // ValidateSet with IgnoreCase accepts Yes or No in any casing, such as yes or NO, for
            // every element of the array, and rejects anything else before this setter runs.
            get { return this.m_UserConfigPrivilege; }
            set { this.m_UserConfigPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account Host BIOS configuration privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostBIOSConfigPrivilege
        {
            // Like each privilege parameter this takes an array, and every element must pass the
            // Yes/No check on its own: @('Yes','no') passes, while @('Yes','Maybe') fails binding.
            get { return this.m_HostBIOSConfigPrivilege; }
            set { this.m_HostBIOSConfigPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account Host NIC configuration privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostNICConfigPrivilege
        {
            get { return this.m_HostNICConfigPrivilege; }
            set { this.m_HostNICConfigPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account Host storage configuration privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostStorageConfigPrivilege
        {
            get { return this.m_HostStorageConfigPrivilege; }
            set { this.m_HostStorageConfigPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account iLO configuraiton privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase=true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Alias("ConfigiLOPriv")]
        public string[] iLOConfigPrivilege
        {
            // The alias ConfigiLOPriv binds to this same property, so scripts using the short name
            // depend on the alias staying in place.
            get { return this.m_iLOConfigPrivilege; }
            set { this.m_iLOConfigPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account login privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginPrivilege
        {
            get { return this.m_LoginPrivilege; }
            set { this.m_LoginPrivilege = value; }
        }

        /// <summary>
        /// Specify user with login name to be created
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Username
        {
            // ValidateLength(1, 39) checks each element, so a 40-character name fails binding.
            // Unlike LoginName and Password, this mandatory value cannot be filled from a property
            // of a piped object.
            get { return this.m_Username; }
            set { this.m_Username = value; }
        }

        /// <summary>
        /// Specify new login name
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginName
        {
            // Carries the same mandatory, non-empty and 1 to 39 character rules as Username, but
            // it can also be bound by property name from pipeline input.
            get { return this.m_LoginName; }
            set { this.m_LoginName = value; }
        }

        /// <summary>
        /// Specify new user password
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Password
        {
            // ValidateNotNullOrEmpty rejects a null or empty array and any null or empty element,
            // so a blank password never reaches this setter. ValidateLength then caps each element
            // at 39 characters.
            get { return this.m_Password; }
            set { this.m_Password = value; }
        }

        /// <summary>
        /// Specify new user account remote console privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Alias("RemoteConsPriv")]
        public string[] RemoteConsolePrivilege
        {
            // Also bindable as RemoteConsPriv through the Alias attribute.
            get { return this.m_RemoteConsolePrivilege; }
            set { this.m_RemoteConsolePrivilege = value; }
        }

        /// <summary>
        /// Specify new user account System recovery privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] SystemRecoveryConfigPrivilege
        {
            // Uses the same optional Yes/No pattern, so a value such as True or 1 is rejected by
            // the set.
            get { return this.m_SystemRecoveryConfigPrivilege; }
            set { this.m_SystemRecoveryConfigPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account virtual media privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualMediaPrivilege
        {
            get { return this.m_VirtualMediaPrivilege; }
            set { this.m_VirtualMediaPrivilege = value; }
        }

        /// <summary>
        /// Specify new user account virtual power and reset privilege
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Alias("ResetServerPriv")]
        public string[] VirtualPowerAndResetPrivilege
        {
            // Also bindable as ResetServerPriv through the Alias attribute.
            get { return this.m_VirtualPowerAndResetPrivilege; }
            set { this.m_VirtualPowerAndResetPrivilege = value; }
        }

        /// <summary>
        /// Specify whether the new user account is a service account
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] ServiceAccount
        {
            // Validated with the same case-insensitive Yes/No set as the privilege parameters and,
            // like them, optional.
            get { return this.m_ServiceAccount; }
            set { this.m_ServiceAccount = value; }
        }

        /// <summary>
        /// Specify output type
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase=true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";

        /// <summary>
        /// Specify force execution
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            // The getter turns the stored bool back into a SwitchParameter by implicit conversion.
            get { return this.m_Force; }
            set { this.m_Force = value; }
        }
        #endregion

        #region Custom command method

        // Runs the setup half of the protocol pairing. lstCmdletRecord is not read, and each call
        // creates a fresh manager that replaces any earlier one in the field.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // Must run before EndCommand, whose ResetSecurityProtocol call targets this same
            // instance.
            securityProtocolMgr.SetSecurityProctocol();
        }
        // Teardown half of the pairing; lstCmdletRecord is again unused.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Dereferences the field assigned in BeginCommand, so calling EndCommand without
            // BeginCommand having run throws a NullReferenceException.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
    #endregion
}
