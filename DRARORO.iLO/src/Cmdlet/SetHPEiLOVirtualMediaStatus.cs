using System;
using System.Management.Automation;
using System.Collections.Generic;
using DRARORO.Framework;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///  <para type="synopsis">
    ///  This cmdlet controls the virtual media on the server.
    ///  </para>
    ///  <para type="description">
    ///  After connecting to the iLO using the Connect-HPEiLO cmdlet, use this cmdlet to control the virtual media
    ///  of the server.
    ///  </para>
    ///  <example>
    ///  <code>
    /// $user_name = Read-Host "Enter administrator username"
    /// $password  = Read-Host "Enter administrator password"
    /// $connection = Connect-HPEiLO -Address 203.0.113.10 -Username $user_name -Password $password -DisableCertificateAuthentication
    /// $connection | Set-HPEiLOVirtualMediaStatus -Device 'CD' -VMBootOption 'Disconnect' -VMWriteProtect 'Enabled'
    ///  </code>
    ///  <para>-------------------------- EXAMPLE 1 --------------------------</para>
    ///  <para>Configure the CD device, setting the virtual media boot option to 'Disconnect' and the device to read only.</para>
    ///  </example>
    /// 
    /// </summary>
    /// 
    [Cmdlet(VerbsCommon.Set, "HPEiLOVirtualMediaStatus", SupportsShouldProcess = false, RemotingCapability = RemotingCapability.None, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection"})]
    public class SetHPEiLOVirtualMediaStatus : CmdletBase
    {
        #region parameters

        // Is bound from the pipeline, one target per connection. Device and the options below are
        // replicated to match these targets.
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

        // Optional; null means the boot option is left out. Values are checked case-insensitively
        // against the five listed names.
        string[] m_VMBootOption;
        /// <summary>
        /// <para type="description">This optional parameter sets VMBootOption used to set the boot option of the server for the specified virtual media device.
        /// <list type="bullet">
        /// <item>
        /// <description>Connect</description>
        /// </item>
        /// <item>
        /// <description>Disconnect</description>
        /// </item>
        /// <item>
        /// <description>BootAlways</description>
        /// </item>
        /// <item>
        /// <description>BootOnNextReset</description>
        /// </item>
        /// <item>
        /// <description>NoBoot</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOVirtualMediaStatus -Device CD -VMBootOption BootAlways</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Connect", "Disconnect", "BootAlways", "BootOnNextReset", "NoBoot", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VMBootOption
        {
            get { return m_VMBootOption; }
            set { m_VMBootOption = value; }
        }


        // Mandatory, and must be one of CD, Floppy, USBStick or DVD, in any case. It picks which
        // virtual device the boot and write-protect options apply to.
        string[] m_Device;
        /// <summary>
        /// <para type="description">This mandatory parameter specifies the virtual boot device.
        /// <list type="bullet">
        /// <item>
        /// <description>CD</description>
        /// </item>
        /// <item>
        /// <description>Floppy</description>
        /// </item>
        /// <item>
        /// <description>USBStick</description>
        /// </item>
        /// <item>
        /// <description>DVD</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOVirtualMediaStatus -Device CD -VMBootOption BootAlways</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("CD", "Floppy", "USBStick", "DVD", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }

        // Optional and accepts only "Enabled" or "Disabled". In the example, "Enabled" makes the
        // device read-only.
        string[] m_VMWriteProtect;
        /// <summary>
        /// <para type="description">This optional parameter sets the VMWriteProtect state of the virtual boot device.
        /// <list type="bullet">
        /// <item>
        /// <description>Enabled</description>
        /// </item>
        /// <item>
        /// <description>Disabled</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOVirtualMediaStatus -Device CD -VMWriteProtect Enabled</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VMWriteProtect
        {
            get { return m_VMWriteProtect; }
            set { m_VMWriteProtect = value; }
        }

        // Defaults to "Object". CmdletGlobal, so one value covers every connection.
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
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOVirtualMediaStatus -Device CD -VMBootOption BootAlways -OutputType RawRequest</para>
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


        // CmdletGlobal; one switch applies to all the targets in the call.
        bool m_Force = false;

        /// <summary>
        /// <para type="description">This optional parameter is a CmdletGlobal parameter that forces the write of the virtual media settings.</para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOVirtualMediaStatus -Device CD -VMBootOption BootAlways -Force</para>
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

        // Kept between BeginCommand and EndCommand. It is null until BeginCommand assigns it.
        SecurityProtocolManager securityProtocolMgr;
        // Sets the security protocol once, before any virtual media request is sent.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Puts back the security protocol that BeginCommand set, so the process setting returns to
        // what it was before this command.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

    }
}
