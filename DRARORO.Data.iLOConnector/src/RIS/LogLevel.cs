using log4net;

namespace DRARORO.Data.iLOConnector.RIS
{
    /// <summary>
    /// Possible Log Levels
    /// </summary>
    internal enum LogLevel
    {
        DEBUG,

        ERROR,

        WARN,

        FATAL,

        INFO
    }
}
