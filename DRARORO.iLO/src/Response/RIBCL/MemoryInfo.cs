/*
 * Memory result tree: MemoryInfo holds protection settings, one summary per CPU and one
 * MemoryDetails per CPU, and each MemoryDetails holds the MemoryData records of its modules.
 * Sizes, speeds and voltages are nullable, so an absent value stays null. Fields typed int rather
 * than int? read as 0 when unassigned.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class MemoryInfo : ReturnStatus
    {
        public AdvancedMemoryProtection AdvancedMemoryProtection { get; internal set; }

        public MemoryDetailsSummary[] MemoryDetailsSummary { get; internal set; }

        public MemoryDetails[] MemoryDetails { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class MemoryDetailsSummary
    {
        /// <summary>
        /// CPUNumber is a string here but an int in MemoryDetails, so matching a summary to its
        /// details needs a conversion, such as "1" to 1.
        /// </summary>
        public string CPUNumber { get; internal set; }

        public int NumberOfSlots { get; internal set; }

        public int? TotalMemorySizeGB { get; internal set; }

        public int? OperatingFrequencyMHz { get; internal set; }

        public decimal? OperatingVoltage { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    /// <summary>
    /// Same four values as MemoryDetailsSummary, without the CPU number.
    /// </summary>
    [Serializable]
    public class MemoryDataSummary
    {
        public int NumberOfSlots { get; internal set; }

        public int? TotalMemorySizeGB { get; internal set; }

        public int? OperatingFrequencyMHz { get; internal set; }

        public decimal? OperatingVoltage { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class MemoryDetails
    {
        public int CPUNumber { get; internal set; }

        public MemoryData[] MemoryData { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class MemoryData
    {
        public string BaseModuleType { get; internal set; }

        public int? CapacityMiB { get; internal set; }

        public string HPSmartMemory { get; internal set; }

        public string MemoryDeviceType { get; internal set; }

        /// <summary>
        /// MemoryLocation carries its own Socket, separate from the Socket property below, and each
        /// is set independently.
        /// </summary>
        public MemoryLocation MemoryLocation { get; internal set; }

        public string DIMMStatus { get; internal set; }

        public decimal? MinimumVoltageVolts { get; internal set; }

        public int? OperatingSpeedMHz { get; internal set; }

        public string PartNumber { get; internal set; }

        public string RankCount { get; internal set; }

        public int? Slot { get; internal set; }

        public int? Socket { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class MemoryLocation
    {
        public int? Socket { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
