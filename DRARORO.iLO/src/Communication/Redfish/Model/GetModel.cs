/*
 * Runs a Redfish GET for the selected cmdlet and turns the replies into cmdlet output or a status
 * object. The caller drives it in order. ValidateRecord checks support and quoting. BuildCommand
 * resolves each configured resource to a relative URL with a query string and queues one request
 * per URL. SendCommand sends the queued requests unless only the raw request text is wanted, and
 * ProcessResponse either echoes raw text or interprets the replies. Resolution fills maps keyed by
 * URL, JSON type and parameter name, which response processing later reads to merge bodies, rename
 * attributes and report which parameters a failed URL affected.
 */
using AutoMapper;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.Data.iLOConnector;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.RIS.JSON;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.Redfish.Common;
using DRARORO.iLO.Communication.Redfish.DataFile;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRARORO.iLO.Communication.Redfish.Model
{
    /// <summary>
    /// The Get communication model implementation
    /// </summary>
    internal class GetModel : RedfishCommunication, ICommunicationModel
    {        
        /// <summary>
        /// Maps each configured JSONType to its full URL with query. In the hierarchical case,
        /// ProcessRedfishResponse later overwrites each value with the response body for that type.
        /// </summary>
        Dictionary<string, string> m_JSONDataMapper = new Dictionary<string, string>();
        /// <summary>
        /// Maps a full request URL, query included, to the friendly parameter names served by it,
        /// so GetErrorObject can name the parameters hit by a failed URL.
        /// </summary>
        Dictionary<string, List<string>> m_UriParameterMapper = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps each friendly parameter name to its Redfish attribute name. Entries are added with
        /// Add, so the same name in two mappers throws a duplicate-key exception during resolution.
        /// </summary>
        Dictionary<string, string> m_ParameterMapper = new Dictionary<string, string>();

        /// <summary>
        /// Relative URLs with their query strings, one per resolved mapper. BuildCommand creates
        /// one request for each and prefixes them with the host for the raw request text.
        /// </summary>
        internal List<string> m_TargetURI = new List<string>();
        /// <summary>
        /// HTTP method applied to every queued request and shown in the raw request text.
        /// </summary>
        internal HttpMethodType m_RequestMethodType;

        /// <summary>
        /// Requests queued by BuildCommand and sent as one batch by SendCommand, so BuildCommand
        /// must run first.
        /// </summary>
        List<RISRequest> m_Request = new List<RISRequest>();
        /// <summary>
        /// Parameter groups whose resource URL could not be resolved. The key is the comma-joined
        /// friendly names and the value is always null; it becomes extended error info in
        /// GetErrorObject.
        /// </summary>
        Dictionary<string, object> m_AffectedAttributes = new Dictionary<string, object>();        

        public GetModel(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        {
        }

        /// <summary>
        /// Runs the feature support check first and checks quoting in parameter values only when
        /// that passes, so the first failing check's tuple is returned. Any exception is logged
        /// with its message, inner exception and stack trace, then rethrown as the handler's
        /// exception built from the original message.
        /// </summary>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            Tuple<bool, object> output;
            string message;
            try
            {                
                output = ValidateFeatureSupportability();
                if (output.Item1)
                {
                    output=CheckParameterValueForQuotes();
                }
                return new Tuple<bool, object>(output.Item1, output.Item2);
            }
            catch (Exception ex)
            {
                message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Resolves the target URLs, queues one relative-path request per URL, and builds the text
        /// shown for raw-request output with an empty payload. On success it returns null and the
        /// work stays in m_Request. If resolution reports failure, its payload is returned and both
        /// continuation flags are cleared so later stages stop.
        /// </summary>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            string MethodName = MethodBase.GetCurrentMethod().Name;
            object output = null;
            Tuple<bool, object> result;
            int index;
            string message;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

                result = GetRedfishConfigData();

                if (result.Item1)
                {                    
                    // Indexes line up with m_TargetURI, so request order matches the order in
                    // which mappers were resolved.
                    for (index=0;index<m_TargetURI.Count();index++)                   
                    {
                        m_Request.Add(new RISRequest(m_RedfishSession, m_TargetURI[index], m_RequestMethodType, TargetURLType.REL_PATH));
                    }

                    List<string> formattedRequest = new List<string>();
                    string redfishRootUrl = string.Format("https://{0}", RedfishConnection.IP);
                    m_TargetURI.ForEach(x => formattedRequest.Add(string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}",RedfishConnection.ConnectedVia, redfishRootUrl + x,m_RequestMethodType,"application/json",string.Empty)));                    
                    m_RawRequest = string.Join("\n----------------------------------------------------------------------\n",formattedRequest);
                }
                else
                {
                    output = result.Item2;
                    m_CmdletRecord.ContinueCommunicationModelProcessing = false;
                    m_CmdletRecord.ContinueProcessingOutput = false;
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return output;
            }
            catch (Exception ex)
            {
                message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Sends the batch queued by BuildCommand. In RawRequest mode nothing goes out and an empty
        /// list is returned, so ProcessResponse can still run and return the stored request text.
        /// </summary>
        public object SendCommand(object command)
        {
            string MethodName = MethodBase.GetCurrentMethod().Name;
            List<RISResponse> response;
            string message;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
                response = new List<RISResponse>();

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "Sending Redfish request.", Logger.Level.INFO, m_CmdletRecord, true, "");
                if (OutputType != OutputType.RawRequest)
                {
                    response = m_RISConnector.SendRequest(m_Request, ExecutionContext.CLI);
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return response;
            }
            catch (Exception ex)
            {
                message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Chooses the output by OutputType. RawRequest returns the text built earlier, RawResponse
        /// formats each reply's URL and body separated by a dashed line, and any other type
        /// interprets the replies. The two raw modes clear ContinueProcessingOutput so later stages
        /// leave the string as it is.
        /// </summary>
        public object ProcessResponse(object response)
        {
            string MethodName = MethodBase.GetCurrentMethod().Name;
            List<RISResponse> jsonResponse;
            object output;
            string message;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "Processing JSON response.", Logger.Level.INFO, m_CmdletRecord, true, "");

                jsonResponse = response as List<RISResponse>;
                output = null;
                switch (OutputType)
                {
                    case OutputType.RawRequest:
                        output = m_RawRequest;
                        m_CmdletRecord.ContinueProcessingOutput = false; break;
                    case OutputType.RawResponse:
                        List<string> formattedResponse = new List<string>();
                        // Here the response list is read directly, so this path expects the list
                        // returned by SendCommand rather than null.
                        jsonResponse.ForEach(x => formattedResponse.Add(string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}", RedfishConnection.ConnectedVia,x.RequestUrl,"application/json",x.ResponseData)));
                        output = string.Join("\n----------------------------------------------------------------------\n", formattedResponse);
                        m_CmdletRecord.ContinueProcessingOutput = false; break;
                    default: output = ProcessRedfishResponse(jsonResponse); break;                   
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, MethodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return output;
            }
            catch (Exception ex)
            {
                message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        #region Redfish helper method

        /// <summary>
        /// Walks every mapper of the selected cmdlet. It resolves each mapper's resource URL,
        /// appends a query string, and records the URL, JSON type and parameter mappings used later
        /// by response processing. Mappers whose URL cannot be resolved still register their
        /// parameter names in m_ParameterMapper and are listed as affected attributes instead of
        /// producing a request. The method either returns true or throws when not one URL resolved.
        /// </summary>
        Tuple<bool, object> GetRedfishConfigData()
        {
            Tuple<bool, object> result = new Tuple<bool, object>(true, null);
            string methodName = MethodBase.GetCurrentMethod().Name;
            List<UrlMapper> urlMapperList = new List<UrlMapper>();
            UrlMapper urlMapper;
            string traversalPathParams;
            List<string> modifiedParams;
            List<string> selectParams;

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            foreach (CmdletMapper config in GetSelectedCmdlet.Mapper)
            {
                urlMapper = new UrlMapper();
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Getting JSON url for ODataType {0}.", config.ODataType), Logger.Level.INFO, m_CmdletRecord, false, "");
                // The tuple's first item tells whether resolution succeeded; only then is the
                // second item read as the URL, otherwise urlMapper.URL stays null.
                result = GetJsonURL(config);
                urlMapper.OdataType = config.ODataType;
                if (result.Item1)
                {
                    urlMapper.URL = result.Item2.ToString();
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("JSON url is {0}", urlMapper.URL), Logger.Level.INFO, m_CmdletRecord, false, "");
                traversalPathParams = string.Empty;
                if (!string.IsNullOrEmpty(urlMapper.URL))
                {
                    // Per-parameter queries are used only when some parameter defines a Query and
                    // some mapper parameter name contains a key the user supplied. Otherwise the
                    // mapper-level Query is used.
                    if (null != config.Parameters && config.Parameters.Any(parameter => parameter.Query != null) && config.Parameters.Any(t2 => m_CmdletRecord.Parameters.Any(t1 => t2.Name.Contains(t1.Key))))
                    {
                        IEnumerable<CmdletMapperParameters> modifiedParameters = config.Parameters.Where(parameter => parameter.Query != null);
                        // Each query-bearing parameter's Query is a format string filled with the
                        // user's value for the exact same name, or null if none was given. For
                        // example, Query "a={0}" with value 5 gives "a=5", and two such parameters
                        // are joined as "a=5&b=7".
                        modifiedParams = modifiedParameters.Select(parameter => string.Format(parameter.Query, m_CmdletRecord.Parameters.Where(t1 => t1.Key.Equals(parameter.Name)).Select(y => y.Value).FirstOrDefault())).ToList<string>();
                        traversalPathParams = string.Join("&", modifiedParams);
                    }
                    else if (config.Query != null)
                    {
                        traversalPathParams = config.Query;
                        // A select-style query gets "=" plus the comma-joined Redfish names. For
                        // example, Query "?$select" with names Id and Name becomes
                        // "?$select=Id,Name".
                        if (traversalPathParams.Contains("select") && null != config.Parameters)
                        {
                            selectParams = config.Parameters.Select(parameter => parameter.RedfishName).ToList<string>();
                            traversalPathParams = string.Format("{0}={1}",traversalPathParams, string.Join(",", selectParams));
                        }
                    }
                    
                    m_TargetURI.Add(string.Format("{0}{1}", urlMapper.URL, traversalPathParams));
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("JSON URL with query is- {0}", string.Format("{0}{1}", urlMapper.URL, traversalPathParams)), Logger.Level.INFO, m_CmdletRecord, false, "");
                    
                    if (!string.IsNullOrWhiteSpace(config.JSONType))
                    {
                        urlMapper.JSONType = config.JSONType;
                        // Dictionary.Add throws if two mappers share a JSONType.
                        m_JSONDataMapper.Add(config.JSONType, string.Format("{0}{1}", urlMapper.URL, traversalPathParams));
                    }
                }
                if (null != config.Parameters)
                {
                    foreach (CmdletMapperParameters parameter in config.Parameters)
                    {
                        m_ParameterMapper.Add(parameter.Name, parameter.RedfishName);
                    }
                    if (string.IsNullOrEmpty(urlMapper.URL))
                    {
                        // The value is null because there is no URL to report for these names.
                        m_AffectedAttributes.Add(string.Join(",", config.Parameters.Select(parameter => parameter.Name).ToList<string>()), null);
                    }
                    else
                    {
                        // The key is the full URL with query, which GetErrorObject later matches
                        // as a substring of each failed response's request URL. Two mappers
                        // producing the same URL would throw here.
                        m_UriParameterMapper.Add(string.Format("{0}{1}", urlMapper.URL, traversalPathParams), config.Parameters.Select(parameter => parameter.Name).ToList<string>());
                    }
                }
                urlMapperList.Add(urlMapper);
            }

            // The stored URLs exclude the query string. The hierarchical branch relies on this
            // when it compares them with the path part of each request URL.
            m_CmdletConfig.UrlMapper = urlMapperList.ToArray();
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            if (m_TargetURI.Count == 0)
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }
            // At least one URL resolved here, so processing continues.
            return new Tuple<bool, object>(true, null);
        }

        /// <summary>
        /// Turns the comma-separated SupportedHttpMethod text into HttpMethodType values and asks
        /// the resource directory lookup for the OData id of the mapper's type, following its
        /// traversal path and type. The lookup's tuple is returned unchanged. A name that is not an
        /// enum member makes Enum.Parse throw, and a missing list is passed on as null.
        /// </summary>
        Tuple<bool, object> GetJsonURL(CmdletMapper config)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            Tuple<bool, object> resultConfig = null;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

            string odataType = config.ODataType;
            string traversalPath = config.TraversalPath;
            string[] httpMethods = config.SupportedHttpMethod != null ? config.SupportedHttpMethod.Split(',') : null;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Getting OdataId for OdataType {0}.", odataType), Logger.Level.INFO, m_CmdletRecord, false, "");
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Traversal path for the given ODataType is {0}.", traversalPath), Logger.Level.INFO, m_CmdletRecord, false, "");
            List<HttpMethodType> restRequests = null;
            if (httpMethods != null)
            {
                restRequests = (httpMethods.Select(a => (HttpMethodType)Enum.Parse(typeof(HttpMethodType), a))).ToList<HttpMethodType>();
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("HttpMethodTypes for the given OdataType {0}.",string.Join(",", restRequests)), Logger.Level.INFO, m_CmdletRecord, false, "");
            }
            resultConfig = GetODataIdFromResourceDirectory(odataType, traversalPath, restRequests,config.TraversalType);

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return resultConfig;
        }

        /// <summary>
        /// Interprets the replies unless every one of them failed. A reply counts as failed when it
        /// carries a ResponseObject or Error, has an empty body, or has a status other than 200 OK.
        /// Flat cmdlets merge all bodies into one JSON object, rename attributes and deserialize it
        /// into the configured response type. Hierarchical cmdlets store raw bodies in the record's
        /// custom data for later output stages. When all replies failed, the status object from
        /// GetErrorObject is returned instead.
        /// </summary>
        object ProcessRedfishResponse(List<RISResponse> jsonResponse)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            object output = null;

            List<RISResponse> filteredResponse = new List<RISResponse>();            
            if (jsonResponse.Any(x => (x.ResponseObject != null || x.Error != null || string.IsNullOrEmpty(x.ResponseData) || x.HttpStatusCode != HttpStatusCode.OK)))
            {
                filteredResponse = jsonResponse.Where(x => (x.ResponseObject != null || x.Error != null || string.IsNullOrEmpty(x.ResponseData) || x.HttpStatusCode != HttpStatusCode.OK)).ToList();
            }
            // The count is taken before GetErrorObject, because that call can remove failed
            // entries from this same list. The comparison below therefore uses the original total:
            // for 3 replies with 1 failed, 1 != 3 and data is still processed.
            int responseCount = jsonResponse.Count;
            // Always called, so on partial failure the status type set there (ERROR or WARNING) is
            // what gets stored in custom data below.
            var errorFormedObject = GetErrorObject(jsonResponse);
            if (filteredResponse.Count!=responseCount)
            {
                m_CmdletRecord.CustomData[CustomData.Status.ToString()] = m_StatusType;
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Response Type is {0}", GetSelectedCmdlet.ResponseType), Logger.Level.INFO, m_CmdletRecord, false, "");

                switch (GetSelectedCmdlet.ModelType)
                {
                    case "Flat":
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Processing simple JSON response.", Logger.Level.INFO, m_CmdletRecord, false, "");
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Converting JSON response to output object.", Logger.Level.INFO, m_CmdletRecord, true, "");
                        string outputType = GetSelectedCmdlet.ResponseType;
                        // Type.GetType resolves a plain name only for types in the calling
                        // assembly or core library; other types need an assembly-qualified name in
                        // ResponseType.
                        Type type = Type.GetType(outputType);
                        string finalResult = string.Empty;
                        if (jsonResponse.Count > 1)
                        {
                            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Merging JSON responses obtained from multiple URL.", Logger.Level.INFO, m_CmdletRecord, false, "");
                            // Merges pairwise into an accumulator, reusing finalResult once it
                            // holds text. For replies A, B and C: step 0 merges B into A, step 1
                            // merges C into A+B, and step 2 has no successor and does nothing.
                            // Arrays are unioned, and a step whose current body is empty is
                            // skipped.
                            for (int jsonCnt = 0; jsonCnt < jsonResponse.Count; jsonCnt++)
                            {
                                if (jsonCnt + 1 <= jsonResponse.Count - 1)
                                {
                                    if (!string.IsNullOrEmpty(jsonResponse[jsonCnt].ResponseData))
                                    {
                                        JObject firstResponse = null;
                                        if (!string.IsNullOrEmpty(finalResult))
                                        {
                                            firstResponse = JObject.Parse(finalResult);
                                        }
                                        else
                                        {
                                            firstResponse = JObject.Parse(jsonResponse[jsonCnt].ResponseData);
                                        }
                                        if (!string.IsNullOrEmpty(jsonResponse[jsonCnt + 1].ResponseData))
                                        {
                                            JObject secondResponse = JObject.Parse(jsonResponse[jsonCnt + 1].ResponseData);
                                            firstResponse.Merge(secondResponse, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Union });
                                            finalResult = firstResponse.ToString();
                                        }
                                        finalResult = firstResponse.ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (jsonResponse.Count == 1)
                            {
                                finalResult = jsonResponse[0].ResponseData;
                            }
                        }
                        // The replacement is plain text over the whole serialized JSON and runs in
                        // dictionary order. Any value text equal to a Redfish name is rewritten
                        // too.
                        if (m_ParameterMapper.Count >= 1)
                        {
                            finalResult = m_ParameterMapper.Aggregate(finalResult, (temp, s) => temp.Replace(s.Value, s.Key));//replacing all the redfish attribute names with proper friendly output name which has to be in a flat JSON.
                        }
                        
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Deserialising the JSON response to their respective class.", Logger.Level.INFO, m_CmdletRecord, false, "");
                        output = JsonConvert.DeserializeObject(finalResult, type);
                        DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(m_CmdletRecord, output);
                        // Output is already final, so later output processing is told to skip this
                        // record.
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break; 
                    case "Hierarchial":
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Processing complex JSON response.", Logger.Level.INFO, m_CmdletRecord, false, "");
                        // With a single mapper the first body is stored as is. Output stays null
                        // here, and ContinueProcessingOutput is left unchanged so a later stage
                        // can build the result from custom data.
                        if (GetSelectedCmdlet.Mapper.Length == 1)
                        {
                            m_CmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()] = jsonResponse[0].ResponseData;
                        }
                        else
                        {
                            for (int msgCnt = 0; msgCnt < jsonResponse.Count; msgCnt++)
                            {
                                if (!string.IsNullOrEmpty(jsonResponse[msgCnt].ResponseData))
                                {
                                    // AbsolutePath drops the host and query, which lets the
                                    // request match the query-free URL stored in the UrlMapper
                                    // array, compared case-insensitively.
                                    var requestUrl = (new System.Uri(jsonResponse[msgCnt].RequestUrl)).AbsolutePath;
                                    var jsonType = m_CmdletConfig.UrlMapper.Where((UrlMapper mapper) => { return requestUrl != null && mapper.URL != null && mapper.URL.Equals(requestUrl, StringComparison.InvariantCultureIgnoreCase); }).Select((UrlMapper mapper) => { return mapper.JSONType; }).FirstOrDefault();
                                    // This replaces the URL stored under this JSONType during
                                    // resolution with the actual body. Types whose replies were
                                    // empty keep their URL value.
                                    m_JSONDataMapper[jsonType] = jsonResponse[msgCnt].ResponseData;
                                }
                            }                           
                            m_CmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] = m_JSONDataMapper;
                        }
                        break;
                }
            }
            else
            {
                m_CmdletRecord.ContinueProcessingOutput = false;
                output = errorFormedObject;
            }
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return output;
        }
        /// <summary>
        /// Builds the status object for the replies and records it in custom data. When any reply
        /// failed, status becomes ERROR, and the message is drawn either from Redfish message ids
        /// or from the list of failed URLs. On partial failure, the parameters tied to failed URLs
        /// are listed with null values. Unresolved URLs add a URL-availability message; with no
        /// failed reply they alone produce a WARNING. With no problem at all it returns null.
        /// </summary>
        internal ReturnStatus GetErrorObject(List<RISResponse> jsonResponse)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            bool errorFlag = false;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            ReturnStatus response = null;
            StatusInfo error = null;
            List<RISResponse> filteredResponse = new List<RISResponse>();
            if (jsonResponse.Any(x => (x.ResponseObject != null || x.Error != null || string.IsNullOrEmpty(x.ResponseData) || x.HttpStatusCode != HttpStatusCode.OK)))
            {
                m_StatusType = DRARORO.iLO.Common.StatusType.ERROR;
                filteredResponse = jsonResponse.Where(x => (x.ResponseObject != null || x.Error != null || string.IsNullOrEmpty(x.ResponseData) || x.HttpStatusCode != HttpStatusCode.OK)).ToList();
                Dictionary<string, object> extendedError = new Dictionary<string, object>();
                List<string> keys = new List<string>();
                List<string> valueList = new List<string>();
                if (filteredResponse.Count() != jsonResponse.Count())
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Getting affected attributes due to error.", Logger.Level.INFO, m_CmdletRecord, false, "");
                    // Matching is by substring. A failed request URL counts for a mapping when it
                    // contains that mapping's URL-with-query key, and the first such URL is
                    // reported for it.
                    foreach (var item in m_UriParameterMapper)
                    {
                        if(filteredResponse.Any(x => x.RequestUrl.Contains(item.Key)))
                        {
                            keys.AddRange(m_UriParameterMapper[item.Key]);
                            valueList.Add(filteredResponse.Where(x => x.RequestUrl.Contains(item.Key)).Select(x => x.RequestUrl).FirstOrDefault());
                        }
                    }    
                    
                    if (keys.Count > 0)
                    {
                        // ToDictionary throws if two failed URLs contribute the same parameter
                        // name.
                        extendedError = keys.ToDictionary(item => item, item => (object)null);
                    }
                    // This mutates the caller's list: replies carrying a ResponseObject or Error
                    // are dropped, while empty or non-OK replies without them remain.
                    jsonResponse.RemoveAll(x => (x.ResponseObject != null || x.Error != null));
                }
                if (jsonResponse.Count == 1&& filteredResponse.Count==1)
                {
                    valueList.Add(filteredResponse[0].RequestUrl);
                }                    
                string errorMessage = string.Empty;
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Forming the status message.", Logger.Level.INFO, m_CmdletRecord, false, "");
                // After the removal above no entry keeps a ResponseObject, so this branch runs
                // only when every reply failed and at least one carries a Redfish status object.
                if (jsonResponse.Any(x => (x.ResponseObject != null)))
                {
                    // Only the first extended-info message id of each reply is used, and
                    // duplicates are removed before joining.
                    var messageExtendedInfoArray = filteredResponse.Select(x => x.ResponseObject).Where(x => x != null).Select(x => x.ReturnStatus.MessageExtendedInfo[0].MessageId).Distinct().ToArray();                    
                    // The friendly invalid-value message is used only when exactly one distinct id
                    // names the query parameter format error category; otherwise the ids are
                    // joined with commas and the regex removes matching prefix text.
                    if (messageExtendedInfoArray.Where(x => (x.Contains(DRARORO.iLO.Common.RedfishErrorCategory.QueryParameterValueFormatError.ToString()))).ToArray().Length==1)
                    { 
                        errorMessage = ResourceStringHandler.GetString("MSG_INVALID_REDFISH_PARAMETER_VALUE");
                    }
                    else
                    {
                        errorMessage = System.Text.RegularExpressions.Regex.Replace(string.Join(",", messageExtendedInfoArray), @"\w*.\d+.\d+.", string.Empty);
                    }
                }
                else
                {
                    // Without Redfish message ids the message lists the request URLs collected
                    // above, and the category becomes data availability.
                    errorMessage = string.Format(ResourceStringHandler.GetString("MSG_ERROR_GET_JSON_FAILURE"), string.Join(",", valueList));
                    m_StatusCategory = DRARORO.iLO.Common.StatusCategory.DataAvailability;
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Redfish ErrorMessage: {0}", errorMessage), Logger.Level.INFO, m_CmdletRecord, false, "");
                if (m_AffectedAttributes.Count != 0)
                {
                    // Unresolved URLs override the category and put their message ahead of the
                    // error text, because both are appended to the shared status message in this
                    // order.
                    m_StatusCategory = DRARORO.iLO.Common.StatusCategory.URLAvailability;
                    m_StatusMessage.Append(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
                    foreach (var item in m_AffectedAttributes)
                    {
                        // Add throws if an affected-attribute group key equals a parameter name
                        // already listed.
                        extendedError.Add(item.Key,item.Value);
                    }
                }
                m_StatusMessage.Append(errorMessage.Trim());
                if (jsonResponse.Count == 1&&filteredResponse.Count==0)
                {
                     throw ErrorHandler.GetException(jsonResponse[0].Error.Message);
                }
                error = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(),extendedError);
                errorFlag = true;
            }
            else if (m_AffectedAttributes.Count != 0)
            {
                m_StatusMessage.Append(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
                // Here the affected-attribute map itself becomes the extended info, and status is
                // only a warning because every reply succeeded.
                error = new StatusInfo(DRARORO.iLO.Common.StatusCategory.URLAvailability, m_StatusMessage.ToString().Trim(), m_AffectedAttributes);
                m_StatusType = DRARORO.iLO.Common.StatusType.WARNING;
                errorFlag = true;
            }

            if (errorFlag)
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Forming the error object.", Logger.Level.INFO, m_CmdletRecord, false, "");
                response = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname,
                                       error, m_StatusType);
                // Add throws if a StatusInfo entry already exists in the record's custom data.
                m_CmdletRecord.CustomData.Add(CustomData.StatusInfo.ToString(), error);
            }
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return response;
        }

        #endregion
    }
}
