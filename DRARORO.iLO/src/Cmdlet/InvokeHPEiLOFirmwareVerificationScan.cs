/*
 * Checks the firmware integrity scan state on iLO controllers over Redfish and waits for a new
 * scan result. For each connection, ValidateCmdletRecord reads the UpdateService resource,
 * filtered by a select query, and stores the current LastScanTime in the record's CustomData as a
 * baseline. ProcessOutput then calls PollScanResult, which reads the same resource every two
 * seconds until the scan time differs from that baseline or ScanTimeout seconds pass. The result
 * is a FirmwareVerificationScanResult, the failing request's ReturnStatus, or a WARNING status
 * when time runs out. RIBCL connections pass through both steps without any request, and
 * BeginCommand and EndCommand set and reset the security protocol around the whole run.
 */
using System;
using System.Net;
using System.Management.Automation;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;

using DRARORO.Framework.Logging;
using DRARORO.Framework.Core;
using DRARORO.Framework;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using Log = DRARORO.Framework.Logging;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;

using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication.Redfish.Common;




namespace DRARORO.iLO.Cmdlet
{
    #region InvokeFirmwareVerificationScan

    [Cmdlet(VerbsLifecycle.Invoke, "HPEiLOFirmwareVerificationScan")]

    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class InvokeHPEiLOFirmwareVerificationScan : CmdletBase
    {
        #region local variables
        // Backing store for the Connection parameter; the code reads each connection from the
        // record's Parameters rather than from this array.
        private DRARORO.iLO.Response.Connection[] m_Connection;
        // Default of 30 seconds used when no ScanTimeout is given; ValidateRange keeps user values
        // between 10 and 100, and PollScanResult treats the value as a wall-clock limit in
        // seconds.
        private uint[] m_ScanTimeout = new uint[] { 30 };
        private string m_OutputType = CmdletOutputType.Object;

        // Resource type name passed to the resource directory lookup that yields the UpdateService
        // URL.
        string ODataType = "UpdateService";
        // Appended to the resolved URL so the GET returns only the three firmware integrity
        // properties that FirmwareVerificationScan deserializes: scan time, scan result and failed
        // image URI.
        string getLastScanTimeQuery = "?$select=Oem.Draroro.FirmwareIntegrity.LastScanTime,Oem.Draroro.FirmwareIntegrity.LastScanResult,Oem.Draroro.FirmwareIntegrity.LastFailedImageUri";

        #endregion

        #region Input Parameters

        ///<summary>
        /// <para type="description">Connection object/object array returned by Connect-HPEiLO/Connect-HPEiLOIS cmdlets</para>
        ///</summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }

        ///<summary>
        /// <para type="description">To specify FirmwareVerificationScan timeout in seconds</para>
        ///</summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ValidateRange(10, 100)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public uint[] ScanTimeout { get { return m_ScanTimeout; } set { m_ScanTimeout = value; } }

        ///<summary>
        /// <para type="description">To Specify the Output of the Cmdlet.
        /// Object => PSObject output.
        /// RawRequest => Raw Request
        /// RawResponse => Raw Response</para>
        /// </summary>
        [ValidateSet((CmdletOutputType.Object), (CmdletOutputType.RawRequest), (CmdletOutputType.RawResponse), IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }

        #endregion

        #region BeginProcessing
        // Created in BeginCommand and reset in EndCommand, so the protocol setting covers every
        // record processed between the two calls.
        SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        #endregion

        #region ValidateCmdletRecord
        // Records the baseline scan time that PollScanResult later compares against. It returns
        // (true, null) on success and for RIBCL, and (false, ReturnStatus) when the Redfish GET
        // does not return 200.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            bool isOperationSuccess = true;
            ReturnStatus returnStatus = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Retrieving last run time scan", Logger.Level.INFO, cmdletRecord, true);

                            var response = GetFirmwareScanInfo(cmdletRecord);
                            // A null Item1 means the GET did not return 200, and Item2 then
                            // carries the status to report.
                            if (response.Item1 != null)
                            {
                                // ScanTime may itself be null when the controller reports no scan
                                // yet; PollScanResult turns a null here into a null baseline.
                                cmdletRecord.CustomData.Add("LastScanTime", response.Item1.ScanTime);
                            }
                            else
                            {
                                isOperationSuccess = false;
                                returnStatus = response.Item2;
                                // Leaves the switch early, with the same effect as the break after
                                // the if/else.
                                break;
                            }
                            
                        break;
                    case CommunicationProtocolType.RIBCL:
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
                return new Tuple<bool, object>(isOperationSuccess, returnStatus);
            }
            catch (Exception ex)
            {
                // Logs message, inner exception and stack trace, then rethrows a framework
                // exception built only from the message.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        #endregion

        #region ProcessOutput
        // Returns output unchanged when it is not null; otherwise it polls for the scan result.
        // RIBCL connections return null.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            object result = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Polling the iLO to get new scan time", Logger.Level.INFO, cmdletRecord, true);
                        // Polling happens only when no output was passed in.
                        if (output == null)
                            result = PollScanResult(cmdletRecord);
                        else
                            result = output;
                        break;
                    case CommunicationProtocolType.RIBCL:
                        break;

                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
                return result;

            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        #endregion

        #region Private Methods

        // Resolves the UpdateService URL on every call, so each poll repeats the lookup as well as
        // the GET. It throws when the lookup returns null or empty. On HTTP 200 it returns the
        // deserialized object with a null status; otherwise it returns a null object with a
        // ReturnStatus built from the response.
        private Tuple<FirmwareVerificationScan, ReturnStatus> GetFirmwareScanInfo(CmdletRecord cmdletRecord)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            RISRequest request = null;
            RISResponse response = null;
            ReturnStatus returnStatus = null;
            FirmwareVerificationScan deserializedResponse = null;

            RISConnector _rc = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());

            // The as-cast yields null when the stored connection is not a RedfishConnection.
            Response.Redfish.RedfishConnection redfishConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Redfish.RedfishConnection;

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Getting url value from resource instance.", Logger.Level.INFO, cmdletRecord);

            //Get Odata id 
            string resourceUrl = Utility.GetODataIdFromResourceDirectory(_rc, redfishConnection, ODataType, string.Empty, null);
            if (string.IsNullOrEmpty(resourceUrl))
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }
            // The query string is appended directly, so the resolved URL must not already carry a
            // query.
            resourceUrl += getLastScanTimeQuery;
            request = new RISRequest(redfishConnection.Session, resourceUrl, HttpMethodType.GET);


            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Sending Redfish request.", Logger.Level.INFO, cmdletRecord);
            response = _rc.SendRequest(request);

