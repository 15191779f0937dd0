/*
 * Processor inventory: ProcessorInfo holds an array of Processor records. Each record combines
 * flat values with nested Status, ConfigStatus, ProcessorID, MicrocodePatch and Cache objects.
 * Counts and speeds are nullable ints, so unreported values stay null, while Socket, ID and
 * VoltageVoltsX10 are strings.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class ProcessorInfo : ReturnStatus
    {
        public Processor[] Processor { get; internal set; }
    }

    public class Processor
    {
        public string InstructionSet { get; internal set; }
        public int? MaxSpeedMHz { get; internal set; }
        public string Name { get; internal set; }
        public string AssetTag { get; internal set; }
        public ConfigStatus ConfigStatus { get; internal set; }
        public int? ExternalClockMHz { get; internal set; }
        public MicrocodePatch[] MicrocodePatches { get; internal set; }
        public string PartNumber { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string VoltageVoltsX10 { get; internal set; }
        public string ProcessorArchitecture { get; internal set; }
        public ProcessorID ProcessorID { get; internal set; }
        public string ID { get; internal set; }
        public string ManufacturerName { get; internal set; }
        public string Model { get; internal set; }
        public string ProcessorType { get; internal set; }
        public Status Status { get; internal set; }
        /// <summary>
        /// CoresEnabled and TotalCores are separate readings, so a record with CoresEnabled 16 and
        /// TotalCores 20 is representable; nothing here checks one against the other.
        /// </summary>
        public int? CoresEnabled { get; internal set; }
        public int? RatedSpeedMHz { get; internal set; }
        public string Socket { get; internal set; }
        public int? TotalCores { get; internal set; }
        public int? TotalThreads { get; internal set; }
        public string[] Characteristics { get; internal set; }
        public Cache[] Cache { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }
}
