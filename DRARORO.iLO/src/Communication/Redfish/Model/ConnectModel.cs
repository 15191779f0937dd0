/*
 * Opens a Redfish session to an iLO and decides whether the login succeeded, passing its work
 * through shared state rather than return values. BuildCommand creates a fresh RedfishConnection
 * and fills it from the cmdlet record. SendCommand turns that connection's address, credentials,
 * timeout and certificate setting into a RISCredential and stores the session that
 * m_RISConnector.CreateSession returns. ProcessResponse then reads that stored session to set
 * IsConnected or throw. The calls must run in that order, since each reads what the previous one
 * left on RedfishConnection.
 */
namespace DRARORO.iLO.Communication.Redfish.Model
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using DRARORO.Data.iLOConnector.RIS.DataEntity;
    using DRARORO.Data.iLOConnector.RIS.JSON;
    using DRARORO.Framework.Core;
    using DRARORO.Framework.Communication;
    using DRARORO.Framework.Logging;    
    using DRARORO.iLO.Common;    
    using DRARORO.iLO.Response.Redfish;

    /// <summary>
    /// Because the class names ICommunicationModel again, calls through that interface reach the
    /// new methods below, while calls through a RedfishCommunication reference reach the base
    /// versions.
    /// </summary>
    internal class ConnectModel : RedfishCommunication, ICommunicationModel
    {
        internal ConnectModel(CmdletRecord cmdletRecord) : base(cmdletRecord)
        {
        }

        /// <summary>
        /// Validate cmdlet record information
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord containing command name, parameter info, and metadata for processing</param>        
        public new Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            // The current method's name is used only as the label in the Begin and End log
            // entries.
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                // Logging reads the IP entry of m_CmdletRecord.Parameters without a ContainsKey
                // check, so every method here expects the record to carry it.
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                // The tuple from CheckParameterValueForQuotes is returned unchanged; Item1 tells
                // the caller whether validation passed and Item2 carries its detail.
                var validationResult = this.CheckParameterValueForQuotes();
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return validationResult;
            }
            catch (Exception ex)
            {
                // The full exception text, including inner exception and stack trace, goes only to
                // the ERROR log; the rethrown exception is rebuilt from ConnectedVia and the
                // message alone.
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Helps in building command from cmdletRecord information
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord containing command name, parameter info, and metadata for processing</param>
        /// <returns>command</returns>
        public new object BuildCommand(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                
                // A new RedfishConnection replaces any earlier one, so this connect starts with no
                // session and with IsConnected unset.
                RedfishConnection = new RedfishConnection();
                IntializeConnectionProperties(RedfishConnection, cmdletRecord);

                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                // Returns null because the prepared state lives on RedfishConnection; SendCommand
                // ignores its command argument and reads that object instead.
                return null;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }


        /// <summary>
        /// Processing the response object
        /// </summary>
        /// <param name="response">response object.</param>
        /// <returns>processed response object</returns>
        public new object ProcessResponse(object response)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                // The response argument is ignored; the outcome is read from the session that
                // SendCommand stored on RedfishConnection.
                if (RedfishConnection.Session.RISResponse != null && RedfishConnection.Session.RISResponse.ResponseObject != null)
                {
                    var extendedInfo = RedfishConnection.Session.RISResponse.ResponseObject.ReturnStatus.MessageExtendedInfo.Select(x => x.MessageId.ToString());
                    // The pattern removes a prefix made of word characters, any character, digits,
                    // any character, digits and any character, since its dots are unescaped; for
                    // example "Base.1.4.Created" becomes "Created". With several IDs joined by
                    // commas, each ID's prefix is removed in turn.
                    var infoMsg = Regex.Replace(string.Join(",", extendedInfo.ToList()).ToString(), @"\w*.\d+.\d+.", string.Empty);

                    ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Connection status is: " + string.Join(", ", infoMsg), Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);
                    // The checks run in order: any ID containing "Created" marks the connection
                    // open even if other IDs are present. Otherwise an unauthorized-login ID gives
                    // the localized invalid username/password message, and anything else throws
                    // the stripped IDs as the error text.
                    if (extendedInfo.Any(x => x.Contains("Created")))
                        RedfishConnection.IsConnected = true;
                    else if (extendedInfo.Any(x => x.Contains("UnauthorizedLoginAttempt")))
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_USERNAME_PASSWORD"));
                    else
                        throw ErrorHandler.GetException(string.Join(",", infoMsg));
                }
                else
                {
                    // Without a parsed response object, a recorded session error is thrown; when
                    // there is no error either, the connection is still marked open.
                    if (RedfishConnection.Session.Error != null)
                        throw ErrorHandler.GetException(RedfishConnection.Session.Error.Message.ToString());
                    RedfishConnection.IsConnected = true;
                }

                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                // The caller receives the RedfishConnection itself, with its session and
                // IsConnected flag set.
                return RedfishConnection;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Sends Command to get the response
        /// </summary>
        /// <param name="command">command (or) request to be processed</param>
        /// <returns>response object</returns>
        public new object SendCommand(object command)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Forming Redfish request.", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);

                // The credential is built from the properties that BuildCommand set through
                // IntializeConnectionProperties, with REDFISH fixed as the communication type.
                var risCredential = new RISCredential(RedfishConnection.ConnectedVia, RedfishConnection.Username, RedfishConnection.Password, RISCommunicationType.REDFISH, RedfishConnection.Timeout, RedfishConnection.DisableCertificateAuthentication);

                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Sending Redfish request to create session.", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);

                // The returned session is stored on RedfishConnection, where ProcessResponse reads
                // it; this method itself returns null.
                RedfishConnection.Session = m_RISConnector.CreateSession(risCredential);

                ErrorHandler.LogMessage(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return null;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
        }

    }
}
