/*
 * Sets iLO SNMP settings through a PowerShell cmdlet and reshapes each cmdlet record before it is
 * processed further. BeginCommand and EndCommand set and then reset the process security protocol
 * through one shared SecurityProtocolManager. For Redfish connections, ValidateCmdletRecord hands
 * the record to SetRedfishParameterValue, which merges the three separate read community
 * parameters into one three-slot ReadCommunity array. When only some of the three are given, the
 * missing slots are filled from the device's current SNMP setting, which is fetched with a GET.
 * Records for other connection types pass through unchanged. Errors are logged against the
 * record's connection and rethrown.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System.Net;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Represents cmdlet Set-HPEiLOSNMPSetting that is used to set the SNMP setting.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNMPSetting", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false, SupportsShouldProcess = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class SetHPEiLOSNMPSetting : CmdletBase
    {

        #region Parameters

        /// <summary> Gets or sets the Connection Object from New-HPEiLOConnection cmdlet. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary> Gets or sets the SNMPConnectedVia value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(new string[] { "AgentlessManagement", "SNMPPass-Through" }, IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SNMPConnectedVia
        {
            get { return m_SNMPConnectedVia; }
            set { m_SNMPConnectedVia = value; }
        }

        /// <summary> Gets or sets the SystemLocation value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 49)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SystemLocation
        {
            // ValidateNotNull together with AllowEmptyString accepts an empty string but rejects
            // null. The length must be between 0 and 49 characters.
            get { return m_SystemLocation; }
            set { m_SystemLocation = value; }
        }

        /// <summary> Gets or sets the SystemContact value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 49)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SystemContact
        {
            get { return m_SystemContact; }
            set { m_SystemContact = value; }
        }

        /// <summary> Gets or sets the SystemRole value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 64)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SystemRole
        {
            get { return m_SystemRole; }
            set { m_SystemRole = value; }
        }

        /// <summary> Gets or sets the SystemRoleDetail value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 512)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SystemRoleDetail
        {
            get { return m_SystemRoleDetail; }
            set { m_SystemRoleDetail = value; }
        }

        /// <summary> Gets or sets the ReadCommunity1 value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 49)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] ReadCommunity1
        {
            // An empty string counts as supplied. SetRedfishParameterValue keeps it as "" and does
            // not replace it with the device's current value, which is how a caller can set this
            // community to empty.
            get { return m_ReadCommunity1; }
            set { m_ReadCommunity1 = value; }
        }

        /// <summary> Gets or sets the ReadCommunity2 value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 49)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] ReadCommunity2
        {
            get { return m_ReadCommunity2; }
            set { m_ReadCommunity2 = value; }
        }

        /// <summary> Gets or sets the ReadCommunity3 value. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ValidateLength(0, 49)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] ReadCommunity3
        {
            get { return m_ReadCommunity3; }
            set { m_ReadCommunity3 = value; }
        }

        /// <summary> Gets or sets the output type </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion parameters

        #region Local variables

        private Connection[] m_Connection;
        private string[] m_SNMPConnectedVia;
        private string[] m_SystemLocation;
        private string[] m_SystemContact;
        private string[] m_SystemRole;
        private string[] m_SystemRoleDetail;
        private string[] m_ReadCommunity1;
        private string[] m_ReadCommunity2;
        private string[] m_ReadCommunity3;
        private string m_OutputType = "Object";
        // This is the type name looked up in the Redfish resource directory to find the URL of the
        // SNMP service resource.
        private string ODataType = "HpeiLOSnmpService";
        // This is assigned in BeginCommand and used in EndCommand, so the two must run in that
        // order on the same cmdlet instance.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion
        #region Method Implementation

        #region Protected Methods

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is set once before any record is validated or any request is
            // sent.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // The method name is used to tag the Begin and End log entries.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);

                CommunicationProtocolType connectionType = connection.ConnectionType;
                // Only the Redfish case reshapes parameters. Any other connection type falls to
                // default and the record is left as it is.
                switch (connectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        SetRedfishParameterValue(cmdletRecord);
                        break;
                    default:
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // The successful result carries null as its payload, not the record. The changes
                // made by SetRedfishParameterValue are written into cmdletRecord.Parameters in
                // place.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // The message, inner exception and stack trace are logged on separate lines before
                // the error is rethrown with the connection attached.
                string logData = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, logData);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }

        }

        // Produces a ReadCommunity entry holding exactly three strings, one per slot. When
        // ReadCommunity1 to ReadCommunity3 are all present, it copies them in order without
        // contacting the device. When some are present, it leaves the missing slots null, reads
        // the current SNMP setting from the device, and fills each null slot from the same index
        // of the device's ReadCommunities. When none are present, it adds no ReadCommunity entry.
        private void SetRedfishParameterValue(CmdletRecord cmdletRecord)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            // Slots 0, 1 and 2 match ReadCommunity1, ReadCommunity2 and ReadCommunity3. A new
            // array starts with all slots null, and null is the marker for a slot still to be
            // filled from the device.
            string[] readComm = new string[3];
            
            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);

            // When all three values are supplied, no request is needed, because every slot is set
            // by the caller.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity1.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity2.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity3.ToString()))
            {
                readComm[0] = cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity1.ToString()].ToString();
                readComm[1] = cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity2.ToString()].ToString();
                readComm[2] = cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity3.ToString()].ToString();
                cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity.ToString()] = readComm;
            }
            else if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity1.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity2.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity3.ToString()))
            {
                // This is reached when at least one community but not all three was supplied. Each
                // slot gets the caller's value, or null for later backfill.
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity1.ToString()))
                {
                    readComm[0] = cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity1.ToString()].ToString();
                }
                else
                {
                    readComm[0] = null;
                }
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity2.ToString()))
                {
                    readComm[1] = cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity2.ToString()].ToString();
                }
                else
                {
                    readComm[1] = null;
                }
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPSetting.ReadCommunity3.ToString()))
                {
                    readComm[2] = cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity3.ToString()].ToString();
                }
                else
                {
                    readComm[2] = null;
                }
                // On the Redfish path the connection is cast to RedfishConnection so that its
                // Session can authenticate the GET request.
                DRARORO.iLO.Response.Redfish.RedfishConnection redfishConnection = connection as DRARORO.iLO.Response.Redfish.RedfishConnection;
                List<RISRequest> requestList = new List<RISRequest>();
                RISConnector redfishConnector = new RISConnector(DRARORO.Framework.Logging.Logger.GetLog4NetInstance(), DRARORO.Framework.Logging.Logger.IsLoggingEnabled());

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Getting existing SNMP setting.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // The SNMP service URL is found through the resource directory instead of a fixed
                // path. An empty or null result stops the command with an error before any request
                // is sent.
                string odataid = Utility.GetODataIdFromResourceDirectory(redfishConnector, redfishConnection, ODataType, string.Empty);
                if (string.IsNullOrEmpty(odataid))
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
                }
                // Exactly one request is queued, so responseList[0] below is its response.
                requestList.Add(new RISRequest(redfishConnection.Session, odataid, DRARORO.Data.iLOConnector.HTTP.HttpMethodType.GET, DRARORO.Data.iLOConnector.HTTP.TargetURLType.RedfishURL));
                var responseList = redfishConnector.SendRequest(requestList, DRARORO.Data.iLOConnector.ExecutionContext.PowerShell);
                // If the GET does not return OK, the command stops so the unfilled slots are never
                // sent as nulls.
                if (responseList[0].HttpStatusCode == HttpStatusCode.OK)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Retrieved existing SNMP setting.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                    var content = responseList[0];
                    // The JSON body of the response is deserialized into SNMPSetting so that its
                    // existing ReadCommunities can be read.
                    SNMPSetting sSSPDetails = JsonConvert.DeserializeObject<SNMPSetting>(content.ResponseData);
                    // For example, with only ReadCommunity2 = "x" given and existing communities
                    // ["a", "b", "c"], readComm goes from [null, "x", null] to ["a", "x", "c"].
                    for (int i = 0; i < readComm.Length; i++)
                    {
                        if (readComm[i] == null)
                        {
                            readComm[i] = sSSPDetails.ReadCommunities[i];
                        }
                    }
                }
                else
                {
                    // Any status other than OK ends the command here with an error.
                    throw ErrorHandler.GetException("Unable to retrieve the existing SNMP setting.");
                }
                
                // This writes the merged array under the single ReadCommunity key, next to the
                // three separate ReadCommunity entries already in the record.
                cmdletRecord.Parameters[CmdletParameter.SNMPSetting.ReadCommunity.ToString()] = readComm;
            }
            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This resets the protocol set in BeginCommand, using the manager instance created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion protected methods

        #endregion method implementation
    }
}
