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
   /// This Cmdlet is to Set Alert Destination settings of SNMP.
   /// In RIBCL this Cmdlets supports 0x01, 0x02 and 0x03 Destination ID only.
   /// </summary> 
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNMPAlertDestination", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]

    public class SetHPEiLOSNMPAlertDestination : CmdletBase
    {
        // A Connection to the iLO Host that the cmdlet will be applied on - Passed in from the pipeline
        private Connection[] m_Connection;

        // Required - The ID of the Alert Destination entry to modify
        private uint[] m_ID;

        // Destination IP address or FQDN / hostname for SNMP alerts
        private string[] m_AlertDestination;

        // SNMP trap protocol that iLO uses to send traps. This setting determines the protocol that
        // will be used to send v3 install traps.
        private string[] m_AlertProtocol;

        // An SNMPv1 community string that iLO sends with SNMP traps
        private string[] m_TrapCommunity;

        // SNMP trap version that iLO uses to send traps
        private string[] m_TrapCommunityVersion;

        // A SNMPv3 user login name that iLO sends with SNMP traps
        private string[] m_SNMPv3User;


        // Store the of type array of bool Force value of Force parameter type of bool.
        private bool m_Force;
        //Initializing and setting security protocol
        SecurityProtocolManager securityProtocolMgr;

        // Defaults to the parsed object; RawRequest and RawResponse are the other allowed values.
        private string m_OutputType = "Object";

        #region INPUT PARAMETER

        // Replicate handling spreads array values across records; each record is sent over one
        // Connection.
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
        /// The ID of the Alert Destination entry to modify.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, 8)]
        // Required - The ID of the Alert Destination entry to modify
        public uint[] ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Destination IP address or FQDN / hostname for SNMP alerts.
        /// Mapped to Destination (RIBCL)
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        // Destination IP address or FQDN / hostname for SNMP alerts
        public string[] AlertDestination
        {
            get { return m_AlertDestination; }
            set { m_AlertDestination = value; }
        }

        /// <summary>
        /// SNMP trap protocol that iLO uses to send traps. This setting determines the protocol that
        /// will be used to send v3 install traps.
        /// Mapped to Protocol (RIBCL)
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("SNMPv1Trap", "SNMPv3Trap", "SNMPv3Inform", IgnoreCase = true)]
        // SNMP trap protocol that iLO uses to send traps. This setting determines the protocol that
        // will be used to send v3 install traps.
        public string[] AlertProtocol
        {
            get { return m_AlertProtocol; }
            set { m_AlertProtocol = value; }
        }

        /// <summary>
        /// An SNMPv1 community string that iLO sends with SNMP traps.
        /// Mapped to Trapcommunity (RIBCL)
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        // An SNMPv1 community string that iLO sends with SNMP traps
        public string[] TrapCommunity
        {
            get { return m_TrapCommunity; }
            set { m_TrapCommunity = value; }
        }

        /// <summary>
        /// SNMP trap version that iLO uses to send traps.
        /// Mapped to TrapcommunityVersion (RIBCL)
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        // SNMP trap version that iLO uses to send traps
        public string[] TrapCommunityVersion
        {
            get { return m_TrapCommunityVersion; }
            set { m_TrapCommunityVersion = value; }
        }

        /// <summary>
        /// A SNMPv3 user login name that iLO sends with SNMP traps.
        /// Mapped to V3User (RIBCL)
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        // A SNMPv3 user login name that iLO sends with SNMP traps
        public string[] SNMPv3User
        {
            get { return m_SNMPv3User; }
            set { m_SNMPv3User = value; }
        }

        // CmdletGlobal: one value for the whole run, not one per record.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // A switch stored as bool; it is not read anywhere in this class.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion

        #region CMDLET-DEFAULT-FUNCTIONS

        /// <summary>
        /// Begin the processing.
        /// </summary>
        /// <param name="lstCmdletRecord">Collection of Cmdlet Records generated from the Pipeline/Parameter set binding</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {          
            // Set once for the whole command before any record is handled; EndCommand restores it.
            securityProtocolMgr =new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Overriden Initialize method that should be overriden from the inherited class. This is invoked once per cmdlet record in BeginProcessing.
        /// Do any last minute initialization here which needs to happen before the Execute method.
        /// </summary>
        /// <param name="cmdletRecord">An instance of CmdletRecord containing the parameters passed by the user/bound from the pipeline.</param>
        /// <returns>True if the method was successful / false / exception on failure</returns>        
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
           
            // Cast with "as", so a record without a Connection gives null here and fails on the
            // first use inside the try, and the catch then fails again reading
            // connection.ConnectedVia.
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {
                CommunicationProtocolType commType = connection.ConnectionType;
                switch (commType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            #region RIBCL
                            // RIBCL takes the community and its version as a pair, so giving only
                            // TrapCommunityVersion is rejected with a message naming both
                            // parameters.
                            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()) && !cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()))
                            {
                                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString() + "," + CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()));
                            }
                            // The mirror case: TrapCommunity alone is rejected the same way, so
                            // both are given or neither is.
                            if (!(cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString())) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()))
                            {
                                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString() + "," + CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()));
                            }

                            // The ID is matched by its string form, so only 1, 2 and 3 are
                            // handled; IDs 4 to 8 pass ValidateRange but fall through here with no
                            // numbered key added.
                            switch (cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.ID.ToString()].ToString())
                            {
                                // Each case copies the generic values to keys numbered for that
                                // destination slot; the generic keys stay in the record as well.
                                case "1":
                                    {
                                        // Adding AlertDestination with datatype object to cmdletRecord.Parameters
                                        //Check if Alert Destination is provided by user then to set destination 1

                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()))
                                        {
                                           
                                            // Only copied when the user gave AlertDestination, so
                                            // an unset destination is never overwritten; an empty
                                            // string is allowed and copied as given.
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.Destination1.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()];
                                        }
                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()))
                                        {
                                           
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.Trapcommunity1.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()];
                                        }
                                        //Check if Trap Community Version is provided by user then to set Trap Community Version 1

                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()))
                                        {
                                           
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapcommunityVersion1.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()];
                                            
                                        }

                                        break;
                                    }
                                // Same mapping as slot 1 but to the keys numbered 2; a new slot
                                // needs the same three copies.
                                case "2":
                                    {

                                        // Adding AlertDestination with datatype object to cmdletRecord.Parameters
                                        //Check if Alert Destination is provided by user then to set destination 2
                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()))
                                        {
                                            
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.Destination2.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()];
                                          
                                        }
                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()))
                                        {
                                           
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.Trapcommunity2.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()];
                                            
                                        }
                                        //Check if Trap Community Version is provided by user then to set Trap Community Version 2

                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()))
                                        {
                                            
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapcommunityVersion2.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()];
                                           
                                        }

                                        break;
                                    }
                                // Same mapping as slot 1 but to the keys numbered 3.
                                case "3":
                                    {
                                        

                                        // Adding AlertDestination with datatype object to cmdletRecord.Parameters
  

                                        //Check if Alert Destination is provided by user then to set destination 3
                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()))
                                        {
                                         
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.Destination3.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()];

                                        }
                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()))
                                        {
                                           
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.Trapcommunity3.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapCommunity.ToString()];
                                        }
                                        //Check if Trap Community Version is provided by user then to set Trap Community Version 3

                                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()))
                                        {
                                            
                                            cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapcommunityVersion3.ToString()] = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.TrapCommunityVersion.ToString()];
                                           
                                        }
                                        break;
                                    }
                            }
                            // AlertProtocol and SNMPv3User are not mapped on RIBCL; they reach
                            // only the Redfish path.
                            break;
                            #endregion
                        }

                    // On Redfish no pairing of community and version is checked, and no per-slot
                    // keys are made; the ID is passed as it stands.
                    case CommunicationProtocolType.Redfish:
                        {
                            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()))
                            {
                                // ToString on the bound value; an empty string passes
                                // ValidateNotNull because AllowEmptyString is set.
                                string strAlertDestination = cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()].ToString();
                                // Empty or whitespace is turned into a single space, so clearing
                                // the destination still sends a value instead of an empty one. For
                                // example, "" or "   " both become " ".
                                if (string.IsNullOrWhiteSpace(strAlertDestination))
                                    cmdletRecord.Parameters[CmdletParameter.SNMPAlertDestination.AlertDestination.ToString()] = " ";
                                
                            }
                            break;
                        }

                }
                // Reached for any other connection type as well, with no change to the record.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // The full message, inner exception and stack trace go only to the log; the
                // rethrow carries just ex.Message.
                string innermsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, innermsg);
                // Every failure, including the missing-parameter errors above, is rethrown tied to
                // the host this connection went through.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Restores the protocol set in BeginCommand; it relies on BeginCommand having run, or
        // securityProtocolMgr is null.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Reseting to original security protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
