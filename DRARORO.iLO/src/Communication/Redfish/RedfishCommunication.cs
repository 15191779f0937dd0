/*
 * Sends Redfish requests for one cmdlet run and checks the target's update, TPM, privilege and
 * reset state. A static constructor loads the Get and Set parameter maps from embedded XML once
 * for the type. Each instance then takes the connection from the cmdlet record and picks the map
 * entries whose short name matches the cmdlet. The status checks first find a resource URL by type
 * through GetODataIdFromResourceDirectory, then issue GETs through GetRISResponse. They return a
 * Tuple whose first item is success and whose second is a URL, a ReturnStatus describing a
 * failure, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.Management.Automation;
using DRARORO.iLO.Communication.Redfish.DataFile;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Framework.Logging;
using DRARORO.Framework;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.iLO.Common;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.Redfish.Common;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.Common;
using DRARORO.Framework.Core;
using System.Threading;
using System.Reflection;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
namespace DRARORO.iLO.Communication.Redfish
{
    /// <summary>
    /// This class contains all logic to handle all requests for Redfish iLO
    /// </summary>
    class RedfishCommunication : CommunicationBase
    {
        /// <summary>
        /// Session taken from the connection in the constructor; GetRISResponse uses it for every
        /// method other than GET and HEAD. It stays null when the cmdlet record has no Connection
        /// parameter.
        /// </summary>
        internal RISSession m_RedfishSession;
        internal RedfishConnection RedfishConnection { get; set; }
        /// <summary>
        /// Each instance builds its own connector, using the shared log4net logger and the current
        /// logging switch.
        /// </summary>
        internal RISConnector m_RISConnector = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());
        /// <summary>
        /// Shared by all instances and filled once by the static constructor; the instance
        /// constructor searches it by cmdlet short name.
        /// </summary>
        internal static CmdletData[] GetCmdletMapper { get; set; }
        private CmdletsCmdlet m_SetSelectedCmdlet;
        private static CmdletsCmdlet[] SetCmdletMapper { get; set; }
        /// <summary>
        /// The setter keeps SetSelectedParameterMapper in step with the chosen cmdlet. Assigning
        /// null, as happens when no Set entry matches, also clears the mapper array.
        /// </summary>
        internal CmdletsCmdlet SetSelectedCmdlet
        {
            get
            {
                return m_SetSelectedCmdlet;
            }
            set
            {
                m_SetSelectedCmdlet = value;
                this.SetSelectedParameterMapper = this.SetSelectedCmdlet != null ? this.SetSelectedCmdlet.Mapper.ToArray() : null;
            }
        }

        internal CmdletData GetSelectedCmdlet { get; set; }
        internal CmdletsCmdletMapper[] SetSelectedParameterMapper { get; private set; }
        internal CmdletConfig m_CmdletConfig = new CmdletConfig();
        // Idle polls of the update service, 2 seconds apart, after which the update is taken
        // as never started.
        private const int MaxIdlePolls = 30;

        /// <summary>
        /// RedfishConnection and m_RedfishSession are set only when the record carries a Connection
        /// parameter; otherwise both keep their default null.
        /// </summary>
        internal RedfishCommunication(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        {
            if (cmdletRecord.Parameters.ContainsKey(DRARORO.iLO.Common.CmdletParameter.TargetSetIdentifier.Connection.ToString()))
            {
                this.RedfishConnection = cmdletRecord.Parameters[DRARORO.iLO.Common.CmdletParameter.TargetSetIdentifier.Connection.ToString()] as RedfishConnection;
                m_RedfishSession = this.RedfishConnection.Session;
            }
            // The name match ignores case. FirstOrDefault takes the first entry in file order when
            // names repeat, and gives null when none matches, which the property setter turns into
            // a null parameter mapper.
            this.SetSelectedCmdlet = SetCmdletMapper.Where(cmdlet => cmdlet.ShortName.ToLower().Equals(this.m_CmdletShortName.ToLower(), StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            this.GetSelectedCmdlet = GetCmdletMapper.Where(cmdlet => string.Equals(cmdlet.ShortName, m_CmdletShortName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Runs once, before the first use of the type, so the XML is parsed a single time per
        /// process. An exception while loading surfaces as a TypeInitializationException on every
        /// later use of the class.
        /// </summary>
        static RedfishCommunication()     // Static Constructor      
        {
            RedfishCommunication.GetCmdletMapper = LoadGetParameterMapperData();
            RedfishCommunication.SetCmdletMapper = LoadSetParameterMapperData();
        }

        /// <summary>
        /// This method will get the data from the resource directory
        /// </summary>
        /// <param name="odataType">odataType to make a get request to get URl</param>
        /// <param name="traversalPath">Waypoint traversal path to get URL</param>
        /// <param name="traversalType">If traversal type is Schema then get Schema URL, default get service URL</param>
        /// <param name="httpMethodType">Http method of URL</param>
        /// <returns>Url</returns>
        internal Tuple<bool, object> GetODataIdFromResourceDirectory(string odataType, string traversalPath, List<HttpMethodType> httpMethodType = null,string traversalType = "")
        {
            // The method name is fetched once and tagged onto each log line below.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            object odataUrl = null;
            bool isSuccess = true;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, this.m_CmdletRecord, false);
                // Only the exact, case-sensitive text "Schema" selects the schema lookup; any
                // other value, including the empty default, goes to the resource directory. On the
                // schema path isSuccess stays true whatever URL comes back.
                if (!string.IsNullOrEmpty(traversalType) && traversalType.Equals("Schema"))
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Getting schema URL.", Logger.Level.INFO, this.m_CmdletRecord, false);
                    odataUrl = m_RISConnector.GetSchemaURL(RedfishConnection.Session, odataType);
                }
                else
                {
                    // Takes the first resource-directory entry matching the type, the allowed HTTP
                    // methods and the traversal path. A null httpMethodType is passed through
                    // unchanged.
                    iLOResourceInstance iLOResourceInstance = m_RISConnector.FilteriLOResourceFirstOrDefault(RedfishConnection.Session, odataType, httpMethodType, traversalPath);

                    if (iLOResourceInstance != null)
                    {
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Getting url value from resource instance.", Logger.Level.INFO, this.m_CmdletRecord, false);
                        odataUrl = iLOResourceInstance.odataid;
                    }
                    else
                    {
                        // No match gives (false, null); callers that test Item1 then return this
                        // tuple unchanged.
                        isSuccess = false;
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "No data available in resource directory.", Logger.Level.INFO, this.m_CmdletRecord, false);
                    }
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, this.m_CmdletRecord, false);
            }
            catch(RISException ex)
            {
                // A RISException that carries a response object becomes (false, ReturnStatus).
                // Without one, the wrapped error is rethrown, and exceptions of other types are
                // not caught here at all.
                isSuccess = false;
                RISResponse response = ex.RISResponse;
                if (response.ResponseObject != null)
                {
                    odataUrl = DRARORO.iLO.Communication.Redfish.Common.RedfishUtil.GetReturnStatus(response, this.m_CmdletRecord);
                }
                else
                {
                    throw response.Error;
                }
            }
            // Item2 holds the odataid string, the schema URL, a ReturnStatus or null, depending on
            // the branch taken.
            return new Tuple<bool,object>(isSuccess,odataUrl);
        }

        /// <summary>
        ///  To Get the Update service status 
        /// </summary>
        /// <param name="redfishConnection"></param>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        internal Tuple<bool, object> GetUpdateServiceStatus(RedfishConnection redfishConnection ,DRARORO.Framework.Core.CmdletRecord cmdletRecord)
        {
            // Looks up the UpdateService URL with no traversal path; a failed lookup is handed
            // back as is further down.
            Tuple<bool, object> sysRecoveryState = GetODataIdFromResourceDirectory("UpdateService", string.Empty);
            bool isUpdateServiceSuccess = true;
            string statusMessage = string.Empty;
            object result = null;
            if (sysRecoveryState.Item1)
            {
                // The $select query narrows each poll's response to the OEM state and the result
                // message id, which are all the loop and the error message read.
                string url = sysRecoveryState.Item2.ToString() + "?$select=Oem.Draroro.State,Oem.Draroro.Result.MessageId";
                RISResponse risResponse = GetRISResponse(url, redfishConnection, HttpMethodType.GET);
                if (risResponse.HttpStatusCode == HttpStatusCode.OK)
                {
                    // Deserializes the first reading before the loop, so an update already
                    // Complete or in Error needs no waiting.
                    DRARORO.iLO.Response.Redfish.UpdateService updateServiceResponse = DeserialzeJSONResponse(risResponse);
                    // Polls every 2 seconds for as long as each poll succeeds and State is set and
                    // is neither Complete nor Error, and ends after MaxIdlePolls polls that found
                    // the service Idle, where it stays when the update never starts. Anything
                    // else than Complete is then handled as a failure by the checks below.
                    int idlePolls = 0;
                    // Because of short-circuit evaluation, idlePolls is incremented only on Idle
                    // readings and is never reset, so Idle readings count in total, not in a row.
                    // With MaxIdlePolls = 30, the 31st Idle reading makes ++idlePolls reach 31 and
                    // ends the loop after about 60 seconds of sleeping.
                    while (risResponse.HttpStatusCode == HttpStatusCode.OK && updateServiceResponse.State != null && !(updateServiceResponse.State == CmdletParameter.UpdateServiceStatus.Complete.ToString() || updateServiceResponse.State == CmdletParameter.UpdateServiceStatus.Error.ToString())
                        && !(updateServiceResponse.State == CmdletParameter.UpdateServiceStatus.Idle.ToString() && ++idlePolls > MaxIdlePolls))
                    {
                        // Two seconds between requests; each iteration reads and deserializes a
                        // fresh response before the condition is tested again.
                        Thread.Sleep(2000);
                        risResponse = GetRISResponse(url, redfishConnection, HttpMethodType.GET);
                        updateServiceResponse = DeserialzeJSONResponse(risResponse);
                    }

                    //Response MessageDetails for failure scenario
                    if (risResponse.HttpStatusCode != HttpStatusCode.OK)
                    {
                        // An HTTP failure during polling is reported from the last response, not
                        // from the service state.
                        isUpdateServiceSuccess = false;
                        result = RedfishUtil.GetReturnStatus(risResponse, cmdletRecord);
                    }
                    else if (updateServiceResponse.State != CmdletParameter.UpdateServiceStatus.Complete.ToString())
                    {
                        isUpdateServiceSuccess = false;
                        // m_StatusType is an instance field, so this ERROR value stays on the
                        // object after the method returns.
                        m_StatusType = DRARORO.iLO.Common.StatusType.ERROR;
                        // Removes a dotted registry prefix from the message id. The dots in the
                        // pattern match any character, so "Base.1.0.Success" becomes "Success".
                        // An update that never left Idle is told by its state, as the result
                        // then belongs to an earlier update.
                        string messageId = updateServiceResponse.State == CmdletParameter.UpdateServiceStatus.Idle.ToString() ? updateServiceResponse.State : updateServiceResponse.Result ?? updateServiceResponse.State ?? string.Empty;
                        statusMessage = Regex.Replace(messageId, "\\w*.\\d+.\\d+.", string.Empty);
                        StatusInfo statusInfo = new StatusInfo(m_StatusCategory, statusMessage);
                        // The ReturnStatus takes IP and host name from the redfishConnection
                        // parameter, not from this instance's RedfishConnection.
                        result = new ReturnStatus(redfishConnection.IP, redfishConnection.Hostname, statusInfo, m_StatusType);
                    }
                }
                else
                {
                    isUpdateServiceSuccess = false;
                    result = RedfishUtil.GetReturnStatus(risResponse, cmdletRecord);
                }
            }
            else
            {
                // The lookup's own tuple is returned, so Item2 is a ReturnStatus or null here.
                return sysRecoveryState;
            }
            return new Tuple<bool, object>(isUpdateServiceSuccess, result);
        }

        /// <summary>
        /// Qurerying the json response to retrieve the info for Update Service
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private static DRARORO.iLO.Response.Redfish.UpdateService DeserialzeJSONResponse(RISResponse response)
        {
            // Starts from an empty object, so a response without data still yields a non-null
            // UpdateService with default fields.
            DRARORO.iLO.Response.Redfish.UpdateService updateServiceResponse = new DRARORO.iLO.Response.Redfish.UpdateService();
            if (response.ResponseData != null)
            {
                // ResponseData is turned into text and mapped onto UpdateService by Json.NET.
                updateServiceResponse = JsonConvert.DeserializeObject<DRARORO.iLO.Response.Redfish.UpdateService>(response.ResponseData.ToString());
            }
            return updateServiceResponse;
        }

        /// <summary>
        /// Reads the embedded Get mapping file together with its schema resource name. A null
        /// deserialization result gives a null array, which the instance constructor would then
        /// search.
        /// </summary>
        internal static CmdletData[] LoadGetParameterMapperData()
        {
            Cmdlets getResult = null;
            CmdletData[] cmdletResult = null;
            XmlReader reader = DRARORO.iLO.Common.Utility.LoadEmbeddedResource("DRARORO.iLO.Communication.Redfish.DataFile.GetParameterMapper.xml", "DRARORO.iLO.Communication.Redfish.DataFile.GetParameterMapper.xsd");
            XmlSerializer deserializer = new XmlSerializer(typeof(Cmdlets));
            getResult = (Cmdlets)deserializer.Deserialize(reader);
            if (getResult != null)
            {
                cmdletResult = getResult.Cmdlet;
            }
            return cmdletResult;
        }

        /// <summary>
        /// Same steps as LoadGetParameterMapperData, but for the Set mapping file, which
        /// deserializes to SetCmdlets.
        /// </summary>
        internal static CmdletsCmdlet[] LoadSetParameterMapperData()
        {
            SetCmdlets setResult = null;
            CmdletsCmdlet[] cmdletResult = null;
            XmlReader reader = DRARORO.iLO.Common.Utility.LoadEmbeddedResource("DRARORO.iLO.Communication.Redfish.DataFile.SetParameterMapper.xml", "DRARORO.iLO.Communication.Redfish.DataFile.SetParameterMapper.xsd");
            XmlSerializer deserializer = new XmlSerializer(typeof(SetCmdlets));
            setResult = (SetCmdlets)deserializer.Deserialize(reader);
            if (setResult != null)
            {
                cmdletResult = setResult.Cmdlet; ;
            }
            return cmdletResult;
        }

        /// <summary>
        /// (Temp) created to removed dependecy of  method RISConnector.SendRequest
        /// </summary>
        /// <param name="url"></param>
        /// <param name="redfishConnection"></param>
        /// <param name="httpMethodType"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        
        
        public RISResponse GetRISResponse(string url, RedfishConnection redfishConnection, HttpMethodType httpMethodType, string payload = "")
        {
            // GET and HEAD requests use the session of the connection passed in, with an
            // INTERMEDIATE target type and no payload. All other methods use m_RedfishSession from
            // the constructor and send the payload, which defaults to empty.
            RISRequest request;
            if (httpMethodType == HttpMethodType.GET || httpMethodType == HttpMethodType.HEAD)
            {
                request = new RISRequest(redfishConnection.Session, url, httpMethodType, TargetURLType.INTERMEDIATE);
            }
            else
            {
                request = new RISRequest(m_RedfishSession, url, httpMethodType, payload);
            }
            // The response is returned unchecked; callers test HttpStatusCode or Status
            // themselves.
            RISResponse response = m_RISConnector.SendRequest(request);
            return response;
        }

        /// <summary>
        /// This method will use to check TPM Status
        /// </summary>
        /// <param name="redfishConnection"></param>
        /// <param name="cmdletRecord"></param>
        /// <param name="ODataType"></param>
        /// <param name="query"></param>
        /// <param name="TPMFlag"></param>
        /// <returns></returns>
        internal Tuple<bool, object> CheckTPMStatus(RedfishConnection redfishConnection, DRARORO.Framework.Core.CmdletRecord cmdletRecord, string ODataType, string query, bool TPMFlag)
        {
            // isSuccess starts true, so a TPM that is not Enabled passes with a null result.
            bool isSuccess = true;
            DRARORO.iLO.Response.ReturnStatus result = null;
            Tuple<bool, object> GetInstanceDetailStatus = GetODataIdFromResourceDirectory(ODataType, string.Empty);
            if (GetInstanceDetailStatus.Item1)
            {
                // The query is appended verbatim to the URL, so it must bring its own separator
                // and selection.
                string url = GetInstanceDetailStatus.Item2.ToString() + query;
                RISResponse risResponse = GetRISResponse(url, redfishConnection, HttpMethodType.GET);
                if (risResponse.HttpStatusCode == HttpStatusCode.OK)
                {
                    JObject jsonObj = JObject.Parse(risResponse.ResponseData);
                    // The bracketed, quoted path asks for one property whose whole name is
                    // "TrustedModules[0].Status.State", the flattened form of the key, rather than
                    // walking into the array.
                    string trustedModuleState = jsonObj.SelectToken("['TrustedModules[0].Status.State']").ToString();

                    // Fails only when the state reads Enabled, in any case, and TPMFlag is false;
                    // the error carries the FWFlashTPMOverrideFlagRequired message id.
                    if(!string.IsNullOrEmpty(trustedModuleState) && trustedModuleState.Equals("Enabled", StringComparison.InvariantCultureIgnoreCase))
                    { 
                        if (!TPMFlag)
                        {
                            isSuccess = false;
                            StatusInfo statusInfo = new StatusInfo(StatusCategory.General, "FWFlashTPMOverrideFlagRequired");
                            result = new ReturnStatus(redfishConnection.IP, redfishConnection.Hostname, statusInfo, DRARORO.iLO.Common.StatusType.ERROR);
                        }
                    }
                }
                else
                {
                    result = RedfishUtil.GetReturnStatus(risResponse, cmdletRecord);
                }
            }
            else
            {
                return GetInstanceDetailStatus;
            }
            return new Tuple<bool, object>(isSuccess, result);
        }

        /// <summary>
        /// This method will check that user has privilege to execute operation
        /// </summary>
        /// <param name="redfishConnection"></param>
        /// <param name="cmdletRecord"></param>
        /// <param name="ODataType"></param>
        /// <param name="userPrivQuery"></param>
        /// <param name="privToCheck"></param>
        /// <returns></returns>
        internal Tuple<bool, object> CheckForUserPrivilege(RedfishConnection redfishConnection, DRARORO.Framework.Core.CmdletRecord cmdletRecord, string ODataType, string userPrivQuery, string privToCheck)
        {
            // userPrivQuery is a format string: {0} receives the connection's user name and {1}
            // the privilege. For example, "?$filter=UserName eq '{0}' and {1} eq true" with
            // "admin" and "ConfigPriv" fills in both values.
            string query = string.Format(userPrivQuery, redfishConnection.Username, privToCheck);
            // Unlike CheckTPMStatus, this starts false, so only a clean match turns it true.
            bool isSuccess = false;
            DRARORO.iLO.Response.ReturnStatus result = null;
            Tuple<bool, object> GetInstanceDetailStatus = GetODataIdFromResourceDirectory(ODataType, string.Empty);
            if (GetInstanceDetailStatus.Item1)
            {
                string url = GetInstanceDetailStatus.Item2.ToString() + query;
                RISResponse risResponse = GetRISResponse(url, redfishConnection, HttpMethodType.GET);
                if (risResponse.HttpStatusCode == HttpStatusCode.OK)
                {
                    JObject jsonObj = JObject.Parse(risResponse.ResponseData);
                    int authorityCount = DRARORO.iLO.Common.Extensions.ToInt32(jsonObj.SelectToken("['Members@odata.count']").ToString());
                    if (authorityCount == 1)
                    {
                        isSuccess = true;
                    }
                    else
                    {
                        StatusInfo statusInfo = new StatusInfo(StatusCategory.Privilege, DRARORO.iLO.Common.RedfishErrorCategory.InsufficientPrivilege.ToString());
                        result = new ReturnStatus(redfishConnection.IP, redfishConnection.Hostname, statusInfo, DRARORO.iLO.Common.StatusType.ERROR);
                    }
                }
                else
                {
                    result = RedfishUtil.GetReturnStatus(risResponse, cmdletRecord);
                }
            }
            else
            {
                return GetInstanceDetailStatus;
            }
            return new Tuple<bool, object>(isSuccess, result);
        }

        /// <summary>
        /// This method checks if the iLO has rebooted after a -Reboot operation, and will wait
        /// until the iLO has come back online.  If it hasn't come back online within a certain amount
        /// of time, then it will display a message and exit cmdlet execution.
        /// </summary>
        internal object WaitForiLOReset(RedfishConnection redfishConnection)
        {
            // Returns null when the reset was seen, and a WARNING ReturnStatus when the wait timed
            // out or the timeout is 0.
            object retValue = null;
            bool isTimedOut = false;
            bool isiLOReset = false;
            if (redfishConnection.iLOResetWaitTimeout != 0)
            {
                // The Manager URL is looked up once before polling; its Item1 is not checked, and
                // Item2 is used only for the HEAD probe below.
                Tuple<bool, object> GetInstanceDetailStatus = GetODataIdFromResourceDirectory("Manager", string.Empty);
                DateTime startTime = DateTime.Now;
                RISResponse risResponse = new RISResponse();
                // Elapsed time is rounded to whole seconds by Convert.ToInt32. With a timeout
                // above 10, each pass sleeps 10 seconds first, so a 60-second timeout allows about
                // six polls. A timeout from 1 to 10 polls with no pause, and a negative one skips
                // the loop and counts as timed out.
                while (Convert.ToInt32(DateTime.Now.Subtract(startTime).TotalSeconds) < redfishConnection.iLOResetWaitTimeout && !isiLOReset)
                {
                    if (redfishConnection.iLOResetWaitTimeout > 10)
                    {
                        Thread.Sleep(10000);
                    }

                    // Polls the service root through this instance's RedfishConnection, not the
                    // parameter, even though the two are normally the same connection.
                    risResponse = GetRISResponse("redfish/v1/", RedfishConnection, HttpMethodType.GET);
                    // A reset is assumed only when the root request ends as ServerInitiatedCancel
                    // and a HEAD on the Manager URL then fails to return OK; anything else keeps
                    // polling.
                    if (risResponse.Status == ExecutionState.ServerInitiatedCancel)
                    {
                        RISResponse risDumpResponse = GetRISResponse(GetInstanceDetailStatus.Item2.ToString(), RedfishConnection, HttpMethodType.HEAD);
                        if (!risDumpResponse.HttpStatusCode.Equals(HttpStatusCode.OK))
                        {
                            isiLOReset = true;
                        }
                    }
                }
                if (!isiLOReset)
                {
                    isTimedOut = true;
                }
            }
            else
            {
                isTimedOut = true;
            }
            if (isTimedOut)
            {
                // Reports ResetInProgress as a warning, so the cmdlet ends without confirming the
                // target is back.
                StatusInfo statusInfo = new StatusInfo(m_StatusCategory, DRARORO.iLO.Common.RedfishErrorCategory.ResetInProgress.ToString());
                retValue = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, statusInfo, DRARORO.iLO.Common.StatusType.WARNING);
            }
            return retValue;

        }

        /// <summary>
        ///  Clears a the current session Cookie if Exist.
        /// </summary>
        protected override void ClearConnectionProperties()
        {
            // The base properties are cleared first; then the connection's session is dropped,
            // while m_RedfishSession still holds the earlier session reference.
            base.ClearConnectionProperties();
            RedfishConnection.Session = null;
        }

    }
}
