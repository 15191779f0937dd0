/*
 * Flashes device firmware over RIBCL by uploading a local file and then sending a RIBCL command
 * that refers to the upload. ValidateRecord runs first and refuses a Location that is a
 * well-formed absolute URI. BuildCommand calls Uploadfile, which posts the file as multipart form
 * data, keeps the first pair of the Set-Cookie reply, and builds the /ribcl POST with that cookie.
 * SendCommand then gets the response, and ProcessResponse turns it into output. In RawRequest mode
 * no upload or network call is made, BuildCommand returns null, and only the stored m_RawRequest
 * text is returned.
 */
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DRARORO.Framework.Core;
using DRARORO.Framework.Communication;

namespace DRARORO.iLO.Communication.RIBCL.Model
{
    /// <summary>
    /// Communication model for the firmware update cmdlet; it uses the base class RIBCL helpers
    /// plus m_CmdletRecord, OutputType and m_RawRequest, which its methods share between calls.
    /// </summary>
    internal class UpdateModel : RIBCLCommunication, ICommunicationModel
    {
        #region Private Fields

        /// <summary>
        /// m_Timeout
        /// </summary>
        private uint m_Timeout = 600;

        #endregion

        #region Constructor

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        /// <param name="cmdletRecord"></param>
        public UpdateModel(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        {

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates command and parameters of CmdletRecord
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

                // Counts the cmdlet's declared parameters, leaving out the common ones, so that
                // the check below compares only cmdlet-specific inputs.
                int numberOfCmdLetInputParameters = m_CmdletRecord.CmdletMetadataInformation.ParameterInfo.Where(x => !m_CmdletCommonParameter.Contains(x.Name)).Count();
                int numberOfCmdLetParametersProvided = m_CmdletRecord.Parameters.Where(x => !(m_CmdletCommonParameter.Contains(x.Key))).Count();
                // Fails only when the cmdlet declares its own parameters but none were given; for
                // example, two declared and zero provided throws, while a cmdlet that declares
                // none never throws here.
                if ((numberOfCmdLetInputParameters != 0) && (numberOfCmdLetParametersProvided == 0))
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));

                Tuple<bool, object> output = ValidateFeatureSupportability();

                // The quote check runs only if the feature check passed; otherwise the failed
                // feature result is kept and returned.
                if (output.Item1)
                    output = CheckParameterValueForQuotes();

                //check the flash file path is a local file path (or) not. 
                //Invoke-HPElLOFlashFirmware cmdlet should be a used with a local file
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Checking whether the given firmware file location is a valid local file path.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
                // Location is read with the dictionary indexer, so a missing key throws, and the
                // catch below turns that into the connection-tagged exception.
                string locationUri = cmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();
                // A well-formed absolute URI is refused, so the value must be a local file path
                // before any upload is tried.
                if (Uri.IsWellFormedUriString(locationUri, UriKind.Absolute))
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_LOCATION"));

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
                return new Tuple<bool, object>(output.Item1, output.Item2);
            }
            catch (Exception ex)
            {
                // Logs the message, inner exception and stack trace at ERROR level, then rethrows
                // a new exception carrying only the message; BuildCommand, ProcessResponse and
                // SendCommand handle failures the same way.
                string methodMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, methodMessage);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Build HttpWebRequest to perform operation
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            var methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
            try
            {
                // Stays null in RawRequest mode, so the caller gets null back and SendCommand does
                // not use it in that mode.
                HttpWebRequest httpWebRequest = null;

                // The RIBCL XML body is built before the mode check because both the real request
                // and the raw-request text need it.
                var requestBody = GetRIBCLCommand();

                //Proper URL construction embedding IPv6 address in brackets
                string url = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", RibclConnection.DisableCertificateAuthentication);

                // The upload and request creation happen only when something will really be sent;
                // in RawRequest mode the device is never contacted.
                if (OutputType != OutputType.RawRequest)
                {
                    // The upload must finish before the flash request is built, because that
                    // request carries the cookie returned by the upload.
                    string cookieData = Uploadfile();

                    ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Posting cookie data and flashing the uploaded firmware.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true);

                    // The unmasked body is used here, so the device receives the real password;
                    // masking happens only afterwards.
                    httpWebRequest = CreateWebRequest(requestBody, url, cookieData);
                }

                //masking password before logging
                requestBody = Regex.Replace(requestBody, "PASSWORD=\"[^\"]*\"", "PASSWORD=\"****\"");
                // Logs the masked body, where, for example, PASSWORD="abc" has become
                // PASSWORD="****".
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Format("Ribcl command: {0}", requestBody), Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

