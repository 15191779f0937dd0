/*
 * Declares a PowerShell cmdlet whose parameters describe SNMP alert destinations (destination,
 * trap protocol, community, SNMPv3 user) for one or more connections, with the processing of them
 * left to CmdletBase. BeginCommand changes the process security protocol through a
 * SecurityProtocolManager and EndCommand restores it, so the manager created in the first call is
 * the one the second call uses. Each parameter property only reads and writes its private field,
 * and input rules come from the standard PowerShell validation attributes.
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
    [Cmdlet(VerbsCommon.Add, "HPEiLOSNMPAlertDestination", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(
        MultiThreadSupport = true,
        TargetIdentifier = new String[] { "Connection" }
        )]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOSNMPAlertDestination: CmdletBase
    {
        #region Overridden methods
        // The manager must be created here before the protocol is applied, because EndCommand
        // calls through the same field and would hit a null reference if this step were skipped.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        // Undoes the change made in BeginCommand, using the same manager instance.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

        #region Parameters

        // Required, and bound from the pipeline either as whole objects or by property name;
        // ValidateNotNullOrEmpty rejects a null or empty array and any null element.
        [Parameter(Mandatory = (true), Position = 0, ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (true))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        
        // Required; each destination string must be non-null and non-empty, but its format is not
        // checked here.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] AlertDestination
        {
            get { return m_AlertDestination; }
            set { m_AlertDestination = value; }
        }
        
        // Optional; ValidateSet accepts only the three trap kinds listed and ignores case, so
        // "snmpv3inform" passes as given.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("SNMPv1Trap", "SNMPv3Trap", "SNMPv3Inform", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] AlertProtocol
        {
            get { return m_AlertProtocol; }
            set { m_AlertProtocol = value; }
        }
        
        // Optional, but when supplied every community string must be non-null and non-empty.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] TrapCommunity
        {
            get { return m_TrapCommunity; }
            set { m_TrapCommunity = value; }
        }
        
        // Unlike the other optional string arrays, this one has no ValidateNotNullOrEmpty, so
        // empty strings are accepted at binding.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] SNMPv3User
        {
            get { return m_SNMPv3User; }
            set { m_SNMPv3User = value; }
        }
        
        // A single value for the whole invocation, tagged CmdletGlobal instead of Replicate, and
        // never taken from the pipeline.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (false), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Also tagged CmdletGlobal; the switch state is kept in a plain Boolean field.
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
        private String[] m_AlertDestination;
        private String[] m_AlertProtocol;
        private String[] m_TrapCommunity;
        private String[] m_SNMPv3User;
        // Gives OutputType the value Object when the parameter is not supplied.
        private String m_OutputType = "Object";
        private Boolean m_Force;
        // Created in BeginCommand and used again in EndCommand.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion
    }
}
