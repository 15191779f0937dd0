/*
 * Registers the Connect-HPEiLO cmdlet and binds the inputs for opening sessions. These are one or
 * more target addresses, credentials given either as Username and Password or as PSCredential
 * objects, per-target timeouts, and two switches. Parameter sets keep the two credential forms
 * apart, and the username/password form is used when nothing selects the other. BeginCommand
 * creates a SecurityProtocolManager and applies its protocol setting, and EndCommand reverts it
 * through the same field, so EndCommand depends on BeginCommand having run first.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// With SupportsShouldProcess false, the cmdlet has no -WhatIf or -Confirm. If neither Username
    /// nor Credential is supplied, PowerShell resolves to UsernamePasswordSet and prompts for its
    /// mandatory Username and Password.
    /// </summary>
    [Cmdlet(VerbsCommunications.Connect, "HPEiLO",
        ConfirmImpact = ConfirmImpact.None,
        DefaultParameterSetName = "UsernamePasswordSet",
        SupportsShouldProcess = false)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "IP" })]
    public class ConnectHPEiLO : DRARORO.Framework.Core.CmdletBase
    {
        #region Parameters

        private string[] m_IP = null;
        private string[] m_Username = null;
        private string[] m_Password = null;
        private PSCredential[] m_Credential = null;
        // The default of 30 sits inside the 25–1800 range, which PowerShell enforces only on
        // values actually passed.
        private uint[] m_Timeout = { 30 };
        // The default of 0 is the lowest value the 0–300 range allows.
        private uint[] m_iLOResetWaitTimeout = { 0 };
        private bool m_DisableCertificateAuthentication = false;
        private bool m_Force = false;
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;


        // Takes piped strings directly, or a property named IP, Address, HostName, Server or iLOIP
        // from piped objects. Because it is at position 0, the first bare argument is the address.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [Alias("Address", "HostName", "Server", "iLOIP")]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.DefaultIPExtension)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public String[] IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        // With IP at position 0, a call such as Connect-HPEiLO <address> user secret binds user to
        // Username and secret to Password by position. Binding those two selects this parameter
        // set.
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = true, Position = 1, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [Alias("LoginName")]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public String[] Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }

        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = true, Position = 2, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        public String[] Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        // This parameter has no position, so it must be named. Combining it with Username or
        // Password fails binding because they belong to different parameter sets.
        [Parameter(ParameterSetName = "CredentialSet", Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterSetName = "CredentialSet", ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public PSCredential[] Credential 
        {
            get { return m_Credential; }
            set { m_Credential = value; }
        }

        // ValidateRange checks every array element. For example, @(30, 2000) is rejected because
        // of 2000, while 25 and 1800 both pass. Binding by property name lets each piped object
        // carry its own Timeout.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(25, 1800)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public UInt32[] Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

        // Each element must fall within 0–300. Like Timeout, the value can come from a same-named
        // property of the piped object.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, 300)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public UInt32[] iLOResetWaitTimeout
        {
            get { return m_iLOResetWaitTimeout; }
            set { m_iLOResetWaitTimeout = value; }
        }

        // The bool field converts implicitly to and from SwitchParameter, so the value stays false
        // when the switch is omitted. The parameter is marked CmdletGlobal, unlike the Replicate
        // parameters above.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        public SwitchParameter DisableCertificateAuthentication 
        {
            get { return this.m_DisableCertificateAuthentication; }
            set { this.m_DisableCertificateAuthentication = value; }
        }
        #endregion

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return this.m_Force; }
            set { this.m_Force = value; }
        }

        #region CmdletBase Overrides

        protected override void BeginCommand(List<DRARORO.Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        protected override void EndCommand(List<DRARORO.Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            // Uses the manager created in BeginCommand; the field is null until that call.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
