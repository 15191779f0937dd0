/*
 * Processor result: an array of Processor records, each with identity strings, nullable core,
 * thread and speed counts, a list of characteristics, and its caches. Nullable ints keep a missing
 * count as null, so a TotalCores of null means unknown rather than 0.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class ProcessorInfo : ReturnStatus
    {
        public Processor[] Processor { get; internal set; }
    }

    public class Processor
    {
        public string ID { get; internal set; }

        public string ManufacturerName { get; internal set; }

        public string Model { get; internal set; }

        public string ProcessorType { get; internal set; }

        public string ProcessorStatus { get; internal set; }

        public int? CoresEnabled { get; internal set; }

        public int? RatedSpeedMHz { get; internal set; }

        /// <summary>
        /// Socket is a string here, while memory records hold sockets as int?, so joining the two
        /// needs a conversion.
        /// </summary>
        public string Socket { get; internal set; }

        public int? TotalCores { get; internal set; }

        public int? TotalThreads { get; internal set; }

        public string[] Characteristics { get; internal set; }

        public Cache[] Cache { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class Cache
    {
        public string Name { get; internal set; }

        public string Location { get; internal set; }

        public int? InstalledSizeKB { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
