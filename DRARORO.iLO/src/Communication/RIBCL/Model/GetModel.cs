using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Communication.RIBCL.Model
{
    /// <summary>
    /// Communication model used by the RIBCL GET cmdlets
    /// </summary>
    internal class GetModel : RIBCLCommunication, ICommunicationModel
    {
        /// <summary>
        /// GET pipeline. It supports normal output, plus RawRequest, which never contacts the
        /// server, and RawResponse, which returns the unparsed reply text.
        /// </summary>
        internal GetModel(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        { }

        /// <summary>
        /// This method contains code for checking feature supported is true or not if true then
        /// checks for quotes in parameter value
        /// </summary>
        /// <param name="cmdletRecord">This contains details about cmdlet Name and Parameters</param>
        /// <returns>true if validation successful without any exceptions.</returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            try
            {
                // Validate feature supportability based on the iLO version 
                Tuple<bool, object> validationResult = ValidateFeatureSupportability();
                // The quote check is skipped when the feature is unsupported, so that result and
                // its Item2 are returned unchanged.
                if (validationResult.Item1)
                {
                    // Check if the value of any cmdlet parameter contains quotes('"')
                    validationResult = CheckParameterValueForQuotes();
                }
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return new Tuple<bool, object>(validationResult.Item1, validationResult.Item2);
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This method is contains code for building the request(command) which would be sent to server
        /// </summary>
        /// <param name="cmdletRecord">This contains details about cmdlet Name and Parameters</param>
        /// <returns>Http Web Request</returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
                HttpWebRequest webRequest = null;

                // Handle cmdlet parameter values that contain quotes('"')
                if (m_CmdletRecord.Parameters.Any(x => x.Value.ToString().Contains("\""))) 
                {
                    m_CmdletRecord = AppendInputContainingQuotes(m_CmdletRecord) as CmdletRecord;
                }

                // Create RIBCL command
                string request = GetRIBCLCommand();

                // Create Web Request.
                string ribclDestinationURL = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", RibclConnection.DisableCertificateAuthentication);
                // For RawRequest no web request is created, so a null is returned. SendCommand and
                // ProcessResponse must skip their network work in the same case.
                if (OutputType != OutputType.RawRequest)
                {
                    webRequest = CreateWebRequest(request, ribclDestinationURL);
                }
                // The password is masked after the web request is built, so the server receives
                // the real value. Only the log line and the RawRequest text show "****".
                request = Regex.Replace(request, "PASSWORD=\"[^\"]*\"", "PASSWORD=\"****\"");                
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Format("RIBCL command: {0}", request), Logger.Level.INFO, m_CmdletRecord, false, "");

                // Storing value in variable to be used in process response
                m_RawRequest = string.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}", RibclConnection.ConnectedVia, ribclDestinationURL, HttpWebRequestMethodType.POST, "text/xml", request);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return webRequest;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This method is used for sending the command to the ILO server
        /// </summary>
        /// <param name="command">HTTPWebRequest contains the command sent to server</param>
        /// <returns>HTTPWebResponse received from server</returns>
        public object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

            try
            {
                HttpWebResponse webResponse = null;
                // This mirrors BuildCommand: with RawRequest, command is null and no call is made.
                if (OutputType != OutputType.RawRequest)
                {
                    HttpWebRequest webRequest = command as HttpWebRequest;
                    ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Getting web response.", Logger.Level.INFO, m_CmdletRecord, true, "");
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return webResponse;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This method is processing the response received from server. ILO response is handled and returned to cmdlet
        /// </summary>
        /// <param name="response">HttpWebResponse contains the response received from server</param>
        /// <returns>Processed ILO response</returns>
        public object ProcessResponse(object response)
        {
            object result = null;
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

            try
            {
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Processing RIBCL response.", Logger.Level.INFO, m_CmdletRecord, true, "");
                string rawDataChunk = string.Empty;
                // For RawRequest the response is null and rawDataChunk stays empty. The switch
                // below never reads it in that case.
                if (OutputType != OutputType.RawRequest)
                {
                    using (HttpWebResponse httpWebResponse = response as HttpWebResponse)
                    {
                        using (Stream stream = httpWebResponse.GetResponseStream())
                        {
                            // The reader uses its default encoding, which is UTF-8 with
                            // byte-order-mark detection, and ignores any charset in the response
                            // headers.
                            rawDataChunk = new StreamReader(stream).ReadToEnd();
                        }
                    }
                }

                switch (OutputType)
                {
                    case OutputType.RawRequest:
                        // Clearing value as the further cmdlet processing is not required
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        result = m_RawRequest;
                        break;

                    case OutputType.RawResponse:
                        // Clearing value as the further cmdlet processing is not required
                        m_CmdletRecord.ContinueProcessingOutput = false;
                        string ribclDestinationURL = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", RibclConnection.DisableCertificateAuthentication);
                        string rawResponse = string.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}", RibclConnection.ConnectedVia, ribclDestinationURL, "text/xml", rawDataChunk);
                        result = rawResponse;
                        break;

                    default:
                        StatusInfo statusInfo = null;

                        // processing the response.
                        var resultXML = ProcessRIBCLResponse(rawDataChunk);

                        // A ReturnStatus is produced only when ProcessRIBCLResponse recorded
                        // status text. It becomes the result when the branch below stops further
                        // processing.
                        if (m_StatusMessage.Length != 0)
                        {
                            statusInfo = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), null);
                            result = new ReturnStatus(RibclConnection.IP, RibclConnection.Hostname, statusInfo, m_StatusType);
                        }

                        // If User mapping fails set continueProcessingOutput to false and return result.
                        if (m_StatusType.Equals(StatusType.ERROR) || (resultXML.DescendantNodes() != null && resultXML.DescendantNodes().Count() <= 1))
                        {
                            m_CmdletRecord.ContinueProcessingOutput = false;
                        }
                        else
                        {
                            // Load custom data into CmdletRecord for Formatter
                            m_CmdletRecord.CustomData.Add(CustomData.StatusInfo.ToString(), statusInfo);

                            //Now creating xml reader to handle the xml response 
                            XmlReader reader = resultXML.CreateReader();
                            // MoveToContent positions the reader on the root element, so
                            // ReadInnerXml returns only its children without the root tag.
                            reader.MoveToContent();
                            // Add throws if the key already exists, so this relies on each record
                            // going through ProcessResponse only once.
                            m_CmdletRecord.CustomData.Add(CustomData.Status.ToString(), m_StatusType);
                            result = reader.ReadInnerXml();
                        }

                        break;
                }
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return result;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                throw ErrorHandler.GetException(RibclConnection.ConnectedVia, ex.Message);
            }
        }
    }
}
