/*
 * Declares the Set-HPEiLOBatteryBackUpUnit PowerShell cmdlet. It binds iLO connections and one of
 * three power supply action names per target, plus an output type and a force switch, and passes
 * them to the CmdletBase framework as CmdletRecord lists. BeginCommand creates a
 * SecurityProtocolManager and sets the protocol. EndCommand resets it through the same shared
 * field, so BeginCommand must run before EndCommand.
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
    /// SupportsShouldProcess is false, so no -WhatIf or -Confirm parameters are generated.
    /// Connection is the framework's target identifier.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOBatteryBackUpUnit", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOBatteryBackUpUnit : CmdletBase
    {

        #endregion Cmdlet Definition

        #region Declaration

        // Assigned only in BeginCommand and read again in EndCommand.
        SecurityProtocolManager securityProtocolMgr;

        #endregion Declaration

        #region Cmdlet Parameters

        DRARORO.iLO.Response.Connection[] m_Connection;
        // Backing field for the action names. Each element has already passed the ValidateSet on
        // the property when it is stored.
        string[] m_BbuPowerSupplyAction;
        bool m_Force ;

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

        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("DoNothing", "MomentaryPowerButtonPress", "HostShutdown", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] BbuPowerSupplyAction
        {
            // Only DoNothing, MomentaryPowerButtonPress or HostShutdown bind, in any casing, so
            // "hostshutdown" is accepted and "Shutdown" is rejected. An empty array or a null
            // element is refused by ValidateNotNullOrEmpty.
            get { return m_BbuPowerSupplyAction; }
            set { m_BbuPowerSupplyAction = value; }
        }

        // Kept as "Object" unless -OutputType supplies RawRequest or RawResponse.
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
            // Converts the switch to the bool field; an absent -Force leaves it false.
            set { m_Force = value; }
        }
        #endregion Cmdlet Parameters

        #region Cmdlet Outputs

        #endregion Cmdlet Outputs

        // Creates a fresh manager on every invocation and sets the protocol before records are
        // handled.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
    
        }
      
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Depends on BeginCommand having set securityProtocolMgr; otherwise this call throws
            // NullReferenceException.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
