/*
 * Deserialisation shapes for a memory collection: per-module MemoryData entries plus an Oem block
 * with Advanced Memory Protection state and per-board summaries. Some setters convert values as
 * they store them. Memorylist scales voltage and size, DraroroMemoryExt turns "true"/"false" into
 * Yes/No, and MemoryDataStatus can replace State with Health. Because conversion happens in the
 * setter, assigning an already converted value converts it again.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class Memory
    {
        public MemoryData[] Members { get; set; }
        public int Membersodatacount { get; set; }
        public string Name { get; set; }
        public MemoryOem Oem { get; set; }
    }

    public class MemoryOem
    {
        public DraroroAdvancedMemoryProtection Draroro { get; set; }
    }

    public class DraroroAdvancedMemoryProtection
    {
        public string AmpModeActive { get; set; }
        public string AmpModeStatus { get; set; }
        public string[] AmpModeSupported { get; set; }
        public Memorylist[] MemoryList { get; set; }
    }

    public class Memorylist
    {
        /// <summary>
        /// These JsonProperty names bind the Board-prefixed JSON keys to shorter property names.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BoardCpuNumber")]
        public int CPUNumber { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "BoardNumberOfSockets")]
        public int NumberOfSlots { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "BoardOperationalFrequency")]
        public int? OperatingFrequencyMHz { get; set; }

        /// <summary>
        /// The incoming voltage is divided by 1000 as it is stored, so 1200 becomes 1.2. Null stays
        /// null because the division is lifted over the nullable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BoardOperationalVoltage")]
        public decimal? OperatingVoltage { get { return this.m_OperatingVoltage; } set { this.m_OperatingVoltage = value / 1000; } }

        /// <summary>
        /// Integer division by 1024 drops the remainder, so 16384 becomes 16 and 1500 becomes 1.
        /// Null stays null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BoardTotalMemorySize")]
        public int? TotalMemorySizeGB { get { return this.m_TotalMemorySize; } set { this.m_TotalMemorySize = value / 1024; } }
        /// <summary>
        /// These backing fields hold the already converted values, which the getters return
        /// unchanged.
        /// </summary>
        internal decimal? m_OperatingVoltage;
        internal int? m_TotalMemorySize;
    }

    public class MemoryData
    {
        public string BaseModuleType { get; set; }
        public int? BusWidthBits { get; set; }
        public int? CapacityMiB { get; set; }
        public int? DataWidthBits { get; set; }
        public string DeviceLocator { get; set; }
        public string ErrorCorrection { get; set; }
        public string FirmwareRevision { get; internal set; }
        public string Manufacturer { get; internal set; }
        public string DeviceID { get; set; }
        public string MemoryDeviceType { get; set; }
        public Memorylocation MemoryLocation { get; set; }
        public string[] MemoryMedia { get; set; }
        public string MemoryType { get; set; }
        public string Name { get; set; }
        public MemoryDataOem Oem { get; set; }
        public string[] OperatingMemoryModes { get; internal set; }

        /// <summary>
        /// Binds the JSON key spelled OperatingSpeedMhz to this property name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "OperatingSpeedMhz")]
        public int? OperatingSpeedMHz { get; set; }

        public int? RankCount { get; set; }
        public Status Status { get; set; }
        public string VendorID { get; set; }
        public string PartNumber { get; internal set; }
        public string PersistentRegionSizeLimitMiB { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string SubsystemDeviceID { get; internal set; }
        public string SubsystemVendorID { get; internal set; }
        public int? VolatileRegionSizeLimitMiB { get; internal set; }
    }

    public class Memorylocation
    {
        public int? Channel { get; set; }
        public int? MemoryController { get; set; }
        public int? Slot { get; set; }
        public int? Socket { get; set; }
    }

    public class MemoryDataOem
    {
        public DraroroMemoryExt Draroro { get; set; }
    }

    public class DraroroMemoryExt
    {
        private string m_Armed;
        public string Armed
        {
            get
            {
                return m_Armed;
            }
            set
            {
                // Only the exact lowercase strings "true" and "false" are translated. Any other
                // value, null included, leaves the stored value as it was.
                switch (value)
                {
                    case "true":
                        m_Armed = "Yes";
                        break;
                    case "false":
                        m_Armed = "No";
                        break;
                }
                value = m_Armed;
            }
        }
        public string[] Attributes { get; internal set; }
        public string DIMMStatus { get; set; }
        public decimal? MinimumVoltageVoltsX10 { get; set; }
        public int? PredictedMediaLifeLeftPercent { get; internal set; }
        public string ProductName { get; internal set; }
        public int[] SPDBytes { get; internal set; }
        public object[] RelatedPhysicalDIMMs { get; internal set; }
        public object[] RelatedBackupStores { get; internal set; }
        public int[] RelatedPowerBackupUnitBays { get; internal set; }
    }

    public class MemoryDataStatus
    {
        private string m_State;
        public string Health { get; set; }
        public string State
        {
            get
            {
                return m_State;
            }
            set
            {
                // State takes Health's value whenever Health is non-empty at the moment State is
                // set, so the result depends on the assignment order. If State is set before
                // Health, the incoming state value is kept.
                if (!string.IsNullOrEmpty(Health))
                    m_State = Health;
                else
                    m_State = value;
            }
        }
    }
}
