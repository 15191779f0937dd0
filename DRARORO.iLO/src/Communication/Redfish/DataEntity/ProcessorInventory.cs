/*
 * Classes that Newtonsoft.Json fills from a processor collection reply. The Members array becomes
 * Processors.Processor. Each entry carries standard fields, an identification block, and a vendor
 * extension under Oem.Draroro with caches, microcode patches and configuration status. Two flags,
 * Populated and Socketed, use setters that turn "true" into "Yes" and "false" into "No" and ignore
 * any other text. Nullable numbers stay null when the reply omits them.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class Processors
    {
        /// <summary>
        /// The JSON key Members fills this array, which is null when Members is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public Processor[] Processor { get; set; }
    }

    public class Processor
    {
        public string Id { get; set; }
        public string InstructionSet { get; set; }
        /// <summary>
        /// Reads the JSON key Manufacturer.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Manufacturer")]
        public string ManufacturerName { get; set; }
        public int? MaxSpeedMHz { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public ProcessorOem Oem { get; set; }
        public string ProcessorArchitecture { get; set; }
        /// <summary>
        /// The ProcessorId object is bound here. The property and type names differ from the key
        /// only in the case of "ID".
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "ProcessorId")]
        public ProcessorID ProcessorID { get; set; }
        public string ProcessorType { get; set; }
        public string Socket { get; set; }
        public Status Status { get; set; }
        public int? TotalCores { get; set; }
        public int? TotalThreads { get; set; }
    }

    public class ProcessorOem
    {
        /// <summary>
        /// Vendor data sits under the Draroro key inside Oem; this is null when the reply has no
        /// such object.
        /// </summary>
        public DraroroProcessorExt Draroro { get; set; }
    }

    public class DraroroProcessorExt
    {
        public string AssetTag { get; set; }
        public Cache[] Cache { get; set; }
        public string[] Characteristics { get; set; }
        public ConfigStatus ConfigStatus { get; set; }
        public int? CoresEnabled { get; set; }
        public int? ExternalClockMHz { get; set; }
        public MicrocodePatch[] MicrocodePatches { get; set; }
        public string PartNumber { get; set; }
        public int? RatedSpeedMHz { get; set; }
        public string SerialNumber { get; set; }
        public int? VoltageVoltsX10 { get; set; }
    }

    public class ConfigStatus
    {
        private string m_IsPopulated;

        /// <summary>
        /// The JSON key Populated binds here. The setter is declared before the getter, which makes
        /// no difference to behavior.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Populated")]
        public string IsPopulated
        {
            set
            {
                // The match is exact: "true" gives "Yes" and "false" gives "No". Any other text,
                // null included, leaves the field unchanged, so it stays null on a new object.
                switch (value)
                {
                    case "true":
                        {
                            m_IsPopulated = "Yes";
                            break;
                        }
                    case "false":
                        {
                            m_IsPopulated = "No";
                            break;
                        }
                }
            }
            get
            {
                return m_IsPopulated;
            }
        }
        
        public string State { get; set; }
    }

    public class Cache
    {
        private string m_IsSocketed;
        public string Associativity { get; set; }
        public int? CacheSpeedns { get; set; }
        public string[] CurrentSRAMType { get; set; }
        public string EccType { get; set; }
        public int? InstalledSizeKB { get; set; }
        public string Location { get; set; }
        public int? MaximumSizeKB { get; set; }
        public string Name { get; set; }
        public string Policy { get; set; }

        /// <summary>
        /// Reads the JSON key Socketed through the same Yes/No mapping as IsPopulated.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Socketed")]
        public string IsSocketed
        {
            get { return m_IsSocketed; }
            set
            {
                switch (value)
                {
                    case "true":
                        {
                            m_IsSocketed = "Yes";
                            break;
                        }
                    case "false":
                        {
                            m_IsSocketed = "No";
                            break;
                        }
                }
            }
        }
        public string[] SupportedSRAMType { get; set; }
        public string SystemCacheType { get; set; }
    }

    public class MicrocodePatch
    {
        /// <summary>
        /// The JSON key CpuId binds to CPUID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "CpuId")]
        public string CPUID { get; set; }
        /// <summary>
        /// Nullable, so a missing or null date stays null.
        /// </summary>
        public DateTime? Date { get; set; }
        public string PatchId { get; set; }
    }

    /// <summary>
    /// All identification values are kept as text; nothing here converts them to numbers.
    /// </summary>
    public class ProcessorID
    {
        public string EffectiveFamily { get; set; }
        public string EffectiveModel { get; set; }
        public string IdentificationRegisters { get; set; }
        public string MicrocodeInfo { get; set; }
        public string Step { get; set; }
        public string VendorId { get; set; }
    }
}
