/*
 * Declares the Set-HPEiLOAdministratorPassword PowerShell cmdlet. It takes iLO connections and
 * password strings, plus an output type and a force switch, and passes them to the CmdletBase
 * framework as CmdletRecord lists. As in the other setters, BeginCommand creates a
 * SecurityProtocolManager and sets the protocol, and EndCommand resets it through the same field.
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
    /// SupportsShouldProcess adds -WhatIf and -Confirm. With ConfirmImpact High, a ShouldProcess
    /// call prompts under PowerShell's default ConfirmPreference, which is also High.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOAdministratorPassword", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOAdministratorPassword : CmdletBase
    {

        #endregion Cmdlet Definition

        #region Declaration

        // Assigned in BeginCommand and used again in EndCommand, so EndCommand needs BeginCommand
        // to have run first.
        SecurityProtocolManager securityProtocolMgr;

        #endregion Declaration

        #region Cmdlet Parameters

        DRARORO.iLO.Response.Connection[] m_Connection;
        // Holds the passwords as plain strings. They can be given as an array or bound from a
        // piped object's Password property.
        string[] m_Password;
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
        /// password
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Password
        {
            // ValidateNotNullOrEmpty rejects an empty array and any null or empty element. No
            // pattern or length rule is applied here.
            get { return m_Password; }
            set { m_Password = value; }
        }

        // Used when -OutputType is omitted. Supplied values are limited to Object, RawRequest or
        // RawResponse, case-insensitively.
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
            // Converts the switch to the bool field; an absent -Force leaves m_Force false.
            set { m_Force = value; }
        }

        #endregion Cmdlet Parameters

        #region Cmdlet Outputs

        #endregion Cmdlet Outputs

        // Builds a fresh manager on each invocation before SetSecurityProctocol is called.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();           
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Throws NullReferenceException if securityProtocolMgr was never assigned by
            // BeginCommand.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
