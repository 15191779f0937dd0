using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{   
    /// <summary>
    /// This Cmdlet is to Set settings of SNMP.
    /// </summary>  
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNMPAlertSetting", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOSNMPAlertSetting : CmdletBase
    {
        // A Connection to the iLO Host that the cmdlet will be applied on - Passed in from the pipeline
        private Connection[] m_Connection;  

        //Enabling SNMP alert Settings
        private string[] m_AlertEnabled;

        // This Switch is used to specify which Trap Source Identifier is used by default.
        // iLO Hostname or iLO OS Hostname
        private string[] m_TrapSourceIdentifier;

        // This Switch is used to specify wheather the iLO should sent cold start trap
        // broadcast when iLO resets.
        private string[] m_ColdStartTrapBroadcast;

        // This switch is used to specify wheather the iLO should sent SNMPv1 traps to host
        // or not   
        private string[] m_SNMPv1Trap;

        // This setting is used to specify wheather the iLO should sent OS(Windows server) Traps  
        // or not     
        private string[] m_OSTrap;

        // Specifies the web agent IP address
        private string[] m_WebAgentIPAddress;

        // Used to enable periodic Health Status Alert configuration which send Traps 
        // on daily, weekly and monthly bases.
        private string[] m_PeriodicHSATrapConfiguration;

        // Defaults to the parsed object; the ValidateNotNullOrEmpty on OutputType keeps it from
        // being set to empty.
        private string m_OutputType = "Object";

        #region INPUT PARAMETER

        /// <summary>
        /// A Connection to the iLO Host that the cmdlet will be applied on.
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }      

        /// <summary>
        /// Enabling SNMP alert Settings.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] AlertEnabled
        {
            get { return m_AlertEnabled; }
            set { m_AlertEnabled = value; }
        }

        /// <summary>
        /// This Switch is used to specify which Trap Source Identifier is used by default.
        /// iLO Hostname or iLO OS Hostname.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("iLOHostname", "OSHostname", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] TrapSourceIdentifier
        {
            get { return m_TrapSourceIdentifier; }
            set { m_TrapSourceIdentifier = value; }
        }

        /// <summary>
        /// This Switch is used to specify wheather the iLO should sent cold start trap
        /// broadcast when iLO resets.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] ColdStartTrapBroadcast
        {
            get { return m_ColdStartTrapBroadcast; }
            set { m_ColdStartTrapBroadcast = value; }
        }

        /// <summary>
        /// This switch is used to specify wheather the iLO should sent SNMPv1 traps to host
        /// or not 
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] SNMPv1Trap
        {
            get { return m_SNMPv1Trap; }
            set { m_SNMPv1Trap = value; }
        }

        /// <summary>
        /// This setting is used to specify wheather the iLO should sent OS(Windows server) Traps  
        /// or not
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] OSTrap
        {
            get { return m_OSTrap; }
            set { m_OSTrap = value; }
        }

        /// <summary>
        /// Specifies the web agent IP address.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateLength(0, 50)]
        [ValidateNotNull]
        [AllowEmptyString]
        public string[] WebAgentIPAddress
        {
            get { return m_WebAgentIPAddress; }
            set { m_WebAgentIPAddress = value; }
        }

        /// <summary>
        /// Used to enable periodic Health Status Alert configuration which send Traps 
        /// on daily, weekly and monthly bases.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Disabled", "Daily", "Weekly", "Monthly", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] PeriodicHSATrapConfiguration
        {
            get { return m_PeriodicHSATrapConfiguration; }
            set { m_PeriodicHSATrapConfiguration = value; }
        }

        // CmdletGlobal: one output mode for the whole run, not replicated per record.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        #region CMDLET-DEFAULT-FUNCTIONS

        //Initializing and setting security protocol
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Begin the processing.
        /// </summary>
        /// <param name="lstCmdletRecord">Collection of Cmdlet Records generated from the Pipeline/Parameter set binding</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {          
            // Set once before any record is sent; EndCommand puts back the protocol that was in
            // use.
            securityProtocolMgr =new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
      
        /// <summary>
        /// End the processing.
        /// </summary>
        /// <param name="lstCmdletRecord">Collection of Cmdlet Records generated from the Pipeline/Parameter set binding</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Needs BeginCommand to have run first; otherwise securityProtocolMgr is null here.
            securityProtocolMgr.ResetSecurityProtocol();
        }      

        #endregion
    }
}
