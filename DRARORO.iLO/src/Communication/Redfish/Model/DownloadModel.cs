/*
 * Downloads an iLO backup file from the Redfish backup and restore service to the local path given
 * in the BackupFileLocation parameter. ValidateRecord rejects calls that supply none of the
 * cmdlet's own parameters and runs the feature and quote checks. BuildCommand looks up the
 * service's BackupFileLocation URI and prepares a RISRequest, SendCommand sends it through
 * m_RISConnector, and ProcessResponse turns the result into output or an exception. BuildCommand
 * also writes a text description into m_RawRequest, which ProcessResponse returns when the output
 * type is RawRequest; in that mode nothing is sent. A BackupFilePassword parameter turns the plain
 * GET into a multipart POST that carries the password.
 */
namespace DRARORO.iLO.Communication.Redfish.Model
{
    using DRARORO.Data.iLOConnector.HTTP;
    using DRARORO.Data.iLOConnector.RIS.DataEntity;
    using DRARORO.Framework.Communication;
    using DRARORO.Framework.Core;
    using DRARORO.Framework.Logging;
    using DRARORO.iLO.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Common = DRARORO.iLO.Common;

    /// <summary>
    /// As with the other models, naming ICommunicationModel again lets interface calls reach these
    /// new methods instead of the RedfishCommunication versions.
    /// </summary>
    internal class DownloadModel : RedfishCommunication, ICommunicationModel
    {
        internal static readonly Encoding EncodingType = Encoding.UTF8;

        /// <summary>
        /// Form field name under which GetRequestData sends the backup password.
        /// </summary>
        private const string Password = "password";
        internal const string Parameters = "parameters";
        internal const string MultiPartContentType = "multipart/form-data; boundary=";
        /// <summary>
        /// Prefix of the multipart boundary; BuildCommand appends the current tick count, so two
        /// requests built at different ticks get different boundaries.
        /// </summary>
        internal const string Boundary = "----WebKitFormBoundaryB";
        /// <summary>
        /// Template for one multipart part: {0} takes the boundary, {1} the field name and {2} the
        /// field value, separated by CRLF as multipart/form-data requires.
        /// </summary>
        internal const string OtherBody = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}";

        public DownloadModel(CmdletRecord cmdletRecord) : base(cmdletRecord)
        { }

