/*
 * Updates iLO firmware in one of two ways, chosen by whether the Location parameter is a
 * well-formed absolute URI. For a URI, building, sending and reading the request are handed to a
 * SetModel. Otherwise, Location is read as a file and posted as multipart/form-data to the
 * HttpPushUri that the UpdateService entry of the resource directory names. Calls must come in the
 * order BuildCommand, SendCommand, ProcessResponse on one instance, because BuildCommand sets
 * m_Boundary, HttpPushUri, setModel and m_RawRequest, which the later two read. After a successful
 * post, ProcessResponse checks the update service status and then calls WaitForiLOReset.
 */
using System;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response.Redfish;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Reflection;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using System.Net;
using System.Text.RegularExpressions;
using DRARORO.iLO.Response;
using System.Linq;

namespace DRARORO.iLO.Communication.Redfish.Model
{
    class UpdateModel : RedfishCommunication, DRARORO.Framework.Communication.ICommunicationModel
    {
        /// <summary>
        /// Created in BuildCommand only on the URI path and used by SendCommand there, so it stays
        /// null for file uploads.
        /// </summary>
        private SetModel setModel { get; set; }
        /// <summary>
        /// Multipart boundary, regenerated on every BuildCommand call; the same value must be used
        /// for both the body and the Content-Type header.
        /// </summary>
        private string m_Boundary = string.Empty;
        /// <summary>
        /// Upload timeout used by SendCommand when no UploadTimeout parameter is given.
        /// </summary>
        private uint m_Timeout = 180;

        public UpdateModel(CmdletRecord cmdletRecord) : base(cmdletRecord)
        {
        }

        /// <summary>
        /// Holds a URL template with a {0} placeholder for the host; it is set in BuildCommand on
        /// the file path and read by SendCommand and ProcessResponse.
        /// </summary>
        internal string HttpPushUri { get; set; }
        /// <summary>
        /// Validate the right path is called based on user input and then the appropriate parameter sets are validated
        /// </summary>
        /// <param name="cmdletRecord">Indicator the target of the record and the parameter information</param>
        /// <returns>True or False if the validation succeeds along with a meaningful object</returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            string methodName = MethodInfo.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);

                // Counts the parameters other than the common ones, both those the cmdlet declares
                // and those the caller supplied. For example, two declared and none supplied
                // throws the wrong-usage error, which the catch below logs and rethrows.
                var inputParameters = m_CmdletRecord.CmdletMetadataInformation.ParameterInfo.Where(x => !m_CmdletCommonParameter.Contains(x.Name)).Count();
                var cmdletParameters = m_CmdletRecord.Parameters.Where(x => !m_CmdletCommonParameter.Contains(x.Key)).Count();
                
