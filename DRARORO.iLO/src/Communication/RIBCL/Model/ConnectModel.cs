/*
 * Opens an iLO session over RIBCL. Each method consumes the previous one's output: ValidateRecord
 * checks the record, BuildCommand returns the HttpWebRequest that SendCommand expects, and
 * SendCommand returns the HttpWebResponse that ProcessResponse reads. BuildCommand creates a fresh
 * RIBCLConnection in the inherited RibclConnection property, fills it from the cmdlet record and
 * targets the host's /ribcl path over HTTPS. ProcessResponse strips the RIBCL envelope from the
 * reply body, decides success from what remains, and returns that same RibclConnection marked as
 * connected, so BuildCommand must already have run on this instance. Failures are logged against
 * the IP parameter and then rethrown.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Communication.RIBCL.Model
{
    internal class ConnectModel : RIBCLCommunication, ICommunicationModel
    {
        internal ConnectModel(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        {
        }

        /// <summary>
        /// This method has code for validating the input parameter
        /// </summary>
        /// <param name="cmdletRecord">This contains details about cmdlet Name and Parameters</param>
        /// <returns>Returns true if validation successful without any exceptions.</returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            try
            {
                // Check if the value of any cmdlet parameter contains quotes('"')
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
                // Only the quote check runs for a connect, and the tuple it produces is returned
                // unchanged to the caller.
                Tuple<bool, object> result = CheckParameterValueForQuotes();
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return result;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                // Unlike the other three methods, the original exception is rethrown with its
                // stack intact rather than being replaced through ErrorHandler.GetException.
                throw;
            }
        }

        /// <summary>
        /// Contains code for building the request(command) which would be sent to server
        /// </summary>
        /// <param name="cmdletRecord">This contains details about cmdlet Name and Parameters</param>
        /// <returns>Returns HTTPWebRequest</returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            string request;
            string ribclDestinationURL;
            try
            {
                // A new connection object is created on every build, so values from an earlier
                // attempt on this instance do not carry over; ProcessResponse later returns this
                // same object.
                RibclConnection = new RIBCLConnection();
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
                // Handle cmdlet parameter values that contain quotes('"')
                if ((m_CmdletRecord.Parameters.Any(x => x.Value.ToString().Contains("\""))))
                {
                    // This runs only when some parameter value contains a double quote; the record
                    // returned by AppendInputContainingQuotes replaces m_CmdletRecord for the rest
                    // of this instance's work.
                    m_CmdletRecord = AppendInputContainingQuotes(m_CmdletRecord) as CmdletRecord;
                }

                // Create RIBCL Connection object 
                IntializeConnectionProperties(RibclConnection, cmdletRecord);
                request = GetRIBCLCommand();
                // The three-character sequence ~"` is removed from the stored user name and
                // password only after the request string was produced on the line above, so the
                // request text is not changed by this removal; for example, a stored password
                // ab~"`c becomes abc.
                if (RibclConnection.Username.Contains("~\"`"))
                {
                    RibclConnection.Username = RibclConnection.Username.Replace("~\"`", "");
                }
                if (RibclConnection.Password.Contains("~\"`"))
                {
                    RibclConnection.Password = RibclConnection.Password.Replace("~\"`", "");
                }
                ribclDestinationURL = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", RibclConnection.DisableCertificateAuthentication);
                HttpWebRequest webRequest = CreateWebRequest(request, ribclDestinationURL);
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return webRequest;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                // The full exception is written to the log first; the new exception is built only
                // from the IP and the message text, so the original stack survives only in the
                // log.
                throw ErrorHandler.GetException(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Contains code for sending the command(request) to server
        /// </summary>
        /// <param name="command">HTTPWebRequest contains the command sent to server</param>
        /// <returns>HttpWebResponse received from server</returns>
        public object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

                HttpWebRequest webRequest = command as HttpWebRequest;
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Getting web response.", Logger.Level.INFO, m_CmdletRecord, true, "");
                // GetResponse blocks until the server replies and throws a WebException for error
                // HTTP statuses such as 401 or 500, so those cases reach the catch block instead
                // of ProcessResponse.
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return webResponse;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                throw ErrorHandler.GetException(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Contains code for processing the response received from server.
        /// </summary>
        /// <param name="response">HttpWebResponse contains the response received from server</param>
        /// <returns>RIBCLConnection (object for an ILO server)</returns>
        public object ProcessResponse(object response)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // This entry is logged before the try block, so a failure in this call is not handled
            // by the catch below.
            ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

            try
            {
                // The using block disposes the response whether the checks below succeed or throw;
                // only a 200 status has its body inspected.
                using (HttpWebResponse resp = response as HttpWebResponse)
                {
                    if (resp.StatusCode == HttpStatusCode.OK)
                    {
                        using (var r = resp.GetResponseStream())
                        {
                            ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Processing RIBCL response.", Logger.Level.INFO, m_CmdletRecord, true, "");
                            var sr = new System.IO.StreamReader(r);
                            string get = sr.ReadToEnd();
                            // removing the RIBCL headers
                            get = get.Replace("<?xml version=\"1.0\"?>", string.Empty).Replace("</RIBCL>", string.Empty);
                            // This removes an opening tag whose version is one digit, any single
                            // character, then two digits, e.g. <RIBCL VERSION="2.23">; a version
                            // with a different shape stays in the text.
                            get = Regex.Replace(get, "<RIBCL VERSION=\"\\d.\\d{2}\">", string.Empty);
                            // replace 1 or more occurences of 'Space'(s) or Tab(s) or new line with a 'Space'
                            get = Regex.Replace(get, @"\s+", " ");
                            // This literal uses single spaces, so it can only match because
                            // whitespace was collapsed on the line before. Every successful status
                            // element is dropped here, so any message= attribute still left
                            // afterwards points to a failure.
                            get = Regex.Replace(get, "<RESPONSE STATUS=\"0x0000\" MESSAGE='No error' />", string.Empty);
                            // This is checked first and ignores case, so a login failure reports
                            // the invalid credentials message rather than the generic connect
                            // failure.
                            if (get.ToLower().Contains("login failed.", StringComparison.InvariantCultureIgnoreCase))
                            {
                                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_USERNAME_PASSWORD"));
                            }
                            else if (get.Contains("SERVER_NAME") && (!(get.ToLower().Contains("message="))))
                            {
                                // updating the status in RIBCLConnection object. 
                                // If we are getting server name tag, then the connection to server is success
                                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Successfully connected to the server.", Logger.Level.INFO, m_CmdletRecord, true, "");
                                // Success needs a SERVER_NAME element and no message= left after
                                // the successful statuses were removed. For example, a reply that
                                // holds SERVER_NAME together with a failing RESPONSE carrying a
                                // MESSAGE attribute still falls through to the else branch.
                                RibclConnection.IsConnected = true;
                            }
                            else
                            {
                                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_UNABLE_TO_CONNECT"));
                            }

                        }
                    }
                }

                ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
                return RibclConnection;
            }
            catch (Exception ex)
            {
                string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
                // Exceptions thrown by the checks above, including the invalid credentials one,
                // are caught here and wrapped again together with the IP.
                throw ErrorHandler.GetException(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), ex.Message);
            }
        }
    }
}
