/*
 * Uploads a local file to a Redfish HTTP push URI as a multipart form post, for two cmdlets:
 * Add-RepositoryComponent, which adds a component to the repository, and Restore-Setting, which
 * restores a backup. A location that is an absolute URI is not uploaded here; it is handed to
 * SetModel as ordinary Redfish requests. The four interface methods form a pipeline that shares
 * instance state: ValidateRecord sets m_fileLocation and m_isFileLocationHttpsUri, BuildCommand
 * sets HttpPushUri, Boundary, setModel and m_RawRequest, SendCommand posts using them, and
 * ProcessResponse turns the reply into a status. Files over MaxFileSize with a listed extension
 * are posted in numbered sections inside BuildCommand itself, and a partly stored component is
 * deleted again if a later section fails.
 */
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Logger = DRARORO.Framework.Logging.Logger;

namespace DRARORO.iLO.Communication.Redfish.Model
{
    /// <summary>
    /// Built around the CmdletRecord given to the constructor. Its fields carry values from one
    /// pipeline stage to the next, so each stage depends on the earlier stages having run on the
    /// same instance.
    /// </summary>
    internal class AddModel : RedfishCommunication, ICommunicationModel
    {
        /// <summary>
        /// Path or URI of the file to send. It is read from Location for Add-RepositoryComponent or
        /// from BackupFileLocation for Restore-Setting, and is left unchanged for any other cmdlet
        /// name.
        /// </summary>
        private string m_fileLocation = string.Empty;

        public AddModel(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        {
        }

        /// <summary>
        /// Returns (true, value) when the record may proceed, or the first failing check's (false,
        /// detail). Each later check runs only while Item1 is still true.
        /// </summary>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            string methodName, exceptionMessage;
            methodName = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);
                List<ParameterMetadata> parameterList = m_CmdletRecord.CmdletMetadataInformation.ParameterInfo;

                // Counts only the parameters outside the common set, both in the cmdlet's declared
                // metadata and in what the caller supplied.
                int cmdletParamsCount = parameterList.Where(x => !m_CmdletCommonParameter.Contains(x.Name)).Count();
                int recordParamsCount = m_CmdletRecord.Parameters.Where(x => !m_CmdletCommonParameter.Contains(x.Key)).Count();