            // Only 200 counts as success; any other status code, including other 2xx codes, is
            // reported through a ReturnStatus.
            if (response.HttpStatusCode == HttpStatusCode.OK)
            {
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Retrieving firmware verification last scan time", Logger.Level.INFO, cmdletRecord);
                deserializedResponse = JsonConvert.DeserializeObject<FirmwareVerificationScan>(response.ResponseData);
            }
            else
            {
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Unable to retrieve firmware verification last scan time", Logger.Level.INFO, cmdletRecord);
                returnStatus = Communication.Redfish.Common.RedfishUtil.GetReturnStatus(response, cmdletRecord);
            }
            return new Tuple<FirmwareVerificationScan, ReturnStatus>(deserializedResponse, returnStatus);
        }

        // Waits until the controller reports a scan time different from the baseline in
        // CustomData. It returns the request's ReturnStatus when a GET fails, a
        // FirmwareVerificationScanResult when a new time appears, and a WARNING ReturnStatus when
        // the timeout passes first.
        private object PollScanResult(CmdletRecord cmdletRecord)
        {
            bool loop = true;
            object results = null;
            FirmwareVerificationScan deserializedResult = null;

            // The parameter value is converted through its string form; the default array { 30 }
            // yields 30.
            uint timeout = Convert.ToUInt32(cmdletRecord.Parameters["ScanTimeout"].ToString());
            // A null LastScanTime stays null, so polling continues until the controller reports
            // any real scan time.
            DateTime? lastScanTime = cmdletRecord.CustomData["LastScanTime"] == null ? (DateTime?)null : Convert.ToDateTime(cmdletRecord.CustomData["LastScanTime"]);
            Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            // The start is measured with local wall-clock time, so a system clock change during
            // polling shortens or lengthens the wait.
            DateTime startTime = DateTime.Now;
            // The time check runs before each 2-second sleep and each request. With timeout 30
            // that allows at most 15 polls, and the last sleep and request can end a little after
            // 30 seconds.
            while (loop && DateTime.Now.Subtract(startTime).TotalSeconds < timeout)
            {
                // Each poll waits first, so the first read happens at least 2 seconds after
                // ValidateCmdletRecord took the baseline.
                Thread.Sleep(2000);

                var response = GetFirmwareScanInfo(cmdletRecord);
                // A failed GET ends polling at once and returns its status rather than retrying.
                if (response.Item1 == null)
                {
                    results = response.Item2;
                    loop = false;
                }
                else
                {

                    // object.Equals compares the boxed nullable values, so null against null
                    // counts as unchanged and keeps polling, while null against any time, or two
                    // different times, ends the loop.
                    if (!object.Equals(response.Item1.ScanTime, lastScanTime))
                    {
                        loop = false;
                        deserializedResult = response.Item1;
                        // Marks the record OK only in the new-scan case; the error and timeout
                        // paths do not add this entry.
                        cmdletRecord.CustomData.Add(CommonOutputProperty.Status.ToString(), StatusType.OK.ToString());
                    }
                }
            }

            // loop still true with no error status means the time limit ended the loop before any
            // change was seen.
            if (loop && results == null)
            {
                // Built from the connection's IP and hostname; reported as a WARNING with the
                // in-progress message rather than as an error.
                results = new ReturnStatus(connection.IP, connection.Hostname, new StatusInfo(StatusCategory.General, "FirmwareVerificationScanInProgress"), StatusType.WARNING);
            }
            else if(loop == false && deserializedResult != null)
            {
                // Copies the three scan fields into the output type, and PopulateCommonProperty
                // adds the record's common properties before the object is returned.
                var result = new FirmwareVerificationScanResult();
                result.ScanTime = deserializedResult.ScanTime;
                result.ScanResult = deserializedResult.ScanResult;
                result.FailedImageUri = deserializedResult.FailedImageUri;

                ProcessResponse.PopulateCommonProperty(cmdletRecord, result);
                results = result;
            }


            return results;
        }
        #endregion

        #region EndProcessing
        // Resets the security protocol set in BeginCommand once all records are done.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
    #endregion
}
