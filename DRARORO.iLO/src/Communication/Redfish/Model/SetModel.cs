/*
 * Turns a cmdlet invocation into Redfish HTTP requests against an iLO, and turns the replies into
 * a ReturnStatus or raw text. ValidateRecord checks the supplied parameters and resolves each
 * mapper's URL from the resource directory into m_CmdletConfig.UrlMapper. For query mappers it
 * also looks up an OData id and stores it in the record's CustomData. BuildCommand reads both to
 * build one JSON payload per mapper, pairs each payload with a URL and keeps a printable copy in
 * m_RawRequest. SendCommand sends the requests and ProcessResponse maps the reply message ids to a
 * status, so the four calls must run in that order on one instance. The status type, category and
 * message builder are shared fields that several methods append to, so one status can carry text
 * left by an earlier step.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using DRARORO.Data.iLOConnector.Common;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.RIS.JSON;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.Redfish.Common;
using DRARORO.iLO.Communication.Redfish.DataFile;
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRARORO.iLO.Communication.Redfish.Model
{
    /// <summary>
    /// Class to handle all the set operations
    /// </summary>
    internal class SetModel : RedfishCommunication, ICommunicationModel
    {
        /// <summary>
        /// Constructor for SetModel class.
        /// </summary>
        /// <param name="cmdletRecord"> cmdletRecord objCmdletRecord.</param>
        public SetModel(CmdletRecord cmdletRecord) : base(cmdletRecord)
        {
        }

        /// <summary>
        /// This method will do all the validation on the model.
        /// </summary>
        /// <param name="cmdletRecord">Cmdlet Record cmdletRecord</param>
        /// <returns>Return the Object</returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            // The method name is read once by reflection and passed to every log call, so the
            // Begin and End entries of this method carry the same label.
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);

            try
            {
                // Common parameters are left out of both counts. For example, a cmdlet that
                // declares three of its own parameters, called with only a common one, gives 3 and
                // 0 and is rejected, unless its short name is listed in m_NoParameterCmdlet.
                int noParameterSupplied = m_CmdletRecord.CmdletMetadataInformation.ParameterInfo.Where(x => !m_CmdletCommonParameter.Contains(x.Name)).Count();
                int parameterSupplied = m_CmdletRecord.Parameters.Where(x => !m_CmdletCommonParameter.Contains(x.Key)).Count();
                if (noParameterSupplied != 0 && parameterSupplied == 0 && !m_NoParameterCmdlet.Contains(m_CmdletShortName))
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));
                }

                // validate feature supportability
                Tuple<bool, object> retValue = ValidateFeatureSupportability();

                // check for quotes
                if (retValue.Item1)
                {
                    // Each check runs only when the previous one returned true in Item1. A failing
                    // step's tuple, with its status object in Item2, is passed through untouched
                    // to the early return below.
                    retValue = CheckParameterValueForQuotes();
                }

                // validate parameter group
                if (retValue.Item1)
                {
                    retValue = ValidateParameterGroup();
                }

                // validate mapper URL availability
                if (retValue.Item1)
                {
                    // SetMapperUrl has to run before the query step and before
                    // ConstructRISRequest. It fills m_CmdletConfig.UrlMapper, which GetInitialData
                    // indexes by position and ConstructRISRequest searches by OData type.
                    retValue = SetMapperUrl();
                }

                // The failure tuple is rebuilt from its own two items and returned, so no query
                // request is sent when any earlier check failed.
                if (!retValue.Item1)
                {
                    return new Tuple<bool, object>(retValue.Item1, retValue.Item2);
                }

                // sends the request when the parameter from the cmdlet is query and fills in the url.
                if (SetSelectedParameterMapper.Where(mapper => mapper.Query != null).ToArray().Length > 0)
                {
                    // Query the given parameter for the current URl.
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Querying request URL with filter data.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                    // The list ends up with at most one entry. The break stops at the first mapper
                    // that has a Query and either needs no query parameter or has that parameter
                    // supplied.
                    List<CmdletsCmdletMapper> targetURIs = new List<CmdletsCmdletMapper>();
                    foreach (CmdletsCmdletMapper mapper in SetSelectedParameterMapper)
                    {
                        if (mapper.Query != null)
                        {
                            if (mapper.QueryParameter == null || (mapper.QueryParameter != null && m_CmdletRecord.Parameters.ContainsKey(mapper.QueryParameter)))
                            {
                                targetURIs.Add(mapper);
                                break;
                            }
                        }
                    }

                    // Every target passed here has a non-null Query, so GetInitialData takes its
                    // dictionary path and the cast succeeds. It returns a List only when a target
                    // without a Query is present.
                    Dictionary<string, string> responseData = GetInitialData(targetURIs) as Dictionary<string, string>;
                    // A non-empty shared message means GetInitialData found no matching member, in
                    // which case it set responseData to null. Testing the message first keeps the
                    // else branch from reading a null dictionary. Any text left in the builder by
                    // an earlier step also leads here.
                    if (m_StatusMessage.Length != 0)
                    {
                        m_StatusType = StatusType.ERROR;
                        m_StatusCategory = StatusCategory.General;
                        StatusInfo temp = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), null);
                        ReturnStatus returnResult = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, temp, m_StatusType);
                        retValue = new Tuple<bool, object>(false, returnResult);
                    }
                    else
                    {
                        // GetInitialData writes an "Error" entry when the GET itself failed, and
                        // that entry's text becomes the thrown exception's message.
                        if (responseData.ContainsKey("Error"))
                        {
                            throw ErrorHandler.GetException(responseData["Error"]);
                        }

                        // The resolved id is stored under the OdataID custom-data key, which
                        // ConstructRISRequest reads for mappers that have a Query. If no
                        // "@odata.id" entry exists, FirstOrDefault yields a default pair whose
                        // Value is null.
                        cmdletRecord.CustomData[((CustomData)CustomData.OdataID).ToString()] = responseData.Where(x => x.Key.Equals("@odata.id")).FirstOrDefault().Value;
                    }
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                // The tuple is rebuilt with the same two items. On success Item2 is whatever the
                // last check returned, or the error ReturnStatus built above.
                retValue = new Tuple<bool, object>(retValue.Item1, retValue.Item2);
                return retValue;
            }
            catch (DRARORO.Data.iLOConnector.Common.RISException exception)
            {
                // The message puts the exception text, the inner exception and the stack trace on
                // separate lines. It goes to the log at ERROR level, and the same layout is used
                // by each catch in this class.
                string message = string.Format(Environment.NewLine + "ExceptionMessage:{1}." + Environment.NewLine + "InnerException:{2}." + Environment.NewLine + "StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                // A RISException carries the Redfish reply, so it is turned into a status and
                // returned as a failed result instead of being rethrown. Every other exception is
                // logged and rethrown below as a new exception built from its message.
                return new Tuple<bool, object>(false, SetRedfishReturnStatus(exception.RISResponse));
            }
            catch (Exception exception)
            {
                string message = string.Format(Environment.NewLine + "ExceptionMessage:{1}." + Environment.NewLine + "InnerException:{2}." + Environment.NewLine + "StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, exception.Message);
            }
        }

        /// <summary>
        /// This method converts the input parameter into the form of command .
        /// </summary>
        /// <param name="cmdletRecord">Cmdlet Record cmdletRecord</param>
        /// <returns>command of type object</returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            object command = null;
            string message;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Creating Redfish request.", Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                // The result is normally a List of RISRequest. It is a ReturnStatus instead when
                // ConstructRISRequest's URL check fails, and in that case the record's
                // ContinueCommunicationModelProcessing flag has already been cleared.
                command = ConstructRISRequest(cmdletRecord);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                return command;
            }
            catch (Exception exception)
            {
                message = string.Format(Environment.NewLine + "ExceptionMessage:{1}." + Environment.NewLine + "InnerException:{2}." + Environment.NewLine + "StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, exception.Message);
            }
        }

        /// <summary>
        /// This method will send the command to the actual layer for execution.
        /// </summary>
        /// <param name="command">command of type Object</param>
        /// <returns>response of type object</returns>
        public object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            List<RISResponse> risResponseList;
            string message;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                // The list starts empty, so in RawRequest mode an empty list is returned and
                // nothing reaches the iLO.
                risResponseList = new List<RISResponse>();
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Sending Redfish request to PATCH/POST/DELETE the JSON payload.", Logger.Level.INFO, m_CmdletRecord, true, string.Empty);

                // The actual request is not send if user choose output type as RawRequest.
                if (OutputType != DRARORO.iLO.Common.OutputType.RawRequest)
                {
                    // The command is cast with "as", so anything other than a List of RISRequest
                    // reaches GetRISResponse as null.
                    risResponseList = this.GetRISResponse(command as List<RISRequest>);
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                return risResponseList;
            }
            catch (Exception exception)
            {
                message = string.Format(Environment.NewLine + "ExceptionMessage:{1}." + Environment.NewLine + "InnerException:{2}." + Environment.NewLine + "StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, exception.Message);
            }
        }

        /// <summary>
        /// This function will process the response.
        /// </summary>
        /// <param name="response">response of type object</param>
        /// <returns>the object</returns>
        public object ProcessResponse(object response)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The "as" cast leaves responseReceived null when the response is not a List of
            // RISResponse. The RawResponse branch checks for that case and then returns null.
            List<RISResponse> responseReceived = response as List<RISResponse>;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Processing JSON response.", Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
            object redfishResponse = null;
            string message;
            try
            {
                // RawRequest returns the text built by ConstructRISRequest, RawResponse returns
                // the reply bodies, and every other output type is mapped to a status. Both raw
                // modes clear ContinueProcessingOutput so that later output handling stops.
                switch (OutputType)
                {
                    case DRARORO.iLO.Common.OutputType.RawRequest:
                        redfishResponse = m_RawRequest;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;
                    case DRARORO.iLO.Common.OutputType.RawResponse:
                        if (responseReceived != null)
                        {
                            List<string> formattedResponse = new List<string>();
                            // Each reply becomes a block of Target, URL, a fixed
                            // "application/json" content type and the body. The blocks are then
                            // joined with a dashed separator line, the same layout m_RawRequest
                            // uses.
                            responseReceived.ForEach(x => formattedResponse.Add(string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}", RedfishConnection.ConnectedVia, x.RequestUrl, "application/json", x.ResponseData)));
                            redfishResponse = string.Join("\n----------------------------------------------------------------------\n", formattedResponse);
                        }

                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;
                    default:
                        // The result may be null, for example on HTTP 201 Created or when the
                        // reply's message id counts as a success.
                        redfishResponse = this.ProcessJSONResponse(responseReceived);
                        break;
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                return redfishResponse;
            }
            catch (Exception exception)
            {
                message = string.Format(Environment.NewLine + "ExceptionMessage:{1}." + Environment.NewLine + "InnerException:{2}." + Environment.NewLine + "StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, exception.Message);
            }
        }

        /// <summary>
        /// Construct JSON Payload with CmdLet.
        /// It will reads the MAP file and then reads the actual paramter supplied by user.Then it build the Json Payload.
        /// </summary>
        /// <param name="cmdletRecord">CmdLet runtime.</param>
        /// <returns>RIS Request List.</returns>
        internal object ConstructRISRequest(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            object requestList = null;
            // This empty dictionary is replaced by the result of ConstructJsonPayload two lines
            // below. urlAndJSON maps each chosen URL to its payload text.
            Dictionary<CmdletsCmdletMapper, JObject> jsonPayload = new Dictionary<CmdletsCmdletMapper, JObject>();
            Dictionary<string, string> urlAndJSON = new Dictionary<string, string>();
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            jsonPayload = this.ConstructJsonPayload();
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("JSON Payload: {0}", jsonPayload), Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            string mapper = null;
            // Each payload gets its URL in one of three ways. A mapper with a Query uses the OData
            // id resolved in ValidateRecord. If any URL row has dependent-parameter data, the rows
            // are filtered by the supplied parameter. Otherwise the first row whose OData type
            // matches, ignoring case, is used.
            for (int i = 0; i < jsonPayload.Keys.Count; i++)
            {
                KeyValuePair<CmdletsCmdletMapper, JObject> payloadData = jsonPayload.ElementAt(i);
                if (payloadData.Key.Query != null)
                {
                    // The URL is the id stored in CustomData by ValidateRecord, so this branch
                    // depends on that query step having run.
                    urlAndJSON.Add(cmdletRecord.CustomData[CustomData.OdataID.ToString()].ToString(), jsonPayload.ElementAt(i).Value.ToString());
                }
                else if (m_CmdletConfig.UrlMapper.Any(x => x.DependantParameterName != null && x.DependantParameterValue != null))
                {
                    // Every row is checked against this one payload. A row is used either when its
                    // dependent parameter was supplied with an accepted value, or when it has no
                    // dependent parameter at all. In both cases its OData type must match the
                    // payload's mapper exactly.
                    foreach (UrlMapper mapperRow in m_CmdletConfig.UrlMapper)
                    {
                        // The dependent value test is a case-insensitive Contains on the supplied
                        // parameter rendered as a string, and it runs only when that parameter was
                        // supplied.
                        if ((mapperRow.DependantParameterName != null && m_CmdletRecord.Parameters.ContainsKey(mapperRow.DependantParameterName)) && mapperRow.DependantParameterValue.Contains(m_CmdletRecord.Parameters[mapperRow.DependantParameterName].ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The ContainsKey guard keeps a second row with the same URL from
                            // calling Add on a key that is already present, which would throw.
                            if (mapperRow.OdataType.Equals(jsonPayload.ElementAt(i).Key.ODataType) && !urlAndJSON.ContainsKey(mapperRow.URL))
                            {
                                urlAndJSON.Add(mapperRow.URL, jsonPayload.ElementAt(i).Value.ToString());
                            }
                        }
                        else if (mapperRow.DependantParameterName == null)
                        {
                            if (mapperRow.OdataType.Equals(jsonPayload.ElementAt(i).Key.ODataType) && !urlAndJSON.ContainsKey(mapperRow.URL))
                            {
                                urlAndJSON.Add(mapperRow.URL, jsonPayload.ElementAt(i).Value.ToString());
                            }
                        }
                    }
                }
                else
                {
                    // The first matching row's URL is taken. The payload text is then stored under
                    // that URL.
                    mapper = m_CmdletConfig.UrlMapper.Where(m => m.OdataType.Equals(jsonPayload.ElementAt(i).Key.ODataType, StringComparison.InvariantCultureIgnoreCase)).Select(x => x.URL).FirstOrDefault();
                    urlAndJSON.Add(mapper, jsonPayload.ElementAt(i).Value.ToString());
                }
            }

            // The https base is used only for the printed request. The RISRequest objects below
            // get the relative URL.
            string baseURL = string.Format(@"https://{0}", RedfishConnection.IP);
            List<string> formattedResponse = new List<string>();
            // Entries of urlAndJSON and jsonPayload are paired by position. The i-th URL is
            // printed with the i-th mapper's HTTP method and payload.
            for (int urlCount = 0; urlCount < jsonPayload.Keys.Count; urlCount++)
            {
                KeyValuePair<string, string> dataSet = urlAndJSON.ElementAt(urlCount);
                // An empty URL key is printed as an empty URL rather than joined to the base
                // address.
                if (dataSet.Key != string.Empty)
                {
                    formattedResponse.Add(string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}", RedfishConnection.ConnectedVia, baseURL + urlAndJSON.ElementAt(urlCount).Key, jsonPayload.ElementAt(urlCount).Key.HTTPMethod, "application/json", jsonPayload.ElementAt(urlCount).Value));
                }
                else
                {
                    formattedResponse.Add(string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}", RedfishConnection.ConnectedVia, string.Empty, jsonPayload.ElementAt(urlCount).Key.HTTPMethod, "application/json", jsonPayload.ElementAt(urlCount).Value));
                }
            }

            // m_RawRequest is what ProcessResponse returns in RawRequest mode, so it is built here
            // even when requests are sent afterwards.
            m_RawRequest = string.Join("\n----------------------------------------------------------------------\n", formattedResponse);
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Creating Redfish request. Payload: {0}", jsonPayload), Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            requestList = this.CreateRISRequest(jsonPayload, urlAndJSON);

            // The HEAD check runs only when there is more than one URL, the cmdlet verb is Set and
            // requests are really going to be sent. For example, a short name "Set-Abc" splits to
            // "Set".
            if (urlAndJSON.Keys.Count > 1)
            {
                if (m_CmdletShortName.Split('-').ToArray()[0].Equals("Set") && OutputType != DRARORO.iLO.Common.OutputType.RawRequest)
                {
                    ReturnStatus returnResult = ValidateURL(urlAndJSON);
                    if (returnResult != null)
                    {
                        // A failed check replaces the request list with the error status. Clearing
                        // ContinueCommunicationModelProcessing tells the caller that no request
                        // should be sent.
                        requestList = returnResult;
                        cmdletRecord.ContinueCommunicationModelProcessing = false;
                    }
                }
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return requestList;
        }

        /// <summary>
        /// Create a RIS request.
        /// This will form the url and json payload for the request and create RIS Request.
        /// </summary>
        /// <param name="jsonPayload">JSON object</param>
        /// <param name="urlAndJSON">URLs with associated json strings</param>
        /// <returns>RIS Request List.</returns>
        internal List<RISRequest> CreateRISRequest(Dictionary<CmdletsCmdletMapper, JObject> jsonPayload, Dictionary<string, string> urlAndJSON)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            List<RISRequest> requestList = new List<RISRequest>();

            // One request is made per payload, and its URL is taken from urlAndJSON at the same
            // position. The mapper's HTTPMethod text is parsed into HttpMethodType, and Enum.Parse
            // throws ArgumentException for a name that is not in that enum.
            for (int i = 0; i < jsonPayload.Keys.Count; i++)
            {
                var httpMethod = (HttpMethodType)Enum.Parse(typeof(HttpMethodType), jsonPayload.ElementAt(i).Key.HTTPMethod);
                RISRequest request = new RISRequest(m_RedfishSession, urlAndJSON.ElementAt(i).Key, httpMethod, jsonPayload.ElementAt(i).Value.ToString(), TargetURLType.ResourceDirectory);
                requestList.Add(request);
            }

            return requestList;
        }

        /// <summary>
        /// This method sends the request to RIS core and get the response. Based on the Output specified, the response is returned.
        /// </summary>
        /// <param name="listRISRequest">list of RIS requests</param>
        /// <returns>list of RIS response</returns>
        internal List<RISResponse> GetRISResponse(List<RISRequest> listRISRequest)
        {
            List<RISResponse> response = null;
            // An empty request list returns null rather than an empty list. So does an execution
            // context other than Test or Production, because neither case in the switch runs.
            if (listRISRequest.Count > 0)
            {
                switch (SetSelectedCmdlet.ExecutionContext)
                {
                    case DRARORO.Data.iLOConnector.ExecutionContext.Test:
                        response = m_RISConnector.SendRequest(listRISRequest, DRARORO.Data.iLOConnector.ExecutionContext.Test);
                        break;

                    case DRARORO.Data.iLOConnector.ExecutionContext.Production:
                        response = m_RISConnector.SendRequest(listRISRequest, DRARORO.Data.iLOConnector.ExecutionContext.Production);
                        break;
                }
            }

            return response;
        }

        /// <summary>
        /// Process JSON response.
        /// </summary>
        /// <param name="risResponseList">Redfish response on communication layer.</param>
        /// <returns>redfishResponse- messages sucessful(ReturnStatus Object) and Failure(RedfishReturnStatus Object).</returns>
        internal object ProcessJSONResponse(List<RISResponse> risResponseList)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            object redfishResponse = null;
            // One reply is handled by its own outcome. Created gives null, any other success and a
            // failure with a reply body give a status, and a failure without a body throws with
            // the error text. Two or more replies are merged into one status.
            if (risResponseList.Count == 1)
            {
                RISResponse risResponse = risResponseList[0];
                switch (risResponse.Status)
                {
                    case ExecutionState.Success:
                        switch (risResponse.HttpStatusCode)
                        {
                            case HttpStatusCode.Created:
                                redfishResponse = null;
                                break;

                            default:
                                // The result can still be null, because the single-reply mapper
                                // returns null for success-type message ids.
                                redfishResponse = this.SetRedfishReturnStatus(risResponse);
                                break;
                        }

                        break;

                    case ExecutionState.Fail:
                        if (risResponse.ResponseObject != null)
                        {
                            redfishResponse = this.SetRedfishReturnStatus(risResponse);
                        }
                        else
                        {
                            throw ErrorHandler.GetException(risResponse.Error.Message);
                        }

                        break;
                }
            }
            else
            {
                redfishResponse = this.SetRedfishReturnStatus(risResponseList);
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return redfishResponse;
        }

        /// <summary>
        /// This method extracts the iLO response(MessageId, ResponseArguments, HTTP Response code), validate it against the message registry, form return status and push it to the outer layer which then pass it to Cmdlets layer.
        /// </summary>
        /// <param name="risResponse">RISResponse.</param>
        /// <returns>Return Status Object.</returns>
        private object SetRedfishReturnStatus(RISResponse risResponse)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            bool resetMessage = true;
            object affectedNodes = null;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // The first extended-info entry decides the outcome, so at least one entry is needed.
            // The pattern strips a registry prefix: "Base.1.4.Success" loses "Base.1.4." and
            // becomes "Success".
            string responseMessageId = Regex.Replace(risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageId.ToString(), @"\w*.\d+.\d+.", string.Empty);
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Redfish response message: {0}", responseMessageId), Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            RedfishErrorCategory result;
            List<string> resultArgsList = null;
            // Enum.TryParse without an ignore-case flag needs an exact case match. Ids that match
            // no RedfishErrorCategory name go to the else branch as generic errors.
            bool success = Enum.TryParse(responseMessageId, out result);
            if (success)
            {
                switch (result)
                {
                    case RedfishErrorCategory.Success:
                    case RedfishErrorCategory.AccountModified:
                    case RedfishErrorCategory.AccountRemoved:
                    case RedfishErrorCategory.Created:
                        // These ids return null before the shared status fields are touched, so no
                        // status object is produced for them.
                        return null;

                    case RedfishErrorCategory.InsufficientPrivilege:
                        m_StatusType = StatusType.ERROR;
                        m_StatusCategory = StatusCategory.Privilege;
                        // Append returns the same builder, so assigning its result back leaves
                        // m_StatusMessage pointing at the one shared builder.
                        m_StatusMessage = m_StatusMessage.Append(responseMessageId.Trim());
                        break;

                    case RedfishErrorCategory.ResetInProgress:
                    case RedfishErrorCategory.ImportCertSuccessfuliLOResetinProgress:
                        // WaitForiLOReset decides whether a warning is reported. A null result
                        // clears resetMessage, so no ReturnStatus is built and the method returns
                        // null.
                        object isILOReset = this.WaitForiLOReset(RedfishConnection);

                        if (isILOReset != null)
                        {
                            m_StatusType = StatusType.WARNING;
                            m_StatusCategory = StatusCategory.General;
                            m_StatusMessage.Append(responseMessageId.Trim());
                        }
                        else
                        {
                            resetMessage = false;
                        }

                        break;

                    case RedfishErrorCategory.ResetRequired:
                    case RedfishErrorCategory.SystemPowerOffRequired:
                    case RedfishErrorCategory.SystemResetRequired:
                    case RedfishErrorCategory.iLOResetAndSystemRebootRequired:
                    case RedfishErrorCategory.EventLogCleared:
                    case RedfishErrorCategory.InterfaceDisabledResetRequired:
                        m_StatusType = StatusType.INFORMATION;
                        m_StatusCategory = StatusCategory.General;
                        m_StatusMessage.Append(responseMessageId.Trim());
                        break;

                    case RedfishErrorCategory.NoValidSession:
                        m_StatusType = StatusType.ERROR;
                        m_StatusMessage.Append(responseMessageId.Trim());
                        m_StatusCategory = StatusCategory.Connectivity;
                        break;

                    case RedfishErrorCategory.ResourceMissingAtURI:
                        m_StatusType = StatusType.ERROR;
                        m_StatusCategory = StatusCategory.URLAvailability;
                        // The message is a resource-string template filled with the request URL,
                        // instead of the bare message id.
                        m_StatusMessage.Append(string.Format(ResourceStringHandler.GetString("MSG_ERROR_GET_JSON_FAILURE"), risResponse.RequestUrl));
                        break;

                    case RedfishErrorCategory.InternalErrorWithParam:
                        m_StatusType = StatusType.ERROR;
                        m_StatusCategory = StatusCategory.General;
                        // Here the first message argument, not the id, becomes the status text.
                        m_StatusMessage.Append(risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageArgs[0]);
                        break;

                    case RedfishErrorCategory.GeneratingCertificate:
                        m_StatusType = StatusType.INFORMATION;
                        m_StatusCategory = StatusCategory.General;
                        m_StatusMessage.Append(responseMessageId.Trim());
                        break;

                    case RedfishErrorCategory.PrimarySecondaryESKMServersAccessible:
                        // This id is reported with status type OK and the enum name as its
                        // message.
                        m_StatusType = StatusType.OK;
                        m_StatusCategory = StatusCategory.General;
                        m_StatusMessage.Append(RedfishErrorCategory.PrimarySecondaryESKMServersAccessible.ToString());
                        break;

                    // The category is not set here, so it keeps the value left by an earlier step.
                    case DRARORO.iLO.Common.RedfishErrorCategory.QueryParameterValueFormatError:
                        m_StatusType = StatusType.ERROR;
                        m_StatusMessage.Append(ResourceStringHandler.GetString("MSG_INVALID_REDFISH_PARAMETER_VALUE"));
                        break;

                    default:
                        m_StatusType = StatusType.ERROR;
                        m_StatusCategory = StatusCategory.ValueSupportability;
                        m_StatusMessage.Append(responseMessageId.Trim());
                        // Blank arguments are dropped before the rest are renamed to cmdlet
                        // parameter names, so the status lists names the user typed instead of
                        // Redfish property names.
                        if (risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageArgs != null)
                        {
                            resultArgsList = this.ReplaceRISPropertywithParameterName(risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageArgs.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
                        }

                        break;
                }
            }
            else
            {
                // An unrecognised id is still reported as an error with its stripped id as the
                // message. Its arguments are renamed the same way as in the default case.
                m_StatusCategory = StatusCategory.General;
                m_StatusMessage.Append(responseMessageId.Trim());
                m_StatusType = StatusType.ERROR;
                if (risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageArgs != null)
                {
                    resultArgsList = this.ReplaceRISPropertywithParameterName(risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageArgs.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
                }
            }

            // resetMessage is false only after a reset wait that returned null, and then
            // affectedNodes stays null.
            if (resetMessage)
            {
                StatusInfo redfishResult = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), resultArgsList);
                affectedNodes = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, redfishResult, m_StatusType);
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return affectedNodes;
        }

        /// <summary>
        /// This method extracts the iLO response(MessageId, ResponseArguments, HTTP Response code), validate it against the message registry, form return status and push it to the outer layer which then pass it to Cmdlets layer.
        /// </summary>
        /// <param name="risResponse">List of RISResponse.</param>
        /// <returns>Return Status Object.</returns>
        private ReturnStatus SetRedfishReturnStatus(List<RISResponse> risResponse)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // Success entries of any Base registry version are dropped. Distinct makes a message
            // shared by several replies appear only once.
            string[] resultStatus = risResponse.Select(x => x.ResponseObject).Where(x => !Regex.IsMatch(x.ReturnStatus.MessageExtendedInfo[0].MessageId ?? string.Empty, @"^Base\.\d+\.\d+\.Success$")).Select(x => x.ReturnStatus.MessageExtendedInfo[0].MessageId).Distinct().ToArray();
            // The ids are joined with commas before the prefixes are stripped. For example
            // "Base.1.4.PropertyValueNotInList,iLO.2.1.ResetRequired" becomes
            // "PropertyValueNotInList,ResetRequired", and splitting that again gives one name per
            // id.
            string responseMessages = Regex.Replace(string.Join(",", resultStatus), @"\w*.\d+.\d+.", string.Empty);
            string[] responseMessagesArray = responseMessages.Split(',');
            ReturnStatus returnStatus = null;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Redfish response message: {0}", responseMessages), Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // When every reply was a Base Success, the array is empty and null is returned with no
            // status built.
            if (resultStatus.Length > 0)
            {
                m_StatusCategory = StatusCategory.General;
                // The whole comma-joined list becomes the status text. The loop below only decides
                // the type, the category and the argument list.
                m_StatusMessage.Append(responseMessages);
                List<string> redfishResultArgsList = null;
                // The loop keeps the most severe type found so far. ERROR is never lowered, and
                // WARNING is not lowered to INFORMATION. For example, ResetRequired then
                // ResetInProgress gives WARNING, and the reverse order also ends at WARNING.
                foreach (string result in responseMessagesArray)
                {
                    RedfishErrorCategory temporaryResult;
                    bool success = Enum.TryParse(result, out temporaryResult);
                    if (success)
                    {
                        switch (temporaryResult)
                        {
                            case RedfishErrorCategory.ResetInProgress:
                                if (m_StatusType != StatusType.ERROR)
                                {
                                    m_StatusType = StatusType.WARNING;
                                }

                                break;

                            case RedfishErrorCategory.ResetRequired:
                                if (m_StatusType != StatusType.WARNING && m_StatusType != StatusType.ERROR)
                                {
                                    m_StatusType = StatusType.INFORMATION;
                                }

                                break;

                            case RedfishErrorCategory.NoValidSession:
                                m_StatusType = StatusType.ERROR;
                                m_StatusCategory = StatusCategory.Connectivity;
                                break;

                            case RedfishErrorCategory.InterfaceDisabledResetRequired:
                                if (m_StatusType != StatusType.WARNING && m_StatusType != StatusType.ERROR)
                                {
                                    m_StatusType = StatusType.INFORMATION;
                                }

                                break;

                            case RedfishErrorCategory.InternalErrorWithParam:
                                m_StatusType = StatusType.ERROR;
                                m_StatusCategory = StatusCategory.Connectivity;
                                // The arguments are read from the first reply in the list,
                                // whichever reply carried this id.
                                redfishResultArgsList = this.ReplaceRISPropertywithParameterName(risResponse[0].ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageArgs.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
                                break;

                            default:
                                m_StatusCategory = StatusCategory.General;
                                m_StatusType = StatusType.ERROR;
                                break;
                        }
                    }
                    else
                    {
                        // A name that matches no enum member makes the whole status an error.
                        m_StatusType = StatusType.ERROR;
                    }
                }

                StatusInfo redfishResult = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), redfishResultArgsList);
                returnStatus = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, redfishResult, m_StatusType);
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return returnStatus;
        }

        /// <summary>
        /// Deliver preliminary requests either to access/query a resource and get response. The method parses the response and returns the Odata Id.
        /// </summary>
        /// <param name="targetURIs">Target URI</param>
        /// <returns>Returns Odata Id as Dictionary Object</returns>
        internal object GetInitialData(List<CmdletsCmdletMapper> targetURIs)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            string initialURL = null;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            List<RISRequest> listRequest = new List<RISRequest>();
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Creating Redfish request.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // Each target gets one GET request. Placeholders in its Query are filled from the
            // comma-separated QueryParameter names, so "{0}" takes the value of the first name and
            // "{1}" the value of the second.
            for (int j = 0; j < targetURIs.Count; j++)
            {
                string queryStr = targetURIs[j].Query;
                if (targetURIs[j].QueryParameter != null)
                {
                    string[] queryParameter = targetURIs[j].QueryParameter.Split(',').ToArray();
                    for (int i = 0; i < queryParameter.Length; i++)
                    {
                        queryStr = queryStr.Replace("{" + i + "}", m_CmdletRecord.Parameters[queryParameter[i]].ToString());
                    }
                }

                // The base URL comes from m_CmdletConfig.UrlMapper at the same index as the
                // target, which relies on the row order written by SetMapperUrl.
                initialURL = m_CmdletConfig.UrlMapper[j].URL + queryStr;

                RISRequest risRequest = new RISRequest(m_RedfishSession, initialURL, HttpMethodType.GET, TargetURLType.ResourceDirectory);
                listRequest.Add(risRequest);
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Sending Redfish request.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // These lookups always use the Production context, whatever execution context the
            // selected cmdlet has.
            List<RISResponse> listResponse = m_RISConnector.SendRequest(listRequest, DRARORO.Data.iLOConnector.ExecutionContext.Production);
            Dictionary<string, string> responseData = new Dictionary<string, string>();
            // If any target lacks a Query, the parsed bodies of the replies without an error are
            // returned as a List. That is a different type from the dictionary returned below.
            if (targetURIs.Where(uri => uri.Query == null).ToList().Count != 0)
            {
                List<object> filterOdataIDValue = new List<object>();
                for (int i = 0; i < listResponse.Count; i++)
                {
                    if (listResponse[i].Error == null)
                    {
                        dynamic jsondata = JsonConvert.DeserializeObject<ExpandoObject>(listResponse[i].ResponseData);
                        filterOdataIDValue.Add(jsondata);
                    }
                }

                return filterOdataIDValue;
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Processing JSON response.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            for (int i = 0; i < listResponse.Count; i++)
            {
                CmdletsCmdletMapper cmdletMapper = targetURIs[i];
                if (listResponse[i].Error == null)
                {
                    dynamic jsondata = JsonConvert.DeserializeObject<ExpandoObject>(listResponse[i].ResponseData);
                    IDictionary<string, dynamic> objects = jsondata;

                    // Discard odata.id if the member count is zero.
                    if (Convert.ToInt32(objects["Members@odata.count".ToString()]) == 0)
                    {
                        // When no member matched, a "value not found" message naming the query
                        // parameter (or the query if there is none) is added. The result becomes
                        // null, which ValidateRecord detects through the non-empty shared message.
                        m_StatusMessage.Append("\n" + string.Format(ResourceStringHandler.GetString("MSG_ERROR_VALUE_NOT_FOUND"), cmdletMapper.QueryParameter ?? cmdletMapper.Query));
                        responseData = null;
                        continue;
                    }

                    // Each member is re-serialised into a JObject so that every comma-separated
                    // path in QuerySelectNode can be read with SelectToken. All values go under
                    // the one key "@odata.id", and a second Add under that key throws
                    // ArgumentException, so one member with one path is what fits.
                    foreach (var responseJSONObject in jsondata.Members)
                    {
                        IDictionary<string, dynamic> instance = responseJSONObject;
                        JObject job = JObject.Parse(JsonConvert.SerializeObject(instance));
                        foreach (var query in cmdletMapper.QuerySelectNode.Split(','))
                        {
                            responseData.Add("@odata.id", job.SelectToken(query).ToString());
                        }
                    }
                }
                else
                {
                    // A failed GET updates the shared status fields through the single-reply
                    // mapper. It also stores the error text under "Error" for ValidateRecord to
                    // throw.
                    this.SetRedfishReturnStatus(listResponse[i]);
                    responseData["Error"] = listResponse[i].Error.ToString();
                }
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return responseData;
        }

        /// <summary>
        /// Create a DAta set object which is the combination of JSON node and its value ; The object has to be form for one task.sample is Date and time  {DateTime}   
        /// </summary>
        /// <param name="parameterMapper">jSon mapping .</param>
        /// <returns> Json Object </returns>
        internal JObject CreateJSONObject(CmdletsCmdletMapperParameter[] parameterMapper)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Builds the JSON content for one non-root node path from the mappers grouped under
            // it. There are four shapes: a starred name giving an object wrapped in an array, an
            // object array of arrays, a plain array, and scalar values.
            JObject jsonObject = new JObject();
            foreach (var parameterData in parameterMapper)
            {
                // A starred RedfishName such as "Servers*Address" groups every mapper on the same
                // node path. With "Servers*Address" and "Servers*Port" the result is {path:
                // [{"Servers": {"Address": a, "Port": p}}]}.
                if (parameterData.RedfishName.Contains("*"))
                {
                    if (jsonObject[parameterData.JSONNodePath] != null)
                    {
                        // The break leaves the whole loop, so once the grouped array is written,
                        // no later mapper in parameterMapper is processed.
                        break;
                    }

                    string[] nodes;
                    JObject initJSON = new JObject();
                    List<CmdletsCmdletMapperParameter> currentArrayMapper = parameterMapper.Where(parameter => parameter.JSONNodePath.Equals(parameterData.JSONNodePath)).ToList();
                    nodes = new string[currentArrayMapper.Count + 1];
                    nodes[0] = parameterData.RedfishName.Split('*')[0];
                    foreach (var mapping in currentArrayMapper)
                    {
                        nodes[currentArrayMapper.IndexOf(mapping) + 1] = mapping.RedfishName.Split('*')[1];
                    }

                    initJSON.Add(nodes[0], new JObject());
                    JObject tempArray = (JObject)initJSON.SelectToken(nodes[0]);
                    for (int k = 0; k < nodes.Length - 1; k++)
                    {
                        // For each name after the star, the mapper with that name is looked up to
                        // find the supplied value. UInt32 values are written as numbers and all
                        // other types as strings.
                        if (Type.GetTypeCode(m_CmdletRecord.Parameters[currentArrayMapper.Where(parameter => parameter.RedfishName.Split('*')[1].Equals(nodes[k + 1])).Select(x => x.Name).First()].GetType()) == TypeCode.UInt32)
                        {
                            tempArray.Add(nodes[k + 1], Convert.ToUInt32(m_CmdletRecord.Parameters[currentArrayMapper.Where(parameter => parameter.RedfishName.Split('*')[1].Equals(nodes[k + 1])).Select(x => x.Name).First()].ToString()));
                        }
                        else
                        {
                            tempArray.Add(nodes[k + 1], m_CmdletRecord.Parameters[currentArrayMapper.Where(parameter => parameter.RedfishName.Split('*')[1].Equals(nodes[k + 1])).Select(x => x.Name).First()].ToString());
                        }
                    }

                    JArray parentArray = new JArray();
                    parentArray.Add(initJSON);
                    jsonObject.Add(parameterData.JSONNodePath, parentArray);
                }
                else if (parameterData.DataType.Equals("Array".ToString(), StringComparison.InvariantCultureIgnoreCase) && parameterData.JSONNodeType.Equals("ObjectArray".ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    // The key is the last starred segment of the node path, so "A*B" gives "B".
                    // Each mapper that shares this RedfishName adds one object holding its values
                    // as an array.
                    if (jsonObject[parameterData.JSONNodePath.Split('*').Last().ToString()] == null)
                    {
                        List<CmdletsCmdletMapperParameter> currentArrayMapper = parameterMapper.Where(parameter => parameter.RedfishName.Equals(parameterData.RedfishName)).ToList();
                        var valueArray = new JArray();
                        foreach (var mapping in currentArrayMapper)
                        {
                            object[] mainArray = ToObjectArray(m_CmdletRecord.Parameters[mapping.Name] as System.Collections.IEnumerable);
                            var innerJsonObject = new JObject();
                            innerJsonObject.Add(new JProperty(parameterData.RedfishName, mainArray));
                            valueArray.Add(innerJsonObject);
                        }

                        jsonObject.Add(parameterData.JSONNodePath.Split('*').Last(), valueArray);
                    }
                }
                else if (parameterData.DataType.Equals("Array".ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    JArray actualJsonArray = new JArray();
                    // Each element is cast to string by the foreach, so an element of another type
                    // throws InvalidCastException.
                    foreach (string array in m_CmdletRecord.Parameters[parameterData.Name] as object[])
                    {
                        actualJsonArray.Add(array);
                    }

                    jsonObject.Add(parameterData.RedfishName, actualJsonArray);
                }
                else
                {
                    if (parameterData.JSONNodeType.Equals("ObjectArray".ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The supplied value lists are paired by index into one object per
                        // position, and "N/A" entries leave out that property. For example, names
                        // [a, b] and ports [1, "N/A"] give [{name: a, port: 1}, {name: b}]. The
                        // first mapper's list sets the count.
                        Dictionary<string, object[]> objectData = new Dictionary<string, object[]>();
                        for (int i = 0; i < parameterMapper.Length; i++)
                        {
                            object[] valueArray = ToObjectArray(m_CmdletRecord.Parameters[parameterMapper[i].Name] as System.Collections.IEnumerable);
                            objectData.Add(parameterMapper[i].RedfishName, valueArray);
                        }

                        JArray objectArray = new JArray();
                        for (int i = 0; i < objectData[parameterMapper[0].RedfishName].Length; i++)
                        {
                            JObject jObject = new JObject();
                            for (int j = 0; j < objectData.Keys.Count; j++)
                            {
                                if (!objectData[parameterMapper[j].RedfishName][i].Equals("N/A"))
                                {
                                    jObject.Add(new JProperty(parameterMapper[j].RedfishName, objectData[parameterMapper[j].RedfishName][i]));
                                }
                            }

                            objectArray.Add(jObject);
                        }

                        jsonObject.Add(parameterMapper[0].JSONNodePath.Split('*').Last(), objectArray);
                        // Every mapper was used above, so the loop ends here.
                        break;
                    }
                    else if (parameterData.ParameterValueMap != null)
                    {
                        // The first map entry whose display name contains the supplied value,
                        // ignoring case, is chosen. "bool" writes true only for a value name of
                        // "true" in any case, "integer" writes an Int32, and any other type writes
                        // the name as text.
                        CmdletsCmdletMapperParameterParameterValueMap parameterValueMap = parameterData.ParameterValueMap.Where(parameter => parameter.ValueDisplayName.ToLower().Contains(m_CmdletRecord.Parameters[parameterData.Name].ToString().ToLower())).FirstOrDefault();
                        switch (parameterValueMap.ValueType)
                        {
                            case "bool":
                                jsonObject.Add(parameterData.RedfishName, parameterValueMap.ValueName.ToLower().Equals("true") ? true : false);
                                // Inside this switch, continue and break both end the handling of
                                // this parameter, because nothing follows the switch in the loop
                                // body.
                                continue;

                            case "integer":
                                jsonObject.Add(parameterData.RedfishName, DRARORO.iLO.Common.Extensions.ToInt32(parameterValueMap.ValueName));
                                continue;

                            default:
                                jsonObject.Add(parameterData.RedfishName, parameterValueMap.ValueName);
                                break;
                        }
                    }
                    else
                    {
                        switch (parameterData.DataType)
                        {
                            case "integer":
                                // Integer values are converted from their string form. Every other
                                // data type is written as the parameter's string value.
                                jsonObject.Add(parameterData.RedfishName, DRARORO.iLO.Common.Extensions.ToInt32(m_CmdletRecord.Parameters[parameterData.Name].ToString()));
                                break;

                            default:
                                jsonObject.Add(parameterData.RedfishName, m_CmdletRecord.Parameters[parameterData.Name].ToString());
                                break;
                        }
                    }
                }
            }

            return jsonObject;
        }

        /// <summary>
        /// To Get the Array of Object.
        /// </summary>
        /// <param name="enumerableObject"> Dynobject.</param>
        /// <returns> Situable Object of Object[]. </returns>
        private static object[] ToObjectArray(System.Collections.IEnumerable enumerableObject)
        {
            List<object> returnObjects = new List<object>();
            // A string is itself IEnumerable, so it is wrapped as one element instead of being
            // split into characters. For example "abc" becomes ["abc"], not ['a', 'b', 'c'].
            if (!enumerableObject.GetType().Name.Equals("String"))
            {
                foreach (var item in enumerableObject)
                {
                    returnObjects.Add(item);
                }
            }
            else
            {
                returnObjects.Add(enumerableObject);
            }

            return returnObjects.ToArray();
        }

        /// <summary>
        /// Form the individual JSON payload for the URl by reading Mapper XML file.
        /// </summary>
        /// <returns>Returns Dictionary object of all URL with associated JSON payload.</returns>
        internal Dictionary<CmdletsCmdletMapper, JObject> ConstructJsonPayload()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            Dictionary<CmdletsCmdletMapper, JObject> jsonPayload = new Dictionary<CmdletsCmdletMapper, JObject>();
            // Supplied parameter names are lowercased once so they can be compared with the
            // lowercased mapper names below.
            string[] parameterNameSupplied = m_CmdletRecord.Parameters.Keys.Select(K => K.ToLower()).ToArray();
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Retrieving URL's from parameter mapper.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            CmdletsCmdletMapper[] urlCollection = SetSelectedCmdlet.Mapper.ToArray();
            // Dependent-parameter filtering happens only when there are two or more mappers.
            // Mappers whose dependent value matches the supplied parameter replace the list. If
            // none match, only mappers without a dependent parameter are kept.
            if (urlCollection.Count() > 1)
            {
                if (urlCollection.Any(x => x.DependentParameterName != null && x.DependentParameterValue != null))
                {
                    var matchedMapper = new List<CmdletsCmdletMapper>();
                    foreach (CmdletsCmdletMapper mapper in urlCollection)
                    {
                        if (mapper.DependentParameterName != null && m_CmdletRecord.Parameters.ContainsKey(mapper.DependentParameterName) && mapper.DependentParameterValue.Contains(m_CmdletRecord.Parameters[mapper.DependentParameterName].ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            matchedMapper.Add(mapper);
                        }
                    }

                    if (matchedMapper.Count > 0)
                    {
                        urlCollection = matchedMapper.ToArray();
                    }
                    else
                    {
                        urlCollection = urlCollection.Where(x => x.DependentParameterName == null).ToList().ToArray();
                    }
                }
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Forming JSON payload for corresponding URL.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            foreach (CmdletsCmdletMapper url in urlCollection)
            {
                JObject payloadObject = new JObject();
                if (url.MandatoryPropertyName != null)
                {
                    // Mandatory names and values are split on commas and paired by index, and each
                    // value is added as a string. For example "A,B" with "x,y" gives {"A": "x",
                    // "B": "y"}.
                    var manProperty = url.MandatoryPropertyName.Split(',').ToArray();
                    var manValue = url.MandatoryPropertyValue.Split(',').ToArray();
                    for (var property = 0; property < manProperty.Length; property++)
                    {
                        payloadObject.Add(manProperty[property], manValue[property]);
                    }
                }

                if (url.Parameter != null)
                {
                    // Get all parameters supplied from cmdlet for the current URL payload.
                    var allparameterSupplied = url.Parameter.Where(parameter => parameter != null && parameterNameSupplied.Where(x => x.Equals(parameter.Name.ToLower())).ToArray().Length > 0).ToArray();

                    // Get a JSON node whose value has to set from parameter supplied.
                    var jsonNodes = url.Parameter.Where(parameter => parameter != null && allparameterSupplied.Select(p => p.Name).Contains(parameter.Name)).Select(x => x.JSONNodePath).Distinct().ToList();

                    // Check whether any parameter is supplied for the url payload.
                    // If the parameter is not supplied for any of the URl the payload is discarded.
                    if (jsonNodes.Count > 0)
                    {
                        // For the valid json node ,form the parameters that match the node and form json object
                        var parameterSupplied = url.Parameter.Where(parameter => parameterNameSupplied.Where(x => x.Equals(parameter.Name.ToLower())).ToArray().Length > 0 && !parameter.Readonly).ToArray();
                        // Read-only parameters are dropped here but still counted in jsonNodes
                        // above. So if only read-only parameters are supplied, the payload is kept
                        // with just its mandatory properties.
                        var aggregatedNode = url.Parameter.Where(parameter => parameterSupplied.Select(p => p.Name).Contains(parameter.Name)).Select(x => x.JSONNodePath).Distinct().ToList();
                        Dictionary<string, CmdletsCmdletMapperParameter[]> validJSON = new Dictionary<string, CmdletsCmdletMapperParameter[]>();
                        foreach (string JSONNode in aggregatedNode)
                        {
                            // The supplied writable parameters are grouped by node path, ignoring
                            // case. Each group is filled as a unit, either at the root or as one
                            // nested object.
                            validJSON.Add(JSONNode, parameterSupplied.Where(x => x.JSONNodePath.ToLower().Equals(JSONNode.ToLower())).Select(x => x).ToArray());
                        }

                        foreach (var data in validJSON)
                        {
                            // "root" parameters are written straight onto the payload. Every other
                            // path is built by CreateJSONObject and placed at its nested position.
                            if (data.Key.ToLower().Equals("root"))
                            {
                                foreach (var parameterData in data.Value)
                                {
                                    if (parameterData.ParameterValueMap != null)
                                    {
                                        // When no map entry matches the supplied value, the raw
                                        // value is written with the parameter's declared data type
                                        // instead.
                                        CmdletsCmdletMapperParameterParameterValueMap parameterValueMap = parameterData.ParameterValueMap.Where(parameter => parameter.ValueDisplayName.ToLower().Contains(m_CmdletRecord.Parameters[parameterData.Name].ToString().ToLower())).FirstOrDefault();
                                        if (parameterValueMap == null)
                                        {
                                            AssignJSONPropertyValue(payloadObject, parameterData.DataType, parameterData.RedfishName, m_CmdletRecord.Parameters[parameterData.Name], parameterData.JSONNodeType);
                                            continue;
                                        }

                                        AssignJSONPropertyValue(payloadObject, parameterValueMap.ValueType, parameterData.RedfishName, parameterValueMap.ValueName, parameterData.JSONNodeType);
                                        continue;
                                    }

                                    AssignJSONPropertyValue(payloadObject, parameterData.DataType, parameterData.RedfishName, m_CmdletRecord.Parameters[parameterData.Name], parameterData.JSONNodeType);
                                }
                            }
                            else
                            {
                                // A path "A*B*C" becomes the cumulative paths "A", "A.B" and
                                // "A.B.C", so each level can be found with SelectToken.
                                string[] combinedNode = data.Key.Split('*');
                                string[] nodeArray = new string[combinedNode.Length];
                                nodeArray[0] = combinedNode[0];
                                for (int i = 1; i < combinedNode.Length; i++)
                                {
                                    nodeArray[i] = nodeArray[i - 1] + "." + combinedNode[i];
                                }

                                JObject finalObject = new JObject();
                                finalObject = this.CreateJSONObject(data.Value);

                                for (int i = 0; i < nodeArray.Length; i++)
                                {
                                    if (i == 0)
                                    {
                                        // Missing levels are created as empty objects. An existing
                                        // level is reused, so several groups under the same parent
                                        // share it.
                                        if (payloadObject.SelectToken(nodeArray[0]) == null)
                                        {
                                            payloadObject.Add(nodeArray[0], new JObject());
                                        }
                                    }
                                    else if (payloadObject.SelectToken(nodeArray[i]) == null)
                                    {
                                        var parentObject = (JObject)payloadObject.SelectToken(nodeArray[i - 1]);
                                        // The child name is the cumulative path minus its parent
                                        // and the dot. For example "A.B" under "A" gives "B".
                                        var childObject = nodeArray[i].Substring(nodeArray[i - 1].Length + 1, nodeArray[i].Length - nodeArray[i - 1].Length - 1);
                                        parentObject.Add(childObject, new JObject());
                                    }
                                }

                                // If the built object has a property named like the last segment,
                                // its value replaces the node, so "C" does not end up nested
                                // inside "C". Otherwise the whole object replaces the node.
                                if (finalObject[nodeArray[nodeArray.Length - 1].Split('.').Last()] != null)
                                {
                                    payloadObject.SelectToken(nodeArray[nodeArray.Length - 1]).Replace(finalObject.First.First);
                                }
                                else
                                {
                                    payloadObject.SelectToken(nodeArray[nodeArray.Length - 1]).Replace(finalObject);
                                }
                            }
                        }
                    }
                    else
                    {
                        // If there are no valid property , it should discard to form payload OR if it reach the last valid value , it needs to be assigned with the urlpayload previously sets
                        if (payloadObject.HasValues && url.HTTPMethod.Equals(HttpMethodType.POST.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A POST mapper keeps its payload when it has mandatory properties
                            // even though no parameter of its own was supplied. Mappers with other
                            // verbs are skipped.
                            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("JSON payload created for: {0}", url), Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                            jsonPayload[url] = payloadObject;
                        }

                        continue;
                    }
                }

                // A mapper with no parameter list always gets a payload, possibly empty. The
                // indexer overwrites any earlier entry for the same mapper.
                jsonPayload[url] = payloadObject;
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("JSON payload created for: {0}", url), Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return jsonPayload;
        }

        /// <summary>
        /// Validate the URL from the mapper file by sending request to iLO and determines whether it exists or not.
        /// If URL does not exist it reports error.
        /// </summary>
        /// <param name="urlAndJSON">URL data that has to be validated</param>
        /// <returns>If validation fails it returns return status object or else null.</returns>
        public ReturnStatus ValidateURL(Dictionary<string, string> urlAndJSON)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            List<RISRequest> requestList = new List<RISRequest>();
            ReturnStatus returnResult = null;
            List<string> affectedNodes = null;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Creating Redfish request with HttpMethodType- HEAD to check the URL availability.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // Each target URL gets a HEAD request, so the URL is checked without sending the
            // payload.
            foreach (var data in urlAndJSON)
            {
                // Create a RIS request with HttpMethodType- HEAD to check the URL availability.
                RISRequest request = new RISRequest(m_RedfishSession, data.Key, HttpMethodType.HEAD, TargetURLType.ResourceDirectory);
                requestList.Add(request);
            }

            // Send the RIS request with HttpMethodType- HEAD and get the response to check the URL availability.
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Sending Redfish request with HttpMethodType- HEAD to check the URL availability.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            List<RISResponse> responseList = m_RISConnector.SendRequest(requestList, DRARORO.Data.iLOConnector.ExecutionContext.Production);
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, @"Processing Redfish response to validate.", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);

            // Check whether the status code of any response is not success then it is not a valid URl.
            if (responseList.Where(response => response.HttpStatusCode != HttpStatusCode.OK).ToArray().Length > 0)
            {
                // Check whether the response object is null then there is a authorization error.
                if (responseList.Where(response => response.ResponseObject == null).ToArray().Length > 0)
                {
                    // Any reply without a body is reported as a missing session. The status is
                    // ERROR whenever any reply is not 200 OK.
                    m_StatusCategory = StatusCategory.Connectivity;
                    m_StatusMessage.Append(RedfishErrorCategory.NoValidSession.ToString());
                }

                // The category and message come from the shared fields. Text left there by earlier
                // steps therefore appears in this status too.
                StatusInfo temp = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), affectedNodes);
                returnResult = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, temp, StatusType.ERROR);
            }

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            return returnResult;
        }

        /// <summary>
        /// Assigns the value to JSON node according to the intput value.
        /// </summary>
        /// <param name="jsonObject">Object in which value should be assigned.</param>
        /// <param name="inputType">Type of the input value.</param>
        /// <param name="jsonProperty">The property/node in which the value should be assigned.</param>
        /// <param name="propertyValue">The value to be assigned.</param>
        /// <param name="jsonNodeType">Type of the Json Node</param>
        private static void AssignJSONPropertyValue(JObject jsonObject, string inputType, string jsonProperty, object propertyValue, string jsonNodeType)
        {
            string actualValue;
            // Only the "ObjectArray" and "Object" node types write anything. Any other node type
            // leaves the object unchanged.
            switch (jsonNodeType)
            {
                case "ObjectArray":
                    JArray jsonArray;
                    JArray valueArray = new JArray();
                    // Each element is cast to string, so the value has to be an object array of
                    // strings.
                    foreach (string objectString in propertyValue as Object[])
                    {
                        valueArray.Add(objectString);
                    }

                    jsonObject.Add(jsonProperty, valueArray);
                    break;

                case "Object":
                    actualValue = Convert.ToString(propertyValue);
                    {
                        // "bool" and "integer" return at once. Any other input type falls through
                        // to the array or string handling below.
                        switch (inputType)
                        {
                            case "bool":
                                jsonObject.Add(jsonProperty, actualValue.ToLower().Equals("true") ? true : false);
                                return;

                            case "integer":
                                jsonObject.Add(jsonProperty, Convert.ToInt32(propertyValue));
                                return;
                        }
                    }

                    // An array value is read as string[]. A null value becomes a JSON null, and
                    // anything else is written as its string form.
                    if (propertyValue != null && propertyValue.GetType().IsArray)
                    {
                        jsonArray = new JArray(propertyValue as string[]);
                        jsonObject.Add(jsonProperty, jsonArray);
                    }
                    else
                    {
                        jsonObject.Add(jsonProperty, propertyValue == null ? (JToken)null : actualValue);
                    }

                    break;
            }
        }

        /// <summary>
        /// Set the odata ID from the resource directory to the mapper XML file.
        /// </summary>
        /// <returns>Returns a success result if all URLs are found, else the failure result.</returns>
        internal Tuple<bool, object> SetMapperUrl()
        {
            Tuple<bool, object> response = null;
            List<UrlMapper> mapUrls = new List<UrlMapper>();
            // Each selected mapper's URL is looked up in the resource directory by OData type,
            // traversal path and allowed verbs. The first failure stops the loop: it throws when
            // there is no message and otherwise returns the failure tuple.
            foreach (CmdletsCmdletMapper mapCollection in SetSelectedParameterMapper)
            {
                UrlMapper url = new UrlMapper();
                string odataType = mapCollection.ODataType;
                string traversePath = mapCollection.TraversalPath;

                // if the URl is dependant on certain parameters like for example System1 and 1 to be provided end user
                if (mapCollection.DependentParameterName != null && mapCollection.DependentParameterValue != null)
                {
                    url.DependantParameterName = mapCollection.DependentParameterName;
                    url.DependantParameterValue = mapCollection.DependentParameterValue;
                }

                // Map the supported verb from mapper file to iLOConnector Enum
                string[] supportedverb = mapCollection.SupportedHttpMethod != null ? mapCollection.SupportedHttpMethod.Split(',') : null;
                List<HttpMethodType> httpVerb = null;
                if (supportedverb != null)
                {
                    httpVerb = supportedverb.Select(verb => (HttpMethodType)Enum.Parse(typeof(HttpMethodType), verb)).ToList();
                }

                var current = GetODataIdFromResourceDirectory(odataType, traversePath, httpVerb, null);
                url.OdataType = odataType;
                if (current.Item1)
                {
                    response = new Tuple<bool, object>(true, null);
                    url.URL = current.Item2.ToString();
                }
                else
                {
                    if (current.Item2 == null || string.IsNullOrWhiteSpace(current.Item2.ToString()))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
                    }

                    response = current;
                    break;
                }

                mapUrls.Add(url);
            }

            // The URL table is replaced even after a failure, and then holds only the rows
            // resolved before it.
            m_CmdletConfig.UrlMapper = mapUrls.ToArray();
            return response;
        }

        /// <summary>
        /// Replaces Redfish property names with the matching cmdlet parameter names.
        /// </summary>
        /// <param name="propertyName"> Property name .</param>
        /// <returns> New Parameter. </returns>
        internal List<string> ReplaceRISPropertywithParameterName(List<string> propertyName)
        {
            // Each property name is checked against every mapper. A mapper that has exactly one
            // RedfishName containing the name, ignoring case, replaces it with that parameter's
            // name. Later mappers can overwrite an earlier replacement, and names with no unique
            // match are kept as they were.
            CmdletsCmdletMapper[] urlCollection = SetSelectedCmdlet.Mapper.ToArray();
            string[] propertyNameArray = propertyName.ToArray();
            for (int i = 0; i < propertyNameArray.Length; i++)
            {
                foreach (CmdletsCmdletMapper url in urlCollection)
                {
                    if (url.Parameter != null)
                    {
                        var parameter = url.Parameter.Where(x => x.RedfishName.Contains(propertyNameArray[i], StringComparison.InvariantCultureIgnoreCase)).ToList();
                        if (parameter.Count == 1)
                        {
                            propertyNameArray[i] = parameter[0].Name;
                        }
                    }
                }
            }

            return propertyNameArray.ToList();
        }
    }
}