                // Rejects a call that supplies none of the cmdlet's own parameters, but only when
                // the cmdlet declares at least one. This exception is thrown inside the try, so it
                // is logged and rewrapped by the catch below like any other failure.
                if (cmdletParamsCount != 0 && recordParamsCount == 0)
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));
                }

                Tuple<bool, object> validateRecord = ValidateFeatureSupportability();

                if (validateRecord.Item1)
                {
                    // The quote check replaces the supportability result, so its outcome becomes
                    // the one carried forward.
                    validateRecord = CheckParameterValueForQuotes();
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Validating the location of the files.", Logger.Level.INFO, m_CmdletRecord, true);

                // Cmdlet names are compared without regard to case, so "add-repositorycomponent"
                // also selects the Location parameter.
                if (m_CmdletShortName.Equals(AddRepositoryComponent, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_fileLocation = cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.Location.ToString()].ToString();
                }
                else if (m_CmdletShortName.Equals(RestoreSetting, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_fileLocation = cmdletRecord.Parameters[CmdletParameter.BackUpSetting.BackupFileLocation.ToString()].ToString();
                }

                // A location that parses as an absolute URI is treated as a remote
                // file. It is then handed to SetModel as a normal Redfish request, and the local
                // file, privilege and TPM checks below are skipped.
                m_isFileLocationHttpsUri = Uri.IsWellFormedUriString(m_fileLocation, UriKind.Absolute);
                
                // The configuration privilege is checked by filtering the account collection on
                // the session's user name and that privilege flag being 'true'.
                if (validateRecord.Item1 && !m_isFileLocationHttpsUri)
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Checking whether the user has privilege to Update the firmware.", Logger.Level.INFO, m_CmdletRecord, false);

                    validateRecord = CheckForUserPrivilege(RedfishConnection, cmdletRecord, "ManagerAccountCollection", "?$filter=(UserName eq '{0}' and {1} eq 'true')",
                        "Oem.Draroro.Privileges.iLOConfigPriv");
                }

                // The recovery-set privilege is required only when UpdateRecoverySet is the text
                // "Yes", in any case. Any other value, or an absent key, skips this check.
                if (validateRecord.Item1 && !m_isFileLocationHttpsUri && cmdletRecord.Parameters.ContainsKey(CmdletParameter.AddRepositoryComponent.UpdateRecoverySet.ToString()) &&
                    cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UpdateRecoverySet.ToString()].ToString().Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Checking whether the user has UpdateRecoverySet privilege to Update the firmware.", Logger.Level.INFO, m_CmdletRecord, false);

                    validateRecord = CheckForUserPrivilege(RedfishConnection, cmdletRecord, "ManagerAccountCollection", "?$filter=(UserName eq '{0}' and {1} eq 'true')",
                        "Oem.Draroro.Privileges.SystemRecoveryConfigPriv");
                }

                // The TPM state is checked only when UpdateTarget converts to true. TPMEnabled is
                // passed so the check can take the caller's override into account.
                if (validateRecord.Item1 && !m_isFileLocationHttpsUri && cmdletRecord.Parameters.ContainsKey(CmdletParameter.AddRepositoryComponent.UpdateTarget.ToString()) &&
                    Convert.ToBoolean(cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UpdateTarget.ToString()]))
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Checking for TPM Status.", Logger.Level.INFO, m_CmdletRecord, false);

                    validateRecord = CheckTPMStatus(RedfishConnection, cmdletRecord, "ComputerSystem", "?$select=TrustedModules[0].Status.State",
                        Convert.ToBoolean(cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.TPMEnabled.ToString()]));
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);

                // Copies both items into a new tuple, so the caller receives the last check's
                // result and detail.
                return new Tuple<bool, object>(validateRecord.Item1, validateRecord.Item2);
            }
            catch (Exception ex)
            {
                // The full message, inner exception and stack trace go only to the log. The
                // rethrown exception carries just ex.Message.
                exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Returns the payload for SendCommand: a list of requests on the URI path, multipart bytes
        /// on the local path, or null in RawRequest mode. It can also return a finished result, in
        /// which case both continue flags are cleared.
        /// </summary>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            object command = null, responseCommand = null;
            string methodName = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);

                // The boundary is stored in a property because SendCommand must send the same
                // value in its Content-Type header. Appending the tick count makes it change on
                // every call.
                Boundary = "----WebKitFormBoundaryB" + DateTime.Now.Ticks.ToString();
                string[] compSigLocation = null;
                bool isResponseReturned = false;
                if (m_isFileLocationHttpsUri)
                {
                    setModel = new SetModel(cmdletRecord);
                    // If SetModel cannot map the URL, its detail becomes the result and nothing is
                    // sent.
                    Tuple<bool, object> urlValidate = setModel.SetMapperUrl();
                    if (!urlValidate.Item1)
                    {
                        command = urlValidate.Item2;
                        isResponseReturned = true;
                    }
                    else
                    {
                        command = setModel.ConstructRISRequest(cmdletRecord);
                        // The raw request text is copied from SetModel so that ProcessResponse can
                        // return it in RawRequest mode.
                        m_RawRequest = setModel.m_RawRequest;
                    }
                }
                else
                {
                    string odataType = string.Empty;
                    if (m_CmdletShortName.Equals(AddRepositoryComponent, StringComparison.InvariantCultureIgnoreCase))
                    {
                        odataType = "UpdateService";
                    }
                    else if (m_CmdletShortName.Equals(RestoreSetting, StringComparison.InvariantCultureIgnoreCase))
                    {
                        odataType = RestoreSettingODataType; 
                    }

                    // Looks up the HttpPushUri of the service whose type matches the cmdlet:
                    // UpdateService for components, or the backup-restore type for
                    // Restore-Setting.
                    Tuple<bool, object> odataId = GetODataIdFromResourceDirectory(odataType, "['HttpPushUri']");
                    if (odataId.Item1)
                    {
                        // The "{0}" is left in place for the host. ProcessResponse and SendCommand
                        // fill it in later, through string.Format and Utility.FormatURL
                        // respectively.
                        HttpPushUri = "https://{0}" + odataId.Item2.ToString();
                        string m_HttpUri = Utility.FormatURL(RedfishConnection.IP, RedfishConnection.Hostname, HttpPushUri, RedfishConnection.DisableCertificateAuthentication);
                        // The raw request shows a null payload, which string.Format renders as
                        // empty, because the multipart body is binary.
                        m_RawRequest = string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}",
                            RedfishConnection.ConnectedVia, m_HttpUri, HttpWebRequestMethodType.POST, "multipart/form-data", null);

                        // In RawRequest mode no file is read and command stays null. Only the
                        // description in m_RawRequest is produced.
                        if (OutputType != OutputType.RawRequest)
                        {
                            string m_CompSigFileLocation = string.Empty;
                            byte[] compSigFileBytes = null;

                            // The file is read in full here only to get its size for the
                            // large-file test. Each branch below reads it again.
                            var fileBytes = ReadFile(m_fileLocation);
                            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()))
                            {
                                // Only the first signature path is used for a single-part upload.
                                // The chunked path pairs signature entry n with section n.
                                compSigLocation = cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()] as string[];
                                compSigFileBytes = ReadFile(compSigLocation[0]);
                                m_CompSigFileLocation = compSigLocation[0];

                                //Upload the file in parts if the file size is greater than 32MB

                                if (fileBytes.Length > MaxFileSize && m_FileExtWithCompSig.Any(x => x.Contains(Path.GetExtension(m_fileLocation), StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    // The sections are posted right away, inside BuildCommand. Its
                                    // return value (null if every section passed, otherwise the
                                    // failing detail) becomes the final result.
                                    command = UploadLargeFileToiLO(m_HttpUri, cmdletRecord, RedfishConnection, Boundary, m_fileLocation, compSigLocation);
                                    isResponseReturned = true;
                                }
                                else
                                {
                                    //Construct the raw payload
                                    command = GetRequestData(RedfishConnection, cmdletRecord, Boundary, m_fileLocation, ReadFile(m_fileLocation), 0
                                    , m_CompSigFileLocation, compSigFileBytes);
                                }
                            }
                            else
                            {
                                //Construct the raw payload
                                command = GetRequestData(RedfishConnection, cmdletRecord, Boundary, m_fileLocation, ReadFile(m_fileLocation));
                            }
                        }
                    }
                    else
                    {
                        // When the push URI cannot be found, the lookup's detail is returned as
                        // the result.
                        command = odataId.Item2;
                        isResponseReturned = true;
                    }
                }

                // Clearing both flags stops the later pipeline stages and the usual output
                // handling for this record, so command is passed back as it is.
                if (isResponseReturned)
                {
                    m_CmdletRecord.ContinueCommunicationModelProcessing = false;
                    m_CmdletRecord.ContinueProcessingOutput = false;
                }

                responseCommand = command;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
            return responseCommand;
        }

        /// <summary>
        /// On the URI path it sends the SetModel requests. Otherwise it posts the multipart bytes
        /// to the push URI. In RawRequest mode nothing is sent and null is returned.
        /// </summary>
        public object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);
                object responseObject = null;

                if (m_isFileLocationHttpsUri)
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Getting Redfish response.", Logger.Level.INFO, m_CmdletRecord, false);

                    if (OutputType != OutputType.RawRequest)
                    {
                        // setModel was created in BuildCommand on this same path, so BuildCommand
                        // must have run first.
                        responseObject = setModel.GetRISResponse(command as List<RISRequest>);
                    }
                }
                else
                {
                    if (OutputType != OutputType.RawRequest)
                    {
                        byte[] fileBytes = command as byte[];

                        Dictionary<string, string> headerDetail = new Dictionary<string, string>();
                        // The session token is sent twice, as the X-Auth-Token header and as a
                        // sessionKey cookie.
                        headerDetail.Add("X-Auth-Token", RedfishConnection.Session.X_AUTH_TOKEN);
                        headerDetail.Add("Cookie", "sessionKey" + "=" + RedfishConnection.Session.X_AUTH_TOKEN);

                        // For Restore-Setting, the backup password, when given, is sent as a
                        // "password" header. GetRequestData also adds it as a form field.
                        if (m_CmdletShortName.Equals(RestoreSetting, StringComparison.InvariantCultureIgnoreCase) &&
                            m_CmdletRecord.Parameters.ContainsKey(CmdletParameter.BackUpSetting.BackupFilePassword.ToString()))
                        {
                            headerDetail.Add(Password, m_CmdletRecord.Parameters[CmdletParameter.BackUpSetting.BackupFilePassword.ToString()].ToString());
                        }

                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Uploading the file.", Logger.Level.INFO, m_CmdletRecord, true);
                        // The URL is rebuilt from HttpPushUri the same way BuildCommand built it,
                        // so the post targets the address shown in the raw request.
                        string m_HttpUri = Utility.FormatURL(RedfishConnection.IP, RedfishConnection.Hostname, HttpPushUri, RedfishConnection.DisableCertificateAuthentication);
                        ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Posting payload to {0}", m_HttpUri), Logger.Level.INFO, m_CmdletRecord, false);
                        // The content type is joined with the shared Boundary, and UploadTimeout
                        // is parsed as an unsigned integer. UploadTimeout is read with the indexer
                        // on both cmdlets, so it must be present in the record.
                        responseObject = PostData(m_HttpUri, "multipart/form-data; boundary=", Boundary,
                            m_CmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UploadTimeout.ToString()].ToString().ToUInt32(),
                            RedfishConnection.DisableCertificateAuthentication, headerDetail, fileBytes, m_CmdletRecord);
                    }
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);


                return responseObject;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Turns the reply into output according to OutputType. It returns null when the upload
        /// succeeded and no reset wait or status error produced a result.
        /// </summary>
        public object ProcessResponse(object response)
        {
            object result = null;
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);

            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Processing Redfish response.", Logger.Level.INFO, m_CmdletRecord, false);
                switch (OutputType)
                {
                    case OutputType.RawRequest:
                        // The text prepared in BuildCommand is returned instead of any response.
                        result = m_RawRequest;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;

                    case OutputType.RawResponse:
                        if (m_isFileLocationHttpsUri)
                        {
                            if (response is List<RISResponse>)
                            {
                                var risResponse = response as List<RISResponse>;
                                List<string> formattedResponse = new List<string>();
                                // Each response is rendered as its own block, and the blocks are
                                // separated by a dashed line.
                                risResponse.ForEach(x => formattedResponse.Add(string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}",
                                   RedfishConnection.ConnectedVia, x.RequestUrl, "application/json", x.ResponseData)));
                                result = string.Join("\n----------------------------------------------------------------------\n", formattedResponse);
                            }
                        }
                        else
                        {
                            // The local upload has no body to show. Only the push URL is printed,
                            // with ConnectedVia filling the "{0}" host placeholder, and the
                            // response field is left empty.
                            result = string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}",
                                  RedfishConnection.ConnectedVia, string.Format(HttpPushUri, RedfishConnection.ConnectedVia), "text/xml", string.Empty);
                        }
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;

                    default:
                        string statusMessage = string.Empty;
                        if (m_isFileLocationHttpsUri)
                        {
                            var risResponses = response as List<RISResponse>;

                            // Takes the first message id of the first response and strips its
                            // registry prefix. For example, "Base.1.4.Success" becomes "Success".
                            statusMessage = Regex.Replace(Complex.ComplexGet<string, RISResponse>(risResponses[0], x => Complex.ComplexGet(x.ResponseObject,
                                y => Complex.ComplexGet(y.ReturnStatus, t => t.MessageExtendedInfo[0].MessageId))).ToString(), "\\w*.\\d+.\\d+.", string.Empty);

                            // Any id other than Success becomes an ERROR status. Because
                            // statusMessage is then not "Success", the reset handling below is
                            // skipped.
                            if (statusMessage != "Success")
                            {
                                m_StatusType = StatusType.ERROR;
                                m_StatusMessage.Append(statusMessage);
                                // The category is PERMISSIONERROR only when the stripped id equals
                                // InsufficientPrivilege, compared without regard to case. Every
                                // other failure gets NONE.
                                m_StatusCategory = statusMessage.Equals(RedfishErrorCategory.InsufficientPrivilege.ToString(), StringComparison.InvariantCultureIgnoreCase) ? StatusCategory.PERMISSIONERROR : StatusCategory.NONE;
                                StatusInfo statusInfo = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), null);
                                result = new ReturnStatus(RedfishConnection.IP, RedfishConnection.Hostname, statusInfo, m_StatusType);
                            }
                        }
                        else
                        {
                            // The response is disposed here. Only HTTP 200 counts as Success; any
                            // other code leaves statusMessage empty and result null.
                            using (HttpWebResponse m_HttpResponse = (HttpWebResponse)response)
                            {
                                if (m_HttpResponse.StatusCode == HttpStatusCode.OK)
                                {
                                    statusMessage = "Success";
                                }
                            }
                        }

                        // After a successful component upload, the update service is queried. It
                        // waits for a reset only when that query passes and UpdateTarget is true.
                        if (m_CmdletShortName.Equals(AddRepositoryComponent, StringComparison.InvariantCultureIgnoreCase) && statusMessage.Equals("Success"))
                        {
                            var isUpdateServiceStatus = GetUpdateServiceStatus(RedfishConnection, m_CmdletRecord);
                            if (isUpdateServiceStatus.Item1 && Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UpdateTarget.ToString()]))
                            {
                                object waitForiLOResponse = WaitForiLOReset(RedfishConnection);

                                // A null wait result keeps the earlier result, which is null on
                                // the local path.
                                if (waitForiLOResponse != null)
                                {
                                    result = waitForiLOResponse;
                                }
                            }
                            else
                            {
                                // A failed status query returns its detail. When the query passes
                                // but UpdateTarget is false, nothing is assigned here.
                                result = isUpdateServiceStatus.Item2;
                            }
                        }
                        else if (m_CmdletShortName.Equals(RestoreSetting, StringComparison.InvariantCultureIgnoreCase) && statusMessage.Equals("Success"))
                        {
                            // A successful restore always waits for the reset, and the wait's
                            // result is returned.
                            result = WaitForiLOReset(RedfishConnection);
                        }
                        break;
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);
                return result;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Builds the multipart request body for the file upload
        /// </summary>
        internal byte[] GetRequestData(RedfishConnection connection, CmdletRecord cmdletRecord, string boundary, string fileLocation, byte[] fileBytes, int section = 0
            , string compSigLocation = "", byte[] compSigFileBytes = null)
        {
            // Builds the form fields in the order they are added (sessionKey, parameters or
            // password, compSigFile, file) and lets GetMultipartFormData serialise them with the
            // given boundary.
            string methodName = MethodBase.GetCurrentMethod().Name;

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false);

            Dictionary<string, object> fileFormdata = new Dictionary<string, object>();
            fileFormdata.Add("sessionKey", connection.Session.X_AUTH_TOKEN);
            JObject multiPartRequestObject = new JObject();
            // This comparison is case-sensitive, unlike the cmdlet name checks elsewhere in the
            // class.
            if (m_CmdletShortName.Equals(AddRepositoryComponent))
            {
                multiPartRequestObject.Add(CmdletParameter.AddRepositoryComponent.UpdateTarget.ToString(), Convert.ToBoolean(cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UpdateTarget.ToString()]));
                // The TPMOverrideFlag field takes its value from the TPMEnabled parameter.
                multiPartRequestObject.Add(CmdletParameter.AddRepositoryComponent.TPMOverrideFlag.ToString(), Convert.ToBoolean(cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.TPMEnabled.ToString()]));
                multiPartRequestObject.Add(CmdletParameter.AddRepositoryComponent.UpdateRepository.ToString(), Convert.ToBoolean(cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UpdateRepository.ToString()]));
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.AddRepositoryComponent.UpdateRecoverySet.ToString()) &&
                    cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UpdateRecoverySet.ToString()].ToString().Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
                {
                    // UpdateRecoverySet is added only when requested with "Yes". It is never sent
                    // as false.
                    multiPartRequestObject.Add(CmdletParameter.AddRepositoryComponent.UpdateRecoverySet.ToString(), true);
                }
                // The section index is 0 for a single-part post. UploadLargeFileToiLO passes the
                // zero-based chunk number.
                multiPartRequestObject.Add(CmdletParameter.AddRepositoryComponent.Section.ToString(), section);
                multiPartRequestObject.Add(CmdletParameter.AddRepositoryComponent.UploadCurrentEtag.ToString(), UploadCurrentEtag);
                // The JSON object is sent as a single text field. Its CRLF line breaks are
                // removed, while the indentation spaces stay.
                fileFormdata.Add("parameters", multiPartRequestObject.ToString().Replace("\r\n", string.Empty));
            }
            else if (m_CmdletShortName.Equals(RestoreSetting, StringComparison.InvariantCultureIgnoreCase) &&
                            m_CmdletRecord.Parameters.ContainsKey(CmdletParameter.BackUpSetting.BackupFilePassword.ToString()))
            {
                // The backup password is added only for Restore-Setting when it is supplied.
                // Add-RepositoryComponent never sends this field.
                fileFormdata.Add(Password, m_CmdletRecord.Parameters[CmdletParameter.BackUpSetting.BackupFilePassword.ToString()].ToString());
            }

            // The signature part is included only when a signature path is given, with the path as
            // its file name.
            if (!string.IsNullOrEmpty(compSigLocation))
            {
                //*CompSIg File Bytes
                fileFormdata.Add("compSigFile", new FileParameter(compSigFileBytes, compSigLocation, "application/octet-stream"));
            }

            //File File Bytes
            fileFormdata.Add("file", new FileParameter(fileBytes, fileLocation, "application/octet-stream"));

            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Forming Request body to be posted.", Logger.Level.INFO, m_CmdletRecord, true);
            byte[] bytes = GetMultipartFormData(fileFormdata, boundary);

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false);
            return bytes;
        }

        /// <summary>
        /// Chunks the file bytes to 32MB and sends it to iLO.
        /// </summary>
        private object UploadLargeFileToiLO(string m_HttpUri, CmdletRecord cmdletRecord, RedfishConnection redfishConnection, string boundary, string fileLocation, string[] compSigLocation)
        {
            // Posts the file in MaxFileSize sections, one POST per section. It returns null when
            // all sections pass, or the failing update-service detail.
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false);
            bool uploadStatus = false;
            try
            {
                byte[] fileBytes = ReadFile(fileLocation);
                // Example: an 80 MiB file gives 83886080 / 33554432 = 2.5, rounded up to 3
                // sections.
                int totalChunk = (int)Math.Ceiling(fileBytes.Length / (double)MaxFileSize);
                Dictionary<string, string> headerDetail = new Dictionary<string, string>();
                object returnObject = null;
                headerDetail.Add("X-Auth-Token", RedfishConnection.Session.X_AUTH_TOKEN);
                headerDetail.Add("Cookie", "sessionKey" + "=" + RedfishConnection.Session.X_AUTH_TOKEN);

                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("File size is {0}MB.", fileBytes.Length / (1024 * 1024)), Logger.Level.INFO, cmdletRecord, false);
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("Total number of chunks {0}.", totalChunk), Logger.Level.INFO, cmdletRecord, false);
                for (int count = 0; count < totalChunk; count++)
                {
                    byte[] buffer = null;
                    ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("Uploading file part {0}.", count + 1), Logger.Level.INFO, cmdletRecord, false);

                    // Each section reopens the file and reads only its own byte range.
                    using (FileStream fs = new FileStream(fileLocation, FileMode.Open, FileAccess.Read))
                    {
                        // For the 80 MiB example, sections start at 0, 33554432 and 67108864. The
                        // last one ends at the file length, so it holds 16 MiB.
                        int startindex = count * MaxFileSize;
                        int endindex = (startindex + MaxFileSize) > fs.Length ? (int)fs.Length : startindex + MaxFileSize;
                        int _datasize = endindex - startindex;
                        buffer = new byte[_datasize];
                        fs.Seek(startindex, SeekOrigin.Begin);
                        fs.Read(buffer, 0, _datasize);
                    }

                    //Construct the raw payload
                    byte[] rawData = GetRequestData(redfishConnection, cmdletRecord, boundary, fileLocation, buffer, count, compSigLocation[count], ReadFile(compSigLocation[count]));

                    using (HttpWebResponse httpResponse = PostData(m_HttpUri, "multipart/form-data; boundary=", boundary,
                        cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.UploadTimeout.ToString()].ToString().ToUInt32(),
                        redfishConnection.DisableCertificateAuthentication, headerDetail,
                        rawData, m_CmdletRecord))
                    {
                        // A section counts as uploaded only on HTTP 200, after which the update
                        // service status is checked. A section with any other status is neither
                        // marked nor stops the loop.
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            var isUpdateServiceStatus = GetUpdateServiceStatus(redfishConnection, cmdletRecord);
                            if (!isUpdateServiceStatus.Item1)
                            {
                                returnObject = isUpdateServiceStatus.Item2;
                                //To Remove the file which has inconsistency in the repository
                                if (uploadStatus)
                                {
                                    RemoveComponentFromRepository(Path.GetFileName(fileLocation), redfishConnection, cmdletRecord);
                                }
                                break;
                            }

                            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("Part {0} successfully uploaded.", count + 1), Logger.Level.INFO, cmdletRecord, false);
                            // Setting this flag after any successful section turns on cleanup for
                            // every later failure, including exceptions.
                            uploadStatus = true;
                        }
                    }
                }
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false);
                return returnObject;
            }
            catch
            {
                // Any exception removes the partly uploaded component when at least one section
                // had succeeded. The throw statement then rethrows the original exception with its
                // stack trace.
                if (uploadStatus)
                {
                    RemoveComponentFromRepository(Path.GetFileName(fileLocation), redfishConnection, cmdletRecord);
                }
                throw;
            }
        }

        /// <summary>
        /// This function is called to remove the uploaded component from iLO repository if UploadFirmware fails the update.
        /// </summary>
        private void RemoveComponentFromRepository(string fileName, RedfishConnection redfishConnection, CmdletRecord cmdletRecord)
        {
            // Deletes the repository entry whose Filename equals fileName. Failures are only
            // logged at INFO, and no error is returned to the caller.
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false);
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("Removing the component {0} from the repository as upload failed.", fileName), Logger.Level.INFO, cmdletRecord, false);

            string q = string.Format(FileSelectionQuery, fileName);
            // The component collection URI comes from the resource directory. The filter query is
            // appended to it.
            Tuple<bool, object> odataId = GetODataIdFromResourceDirectory(RemoveRepoODataType, string.Empty);
            if (odataId.Item1)
            {
                string uri = odataId.Item2.ToString() + q;
                RISResponse risResponse = GetRISResponse(uri, redfishConnection, HttpMethodType.GET);
                if (risResponse.HttpStatusCode == HttpStatusCode.OK)
                {
                    JObject responseData = JObject.Parse(risResponse.ResponseData);
                    var count = responseData.SelectToken("['Members@odata.count']").ToString().ToInt32();
                    string compUri = string.Empty;
                    // A component is deleted only when exactly one entry matches. With zero or
                    // several matches nothing is deleted and nothing is logged.
                    if (count == 1)
                    {
                        compUri = responseData.SelectToken("Members[0].['@odata.id']").ToString();
                    }

                    if (!string.IsNullOrEmpty(compUri))
                    {
                        risResponse = GetRISResponse(compUri, redfishConnection, HttpMethodType.DELETE);
                        if (risResponse.Status != ExecutionState.SUCCESSFUL)
                        {
                            // The DELETE failure is reduced to its message id with the registry
                            // prefix stripped, for example "Base.1.4.Success" to "Success", and is
                            // only logged.
                            string errMessage = Regex.Replace(risResponse.ResponseObject.ReturnStatus.MessageExtendedInfo[0].MessageId.ToString(), "\\w*.\\d+.\\d+.", string.Empty);
                            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("Failed to remove the component {0} from the repository- {1}", fileName, errMessage), Logger.Level.INFO, cmdletRecord, false);
                        }
                    }
                }
            }
            else
            {
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("Failed to remove the component {0} from the repository.Url could not be retrieved from ResourceDirectory.", fileName), Logger.Level.INFO, cmdletRecord, false);
            }

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false);
        }

        #region Property and Variable Declarations

        /// <summary>
        /// True when the location parses as an absolute URI, not only as https. It selects the
        /// SetModel path in every pipeline stage.
        /// </summary>
        internal bool m_isFileLocationHttpsUri;
        private const string RestoreSetting = "Restore-Setting";
        private const string AddRepositoryComponent = "Add-RepositoryComponent";
        private const string UploadCurrentEtag = "Poseidon";
        /// <summary>
        /// 33554432 bytes is 32 × 1024 × 1024, the largest size posted as one part for the listed
        /// extensions, and also the size of each section.
        /// </summary>
        private const int MaxFileSize = 33554432;
        private const string RestoreSettingODataType = "HpeiLOBackupRestoreService";
        private const string RemoveRepoODataType = "DraroroComponentCollection";
        /// <summary>
        /// The file name is inserted unescaped into the filter, inside single quotes.
        /// </summary>
        private const string FileSelectionQuery = "?$filter=(Filename eq '{0}')";
        private const string Password = "password";

        /// <summary>
        /// Only files with these extensions are eligible for sectioned upload. Others are posted as
        /// one part whatever their size.
        /// </summary>
        private static List<string> m_FileExtWithCompSig = new List<string>() { ".exe", ".rpm", ".zip" };
        internal string HttpPushUri { get; set; }

        internal string Boundary { get; set; }

        /// <summary>
        /// Created only on the URI path in BuildCommand, and used by SendCommand on that same path.
        /// </summary>
        private SetModel setModel { get; set; }
        #endregion Property and Variable Declarations
    }
}