        public new Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                var additionalParameteres = m_CmdletRecord.CmdletMetadataInformation.ParameterInfo;
                // Counts the cmdlet's declared parameters and the parameters actually supplied,
                // leaving out the common ones in both. For example, if BackupFileLocation and
                // BackupFilePassword are declared (count 2) but only common parameters were passed
                // (count 0), the next line throws the wrong-use error.
                var parameterCount = additionalParameteres.Where(x => !m_CmdletCommonParameter.Contains(x.Name)).Count();
                var parameterCountNew = m_CmdletRecord.Parameters.Where(x => !m_CmdletCommonParameter.Contains(x.Key)).Count();
                if (parameterCount != 0 && parameterCountNew == 0) throw ErrorHandler.GetException(Common.ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));
                var validationResult = this.ValidateFeatureSupportability();
                // The quote check runs only when the feature check passed, so a failed feature
                // check is the result that gets returned.
                if (validationResult.Item1) validationResult = this.CheckParameterValueForQuotes();
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Validating the location of the files.", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);
                // BackupFileLocation is read here and in BuildCommand without a ContainsKey check,
                // so the cmdlet is expected to always supply it.
                var fileLocation = cmdletRecord.Parameters[Common.CmdletParameter.BackUpSetting.BackupFileLocation.ToString()].ToString();
                var isValid = Uri.IsWellFormedUriString(fileLocation, UriKind.RelativeOrAbsolute);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return new Tuple<bool, object>(validationResult.Item1, validationResult.Item2);
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        public new object BuildCommand(CmdletRecord cmdletRecord)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                string targetURI = null;
                // When the lookup fails, ContinueCommunicationModelProcessing is set to false and
                // Item2 is returned in place of a request.
                var resourceDirectory = GetODataIdFromResourceDirectory("HpeiLOBackupRestoreService", "['BackupFileLocation']", null, string.Empty);
                if (resourceDirectory.Item1)
                    targetURI = resourceDirectory.Item2 as string;
                else
                {
                    m_CmdletRecord.ContinueCommunicationModelProcessing = false;
                    return resourceDirectory.Item2;
                }

                targetURI = string.Format("https://{0}", RedfishConnection.IP) + targetURI;
                // This text is returned as the output when OutputType is RawRequest, and in that
                // mode SendCommand sends nothing.
                m_RawRequest = String.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}", RedfishConnection.ConnectedVia, targetURI, HttpWebRequestMethodType.GET, "application/json", null);
                var m_Boundary = DownloadModel.Boundary + DateTime.Now.Ticks.ToString();
                // CreateRISRequest always starts as a GET bound to the current session; the
                // password branch below changes the method.
                var request = CreateRISRequest(targetURI);
                // The downloaded content is meant for the path from BackupFileLocation, which is
                // the same value ValidateRecord read.
                request.DownloadResponseFilePath = m_CmdletRecord.Parameters[Common.CmdletParameter.BackUpSetting.BackupFileLocation.ToString()].ToString();
                // With a password the request becomes a multipart POST whose boundary appears both
                // in ContentType and in the form data, so both must use the same m_Boundary value.
                if (m_CmdletRecord.Parameters.ContainsKey(Common.CmdletParameter.BackUpSetting.BackupFilePassword.ToString()))
                {
                    request.ContentType = DownloadModel.MultiPartContentType + m_Boundary;
                    var data = GetRequestData(m_RedfishSession, m_Boundary);
                    request.FormData = data;
                    request.HttpMethodType = HttpMethodType.POST;
                }
                else
                {
                    // Without a password the request stays a GET and asks for binary content.
                    request.ContentType = "application/octet-stream";
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return request;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        public new object SendCommand(object command)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                var response = new RISResponse();
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Sending Redfish request to PATCH/POST/DELETE the JSON payload.", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);
                // In RawRequest mode no request is sent, and the empty RISResponse created above
                // is returned unchanged.
                if (OutputType != Common.OutputType.RawRequest)
                {
                    var request = command as RISRequest;
                    response = m_RISConnector.SendRequest(request);
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return response;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        public new object ProcessResponse(object response)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var riresponse = response as RISResponse;
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
            ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Processing JSON response.", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);
            object processResult = null;
            try
            {
                // RawRequest returns the text from BuildCommand and sets ContinueProcessingOutput
                // to false. RawResponse returns null. Every other output type goes through
                // ProcessJSONResponse.
                switch (OutputType)
                {
                    case Common.OutputType.RawRequest:
                        processResult = m_RawRequest;
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        break;
                    case Common.OutputType.RawResponse:
                        break;
                    default:
                        processResult = ProcessJSONResponse(riresponse);
                        break;
                }
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return processResult;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        internal RISRequest CreateRISRequest(string targetURL)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Uses the session that the connect step stored on RedfishConnection, with ManagerURI
            // as the target type.
            var risRequest = new RISRequest(RedfishConnection.Session, targetURL, HttpMethodType.GET, TargetURLType.ManagerURI);
            return risRequest;
        }

        internal byte[] GetRequestData(RISSession risSession,string m_Boundary)
        {
            var localDictionary = new Dictionary<string, object>();
            // The form holds one field, named by the Password constant, whose value is the
            // BackupFilePassword parameter.
            localDictionary.Add(DownloadModel.Password, m_CmdletRecord.Parameters[Common.CmdletParameter.BackUpSetting.BackupFilePassword.ToString()].ToString());
            var formdata = GetMultipartFormData(localDictionary, m_Boundary);
            return formdata;
        }

        internal object ProcessJSONResponse(RISResponse risResponse)
        {
            // Only ERROR leads to an exception, which carries the inner exception's message when
            // there is one and otherwise the error's own message. SUCCESS and any other state
            // return null, so a finished download gives no output object.
            switch (risResponse.Status)
            {
                case ExecutionState.ERROR:
                    if (risResponse.Error.InnerException != null)
                    {
                        throw ErrorHandler.GetException(risResponse.Error.InnerException.Message);
                    }
                    else
                    {
                        throw ErrorHandler.GetException(risResponse.Error.Message);
                    }
                case ExecutionState.SUCCESS:
                default:
                    break;
            }
            return null;
        }
    }
}
