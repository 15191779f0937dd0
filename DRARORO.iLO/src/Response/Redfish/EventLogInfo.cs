/*
 * Response type carrying an event log as LogEntry records plus a description; ToString returns
 * only the type's full name.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class EventLogInfo : ReturnStatus
    {
        public LogEntry[] EventLog { get; internal set; }
        public string Description { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
