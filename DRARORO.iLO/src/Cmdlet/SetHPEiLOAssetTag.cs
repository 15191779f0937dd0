/*
 * Declares the Set-HPEiLOAssetTag PowerShell cmdlet. It binds iLO connections and asset tag
 * strings, plus an output type and a force switch, and passes them to the CmdletBase framework as
 * CmdletRecord lists. BeginCommand creates a SecurityProtocolManager and sets the protocol.
 * EndCommand resets it through the same field, so BeginCommand must run before EndCommand.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Management.Automation;


namespace DRARORO.iLO.Cmdlet
{
    #region Cmdlet Definition

    /// <summary>
    /// SupportsShouldProcess is false, so no -WhatIf or -Confirm parameters exist. Connection is
    /// named as the framework's target identifier.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOAssetTag", SupportsShouldProcess = false , ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOAssetTag : CmdletBase
    {
        #endregion Cmdlet Definition

        #region Declaration

        // Stays null until BeginCommand runs; EndCommand reads it afterwards.
        SecurityProtocolManager securityProtocolMgr;

        #endregion Declaration

        #region Cmdlet Parameters

        DRARORO.iLO.Response.Connection[] m_Connection;
        // Unlike the other string parameters here, it may hold empty strings, which
        // AllowEmptyString permits even though the parameter is mandatory.
        string[] m_AssetTag;
        bool m_Force;

        /// <summary>
        /// The ILO Connection object
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// The asset tag
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNull()]
        [ValidatePattern("^[\\ -\\~]*$")]
        [ValidateLength(0,32)]
        [AllowEmptyString()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AssetTag
        {
            // The regex ^[\ -\~]*$ allows only characters from space through tilde, which is
            // printable ASCII, and ValidateLength caps each element at 32 characters. For example,
            // "Rack 12-A" passes, "" passes because * matches zero characters, a value containing
            // a tab fails, and a 33-character value fails. ValidateNotNull still rejects null
            // elements.
            get { return m_AssetTag; }
            set { m_AssetTag = value; }
        }
        // Used when -OutputType is omitted. Only Object, RawRequest or RawResponse are accepted,
        // case-insensitively.
        private string m_OutputType = "Object";

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            // Stores the switch as a bool through SwitchParameter's implicit conversion; it is
            // false when -Force is absent.
            set { m_Force = value; }
        }

        #endregion Cmdlet Parameters

        #region Cmdlet Outputs

        #endregion Cmdlet Outputs

        // A new manager is created per invocation before SetSecurityProctocol is called.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();

        }
    
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Throws NullReferenceException if BeginCommand did not assign securityProtocolMgr.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
