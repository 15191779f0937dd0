/*
 * Memory component result: an array of records, each giving location, size in MB and speed in MHz
 * as strings, so any numeric use needs parsing, for example "16384" to 16384.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class MemoryComponentInfo : ReturnStatus
    {
        public MemoryComponent[] MemoryComponent { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class MemoryComponent
    {
        public string MemoryLocation { get; internal set; }

        public string MemorySizeMB { get; internal set; }

        public string MemorySpeedMHz { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
