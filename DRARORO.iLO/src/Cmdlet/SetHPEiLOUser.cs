using System;
using System.Management.Automation;
using System.Collections.Generic;
using DRARORO.Framework;
using DRARORO.Framework.Core;
using AutoMapper;
using DRARORO.iLO.Common;
using Newtonsoft.Json;
using DRARORO.iLO.Response;
using Newtonsoft.Json.Linq;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///  <para type="synopsis">
    ///  This cmdlet modifies one or more iLO users.
    ///  </para>
    ///  <para type="description">
    ///  This cmdlet modifies an iLO user.  The following properties can be modified.
    ///  
    ///  * The login name
    ///  * The user full name
    ///  * The login password
    ///  
    ///  The set of privileges to access the iLO can also be set.
    ///  <list type="bullet">
    ///  <item>
    ///  <description>iLOConfigPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>HostBIOSConfigPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>HostNICConfigPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>HostStorageConfigPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>LoginPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>SystemRecoveryConfigPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>VirtualMediaPrivilege</description>
    ///  </item>
    ///  <item>
    ///  <description>VirtualPowerAndResetPrivilege</description>
    ///  </item>
    ///   <item>
    ///  <description>RemoteConsolePrivilege</description>
    ///  </item>
    ///   <item>
    ///  <description>UserConfigPrivilege</description>
    ///  </item>
    ///  </list>
    ///  </para>
    ///  <example>
    ///  <code>
    ///    $user_name = Read-Host "Enter administrator username"
    ///    $password  = Read-Host "Enter administrator password"
    ///    $c = Connect-HPEiLO -Address '10.45.0.100' -Username $user_name -Password $password -DisableCertificateAuthentication
    ///    $c | Set-HPEiLOUser -LoginName 'test2' -NewLoginName 'joeadmin' -NewUsername 'joeadmin' -NewPassword 'password' -iLOConfigPrivilege "Yes" -HostBIOSConfigPrivilege "Yes" -HostNICConfigPrivilege "Yes" -HostStorageConfigPrivilege "Yes" -LoginPrivilege "Yes" -SystemRecoveryConfigPrivilege "Yes" -VirtualMediaPrivilege "Yes" -VirtualPowerAndResetPrivilege "Yes" -RemoteConsolePrivilege "Yes" -UserConfigPrivilege "Yes" -Force
    ///  </code>
    ///  <para>-------------------------- EXAMPLE 1 --------------------------</para>
    ///  <para>This command modifies a user with a new iLO login name, new username, new password, and all privileges to access the iLO.</para>
    ///  </example>
    ///  <example>
    ///  <code>
    ///    $user_name = Read-Host "Enter administrator username"
    ///    $password  = Read-Host "Enter administrator password"
    ///    $c = Connect-HPEiLO -Address '10.45.0.100' -Username $user_name -Password $password -DisableCertificateAuthentication
    ///    $c | Set-HPEiLOUser -LoginName 'test2' -NewLoginName 'joeoper' -NewUsername 'joeoper' -NewPassword 'password' -LoginPrivilege "Yes" -Force
    ///  </code>
    ///  <para>-------------------------- EXAMPLE 2 --------------------------</para>
    ///  <para>This command modifies a user with a new iLO login name, new username, new password, and privilege to access the iLO.</para>
    ///  </example>
    /// 
    /// </summary>
    /// 
    [Cmdlet(VerbsCommon.Set, "HPEiLOUser", SupportsShouldProcess = false, RemotingCapability = RemotingCapability.None, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection"})]
    public class SetHPEiLOUser : CmdletBase
    {
        #region parameters

        // Position 0 and ValueFromPipeline let a Connection object piped from Connect-HPEiLO bind
        // here. Each connection in the array is one target, as named in TargetIdentifier.
        Connection[] m_Connection;
        
        /// <summary>
        /// Gets or sets an object that represents the connection.
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true), ValidateNotNullOrEmpty, ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Selects the existing account by its login name, not its display name. It is mandatory,
        // and it is replicated per target in the same way as Connection.
        string[] m_LoginName;
        /// <summary>
        /// <para type="description">This mandatory parameter specifies the iLO login name (not the iLO user name) of the user to modify.
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -UserConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginName
        {
            get { return m_LoginName; }
            set { m_LoginName = value; }
        }


        // Each entry must be 1 to 39 characters long; PowerShell enforces this with ValidateLength
        // before the command body runs. An empty string is rejected by ValidateNotNullOrEmpty.
        string[] m_NewUsername;
        /// <summary>
        /// <para type="description">This optional parameter specifies the new user full name.</para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -NewUsername Test -UserConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] NewUsername
        {
            get { return m_NewUsername; }
            set { m_NewUsername = value; }
        }

        // Has the same 1 to 39 character limit as NewUsername. A value outside that range fails at
        // binding time, so no request is sent to any target.
        string[] m_NewLoginName;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the new iLO login name of the selected user. The login name must have a minimum length of 1 character and a maximum of 39 characters in length.
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -NewLoginName Test -UserConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] NewLoginName
        {
            get { return m_NewLoginName; }
            set { m_NewLoginName = value; }
        }


        // Limited to 1 to 39 characters at binding time. The value is kept as plain string[]
        // rather than SecureString.
        string[] m_NewPassword;
        /// <summary>
        /// <para type="description">This optional parameter modifies the password. The password must have a minimum length of 1 character and a maximum of 39 characters in length.
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -NewPassword Test -UserConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] NewPassword
        {
            get { return m_NewPassword; }
            set { m_NewPassword = value; }
        }

        // Each privilege parameter accepts only "Yes" or "No", in any case. When the parameter is
        // left out, the field stays null, which keeps "not given" separate from "No".
        string[] m_UserConfigPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the UserConfigPrivilege to true or false. UserConfigPrivilege determines if the user can create, edit, or delete local user accounts and edit directory settings.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -UserConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UserConfigPrivilege
        {
            get { return m_UserConfigPrivilege; }
            set { m_UserConfigPrivilege = value; }
        }

        // The alias "RemoteConsPriv" lets callers use this parameter by its short name. Renaming
        // the alias would break scripts that use it.
        string[] m_RemoteConsolePrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the RemoteConsolePrivilege to true or false. RemoteConsolePrivilege determines if the setting allows a user to use the remote console, or virtual serial port.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -RemoteConsPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [Alias("RemoteConsPriv")]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] RemoteConsolePrivilege
        {
            get { return m_RemoteConsolePrivilege; }
            set { m_RemoteConsolePrivilege = value; }
        }

        // Has no alias. Only "Yes" or "No" are accepted, in any case; null means the caller did
        // not supply it.
        string[] m_VirtualMediaPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the VirtualMediaPrivilege to true or false. VirtualMediaPrivilege determines if the user can access the remote ISO media image, remote floppy/USB media image, and server virtual disk sharing features.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -VirtualMediaPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualMediaPrivilege
        {
            get { return m_VirtualMediaPrivilege; }
            set { m_VirtualMediaPrivilege = value; }
        }

        // The alias "ConfigiLOPriv" is the short name used in the example for this parameter.
        string[] m_iLOConfigPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the iLOConfigPrivilege to true or false. iLOConfigPrivilege determines if the user can configure iLO settings, including security and network settings, global settings, alert destinations, and license installation.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -ConfigiLOPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [Alias("ConfigiLOPriv")]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] iLOConfigPrivilege
        {
            get { return m_iLOConfigPrivilege; }
            set { m_iLOConfigPrivilege = value; }
        }

        // Uses the same Yes/No rule as the other privilege parameters: null when the caller omits
        // it, and case ignored.
        string[] m_HostBIOSConfigPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the HostBIOSConfigPrivilege to true or false. HostBIOSConfigPrivilege determines if the user can modify BIOS settings, including boot order, processor options, PCI device options, embedded SATA controller and storage options, and other advanced BIOS options.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -HostBIOSConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostBIOSConfigPrivilege
        {
            get { return m_HostBIOSConfigPrivilege; }
            set { m_HostBIOSConfigPrivilege = value; }
        }

        string[] m_HostNICConfigPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the HostNICConfigPrivilege to true or false. HostNICConfigPrivilege determines if the user can view network support adapter information, configure network support adapter settings, and explicitly configure network support adapter modes (disabled, enabled, or shared) and values.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -HostNICConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostNICConfigPrivilege
        {
            get { return m_HostNICConfigPrivilege; }
            set { m_HostNICConfigPrivilege = value; }
        }

        string[] m_HostStorageConfigPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the HostStorageConfigPrivilege to true or false. HostStorageConfigPrivilege determines if the user can modify storage configuration and initialize media.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -HostStorageConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostStorageConfigPrivilege
        {
            get { return m_HostStorageConfigPrivilege; }
            set { m_HostStorageConfigPrivilege = value; }
        }

        // When "No" is set here, the account can no longer log in to view settings, according to
        // the description above.
        string[] m_LoginPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the LoginPrivilege to true or false. LoginPrivilege determines if the user can log into the iLO processor to view settings.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -LoginPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginPrivilege
        {
            get { return m_LoginPrivilege; }
            set { m_LoginPrivilege = value; }
        }

        string[] m_SystemRecoveryConfigPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the SystemRecoveryConfigPrivilege to true or false. SystemRecoveryConfigPrivilege determines if the user can configure AMP mode and change factory settings.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -SystemRecoveryConfigPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] SystemRecoveryConfigPrivilege
        {
            get { return m_SystemRecoveryConfigPrivilege; }
            set { m_SystemRecoveryConfigPrivilege = value; }
        }

        // The alias "ResetServerPriv" does not match the property name, so scripts that use the
        // alias depend on it staying as it is.
        string[] m_VirtualPowerAndResetPrivilege;
        /// <summary>
        /// <para type="description">This optional parameter can be used to set the VirtualPowerAndResetPrivilege to true or false. VirtualPowerAndResetPrivilege determines if the user can physically reset the server, press the UID, and update the NMI jumper setting.
        /// <list type="bullet">
        /// <item>
        /// <description>Yes = Turns this privilege on</description>
        /// </item>
        /// <item>
        /// <description>No = Turns this privilege off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -ResetServerPriv 'No'</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [Alias("ResetServerPriv")]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualPowerAndResetPrivilege
        {
            get { return m_VirtualPowerAndResetPrivilege; }
            set { m_VirtualPowerAndResetPrivilege = value; }
        }

        // Defaults to "Object". Unlike the UID cmdlet, this parameter has no
        // ValidateNotNullOrEmpty, so only ValidateSet checks a value that is passed in.
        string m_OutputType = "Object";
        /// <summary>
        /// <para type="description">This parameter selects the output type for the cmdlet.
        /// <list type="bullet">
        /// <item>
        /// <description>Object = Response Object</description>
        /// </item>
        /// <item>
        /// <description>RawResponse = Raw iLO Response</description>
        /// </item>
        /// <item>
        /// <description>RawRequest = Raw iLO Request</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -OutputType RawRequest</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        // CmdletGlobal, so one switch applies to every target user and connection in the call.
        bool m_Force = false;

        /// <summary>
        /// <para type="description">This optional parameter is a CmdletGlobal parameter that forces the overwrite of a user.</para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUser -LoginName Test -UserConfigPriv 'No' -Force</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion
        #region command

        // Filled in by BeginCommand. EndCommand calls into it without checking for null.
        SecurityProtocolManager securityProtocolMgr;
        // Sets the security protocol before any user change is sent, so every target in the run
        // uses it.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        
        // Puts the protocol back to how it was before BeginCommand, so the change does not outlast
        // this command.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

    }
}
