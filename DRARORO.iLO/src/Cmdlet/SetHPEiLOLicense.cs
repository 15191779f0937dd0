/*
 * Defines a PowerShell Set cmdlet that binds one or more iLO connections and a mandatory license
 * key. OutputType and Force are options shared across the command. The class overrides only the
 * lifetime hooks. BeginCommand creates a SecurityProtocolManager, keeps it in a field and applies
 * its protocol setting. EndCommand resets the setting through that same instance, which makes the
 * order BeginCommand then EndCommand a requirement.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;


namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Set, CmdletNoun.HPEiLOLicense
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
    public class SetHPEiLOLicense : CmdletBase
    {
        // Backs the Force switch and is false unless -Force is passed.
        private bool m_Force;
        // Assigned in BeginCommand and read in EndCommand. It remains null if BeginCommand has not
        // run.
        private SecurityProtocolManager securityProtocolMgr;
        // Default returned by OutputType when the parameter is omitted. It is one of the three
        // allowed values.
        private String m_OutputType = "Object";

        #region ParameterDefinition
        // Mandatory at position 0 and fed from the pipeline. ValidateNotNullOrEmpty refuses a null
        // or empty array.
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

        // Mandatory and also bindable by property name. ValidateNotNullOrEmpty rejects null and
        // empty strings, so every supplied key must have at least one character.
        [Parameter(
            Mandatory = true,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] Key
        { get; set; }

        // Shared across the command and never taken from the pipeline. Values outside "Object",
        // "RawRequest" and "RawResponse" are rejected regardless of case.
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

        // Creates the manager and applies its protocol setting, storing it so the matching reset
        // in EndCommand hits the same object.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Reverses the BeginCommand setting and relies on securityProtocolMgr having been assigned
        // there.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
