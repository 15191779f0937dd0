/*
 * Defines a PowerShell Set cmdlet that binds one or more iLO connections and a required default
 * language code. OutputType and Force are options shared across the whole command. The class
 * overrides only the command's lifetime hooks. BeginCommand creates a SecurityProtocolManager,
 * stores it in a field and applies its protocol setting. EndCommand resets the setting through
 * that same instance, so BeginCommand must run before EndCommand.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Set, CmdletNoun.HPEiLOLanguage
        , SupportsShouldProcess = false
        , ConfirmImpact = ConfirmImpact.None
        , SupportsPaging = false
        , SupportsTransactions = false
        , RemotingCapability = RemotingCapability.None
    ),
    CmdletCustom(
        MultiThreadSupport = true,
        TargetIdentifier = new string[]{"Connection"}
    ),
    Product(
        Company = "DRARORO",
        Device = "iLO"
    )]
    public class SetHPEiLOLanguage : CmdletBase
    {
        // Backs the Force switch and is false unless -Force is given.
        private bool m_Force;
        // Null until BeginCommand assigns it. EndCommand uses this exact instance to reset the
        // protocol setting.
        private SecurityProtocolManager securityProtocolMgr;
        // Default for OutputType. It falls inside the allowed set, so leaving -OutputType out
        // yields "Object".
        private String m_OutputType = "Object";

        #region ParameterDefinition
        // Mandatory at position 0 and accepts piped objects. A null or empty array is rejected
        // before any method here runs.
        [Parameter(
            Mandatory = true,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false,
            Position = 0
        ),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public Connection[] Connection
        { get; set; }

        // Mandatory, and can also be bound as -LanguageID through the alias. Only "ja", "ch" or
        // "en" pass, in any case. For example, "EN" is accepted and "de" is rejected.
        [Parameter(
            Mandatory = true,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        Alias(new String[]{"LanguageID"}),
        ValidateSet("ja", "ch", "en", IgnoreCase = true),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ), 
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] DefaultLanguage
        { get; set; }

        // Not pipeline-bound and shared across the command. Only the three listed values are
        // allowed, compared without regard to case.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
        ),
        ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ), 
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal
        )]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
        ),
        ValueExtensibilityType(
            ExtensibilityType.None
        ), 
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal
        )]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value;}
        }

        #endregion ParameterDefinition

        // Applies the protocol setting and keeps the manager so EndCommand can reverse it on the
        // same object.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Resets what BeginCommand applied. It throws if securityProtocolMgr was never assigned.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
