/*
 * Wraps a single static log4net logger and keeps it off by default. EnableLogging creates the one
 * Logger instance. Its constructor points the appender named "RollingFileAppender" at a new
 * timestamped file in a Logs folder beside the executing assembly. EnableLogging then sets the
 * shared enableLogging flag and returns that file path to PowerShell. LogMessage checks the flag
 * before every write and maps the Level enum to the matching log4net call. DisableLogging clears
 * the flag and drops the instance, so a later EnableLogging builds a new instance and starts a new
 * log file.
 */
using log4net;
using System;
using System.IO;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.Framework.Logging
{
    public class Logger
    {
        #region Fields
        
        /// <summary>
        /// Logger named after the full name of this class, because GetCurrentMethod runs inside
        /// Logger's static initializer; every level in LogMessage writes through it.
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       
        /// <summary>
        /// Set only by ChangeFilePath; it stays empty if no matching rolling file appender is
        /// found, and EnableLogging then reports an empty path.
        /// </summary>
        private static string logFilePath = string.Empty;

        private log4net.Appender.RollingFileAppender logFileAppender = new log4net.Appender.RollingFileAppender();

        /// <summary>
        /// Shared single instance; creating it is what retargets the log file, and it is null while
        /// logging is off.
        /// </summary>
        private static Logger instance = null;

        private static readonly Object padlock = new Object();

        private const string LOG_FOLDER_NAME = "Logs";

        /// <summary>
        /// Gate checked by LogMessage; it is false until EnableLogging runs, so messages logged
        /// before that are dropped.
        /// </summary>
        private static bool enableLogging = false;
        
        #endregion

        #region Constructor 

        private Logger()
        {
            // Runs once per instance creation, so each enable that follows a disable gets a new
            // file name.
            ChangeFilePath("RollingFileAppender"); 
      
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Calling this again while logging is already enabled reuses the existing instance and
        /// returns the same path.
        /// </summary>
        public static PSObject EnableLogging()
        {
            instance = GetInstance();

            enableLogging = true;

            PSObject obj = new PSObject();
            // Wraps the path in a PowerShell object so a cmdlet can emit it as a LogFilePath
            // property.
            obj.Members.Add(new PSNoteProperty("LogFilePath", logFilePath));

            return obj;
        }

        public static void DisableLogging()
        {
            enableLogging = false;
            // Clearing the instance forces the next EnableLogging to construct a new Logger and
            // pick a new file.
            instance = null;
        }
        #endregion


        #region PrivateMethods

        private static Logger GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each building an instance.
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Logger();                        
                    }
                }
            }
            return instance;
        }

        public static ILog GetLog4NetInstance()
        {
            return log;
        }

        public static bool IsLoggingEnabled()
        {
            return enableLogging;
        }
      
        #endregion
     
        #region PublicMThods

        public enum Level
        {
            DEBUG,
            ERROR,
            WARN,
            FATAL,
            INFO
        }
                
        /// <summary>
        /// The level defaults to DEBUG when the caller passes none.
        /// </summary>
        public static void LogMessage(string message, Level logLevel = Level.DEBUG)
        {
            // Any exception raised while writing is caught and discarded below, so logging never
            // throws into the caller.
            try
            {
                // Checked first so that disabled logging makes no log4net call at all.
                if (!enableLogging)
                    return;
                switch (logLevel)
                {
                    case Level.DEBUG:
                        log.Debug(message);
                        break;
                    case Level.ERROR:
                        log.Error(message);
                        break;
                    case Level.FATAL:
                        log.Fatal(message);
                        break;
                    case Level.INFO:
                        log.Info(message);
                        break;
                    case Level.WARN:
                        log.Warn(message);
                        break;
                    // Reached only for a Level value cast from an integer outside the five names;
                    // such messages are written at Debug.
                    default:
                        log.Debug(message);
                        break;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// The timestamp has no zero padding: for example, 9:05:07.042 gives a time part of 95742.
        /// The method then points the first appender that matches appenderName and is a
        /// RollingFileAppender at the Logs folder, using the assembly file name followed by that
        /// stamp.
        /// </summary>
        public void ChangeFilePath(string appenderName)
        {
            // Get the logger repository
            log4net.Repository.ILoggerRepository rep = log4net.LogManager.GetRepository();

            // Construct the log name format
            string strLogFileName = string.Format("{0}{1}{2}{3}_{4}{5}{6}{7}{8}","_",DateTime.Now.Month.ToString(),
                DateTime.Now.Day.ToString(),
                DateTime.Now.Year.ToString(),
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString(),
                DateTime.Now.Millisecond.ToString(),
                ".log");

            // Loop through all the appenders in the logger repository
            foreach (log4net.Appender.IAppender appender in rep.GetAppenders())
            {
                // Check if the appender name matches the name we are trying to set the file paths for
                if (appender.Name.CompareTo(appenderName) == 0 && appender is log4net.Appender.RollingFileAppender)
                {
                    // Get the file appender
                    log4net.Appender.FileAppender fileAppender = (log4net.Appender.FileAppender)appender;

                    // Construct the complete file path for the log directory
                    string fileAppenderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), LOG_FOLDER_NAME);

                    // Construct the complete file path
                    string fileName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location)+ strLogFileName;

                    // Concatenate the path and file name
                    fileAppender.File = Path.Combine(fileAppenderPath, fileName);
                    // Recorded here so that EnableLogging can report where the output goes.
                    logFilePath = fileAppender.File;

                    // Active the changes
                    fileAppender.ActivateOptions();
                    // Only the first matching appender is retargeted; any later appender with the
                    // same name keeps its configured file.
                    break;
                }
            }
        }    
        #endregion
    }
}
