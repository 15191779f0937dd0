/*
 * Writes connector log messages through log4net with a logger and an on/off flag held in static
 * fields, so every instance shares them. The constructor taking only a flag loads Log4Net.config
 * from the assembly folder when log4net is not yet configured and redirects the appender named
 * 'RollingFileAppender' to a timestamped file in a Logs subfolder; once the static file path is
 * set, later instances skip this. The constructor taking an ILog swaps in that logger instead.
 * LogMessage prefixes target and method names, dispatches by level and ignores any error.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;
using System;
using System.IO;
using System.Reflection;

namespace DRARORO.Data.iLOConnector.RIS
{
    internal class LogHelper
    {
        /// <summary>
        /// Defaults to a logger named after LogHelper; the ILog constructor replaces it for every
        /// user of the class.
        /// </summary>
        internal static ILog ConnectorLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Non-empty once initialization has run, which stops later instances from reconfiguring;
        /// ChangeFilePath overwrites it with the file name it builds.
        /// </summary>
        static string logFilePath = string.Empty;
        /// <summary>
        /// Full path of the current log file, set by ChangeFilePath.
        /// </summary>
        static string logName = string.Empty;

        private const string LOG_FOLDER_NAME = "Logs";
        private RollingFileAppender logFileAppender = new RollingFileAppender();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogHelper"/> class.
        /// </summary>
        /// <param name="enableLogging">if set to <c>true</c> [enable logging].</param>
        internal LogHelper(bool enableLogging)
        {
            EnableLogging = enableLogging;

            // Initialization runs only when logging is on and no earlier instance has set
            // logFilePath.
            if (EnableLogging && string.IsNullOrWhiteSpace(logFilePath))
            {
                InitializeLog();
            }
        }

        internal LogHelper(ILog log, bool enableLogging)
        {
            // Static assignments: the last constructed instance's logger and flag apply to all
            // callers, including code calling the static LogMessage.
            ConnectorLog = log;
            EnableLogging = enableLogging;

        }


        private void InitializeLog()
        {
            // Suffix is '_' + month, day, year + '_' + hour, minute, second, millisecond + '.log',
            // none zero-padded, so its length varies with the values.
            logFilePath = string.Format("{0}{1}{2}{3}_{4}{5}{6}{7}{8}", "_", DateTime.Now.Month.ToString(), DateTime.Now.Day.ToString(), DateTime.Now.Year.ToString(), DateTime.Now.Hour.ToString(), DateTime.Now.Minute.ToString(), DateTime.Now.Second.ToString(), DateTime.Now.Millisecond.ToString(), ".log");
            // Configuration must be loaded first so the appender can be found by name.
            LoadLoggerConfig();
            ChangeFilePath("RollingFileAppender", logFilePath);
        }



        /// <summary>
        /// Read by LogMessage before any formatting; false turns every log call into a no-op.
        /// </summary>
        internal static bool EnableLogging;

        /// <summary>
        /// Loads the configuration of logger.
        /// </summary>
        private static void LoadLoggerConfig()
        {
            // Loading is skipped when log4net is already configured, so an existing configuration
            // is kept.
            if (!LogManager.GetRepository().Configured)
            {
                var localFile = new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Log4Net.config"));
                if (!localFile.Exists)
                {
                    // The message names the folder searched, not the file.
                    throw new FileLoadException(string.Format("The configuration file {0} for the logger cannot be found.", localFile.Directory.FullName));
                }
                XmlConfigurator.Configure(localFile);
            }
        }

        /// <summary>
        /// Changes the file path.
        /// </summary>
        /// <param name="appenderName">Name of the appender.</param>
        /// <param name="newFilename">The new filename.</param>
        private static void ChangeFilePath(string appenderName, string newFilename)
        {
            ILoggerRepository repository = LogManager.GetRepository();
            foreach (IAppender appender in repository.GetAppenders())
            {
                // Only the first appender with exactly this name that is a RollingFileAppender is
                // changed; if none exists, nothing happens and the configured file stays in use.
                if (appender.Name.CompareTo(appenderName) == 0 && appender is RollingFileAppender)
                {
                    FileAppender fileAppender = (FileAppender)appender;

                    string folderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), LOG_FOLDER_NAME);
                    // For an assembly file DRARORO.Data.iLOConnector.dll the name becomes
                    // DRARORO.Data.iLOConnector followed by the timestamp suffix, placed in the
                    // Logs folder beside the assembly.
                    string filePath = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + newFilename;
                    LogHelper.logFilePath = filePath;
                    fileAppender.File = Path.Combine(folderPath, filePath);
                    LogHelper.logName = fileAppender.File;
                    // ActivateOptions makes the appender reopen at the new path; setting File
                    // alone does not switch files.
                    fileAppender.ActivateOptions();

                    break;
                }
            }
        }

        /// <summary>
        /// Prepares the log message and writes the message to the log based on LogLevel.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="message">The message.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="target">The target.</param>
        internal static void LogMessage(string methodName, string message, LogLevel logLevel = LogLevel.DEBUG, string target = "")
        {
            // The whole body is guarded so a logging failure never reaches the caller.
            try
            {
                if (!EnableLogging)
                {
                    return;
                }

                // Example: target 'srv1', method 'GetiLOInfo', message 'Begin' gives
                // '[srv1][GetiLOInfo]: Begin'; a blank target drops the first bracket.
                if (!string.IsNullOrWhiteSpace(target))
                {
                    message = string.Format("[{0}][{1}]: {2}", target, methodName, message);

                }
                else
                {
                    message = string.Format("[{0}]: {1}", methodName, message);
                }

                // Values outside the listed levels fall back to Debug.
                switch (logLevel)
                {
                    case LogLevel.DEBUG:
                        ConnectorLog.Debug(message);
                        break;
                    case LogLevel.ERROR:
                        ConnectorLog.Error(message);
                        break;
                    case LogLevel.FATAL:
                        ConnectorLog.Fatal(message);
                        break;
                    case LogLevel.INFO:
                        ConnectorLog.Info(message);
                        break;
                    case LogLevel.WARN:
                        ConnectorLog.Warn(message);
                        break;
                    default:
                        ConnectorLog.Debug(message);
                        break;
                }
            }
            catch
            {
                // exceptions can be ignored
            }
        }
    }
}
