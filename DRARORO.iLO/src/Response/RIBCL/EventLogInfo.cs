/*
 * Event log and IML results each hold a description and an array of entries. IMLLogEntry extends
 * LogEntry with a Class value, so IML entries carry every LogEntry field as well.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class EventLogInfo : ReturnStatus
    {
        public string Description { get; internal set; }

        public LogEntry[] EventLog { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class IMLInfo : ReturnStatus
    {
        public string Description { get; internal set; }

        public IMLLogEntry[] IMLLog { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class LogEntry
    {
        /// <summary>
        /// Count and EventCode are nullable, so an entry without them stays null rather than
        /// reading as 0.
        /// </summary>
        public int? Count { get; internal set; }

        public string Created { get; internal set; }

        public int? EventCode { get; internal set; }

        public string Message { get; internal set; }

        public string Severity { get; internal set; }

        public string Source { get; internal set; }

        public string Updated { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class IMLLogEntry : LogEntry
    {
        public int? Class { get; internal set; }
    }
}
