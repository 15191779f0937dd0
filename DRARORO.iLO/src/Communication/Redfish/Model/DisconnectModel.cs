namespace DRARORO.iLO.Communication.Redfish.Model
{
    using System;
    using System.Reflection;    
    using DRARORO.Framework.Core;
    using DRARORO.Framework.Communication;
    using DRARORO.Framework.Logging;    
    using DRARORO.iLO.Common;    
    

    /// <summary>
    /// Disconnect step: only SendCommand does work; the other stages pass values through.
    /// </summary>
    internal class DisconnectModel : RedfishCommunication, ICommunicationModel
    {
        public DisconnectModel(CmdletRecord cmdletRecord) : base(cmdletRecord) { }

        /// <summary>
        /// Validate cmdlet record information
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord containing command name, parameter info, and metadata for processing</param>        
        public new Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            // Nothing to check, as the close uses the session already held.
            return new Tuple<bool, object>(true, null);
        }

        /// <summary>
        /// Helps in building command from cmdletRecord information
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord containing command name, parameter info, and metadata for processing</param>
        /// <returns>command</returns>
        public new object BuildCommand(CmdletRecord cmdletRecord)
        {
            return cmdletRecord;
        }

        /// <summary>
        /// Processing the response object
        /// </summary>
        /// <param name="response">response object.</param>
        /// <returns>processed response object</returns>
        public new object ProcessResponse(object response)
        {
            return response;
        }

        /// <summary>
        /// Sends Command to get the response
        /// </summary>
        /// <param name="command">command (or) redfish request to be processed</param>
        /// <returns>response object</returns>
        public new object SendCommand(object command)
        {
            try
            {
                string methodName = MethodBase.GetCurrentMethod().Name;

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "Closing Redfish connection.", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: true);

                // Closes the held session; a failure here is logged and rethrown with the target.
                m_RISConnector.CloseSession(m_RedfishSession);

                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, isSubCommandExists: false);
                return null;
            }
            catch (Exception ex)
            {
                var errorMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(RedfishConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                throw ErrorHandler.GetException(RedfishConnection.ConnectedVia, ex.Message);
            }
            finally
            {
                // Runs whether or not the close succeeded, so the connection properties are always
                // cleared after a disconnect attempt.
                ClearConnectionProperties();
            }
        }
    }
}