                // The raw-request text is built from the masked body, so RawRequest output never
                // shows the password.
                m_RawRequest = string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}",
                                                  RibclConnection.ConnectedVia, url, HttpWebRequestMethodType.POST, "text/xml", requestBody);

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

                return httpWebRequest;
            }
            catch (Exception ex)
            {
                string methodMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, methodMessage);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Process response for all request performed
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public object ProcessResponse(object response)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
            try
            {
                string responseData = string.Empty;
                object cmdletOutput = null;

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Processing RIBCL response.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true);

                // In RawRequest mode no response object exists, so responseData stays empty.
                if (OutputType != OutputType.RawRequest)
                {
                    // Disposing the response releases its connection after the body has been read
                    // to the end.
                    using (HttpWebResponse serverResponse = (HttpWebResponse)response)
                    {
                        using (Stream dataStream = serverResponse.GetResponseStream())
                        {
                            StreamReader reader = new StreamReader(dataStream);
                            responseData = reader.ReadToEnd();
                        }
                    }
                }

                //Set continue processing of communication model and cmdlet
                switch (OutputType)
                {
                    // Returns the text stored by BuildCommand and sets ContinueProcessingOutput to
                    // false.
                    case OutputType.RawRequest:
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        cmdletOutput = m_RawRequest;
                        break;
                    case OutputType.RawResponse:
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        // Rebuilds the same /ribcl URL that BuildCommand used, so the raw response
                        // names the endpoint that was posted to.
                        string url = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", RibclConnection.DisableCertificateAuthentication);
                        string rawResponse = string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}", RibclConnection.ConnectedVia, url, "text/xml", responseData);
                        cmdletOutput = rawResponse;
                        break;
                    default:
                        // After the RIBCL reply is parsed, output is a ReturnStatus only if
                        // m_StatusMessage has text; otherwise the method returns null.
                        ProcessRIBCLResponse(responseData);                       
                        if (m_StatusMessage.Length != 0)
                        {
                            // The accumulated status message is trimmed before it is wrapped with
                            // the category and type.
                            StatusInfo statusInfo = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), null);
                            cmdletOutput = new ReturnStatus(RibclConnection.IP, RibclConnection.Hostname, statusInfo, m_StatusType);
                        }
                        break;
                }

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

                return cmdletOutput;
            }          
            catch (Exception ex)
            {
                string methodMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, methodMessage);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Get/send either "get" or "set" web request command
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
            try
            {
                HttpWebResponse webResponse = null;

                // Mirrors BuildCommand: in RawRequest mode no request exists, and null is returned
                // as the response.
                if (OutputType != OutputType.RawRequest)
                {
                    var httpWebRequest = command as HttpWebRequest;

                    ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Getting web response.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true);

                    // HttpWebRequest.GetResponse throws WebException for error status codes, and
                    // the catch below rethrows it with the connection tag.
                    webResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                }

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

                return webResponse;
            }
            catch (Exception ex)
            {
                string methodMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, methodMessage);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Method to upload the firmware file and return the cookie containing the file information
        /// </summary>
        /// <returns></returns>
        internal string Uploadfile()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

            // This is the same Location value that ValidateRecord already checked to be a local
            // path.
            string filePath = m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();
            string cookieData = string.Empty;
            try
            {
                // Adding the current tick count makes the boundary differ on each call, which
                // lowers the chance that it appears inside the file bytes.
                string formDataBoundary = "----WebKitFormBoundaryB" + System.DateTime.Now.Ticks.ToString();

                var formData = new Dictionary<string, object>();

                //Firmware file type meant for updating ILO firmware file
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Reading firmware file into a byte array.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
                // The whole firmware file is read into memory before the form body is built.
                var fileBytes = ReadFile(filePath);

                //UploadTimeout
                uint uploadTimeout = m_CmdletRecord.Parameters.ContainsKey(CmdletParameter.UpdateiLO.UploadTimeout.ToString()) ? m_CmdletRecord.Parameters[CmdletParameter.UpdateiLO.UploadTimeout.ToString()].ToString().ToUInt32() : m_Timeout;

                // Adds a fileType form field with a null value alongside the file part.
                formData.Add("fileType", null);
                // The file part carries the bytes, uses the given path as its file name, and is
                // sent as application/octet-stream.
                formData.Add("file", new FileParameter(fileBytes, filePath, "application/octet-stream"));

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Forming Request body to be posted.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true);
                // The form data is serialized with the same boundary that is passed to PostData
                // below, so the parts and the content-type header agree.
                var requestBody = GetMultipartFormData(formData, formDataBoundary);
                //Proper URL construction embedding IPv6 address in brackets
                string url = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/cgi-bin/uploadRibclFiles", RibclConnection.DisableCertificateAuthentication);

                // The upload uses UploadTimeout when that parameter was given, converted with
                // ToUInt32, and otherwise m_Timeout, which is 600.
                using (HttpWebResponse serverResponse = PostData(url, "multipart/form-data; boundary=", formDataBoundary, uploadTimeout, RibclConnection.DisableCertificateAuthentication, null, requestBody, m_CmdletRecord))
                {
                    ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "File upload completed.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true);

                    using (Stream dataStream = serverResponse.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(dataStream))
                        {
                            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Getting cookie data.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);
                            // If the reply has no Set-Cookie header, Get returns null and the
                            // Split below throws, which the catch reports as a failed flash or
                            // language pack update.
                            cookieData = serverResponse.Headers.Get("Set-Cookie");
                            // Keeps only the first name=value pair and ends it with ';'; for
                            // example "name=value; path=/" becomes "name=value;".
                            cookieData = cookieData.Split(";".ToCharArray()[0])[0] + ";";
                        }
                    }
                }

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord);

                return cookieData;
            }
            catch (Exception ex)
            {
                // Unlike the public methods, this catch does not log; it chooses a message by file
                // extension and adds the original error after it.
                string fileExtension = Path.GetExtension(filePath);
                //in case of .lpk file according to design, there is no flash progess bar and iLO will reboot immediately after firmware upload success which is responds with webconnection exception
                //so throwing custom error message for .lpk file if exception arises
                string exceptionMsg = string.Empty;
                // The match ignores case, so both "pack.lpk" and "PACK.LPK" get the language pack
                // message, and any other extension gets the firmware flash message.
                if (fileExtension.Contains(".lpk", StringComparison.InvariantCultureIgnoreCase))
                {
                    exceptionMsg = ResourceStringHandler.GetString("MSG_ERROR_LANGUAGE_PACK_UPDATE_FAILED");
                }
                else
                {
                    exceptionMsg = ResourceStringHandler.GetString("MSG_ERROR_FIRMWARE_FLASH_FAILED");
                }
                // The chosen message and the original error are joined with a newline, so both
                // reach the caller.
                throw ErrorHandler.GetException(string.Format("{0}\n{1}", exceptionMsg, ex.Message));
            }
        }
        #endregion
    }
}
