/*
 * Reports whether the Redfish session held by this connection is usable, returning a
 * ConnectionStatus object. ValidateRecord and BuildCommand do no work. SendCommand asks the RIS
 * connector to test the session and appends any session error text to the inherited
 * m_StatusMessage. ProcessResponse ignores its argument and instead reads that text and the
 * session's RIS response to choose the result. SendCommand must therefore run before
 * ProcessResponse on the same instance, and both wrap failures by logging the details and
 * rethrowing through ErrorHandler.
 */
using System;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.iLO.Response.Redfish;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;

namespace DRARORO.iLO.Communication.Redfish.Model
{
    class TestConnectModel : RedfishCommunication, DRARORO.Framework.Communication.ICommunicationModel
    {
        public TestConnectModel(CmdletRecord cmdletRecord) : base(cmdletRecord)
        {
        }

        /// <summary>
        /// Validate the right path is called based on user input and then the appropriate parameter sets are validated
        /// </summary>
        /// <param name="cmdletRecord">Indicator the target of the record and the parameter information</param>
        /// <returns>True or False if the validation succeeds along with a meaningful object</returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            // No parameters need checking, so validation always succeeds with a null payload.
            return new Tuple<bool, object>(true, null);
        }

        /// <summary>
        /// This method builds the command with the cmdlet parameters
        /// </summary>
        /// <param name="cmdletRecord">Indicator the target of the record and the parameter information</param>
        /// <returns>Object which is built</returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            // Nothing is built; SendCommand ignores its argument, so a null command is enough.
            return null;
        }

        /// <summary>
        /// Process the Redfish response to be used by the cmdlets
        /// </summary>
        /// <param name="response">Dataflow response</param>
        /// <returns>Redfish response</returns>
        public object ProcessResponse(object response)
        {
            string methodName = MethodInfo.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);

                // The result carries the connection's IP and host name; IsConnected, Status and
                // StatusInfo are filled in below.
                DRARORO.iLO.Response.ConnectionStatus connectionStatus = new DRARORO.iLO.Response.ConnectionStatus(RedfishConnection.IP, RedfishConnection.Hostname);
                
                StatusInfo statusInfo = new StatusInfo();

                // The branches are tried in order: a RIS response object on the session wins over
                // collected error text, and the session is reported as connected only when neither
                // is present. Status stays OK in all three branches, so callers must read
                // IsConnected and the message to tell them apart.
                if (m_RedfishSession.RISResponse.ResponseObject != null)
                {
                    connectionStatus.IsConnected = false;
                    connectionStatus.Status = StatusType.OK;
                    // Collects every MessageId from the response's extended info; the query is
                    // lazy, so the Join and the Any check below each enumerate it again.
                    var message = m_RedfishSession.RISResponse.ResponseObject.ReturnStatus.MessageExtendedInfo.Select(x => x.MessageId.ToString());
                    // The pattern removes a word, one character, digits, one character, digits and
                    // one more character, so a joined text such as Base.1.0.A,Base.1.0.B becomes
                    // A,B.
                    var statusMessage = Regex.Replace(string.Join(",", message.ToList()).ToString(),
                                @"\w*.\d+.\d+.",
                                 String.Empty);
                    
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("Connection status is: {0}", string.Join(", ", statusMessage)), Logger.Level.INFO, m_CmdletRecord, true);

                    // This check runs on the raw ids rather than the stripped text, and it
                    // replaces the message with the localized invalid-credentials text.
                    if (message.Any(x => x.Contains("UnauthorizedLoginAttempt")))
                    {
                        statusInfo.Message = ResourceStringHandler.GetString("MSG_INVALID_USERNAME_PASSWORD");
                    }
                    else
                    {
                        statusInfo.Message = string.Join(",", statusMessage);
                    }
                }
                else if (m_StatusMessage.Length > 0)
                {
                    // This branch is reached when SendCommand appended a session error to
                    // m_StatusMessage, and that text becomes the message.
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "No valid session exists.", Logger.Level.INFO, m_CmdletRecord, true);
                    connectionStatus.IsConnected = false;
                    connectionStatus.Status = StatusType.OK;
                    statusInfo.Message = m_StatusMessage.ToString();
                }
                else
                {
                    // No response object and no error text means the tested session is treated as
                    // valid.
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Valid session exists.", Logger.Level.INFO, m_CmdletRecord, true);
                    connectionStatus.IsConnected = true;
                    connectionStatus.Status = StatusType.OK;
                    statusInfo.Message = DRARORO.iLO.Common.ConnectionStatus.Connected.ToString();
                }
                // The category is set after the branches, so every outcome is reported as a
                // connectivity status.
                statusInfo.Category = StatusCategory.Connectivity;
                connectionStatus.StatusInfo = statusInfo;

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);

                return connectionStatus;
            }
            catch (Exception ex)
            {
                // The message, inner exception and stack trace are logged on separate lines. The
                // error is then rethrown as the ErrorHandler exception for this target, keeping
                // only the original message.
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
            try
            {
                string methodName = MethodInfo.GetCurrentMethod().Name;
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord);

                // The outcome of this test is read from RedfishConnection.Session.Error here, and
                // later from the session's RIS response in ProcessResponse.
                m_RISConnector.TestSession(m_RedfishSession);
                if (RedfishConnection.Session.Error != null)
                {
                    ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, string.Format("No valid session exists: {0}.", RedfishConnection.Session.Error.Message.ToString()), Logger.Level.INFO, m_CmdletRecord, false);
                    // Appending here is what steers ProcessResponse into its error-text branch.
                    m_StatusMessage.Append(RedfishConnection.Session.Error.Message.ToString());
                }

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);
                // Returns null because ProcessResponse reads shared state instead of its argument.
                return null;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }
    }
}
