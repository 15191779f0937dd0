/*
 * Turns on logging for the module. BeginProcessing configures log4net from a Log4Net.config file
 * beside the executing assembly, if it is not yet configured, then enables the framework logger
 * and keeps the info object it returns. EndProcessing reads that object's LogFilePath, creates the
 * folder and an empty file when missing, and writes the object only if this succeeded.
 */
using System;
using System.IO;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using log4net;
using log4net.Config;

namespace DRARORO.iLO.Cmdlet.Util.Logging
{
    /// <summary>
    /// This cmdlet is used to enable logging
    /// </summary>
    [CmdletAttribute("Enable", "HPEiLOLog")]
    public class EnableHPEiLOLog : PSCmdlet
    {                
        #region Private Members
        private PSObject logInfo;
        #endregion

        #region Private Methods        
        /// <summary>
        /// Load the logger configuration
        /// </summary>
        static void LoadLoggerConfig()
        {
            // An already configured repository is left as it is, so repeated calls do not reload
            // the file.
            if (!LogManager.GetRepository().Configured)
            {
                var log4NetConfigFile = new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Log4Net.config"));
                if (!log4NetConfigFile.Exists)
                {
                    throw new FileLoadException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_MISSING_LOGGER_CONFIG_FILE"), log4NetConfigFile.Directory.FullName));
                }
                XmlConfigurator.Configure(log4NetConfigFile);
            }
        }
        #endregion

        #region processRecord
        /// <summary>
        /// Begin Processing
        /// </summary>
        protected override void BeginProcessing()
        { 
            // The configuration is loaded before EnableLogging is called.
            LoadLoggerConfig();
            logInfo = Logger.EnableLogging();            
        }


        /// <summary>
        /// End Processing
        /// </summary>
        protected override void EndProcessing()
        {
            // Check for the existence of the logging file and the folder containing it
            // If the logging folder does not exist, we need to create it.
            string logFilePath = ((logInfo.Properties["LogFilePath"] as PSPropertyInfo).Value).ToString();

            bool isLoggingError = false;

            if (!File.Exists(logFilePath))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
                    // Disposing the returned stream closes the new empty file at once.
                    File.Create(logFilePath).Dispose();
                }
                catch (Exception)
                {
                    isLoggingError = true;
                    // Any failure is reported as PermissionDenied, and the info object is then not
                    // written.
                    WriteError(new ErrorRecord(new Exception(FrameworkResourceStringHandler.GetString("MSG_ERROR_LOG_ADMIN_PRIV")), null, ErrorCategory.PermissionDenied, null));
                }
            }

            if(!isLoggingError)
            {
                WriteVerbose(FrameworkResourceStringHandler.GetString("MSG_LOGGING_ENABLED"));
                WriteObject(logInfo);
            }                       
        }
        #endregion
    }
}
