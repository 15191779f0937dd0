/*
 * Runs a read-only REST query against the management controller. It resolves each configured data
 * type to a resource URL through the cached resource directory, issues one request per resolved
 * URL, and turns the replies into either raw text, per-type JSON stored on the cmdlet record, or a
 * status object describing the failures. BuildCommand fills the request list, the type-to-URL map
 * and the raw-request text. SendCommand and ProcessResponse read that state, so the interface
 * methods must run in the order they are declared, once per instance. ProcessResponse reuses the
 * type-to-URL map to hold response bodies.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DRARORO.Data.iLOConnector;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.RIS.JSON;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.REST.Common;
using DRARORO.iLO.Communication.REST.DataFile;
using DRARORO.iLO.Response;

#endregion

namespace DRARORO.iLO.Communication.REST.Model
{
    /// <summary>
    /// Keeps all request and mapping state in instance fields, so one instance serves a single
    /// cmdlet record through one build, send and process cycle.
    /// </summary>
    internal class GetModel : RESTCommunication, ICommunicationModel
    {
        #region Private Members

        /// <summary>
        /// HTTP method placed on every request built by BuildCommand. This class never assigns it,
        /// so it holds whatever value it is given before BuildCommand runs.
        /// </summary>
        internal HttpMethodType m_RequestMethodType;

        /// <summary>
        /// Maps each JSON type to its resolved URL path during building. ProcessRESTResponse later
        /// overwrites each value with the response body for that type, so the meaning of the values
        /// depends on how far the cycle has run.
        /// </summary>
        private readonly Dictionary<string, string> m_JSONDataMapper =
            new Dictionary<string, string>();

        /// <summary>
        /// Maps a resolved URL to the property names it serves. GetErrorObject uses it to name the
        /// attributes lost when that URL's request fails.
        /// </summary>
        private readonly Dictionary<string, List<string>> m_UriPropertyMapper =
            new Dictionary<string, List<string>>();

        /// <summary>
        /// Requests built by BuildCommand and sent as a batch by SendCommand. Nothing clears the
        /// list, so a second build appends to it.
        /// </summary>
        private readonly List<RISRequest> m_Request =
            new List<RISRequest>();

        /// <summary>
        /// Holds property groups whose data type resolved to no URL. Each key is the group's
        /// property names joined by commas, and each value is null.
        /// </summary>
        private readonly Dictionary<string, object> m_AffectedAttributes =
            new Dictionary<string, object>();

        #endregion

        #region Constructor

        public GetModel(CmdletRecord cmdletRecord) : base(cmdletRecord) { }

        #endregion

        #region ICommunicationModel Implementation

        /// <summary>
        /// The argument is unused; the checks read instance state set up by the base constructor.
        /// </summary>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            Tuple<bool, object> status;
            try
            {
                // Runs the quote check only after the feature check passes, so the first failure
                // found decides the returned pair.
                status = ValidateFeatureSupportability();

                if(true == status.Item1)
                    status = CheckParameterValueForQuotes();
                
                // Copies the pair into a new tuple rather than returning the one produced by the
                // check.
                return new Tuple<bool, object>(
                    status.Item1, status.Item2);
            }
            catch(Exception ex)
            {
                // The full exception detail goes only to the log; the rethrown exception carries
                // just the message, so the original stack trace survives only in the log entry.
                string message = String.Format("{0}" + "ExceptionMessage:{1}." +
                    "{0}InnerException:{2}" + "." +
                    "{0}StackTrace:{3}",
                Environment.NewLine, ex.Message,
                ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia,
                    String.Empty, String.Empty, Logger.Level.ERROR,
                    m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(
                    BasicConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Produces no command object and returns null. The work is its side effects: it fills
        /// m_Request and m_RawRequest for SendCommand and ProcessResponse. A second call on the
        /// same instance would add duplicate keys in GetRESTMapperData and throw.
        /// </summary>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);

                // Throws when no configured type resolves to a URL, so the loop below always has
                // at least one entry.
                GetRESTMapperData();

                // Builds one request per resolved type in dictionary enumeration order. The same
                // order is used for the raw text below.
                for(int index = 0; index < m_JSONDataMapper.Count(); index++)
                {
                    m_Request.Add(new RISRequest(m_RISCredential,
                        m_JSONDataMapper.ElementAt(index).Value,
                        m_RequestMethodType));
                }

                var formattedRequest = new List<string>();
                string restRootUrl = String.Format("https://{0}", BasicConnection.IP);
                m_JSONDataMapper.ToList().ForEach(x =>
                    formattedRequest.Add(String.Format(
                        "Target: {0}\n" +
                        "URL: {1}\n" +
                        "HTTPMethod: {2}\n" +
                        "ContentType: {3}\n" +
                        "Payload: {4}",
                        BasicConnection.ConnectedVia,
                        restRootUrl + x.Value, m_RequestMethodType, 
                        "application/json", String.Empty)));
                // Joins the blocks with a newline and a dashed rule, so a single request produces
                // no separator.
                m_RawRequest = String.Join("\n" +
                    "----------------------------------------------------------------------\n",
                    formattedRequest);

                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
                return null;
            }
            catch(Exception ex)
            {
                string message = String.Format("{0}" + "ExceptionMessage:{1}." +
                    "{0}InnerException:{2}" + "." +
                    "{0}StackTrace:{3}",
                Environment.NewLine, ex.Message,
                ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia,
                    String.Empty, String.Empty, Logger.Level.ERROR,
                    m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(
                    BasicConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Ignores the command argument and sends the requests that BuildCommand stored.
        /// </summary>
        public object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            List<RISResponse> response;

            try
            {
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);

                response = new List<RISResponse>();
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Sending REST request.", Logger.Level.INFO, m_CmdletRecord, true,
                    string.Empty);

                // In raw-request mode no network call is made, and the empty list is returned so
                // ProcessResponse still receives a list.
                if(OutputType != OutputType.RawRequest)
                {
                    response = m_RISConnector.SendRequest(
                        m_Request, ExecutionContext.RESTClient);
                }
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
                return response;
            }
            catch(Exception ex)
            {
                string message = String.Format("{0}" + "ExceptionMessage:{1}." +
                    "{0}InnerException:{2}" + "." +
                    "{0}StackTrace:{3}",
                Environment.NewLine, ex.Message,
                ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia,
                    String.Empty, String.Empty, Logger.Level.ERROR,
                    m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(
                    BasicConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Expects the list returned by SendCommand. Any other object casts to null.
        /// </summary>
        public object ProcessResponse(object response)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Processing JSON response.", Logger.Level.INFO, m_CmdletRecord, true,
                    string.Empty);

                var jsonResponse = response as List<RISResponse>;
                object processedResponse = null;

                switch(OutputType)
                {
                    // Returns the preview text built by BuildCommand. Because response is never
                    // read here, the empty list from SendCommand is harmless.
                    case OutputType.RawRequest:
                        processedResponse = m_RawRequest;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;

                    // Stops further output processing so the caller receives the formatted text as
                    // is. Each reply becomes one block, and the blocks use the same separator as
                    // the raw request.
                    case OutputType.RawResponse:
                        var formattedResponse =
                            new List<string>();
                        jsonResponse.ForEach(x => formattedResponse.Add(String.Format(
                            "Target: {0}\n" +
                            "URL: {1}\n" +
                            "ContentType: {2}\n" +
                            "Response: {3}",
                            BasicConnection.ConnectedVia, x.RequestUrl,
                            "application/json", x.ResponseData)));

                        processedResponse = String.Join("\n" +
                            "----------------------------------------------------------------------\n",
                            formattedResponse);
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;

                    // Every other output type goes through full response analysis. That analysis
                    // returns null when at least one request succeeded and leaves the data on the
                    // cmdlet record instead.
                    default:
                        processedResponse = ProcessRESTResponse(jsonResponse);
                        break;
                }

                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
                return processedResponse;
            }
            catch(Exception ex)
            {
                string message = String.Format("{0}" + "ExceptionMessage:{1}." +
                    "{0}InnerException:{2}" + "." +
                    "{0}StackTrace:{3}",
                Environment.NewLine, ex.Message,
                ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia,
                    String.Empty, String.Empty, Logger.Level.ERROR,
                    m_CmdletRecord, false, message);
                throw ErrorHandler.GetException(
                    BasicConnection.ConnectedVia, ex.Message);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks every mapper entry of the selected cmdlet. Each entry lands in one of three
        /// places: the type-to-URL map, the URL-to-properties map, or the unresolved-attributes
        /// map. The result is also published as m_CmdletConfig.UrlMapper.
        /// </summary>
        private void GetRESTMapperData()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);

                var urlMapperList = new List<UrlMapper>();

                // An entry whose URL is not resolved is still added to urlMapperList, just without
                // a JSON type.
                foreach(CmdletMapper config in GetSelectedCmdlet.Mapper)
                {
                    var urlMapper = new UrlMapper();
                    urlMapper.OdataType = config.ODataType;
                    ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        String.Format("Getting JSON url for ODataType {0}.",
                        config.ODataType),
                        Logger.Level.INFO, m_CmdletRecord, false);
                    urlMapper.URL = GetJsonURL(config);
                    ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        String.Format("JSON url is {0}.", urlMapper.URL),
                        Logger.Level.INFO, m_CmdletRecord, false);

                    // Dictionary.Add throws if two mapper entries share a JSONType, and that
                    // exception escapes the method.
                    if(String.IsNullOrWhiteSpace(urlMapper.URL) == false)
                    {
                        urlMapper.JSONType = config.JSONType;
                        m_JSONDataMapper.Add(config.JSONType, urlMapper.URL);
                    }
                    // Entries without properties contribute nothing to attribute reporting.
                    if(config.Property != null)
                    {
                        if(string.IsNullOrEmpty(urlMapper.URL))
                        {
                            // Records the whole property group as one comma-joined key. For
                            // example, properties A and B become the key "A,B" with a null value.
                            m_AffectedAttributes.Add(string.Join(",",
                                config.Property.Select(parameter => parameter.Name).ToList()),
                            null);
                        }
                        else
                        {
                            // Dictionary.Add throws if two entries resolve to the same URL while
                            // both carry properties.
                            m_UriPropertyMapper.Add(urlMapper.URL,
                                config.Property.Select(parameter => parameter.Name).ToList());
                        }
                    }
                    urlMapperList.Add(urlMapper);
                }

                // ProcessRESTResponse later reads this array to map each reply's URL path back to
                // its JSON type.
                m_CmdletConfig.UrlMapper = urlMapperList.ToArray();

                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);

                // Throws only after every entry has been recorded, so unresolved entries are still
                // present on m_CmdletConfig when no URL resolves at all.
                if(m_JSONDataMapper.Count == 0)
                    throw ErrorHandler.GetException(
                        ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Turns one mapper entry's filter settings into a lookup on the resource directory. It
        /// returns an empty string when no resource matches.
        /// </summary>
        private string GetJsonURL(CmdletMapper config)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);
            string odataType = config.ODataType;
            string traversalPath = config.TraversalPath;
            string url = string.Empty;
            // Reads the supported methods as a comma-separated list. When none is configured, the
            // lookup is not filtered by method.
            var httpMethodList = config.SupportedHttpMethod == null
                ? null
                : config.SupportedHttpMethod.Split(',');

            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    String.Format("Getting OdataId for OdataType {0}.", odataType),
                    Logger.Level.INFO, m_CmdletRecord, false);
            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    String.Format("Traversal path for the given ODataType is {0}.",
                    String.IsNullOrWhiteSpace(traversalPath) ? "null" : traversalPath),
                    Logger.Level.INFO, m_CmdletRecord, false);

            List<HttpMethodType> listHttpMethodTypes = null;
            if(httpMethodList != null)
            {
                // Enum.Parse throws ArgumentException for any name that is not an HttpMethodType
                // member, which aborts the whole build.
                listHttpMethodTypes = httpMethodList.Select(
                    a => (HttpMethodType)Enum.Parse(typeof(HttpMethodType), a)).ToList();

                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                     String.Format("HttpMethodTypes for the given OdataType {0}.",
                     string.Join(",", listHttpMethodTypes)),
                     Logger.Level.INFO, m_CmdletRecord, false);
            }

            url = GetODataIdFromResourceDirectory(
                odataType, traversalPath, listHttpMethodTypes);
            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
            return url;
        }

        /// <summary>
        /// Returns the href of the first directory resource matching the OData type, traversal path
        /// and optional method list, or an empty string when nothing matches.
        /// </summary>
        internal string GetODataIdFromResourceDirectory(string odataType,
            string traversalPath, List<HttpMethodType> httpMethodType = null)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);
            string actionUrl = string.Empty;

            // Searches the cached m_ResourceDirectory through the connector with the current
            // credentials.
            iLOResourceInstance resourceInstance = m_RISConnector.FilteriLOResourceFirstOrDefault(
                m_RISCredential, m_ResourceDirectory, odataType, httpMethodType, traversalPath);

            if(resourceInstance != null)
            {
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Getting url value from resource instance.",
                    Logger.Level.INFO, m_CmdletRecord, false);
                // The href is what GetRESTMapperData stores as the URL and BuildCommand appends to
                // the https root.
                actionUrl = resourceInstance.href;
            }else
            {
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "No data available in resource directory.",
                    Logger.Level.INFO, m_CmdletRecord, false);
            }

            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
            return actionUrl;
        }

        /// <summary>
        /// A reply counts as failed when it carries a ResponseObject or an Error. When at least one
        /// reply succeeded, the bodies go into CustomData and null is returned. When every reply
        /// failed, or the list is empty, output processing stops and the status object is returned.
        /// </summary>
        private object ProcessRESTResponse(List<RISResponse> jsonResponse)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);
            object status = null;
            List<RISResponse> modifiedResponse = new List<RISResponse>();

            // Collects the failed replies before GetErrorObject runs, because that call may remove
            // failed entries from jsonResponse.
            if(jsonResponse.Any(x => x.ResponseObject != null || x.Error != null))
            {
                modifiedResponse = jsonResponse.Where(x => x.ResponseObject != null || x.Error != null).ToList();                
            }

            int totalResponseCount = jsonResponse.Count;
            // Must run after the count above. With a partial failure it strips failed replies from
            // jsonResponse, so the code below sees only successful ones. For example, with 3
            // replies and 1 failure, totalResponseCount is 3 and jsonResponse holds 2 afterwards.
            var returnStatusObject = GetErrorObject(jsonResponse);

            // Equal counts mean every reply failed, or no reply exists (0 equals 0).
            if(modifiedResponse.Count != totalResponseCount)
            {
                m_CmdletRecord.CustomData[CustomData.Status.ToString()] = m_StatusType;
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                     "Processing JSON response.",
                    Logger.Level.INFO, m_CmdletRecord, false);

                // With a single mapper entry the lone body is stored directly. A partial failure
                // cannot occur here, because one request either succeeds or fails.
                if(GetSelectedCmdlet.Mapper.Length == 1)
                {
                    m_CmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()] =
                        jsonResponse[0].ResponseData;
                }
                else
                {                    
                    // Iterates the replies left after GetErrorObject removed the failed ones.
                    for(int index = 0; index < jsonResponse.Count; index++)
                    {
                        // Compares only the path part of the request URL, because the mapper
                        // stores resource paths without host.
                        string requestUrl = new Uri(jsonResponse[index].RequestUrl).AbsolutePath;                      
                        string jsonType = m_CmdletConfig.UrlMapper.Where(
                            mapper => mapper.URL.Equals(requestUrl)).Select(
                                mapper => mapper.JSONType).FirstOrDefault();
                        // Replaces the URL stored for this type with the reply body. Types whose
                        // request failed keep their URL as the value.
                        m_JSONDataMapper[jsonType] = jsonResponse[index].ResponseData;
                    }
                    m_CmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] =
                        m_JSONDataMapper;
                }          
            }
            else
            {   
                // Stops further output processing, so the returned status is the entire result.
                m_CmdletRecord.ContinueProcessingOutput = false;                
                status = returnStatusObject;                
            }

            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
            return status;
        }

        /// <summary>
        /// Builds the failure status, stores its StatusInfo in CustomData, and returns it. It
        /// returns null when no reply failed and every type resolved. With a partial failure it
        /// also removes the failed entries from the caller's list.
        /// </summary>
        internal ReturnStatus GetErrorObject(List<RISResponse> jsonResponse)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "Begin", Logger.Level.INFO, m_CmdletRecord, false);
            ReturnStatus returnStatusObject = null;
            List<RISResponse> errorResponses = new List<RISResponse>();

            // Sets status type and category on shared fields that ProcessRESTResponse and the
            // returned object both read.
            if(jsonResponse.Any(x => x.ResponseObject != null || x.Error != null))
            {
                m_StatusType = StatusType.ERROR;
                m_StatusCategory = StatusCategory.General;
                errorResponses = jsonResponse.Where(x => x.ResponseObject != null || x.Error != null).ToList();                
                var affectedAttributes = new Dictionary<string, object>();
                List<string> propertyCollection = new List<string>();
                List<string> urlList = new List<string>();

                // Only a partial failure has surviving data, so only then are the lost attributes
                // worked out per URL.
                if(errorResponses.Count() != jsonResponse.Count())
                {
                    ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        "Getting affected attributes due to error.",
                        Logger.Level.INFO, m_CmdletRecord, false);

                    // A failed reply is matched to a mapper URL by substring, because the reply
                    // holds the full URL and the mapper holds the path.
                    foreach(var item in m_UriPropertyMapper)
                    {
                        if(errorResponses.Any(x => x.RequestUrl.Contains(item.Key)))
                        {
                            propertyCollection.AddRange(m_UriPropertyMapper[item.Key]);
                            urlList.Add(errorResponses.Where(x => x.RequestUrl.Contains(
                                item.Key)).Select(x => x.RequestUrl).FirstOrDefault());
                        }
                    }

                    if(propertyCollection.Count > 0)
                    {
                        // ToDictionary throws if the same property name appears under two failed
                        // URLs.
                        affectedAttributes =
                            propertyCollection.ToDictionary(item => item, item => (object)null);
                    }
                    // From here on jsonResponse holds only successful replies in the partial case,
                    // so the ResponseObject test below can only succeed when every reply failed.
                    jsonResponse.RemoveAll(x => x.ResponseObject != null || x.Error != null);
                }

                // Adds the failing URL for the message when the batch held one request, so the
                // failure text can name it.
                if((jsonResponse.Count == 1) && (errorResponses.Count == 1))
                {
                    urlList.Add(errorResponses[0].RequestUrl);
                }

                string errorMessage = string.Empty;
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        "Forming the status message.",
                        Logger.Level.INFO, m_CmdletRecord, false);

                // Uses the controller's own message IDs when a failed reply carried a structured
                // body. Only the first extended-info entry of each reply is read, and repeated IDs
                // are dropped.
                if(jsonResponse.Any(x => x.ResponseObject != null))
                {
                    string[] errorMsgIds = errorResponses.Where(x => x.ResponseObject != null).Select(x => x.ResponseObject).
                        Select(x => x.ReturnStatus.MessageExtendedInfo[0].MessageId).Distinct().ToArray();
                    // Strips a leading segment of word characters and two digit groups, each
                    // followed by one arbitrary character. For example, Abc.1.2.Name becomes Name.
                    errorMessage = Regex.Replace(
                        string.Join(",", errorMsgIds), @"\w*.\d+.\d+.", string.Empty);
                }
                else
                {
                    // Without structured bodies, the message lists the failing URLs and the
                    // category becomes URL availability.
                    errorMessage = string.Format(
                        ResourceStringHandler.GetString("MSG_ERROR_GET_JSON_FAILURE"),
                        string.Join(",", urlList));
                    m_StatusCategory = StatusCategory.URLAvailability;
                }

                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        string.Format("Redfish ErrorMessage: {0}", errorMessage),
                        Logger.Level.INFO, m_CmdletRecord, false);
                // Unresolved types are reported ahead of the request errors, and their property
                // groups are merged in. Add throws if a key already exists in affectedAttributes.
                if(m_AffectedAttributes.Count != 0)
                {
                    m_StatusMessage.Append(
                        ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
                    foreach(var item in m_AffectedAttributes)
                    {
                        affectedAttributes.Add(item.Key, item.Value);
                    }
                }

                // m_StatusMessage is shared state and is only appended to, so repeated calls
                // accumulate text.
                m_StatusMessage.Append(errorMessage.Trim());
                if((jsonResponse.Count == 1) && (errorResponses.Count == 0))
                    throw ErrorHandler.GetException(jsonResponse[0].Error.Message);

                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        "Forming the error object.",
                        Logger.Level.INFO, m_CmdletRecord, false);
                // The message is trimmed again here, since the URL-availability text and the error
                // text are concatenated without a separator.
                var statusInfoObject = new StatusInfo(m_StatusCategory,
                    m_StatusMessage.ToString().Trim(), affectedAttributes);
                returnStatusObject = new ReturnStatus(BasicConnection.IP,
                    BasicConnection.Hostname, statusInfoObject, m_StatusType);

                // CustomData.Add throws if a StatusInfo entry already exists, so this status can
                // be recorded only once per cmdlet record.
                m_CmdletRecord.CustomData.Add(
                    CustomData.StatusInfo.ToString(), statusInfoObject);
            }
            else if(m_AffectedAttributes.Count != 0)
            {
                // Reached when every request succeeded but some configured types never resolved to
                // a URL.
                ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                        "Forming the error object.",
                        Logger.Level.INFO, m_CmdletRecord, false);
                // This path sets no category on the shared field. URL availability is passed
                // directly, and m_StatusType keeps whatever value it already held.
                m_StatusMessage.Append(
                    ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
                var statusInfo = new StatusInfo(StatusCategory.URLAvailability,
                    m_StatusMessage.ToString().Trim(), m_AffectedAttributes);
                returnStatusObject = new ReturnStatus(BasicConnection.IP,
                    BasicConnection.Hostname, statusInfo, m_StatusType);

                m_CmdletRecord.CustomData.Add(
                    CustomData.StatusInfo.ToString(), statusInfo);
            }

            ErrorHandler.LogMessage(BasicConnection.ConnectedVia, methodName,
                    "End", Logger.Level.INFO, m_CmdletRecord, false);
            // Null unless a reply failed or an attribute group went unresolved.
            return returnStatusObject;
        }
        #endregion
    }
}
