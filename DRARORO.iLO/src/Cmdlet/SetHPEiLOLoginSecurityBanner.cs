/*
 * Defines a PowerShell Set cmdlet that binds one or more iLO connections with an optional Yes/No
 * flag and a message text for the login banner. Unlike its sibling Set cmdlets, it declares no
 * Force switch. BeginCommand creates a SecurityProtocolManager, stores it and applies its protocol
 * setting. EndCommand resets the setting through the stored instance, so BeginCommand has to run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;


namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Set, CmdletNoun.HPEiLOLoginSecurityBanner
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
    public class SetHPEiLOLoginSecurityBanner : CmdletBase
    {
        // Null until BeginCommand runs. EndCommand calls ResetSecurityProtocol on this same
        // instance.
        private SecurityProtocolManager securityProtocolMgr;
        // Default for OutputType, and a member of its allowed set, so omitting the parameter
        // yields "Object".
        private String m_OutputType = "Object";

        #region ParameterDefinition
        // Mandatory at position 0 and bound from the pipeline. A null or empty array fails
        // validation.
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

        // Accepts only "Yes" or "No" in any case. For example, "NO" passes and "off" is rejected.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateSet("Yes", "No", IgnoreCase = true),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] SecurityMessageEnabled
        { get; set; }

        // Empty strings are allowed and null is rejected. Unlike the Kerberos text parameters, no
        // length limit is declared here.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateNotNull,
        AllowEmptyString,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] SecurityMessageText
        { get; set; }

        // Limited to the three listed values, compared case-insensitively, and applied to the
        // whole command.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
        ),
        ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true),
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

        #endregion ParameterDefinition

        // Applies the protocol setting and keeps the manager for the matching reset in EndCommand.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Undoes the setting applied by BeginCommand, using the instance stored in
        // securityProtocolMgr.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
