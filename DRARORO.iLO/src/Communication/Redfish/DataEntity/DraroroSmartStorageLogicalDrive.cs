/*
 * Describes one logical drive read from a logical drive resource, plus small link and status
 * holders shared with array controller and enclosure data. Numeric and flag fields are nullable,
 * so a key absent from the JSON reads as null rather than zero or false. The Links objects hold
 * only OData references to the drive sets behind the logical drive, which must be fetched
 * separately.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish entity/factory action data from the LogicalDrives.json
    /// </summary>
    public class DraroroSmartStorageLogicalDrive
    {
        /// <summary>
        /// Metadata keys are mapped by explicit names because '@' and '.' are not allowed in C#
        /// identifiers.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
        public string Id { get; set; }
        public string AccelerationMethod { get; set; }
        /// <summary>
        /// Sizes are unsigned, so Newtonsoft raises an error if the JSON gives a negative number or
        /// one above uint.MaxValue.
        /// </summary>
        public uint? BlockSizeBytes { get; set; }
        public uint? CapacityMiB { get; set; }
        public string Description { get; set; }
        public string DriveAccessName { get; set; }
        /// <summary>
        /// Geometry values are kept as strings and are not parsed into numbers here.
        /// </summary>
        public string DriveGeometryCylinders { get; set; }
        public string DriveGeometryHeads { get; set; }
        public string DriveGeometrySectors { get; set; }
        public string LegacyBootPriority { get; set; }
        public LogicalDriveLinks Links { get; set; }
        public bool? LogicalDriveEncryption { get; set; }
        public bool? LogicalDriveEncryptionDataKeysVolatile { get; set; }
        public bool? LogicalDriveEncryptionDataKeysVolatileBackup { get; set; }
        public bool? LogicalDriveEncryptionDataKeysVolatileStatus { get; set; }
        public string LogicalDriveName { get; set; }
        public uint? LogicalDriveNumber { get; set; }
        public string LogicalDriveType { get; set; }
        public string MediaType { get; set; }
        public string InterfaceType { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Completion percentages are read as given, with no range check, so nothing here limits
        /// them to 0 to 100.
        /// </summary>
        public uint? ParityInitializationCompletionPercentage { get; set; }
        public string ParityInitializationType { get; set; }
        public string PartitionInformation { get; set; }
        public string Raid { get; set; }
        public uint? RebuildCompletionPercentage { get; set; }
        public string SmartCacheState { get; set; }
        public Status Status { get; set; }
        public uint? StripSizeBytes { get; set; }
        public uint? StripeSizeBytes { get; set; }
        public uint? TransformationCompletionPercentage { get; set; }
        public string VolumeUniqueIdentifier { get; set; }
    }

    /// <summary>
    /// Each member is an OData reference to a drive collection; a null member means the key was
    /// absent.
    /// </summary>
    public class LogicalDriveLinks
    {
        public OData ActiveSpareDrives { get; set; }
        public OData DataDrives { get; set; }
        public OData StandbySpareDrives { get; set; }
        public OData TransientDataDrives { get; set; }
    }

    public class ArrayControllerLinks
    {
        public OData LogicalDrives { get; set; }
        public OData StorageEnclosures { get; set; }
        public OData PhysicalDrives { get; set; }
        public OData UnconfiguredDrives { get; set; }
    }

    public class ControllerBoard
    {
        public Status Status { get; set; }
    }

    public class EnclosureLinks
    {
        public OData Drive { get; set; }
    }
}
