/*
 * Deserialization target for one logical drive resource, filled by Newtonsoft.Json. Sizes, counts
 * and completion percentages are nullable unsigned integers, so an omitted key stays null. The
 * links property holds references to the data, spare and transient drives of the volume.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    public class HpSmartStorageLogicalDrive
    {
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Id { get; set; }
        public uint? BlockSizeBytes { get; set; }
        public uint? CapacityMiB { get; set; }
        public string Description { get; set; }
        public string DriveAccessName { get; set; }
        /// <summary>
        /// The geometry values are kept as the strings the response sends, not parsed into numbers.
        /// </summary>
        public string DriveGeometryCylinders { get; set; }
        public string DriveGeometryHeads { get; set; }
        public string DriveGeometrySectors { get; set; }
        public string LegacyBootPriority { get; set; }
        public LogicalDriveLinks links { get; set; }
        public bool? LogicalDriveEncryption { get; set; }
        public bool? LogicalDriveEncryptionDataKeysVolatile { get; set; }
        public bool? LogicalDriveEncryptionDataKeysVolatileBackup { get; set; }
        public bool? LogicalDriveEncryptionDataKeysVolatileStatus { get; set; }
        public string LogicalDriveName { get; set; }
        public uint? LogicalDriveNumber { get; set; }
        public string LogicalDriveType { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Completion percentages, like the rebuild and transformation ones below, are unsigned and
        /// null when the key is absent.
        /// </summary>
        public uint? ParityInitializationCompletionPercentage { get; set; }
        public string ParityInitializationType { get; set; }
        public string PartitionInformation { get; set; }
        public string Raid { get; set; }
        public uint? RebuildCompletionPercentage { get; set; }
        public string SmartCacheState { get; set; }
        public Status Status { get; set; }
        /// <summary>
        /// StripSizeBytes and StripeSizeBytes bind to two separate JSON keys and are kept
        /// independently.
        /// </summary>
        public uint? StripSizeBytes { get; set; }
        public uint? StripeSizeBytes { get; set; }
        public uint? TransformationCompletionPercentage { get; set; }
        public string VolumeUniqueIdentifier { get; set; }

    }
}
