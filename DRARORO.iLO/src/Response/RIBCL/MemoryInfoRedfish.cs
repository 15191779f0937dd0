/*
 * Data holders for memory inventory. MemoryInfo gathers three things: an
 * advanced-memory-protection block, one summary per CPU, and, per CPU, an array of MemoryData
 * records. Each MemoryData record may carry a MemoryLocation and a Status. All properties have
 * internal setters, so values are assigned from inside the assembly. Nullable numeric properties
 * let a missing reading stay null instead of becoming 0. Every ToString override returns the
 * runtime type's full name, not any field values.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.RIBCL
{
    /// <summary>
    /// Holds three memory-protection values as raw strings; AmpModeSupported lists modes as an
    /// array that stays null when never assigned.
    /// </summary>
    [Serializable]
    public class AdvancedMemoryProtection
    {
        public string AmpModeStatus { get; internal set; }
        public string AmpModeActive { get; internal set; }
        public string[] AmpModeSupported { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            // GetType() is resolved at run time, so a Redfish.AdvancedMemoryProtection seen
            // through this base type still returns
            // "DRARORO.iLO.Response.Redfish.AdvancedMemoryProtection".
            return GetType().FullName;
        }

        #endregion
    }
}

namespace DRARORO.iLO.Response.Redfish
{
    /// <summary>
    /// Adds no members and reuses the three inherited properties under the Redfish namespace; the
    /// inherited internal setters stay reachable because both classes are declared in this same
    /// file and assembly.
    /// </summary>
    [Serializable]
    public class AdvancedMemoryProtection : DRARORO.iLO.Response.RIBCL.AdvancedMemoryProtection
    {
        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    /// <summary>
    /// One record per CPU. CPUNumber and NumberOfSlots are non-nullable and read 0 when never set,
    /// while size, frequency and voltage stay null when unknown.
    /// </summary>
    [Serializable]
    public class MemoryDetailsSummary
    {
        public int CPUNumber { get; internal set; }
        public int NumberOfSlots { get; internal set; }
        public int? TotalMemorySizeGB { get; internal set; }
        public int? OperatingFrequencyMHz { get; internal set; }
        /// <summary>
        /// Decimal rather than a binary floating type, so a voltage such as 1.2 is held exactly.
        /// </summary>
        public decimal? OperatingVoltage { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    /// <summary>
    /// Groups the MemoryData records of one CPU. CPUNumber is nullable here, unlike in
    /// MemoryDetailsSummary, so a missing number reads as null rather than 0.
    /// </summary>
    [Serializable]
    public class MemoryDetails
    {
        public int? CPUNumber { get; internal set; }
        public MemoryData[] MemoryData { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    /// <summary>
    /// One memory module's properties as flat values, with units carried in the names: CapacityMiB
    /// 32768 is 32 GiB, and OperatingSpeedMHz 2933 is a speed in MHz.
    /// </summary>
    [Serializable]
    public class MemoryData
    {
        public string BaseModuleType { get; internal set; }
        public int? BusWidthBits { get; internal set; }
        public int? CapacityMiB { get; internal set; }
        public int? DataWidthBits { get; internal set; }
        public string DeviceLocator { get; internal set; }
        public string DeviceID { get; internal set; }
        public string ErrorCorrection { get; internal set; }
        public string FirmwareRevision { get; internal set; }
        public string Manufacturer { get; internal set; }
        public string MemoryDeviceType { get; internal set; }
        public MemoryLocation MemoryLocation { get; internal set; }
        public string[] MemoryMedia { get; internal set; }
        public string MemoryType { get; internal set; }
        public string Name { get; internal set; }
        public string Armed { get; internal set; }
        public string[] Attributes { get; internal set; }
        public string DIMMStatus { get; internal set; }
        public decimal? MinimumVoltageVolts { get; internal set; }
        public int? PredictedMediaLifeLeftPercent { get; internal set; }
        public string ProductName { get; internal set; }
        /// <summary>
        /// Holds one int element per SPD byte.
        /// </summary>
        public int[] SPDBytes { get; internal set; }
        /// <summary>
        /// Typed as Object[], so callers must check each element's runtime type before using it.
        /// </summary>
        public Object[] RelatedPhysicalDIMMs { get; internal set; }
        public Object[] RelatedBackupStores { get; internal set; }
        public int[] RelatedPowerBackupUnitBays { get; internal set; }
        public string[] OperatingMemoryModes { get; internal set; }
        public int? OperatingSpeedMHz { get; internal set; }
        public string PartNumber { get; internal set; }
        /// <summary>
        /// Held as a string, unlike the int? VolatileRegionSizeLimitMiB, so numeric use needs
        /// parsing first.
        /// </summary>
        public string PersistentRegionSizeLimitMiB { get; internal set; }
        public int? RankCount { get; internal set; }
        public string SerialNumber { get; internal set; }
        /// <summary>
        /// Socket and Slot also exist inside MemoryLocation; the two pairs are separate properties
        /// and nothing here keeps them equal.
        /// </summary>
        public int? Socket { get; internal set; }
        public int? Slot { get; internal set; }
        public Status Status { get; internal set; }
        public string SubsystemDeviceID { get; internal set; }
        public string SubsystemVendorID { get; internal set; }
        public string VendorID { get; internal set; }
        public int? VolatileRegionSizeLimitMiB { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    /// <summary>
    /// Position of a module by channel, memory controller, slot and socket, each null when not
    /// reported.
    /// </summary>
    public class MemoryLocation
    {
        public int? Channel { get; internal set; }
        public int? MemoryController { get; internal set; }
        public int? Slot { get; internal set; }
        public int? Socket { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    [Serializable]
    public class MemoryInfo : ReturnStatus
    {
        /// <summary>
        /// The type resolves to the Redfish subclass, because name lookup finds the type declared
        /// in this namespace before the RIBCL base.
        /// </summary>
        public AdvancedMemoryProtection AdvancedMemoryProtection { get; internal set; }

        /// <summary>
        /// One entry per CPU; the array is null until assigned.
        /// </summary>
        public MemoryDetailsSummary[] MemoryDetailsSummary { get; internal set; }

        public MemoryDetails[] MemoryDetails { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
