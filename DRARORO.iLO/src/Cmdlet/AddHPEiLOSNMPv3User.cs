/*
 * Declares a PowerShell cmdlet whose parameters describe an SNMPv3 user (security name,
 * authentication and privacy protocols with their passphrases, and an optional engine ID) for one
 * or more connections, with processing left to CmdletBase. BeginCommand changes the process
 * security protocol through a SecurityProtocolManager and EndCommand restores it using the same
 * instance. Properties are bare accessors over private fields, and all input checks come from
 * PowerShell validation attributes, so wrong lengths or unlisted protocol names are rejected
 * during parameter binding.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Add, "HPEiLOSNMPv3User", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(
        MultiThreadSupport = true,
        TargetIdentifier = new String[] { "Connection" }
        )]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOSNMPv3User: CmdletBase
    {
        #region Overridden methods
        // The field must be assigned here because EndCommand calls through it without a null
        // check.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        // Restores the protocol setting changed in BeginCommand.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

        #region Parameters

        // Required, and accepted from the pipeline as objects or by property name; a null or empty
        // array, or a null element, fails validation.
        [Parameter(Mandatory = (true), Position = 0, ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (true))]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Each name must be 1 to 32 characters long, so a 33-character name fails ValidateLength
        // before the cmdlet sees it.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 32)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] SecurityName
        {
            get { return m_SecurityName; }
            set { m_SecurityName = value; }
        }
        
        // Only MD5 or SHA are allowed, matched without regard to case, so "sha" is accepted as
        // typed.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("MD5", "SHA", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] AuthenticationProtocol
        {
            get { return m_AuthenticationProtocol; }
            set { m_AuthenticationProtocol = value; }
        }
        
        // Each passphrase must be 8 to 49 characters long; a 7-character value is rejected.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(8, 49)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] AuthenticationPassphrase
        {
            get { return m_AuthenticationPassphrase; }
            set { m_AuthenticationPassphrase = value; }
        }
        
        // Mandatory, but it has no ValidateNotNullOrEmpty; the set limits each value to DES or AES
        // in any letter case.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("DES", "AES", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] PrivacyProtocol
        {
            get { return m_PrivacyProtocol; }
            set { m_PrivacyProtocol = value; }
        }
        
        // Uses the same 8-to-49 length range as the authentication passphrase, but unlike it
        // carries no ValidateNotNullOrEmpty attribute.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(8, 49)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] PrivacyPassphrase
        {
            get { return m_PrivacyPassphrase; }
            set { m_PrivacyPassphrase = value; }
        }
        
        // Optional; when supplied, each engine ID must be 10 to 64 characters long, with no
        // further format check here.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(10, 64)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] UserEngineID
        {
            get { return m_UserEngineID; }
            set { m_UserEngineID = value; }
        }
        
        // One value for the whole invocation, tagged CmdletGlobal and not read from the pipeline;
        // its field gives it the default Object.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (false), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Also CmdletGlobal; the switch state is stored in a plain Boolean field.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (false), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion

        #region Members

        private iLO.Response.Connection[] m_Connection;
        private String[] m_SecurityName;
        private String[] m_AuthenticationProtocol;
        private String[] m_AuthenticationPassphrase;
        private String[] m_PrivacyProtocol;
        private String[] m_PrivacyPassphrase;
        private String[] m_UserEngineID;
        private String m_OutputType = "Object";
        private Boolean m_Force;
        // Belongs to this cmdlet instance between BeginCommand and EndCommand.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

    }
}