                if (inputParameters != 0 && cmdletParameters == 0)
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));
                }

                // Each later check runs only while the earlier ones have succeeded, so the first
                // failing result is the one returned.
                Tuple<bool, object> validationResult = ValidateFeatureSupportability();
                if (validationResult.Item1)
                {
                    validationResult = CheckParameterValueForQuotes();
                }

                string location = cmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();

                // A well-formed absolute URI selects the URI path; anything else, such as a local
                // path, is treated as a file to upload.
                bool isValidUri = Uri.IsWellFormedUriString(location, UriKind.Absolute);
                // The privilege check applies only to file uploads; it queries the account
                // collection with a UserName filter template against the iLOConfigPriv privilege
                // path.
                if (validationResult.Item1 && !isValidUri)
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Checking whether the user has privilege to Update the firmware.", Logger.Level.INFO, m_CmdletRecord);
                    validationResult = CheckForUserPrivilege(RedfishConnection, cmdletRecord, "ManagerAccountCollection", "?$filter=(UserName eq '{0}' and {1} eq 'true')", "Oem.Draroro.Privileges.iLOConfigPriv");
                }

                if (validationResult.Item1 && !isValidUri)
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Checking for TPM Status.", Logger.Level.INFO, m_CmdletRecord);
                    // The TPM status check also applies only to file uploads and looks at the
                    // first trusted module's state; Convert.ToBoolean turns a null TPMEnabled
                    // value into false.
                    validationResult = CheckTPMStatus(RedfishConnection, cmdletRecord, "ComputerSystem", "?$select=TrustedModules[0].Status.State", Convert.ToBoolean(cmdletRecord.Parameters[CmdletParameter.UpdateiLO.TPMEnabled.ToString()]));
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord);

                return new Tuple<bool, object>(validationResult.Item1, validationResult.Item2);
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This method builds the command with the cmdlet parameters
        /// </summary>
        /// <param name="cmdletRecord">Indicator the target of the record and the parameter information</param>
        /// <returns>Object which is built</returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            object returnValue = null;
            string methodName = MethodInfo.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);

                // Ticks make the boundary differ per call: for example, 638000000000000000 ticks
                // give ----WebKitFormBoundaryB638000000000000000. It must be set before
                // GetRequestData writes the body.
                m_Boundary = "----WebKitFormBoundaryB" + DateTime.Now.Ticks.ToString();

                string location = cmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();
                if (Uri.IsWellFormedUriString(location, UriKind.Absolute))
                {
                    setModel = new SetModel(cmdletRecord);
                    var validateMapper = setModel.SetMapperUrl();
                    // If the mapper cannot be set up, its failure object becomes the result and
                    // both continue flags on the record are set to false.
                    if (!validateMapper.Item1)
                    {
                        returnValue = validateMapper.Item2;
                        m_CmdletRecord.ContinueCommunicationModelProcessing = false;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                    }
                    else
                    {
                        returnValue = setModel.ConstructRISRequest(cmdletRecord);
                        // The raw request text is copied so that ProcessResponse can return it for
                        // RawRequest output.
                        m_RawRequest = setModel.m_RawRequest;
                    }
                }
                else
                {
                    // Looks up the UpdateService HttpPushUri in the resource directory; Item2
                    // holds the path on success or the failure object otherwise.
                    Tuple<bool, object> validateODataId = GetODataIdFromResourceDirectory("UpdateService", "['HttpPushUri']");
                    if (validateODataId.Item1)
                    {
                        HttpPushUri = "https://{0}" + validateODataId.Item2.ToString();
                        string formatedUrl = DRARORO.iLO.Common.Utility.FormatURL(RedfishConnection.IP, RedfishConnection.Hostname, HttpPushUri, RedfishConnection.DisableCertificateAuthentication);

                        // For RawRequest output the file is never read, so no body is built and
                        // the command is null.
                        returnValue = (OutputType != OutputType.RawRequest) ? GetRequestData(RedfishConnection, cmdletRecord) : (object)null;
                        // The raw request text for this path lists an empty payload instead of the
                        // file bytes.
                        m_RawRequest = string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}", RedfishConnection.ConnectedVia, string.Format(formatedUrl, RedfishConnection.ConnectedVia), HttpWebRequestMethodType.POST, "multipart/form-data", "");
                    }
                    else
                    {
                        // A failed lookup is returned as the result, and both continue flags are
                        // set to false.
                        returnValue = validateODataId.Item2;
                        m_CmdletRecord.ContinueCommunicationModelProcessing = false;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                    }
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord);
                return returnValue;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Invoke common model to send response to iLO
        /// </summary>
        /// <param name="command">Command to be sent</param>
        /// <returns>Response of command sent</returns>
        public object SendCommand(object command)
        {
            object returnValue = null;
            string methodName = MethodInfo.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);
                string location = m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();
                // The path is chosen again from Location and must match the one BuildCommand took:
                // the URI path relies on setModel, while the file path relies on HttpPushUri and a
                // byte[] command.
                if (Uri.IsWellFormedUriString(location, UriKind.Absolute))
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Sending Redfish request.", Logger.Level.INFO, m_CmdletRecord);
                    // With RawRequest output nothing is sent and null is returned.
                    if (OutputType != DRARORO.iLO.Common.OutputType.RawRequest)
                    {
                        returnValue = setModel.GetRISResponse(command as List<RISRequest>);
                    }
                }
                else
                {
                    if (OutputType != DRARORO.iLO.Common.OutputType.RawRequest)
                    {
                        // The command is the multipart body that GetRequestData built.
                        byte[] data = command as byte[];

                        // An UploadTimeout parameter overrides the default of 180 held in
                        // m_Timeout.
                        UInt32 timeout = m_CmdletRecord.Parameters.ContainsKey(CmdletParameter.UpdateiLO.UploadTimeout.ToString()) ? m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.UploadTimeout.ToString()].ToString().ToUInt32() : m_Timeout;
                        Dictionary<string, string> headers = new Dictionary<string, string>();
                        // The session token is sent both as the X-Auth-Token header and as a
                        // sessionKey cookie.
                        headers.Add("X-Auth-Token", RedfishConnection.Session.X_AUTH_TOKEN);
                        headers.Add("Cookie", "sessionKey" + "=" + RedfishConnection.Session.X_AUTH_TOKEN);
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Uploading the file.", Logger.Level.INFO, m_CmdletRecord, true);
                        string url = Utility.FormatURL(RedfishConnection.IP, RedfishConnection.Hostname, HttpPushUri, RedfishConnection.DisableCertificateAuthentication);
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Posting payload to {0}", url), Logger.Level.INFO, m_CmdletRecord);
                        
                        // The boundary appended to the content type is the same m_Boundary used to
                        // build the body, so the parts can be split apart.
                        returnValue = PostData(url, "multipart/form-data; boundary=", m_Boundary, timeout, RedfishConnection.DisableCertificateAuthentication, headers, data, m_CmdletRecord);
                    }
                }
                
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord);
                return returnValue;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Process the Redfish response to be used by the cmdlets
        /// </summary>
        /// <param name="response">Dataflow response</param>
        /// <returns>Redfish response</returns>
        public object ProcessResponse(object response)
        {
            object returnValue = null;
            string methodName = MethodInfo.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);
                string location = m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Processing Redfish response.", Logger.Level.INFO, m_CmdletRecord);
                switch (OutputType)
                {
                    case DRARORO.iLO.Common.OutputType.RawRequest:
                        // Returns the raw request text from BuildCommand and sets
                        // ContinueProcessingOutput to false.
                        returnValue = m_RawRequest;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;
                    case DRARORO.iLO.Common.OutputType.RawResponse:
                        if (Uri.IsWellFormedUriString(location, UriKind.Absolute))
                        {
                            // Each RISResponse is formatted on its own and the blocks are joined
                            // with a dashed separator; a response of any other type leaves the
                            // result null.
                            if (response is List<RISResponse>)
                            {
                                var responseList = response as List<RISResponse>;
                                List<string> formattedResponse = new List<string>();
                                responseList.ForEach(x => formattedResponse.Add(string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}", RedfishConnection.ConnectedVia, x.RequestUrl, "application/json", x.ResponseData)));
                                returnValue = string.Join("\n----------------------------------------------------------------------\n", formattedResponse);
                            }
                        }
                        else
                        {
                            returnValue = string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}", RedfishConnection.ConnectedVia, string.Format(HttpPushUri, RedfishConnection.ConnectedVia), "text/xml", "");
                        }
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;
                    default:
                        string postResult = string.Empty;
                        if (Uri.IsWellFormedUriString(location, UriKind.Absolute))
                        {
                            // Uses only the first response and its first extended-info MessageId,
                            // removing a word, digits and their separators, so Base.1.0.Success
                            // becomes Success.
                            var decodedResponse = response as List<RISResponse>;
                            postResult = Regex.Replace(Complex.ComplexGet(decodedResponse[0], x => Complex.ComplexGet(x.ResponseObject, y => Complex.ComplexGet(y.ReturnStatus, t => t.MessageExtendedInfo[0].MessageId))).ToString(),
                                                                @"\w*.\d+.\d+.",
                                                                 String.Empty);

                            // Any other result becomes an ERROR return status; its category is
                            // Authorization only when the text equals InsufficientPrivilege
                            // ignoring case, and Generic otherwise.
                            if (postResult != "Success")
                            {
                                m_StatusType = StatusType.ERROR;
                                m_StatusMessage.Append(postResult);
                                m_StatusCategory = (postResult.Equals(RedfishErrorCategory.InsufficientPrivilege.ToString(), StringComparison.InvariantCultureIgnoreCase)) ? StatusCategory.Authorization : StatusCategory.Generic;
                                var returnStatus = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), null);
                                returnValue = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, returnStatus, m_StatusType);
                            }
                        }
                        else
                        {
                            // The file path receives the raw HttpWebResponse, which is disposed
                            // here. Only HTTP 200 counts as success; any other code leaves
                            // postResult empty, so null is returned.
                            using (var restResponse = (HttpWebResponse)response)
                            {
                                if (restResponse.StatusCode == HttpStatusCode.OK)
                                {
                                    postResult = "Success";
                                }
                            }
                        }

                        // Success on either path leads to the update status check and then to
                        // waiting for the reset.
                        if (postResult.Equals("Success"))
                        {
                            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Getting the status of firmware update.", Logger.Level.INFO, m_CmdletRecord, true);
                            var getStatus = GetUpdateServiceStatus(RedfishConnection, m_CmdletRecord);
                            if (getStatus.Item1)
                            {
                                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Firmware updated successfull, waiting for iLO to Reset.", Logger.Level.INFO, m_CmdletRecord, true);
                                var result = WaitForiLOReset(RedfishConnection);
                                // A null wait result leaves the return value null.
                                if (result != null)
                                {
                                    returnValue = result;
                                }
                            }
                            else
                            {
                                // A failed status check returns its failure object.
                                returnValue = getStatus.Item2;
                            }
                        }
                        break;
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord);
                return returnValue;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Builds the multipart body for the file upload from three fields: the file at Location, a
        /// parameters JSON and the session key, all separated with m_Boundary.
        /// </summary>
        internal byte[] GetRequestData(RedfishConnection connection, CmdletRecord cmdletRecord)
        {
            string methodName = MethodInfo.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);

            Dictionary<string, object> data = new Dictionary<string, object>();
            var location = cmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();
            // Convert.ToBoolean turns a null parameter value into false.
            bool UpdateRepository = Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.UpdateRepository.ToString()]);
            bool UpdateTarget = Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.UpdateTarget.ToString()]);
            bool TPMEnabled = Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.TPMEnabled.ToString()]);

            byte[] fileToUpload = ReadFile(location);
            JObject jsonParameters = new JObject();
            jsonParameters.Add(CmdletParameter.UpdateiLO.UpdateTarget.ToString(), UpdateTarget);
            // The TPMEnabled switch is sent under the TPMOverrideFlag key.
            jsonParameters.Add(CmdletParameter.UpdateiLO.TPMOverrideFlag.ToString(), TPMEnabled);
            jsonParameters.Add(CmdletParameter.UpdateiLO.UpdateRepository.ToString(), UpdateRepository);

            data.Add("sessionKey", connection.Session.X_AUTH_TOKEN);
            // JObject.ToString produces indented JSON; removing the CRLF pairs puts it on one line
            // for the form field.
            data.Add("parameters", jsonParameters.ToString().Replace("\r\n", String.Empty));
            // The file part is given the bytes, the Location text and an octet-stream content
            // type.
            data.Add("file", new DRARORO.iLO.Common.FileParameter(fileToUpload, location, "application/octet-stream"));
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Forming Request body to be posted.", Logger.Level.INFO, m_CmdletRecord, true);
            // Uses the boundary set in BuildCommand, which SendCommand also puts in the
            // Content-Type header.
            var multipartFormDataMessage = GetMultipartFormData(data, m_Boundary);
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord);
            return multipartFormDataMessage;
        }
    }
}
