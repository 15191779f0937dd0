using System;
using System.Reflection;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Communication.RIBCL.Model
{
    /// <summary>
    /// Disconnect pipeline. No request goes to the server; the record is passed straight through
    /// each step, and only the local connection state is cleared.
    /// </summary>
    internal class DisconnectModel : RIBCLCommunication, ICommunicationModel
    {
        internal DisconnectModel (CmdletRecord cmdletRecord) 
            :base (cmdletRecord)
        {
        }

        /// <summary>
        /// This method has code for validating the input parameter
        /// </summary>
        /// <param name="cmdletRecord">This contains details about cmdlet Name and Parameters</param>
        /// <returns>Returns true if validation successful.</returns>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            //No parameter validation needed for Disconnect as it uses existing connection parameters of 'RIBCL connection'.
            return new Tuple<bool, object>(true, null);
        }

        /// <summary>
        /// Contains code for building the request(command) which would be sent to server.
        /// For Disconnect, cmdletRecord object itself is sent as command, as no need to build request for disconnect module.
        /// </summary>
        /// <param name="cmdletRecord">This contains details about cmdlet Name and Parameters</param>
        /// <returns>Returns CmdletRecord</returns>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            // The record is stored so that ProcessResponse and its logging see the caller's
            // parameters.
            m_CmdletRecord = cmdletRecord;
            return m_CmdletRecord;
        }

        /// <summary>
        /// Contains code for sending the command(request) to server.
        /// For Disconnect, received cmdletrecord object is sent as response. 
        /// </summary>
        /// <param name="command">CmdletRecord contains the command sent to server</param>
        /// <returns>CmdletRecord object sent as response</returns>
        public object SendCommand(object command)
        {
            return command as CmdletRecord;
        }

        /// <summary>
        /// Contains code for processing the response. Clears the connection properties.
        /// </summary>
        /// <param name="response">CmdletRecord contains the response</param>
        /// <returns>null</returns>
        public object ProcessResponse(object response)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // ConnectedVia is read before it is cleared, so the "Begin" line still names the
            // target.
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

            m_CmdletRecord = response as CmdletRecord;

            // Once cleared, later GET cmdlets have no connection to use until another connect
            // runs.
            ClearConnectionProperties();

            // These messages run after the clear, so they log whatever ConnectedVia holds after
            // clearing.
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Successfully Disconnected.", Logger.Level.INFO, m_CmdletRecord, false, "");
            ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return null;
        }
    }
}
