using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using log4net.Appender;
using DRARORO.Framework.Logging;


namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Class used to handle cmdlet error.
    /// </summary>
    internal class ErrorHandler
    {
        /// <summary>
        /// Method returns exception based on the exception message
        /// </summary>
        /// <param name="exceptionMessage">contains exception message</param>
        internal static Exception GetException(string exceptionMessage)
        {
            return new Exception(exceptionMessage);
        }

        /// <summary>
        /// Method returns exception based on the targethost and exception message
        /// </summary>
        /// <param name="targetHost">Target iLO system on which cmdlet was executing</param>
        /// <param name="exceptionMessage">contains exception message</param>
        internal static Exception GetException(string targetHost, string exceptionMessage)
        {
            return new Exception(string.Format("[{0}]: {1}", targetHost, exceptionMessage));
        }

        /// <summary>
        /// Method returns exception based on the targethost and exception message
        /// </summary>
        /// <param name="targetHost">Target iLO system on which cmdlet was executing</param>
        /// <param name="exceptionMessage">contains exception message</param>
        internal static Exception GetException(string cmdletName, string targetHost, string exceptionMessage)
        {
            return new Exception(string.Format("[{0}][{1}]: {2}", cmdletName, targetHost, exceptionMessage));
        }

        /// <summary>
        /// Method returns ErrorRecord for given exceptiontype and additionalmessage 
        /// </summary>
        /// <param name="logLevel">Represents the log level at which logging to be performed</param>
        /// <param name="exception">contains exception</param>
        /// <param name="errorCategory">contains ErrorCategory enum</param>
        /// <param name="logMessage">contains bool value to make entry in log file</param>
        /// <param name="errorID">contains error identifier</param>
        /// <param name="targetObject">contains target object on which error occured</param>
        internal static ErrorRecord LogMessage(Logger.Level logLevel, Exception exception, ErrorCategory errorCategory, bool logMessage = false, string errorID = null, object targetObject = null)
        {
            if (logMessage)
            {
                Logger.LogMessage(exception.Message, logLevel);
            }
            return LogMessage(exception, errorCategory, errorID, targetObject);
        }

        /// <summary>
        /// Method returns ErrorRecord for given exceptiontype and additionalmessage 
        /// </summary>
        /// <param name="exception">contains exception</param>
        /// <param name="errorCategory">contains ErrorCategory enum</param>
        /// <param name="errorID">contains error identifier</param>
        /// <param name="targetObject">contains target object on which error occured</param>
        internal static ErrorRecord LogMessage(Exception exception, ErrorCategory errorCategory, string errorID = null, object targetObject = null)
        {
            return new ErrorRecord(exception, errorID, errorCategory, targetObject);
        }

        /// <summary>
        /// Log exception and normal message to cmdlet output and normal message to log.
        /// </summary>
        /// <param name="target">Target System IP/Host name</param>
        /// <param name="methodName">Name of the method on which message to be logged</param>
        /// <param name="messageString">Message to be logged</param>
        /// <param name="logLevel">Specifies the log level at which logging to be performed</param>
        /// <param name="cmdletRecord">Cmdlet specific information</param>
        /// <param name="isSubCommandExists">Set False if message is to be logged into log file only, otherwise if it needs to be logged on both screen and log file set this parameter to True</param>
        /// <param name="errorMessage">Specifies the exception message</param>
        internal static void LogMessage(string target, string methodName, string messageString, Logger.Level logLevel, CmdletRecord cmdletRecord, bool isSubCommandExists = false, string errorMessage = "")
        {
            string logMessage = string.Empty;
            var cmdletName = cmdletRecord.CmdletMetadataInformation.CmdletName;
            logMessage = string.Format("[{0}][{1}][{2}]: {3}", cmdletName, target, methodName, messageString);
            if (isSubCommandExists)
            {
                var verboseMessage = string.Format("[{0}][{1}]: {2}", cmdletName, target, messageString);
                cmdletRecord.Verbose.Add(verboseMessage);
            }
            if (logLevel == Logger.Level.ERROR)
            {
                ErrorHandler.LogMessage(Logger.Level.ERROR, GetException(cmdletName, target, errorMessage), ErrorCategory.OperationStopped, true);
            }
            else
            {
                Logger.LogMessage(logMessage, logLevel);
            }
        }
    }
}
