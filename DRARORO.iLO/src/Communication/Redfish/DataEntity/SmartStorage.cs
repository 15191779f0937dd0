/*
 * Classes that Newtonsoft.Json fills from smart storage replies: a collection of array
 * controllers, a collection of storage enclosures and a collection of disk drives. Each collection
 * keeps its Members array and the member count the reply reports. Every class maps the
 * @odata.context, @odata.etag, @odata.type and @odata.id keys to plain property names, because
 * those keys can't be C# identifiers. Nested objects such as firmware version, links and status
 * are typed by other classes of this namespace. Most counts are nullable, so an omitted value
 * stays null.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class DraroroSmartStorageArrayControllerCollection
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
        
        public string Description { get; set; }
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public DraroroSmartStorageArrayController[] SmartArrayControllers { get; set; }

        /// <summary>
        /// A plain int, so a reply without the count gives 0. The value comes from the reply, and
        /// nothing here checks it against the array length.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members@odata.count")]
        public int SmartArrayControllersCount { get; set; }
    }

    /// <summary>
    /// One array controller. Fields are bound by name, and on reading Newtonsoft.Json falls back to
    /// a case-insensitive match when no exact name fits.
    /// </summary>
    public class DraroroSmartStorageArrayController
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Id { get; set; }
        public string AdapterType { get; set; }
        /// <summary>
        /// Counts are nullable unsigned ints and are null when the reply omits them.
        /// </summary>
        public uint? ArrayCount { get; set; }
        public string BackupPowerSourceStatus { get; set; }
        public string BootVolumePrimary { get; set; }
        public string BootVolumeSecondary { get; set; }
        public uint? CacheArrayCount { get; set; }
        public uint? CacheLogicalDriveCount { get; set; }
        public uint? CacheMemorySizeMiB { get; set; }
        public string CacheModuleSerialNumber { get; set; }
        public uint? CachePhysicalDriveCount { get; set; }
        public string ControllerPartNumber { get; set; }
        /// <summary>
        /// Nested object bound to the ControllerBoard class of this namespace.
        /// </summary>
        public ControllerBoard ControllerBoard { get; set; }
        public string CurrentOperatingMode { get; set; }
        public uint? CurrentParallelSurfaceScanCount { get; set; }
        public uint? DataLogicalDriveCount { get; set; }
        public uint? DataPhysicalDriveCount { get; set; }
        public string DegradedPerformanceOptimization { get; set; }
        public string Description { get; set; }
        public string DriveWriteCache { get; set; }
        public string ElevatorSort { get; set; }
        public string EncryptionBootPasswordSet { get; set; }
        public bool? EncryptionCryptoOfficerPasswordSet { get; set; }
        
        /// <summary>
        /// The key is EncryptionCspTestPassed. The attribute also makes serialization write that
        /// spelling instead of the property name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "EncryptionCspTestPassed")]
        public bool? EncryptionCSPTestPassed { get; set; }
        public bool? EncryptionEnabled { get; set; }
        public bool? EncryptionFwLocked { get; set; }
        public bool? EncryptionHasLockedVolumes { get; set; }
        public bool? EncryptionHasLockedVolumesMissingBootPassword { get; set; }
        public bool? EncryptionHasSuspendedVolumes { get; set; }
        public bool? EncryptionKeySet { get; set; }
        public bool? EncryptionLocalKeyCacheEnabled { get; set; }
        public bool? EncryptionMixedVolumesEnabled { get; set; }
        public uint? EncryptionPhysicalDriveCount { get; set; }
        public bool? EncryptionRecoveryParamsSet { get; set; }
        public bool? EncryptionStandaloneModeEnabled { get; set; }
        public bool? EncryptionSelfTestPassed { get; set; }
        public bool? EncryptionUserPasswordSet { get; set; }
        public string ExpandPriority { get; set; }
        public uint? ExternalPortCount { get; set; }
        public CurrentFirmwareVersion FirmwareVersion { get; set; }
        public string FlexibleLatencySchedulerSetting { get; set; }
        public string HardwareRevision { get; set; }
        public string InconsistencyRepairPolicy { get; set; }
        /// <summary>
        /// Lower-case first letter: reading still accepts InternalPortCount through the
        /// case-insensitive fallback, and writing emits internalPortCount.
        /// </summary>
        public uint? internalPortCount { get; set; }
        public bool? IsBootController { get; set; }
        
        /// <summary>
        /// Links and Status are nested objects; either one is null if the reply omits it.
        /// </summary>
        public ArrayControllerLinks Links { get; set; }
        public string Location { get; set; }
        public string LocationFormat { get; set; }
        public uint? LogicalDriveCount { get; set; }
        public string Manufacturer { get; set; }
        public uint? MaxParallelSurfaceScanCount { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public bool? WriteCacheWithoutBackupPowerEnabled { get; set; }
        public string OperatingModeAfterReboot { get; set; }
        public bool? ParallelSurfaceScanSupported { get; set; }
        public uint? PhysicalDriveCount { get; set; }
        public string PowerModeAfterReboot { get; set; }
        public string PowerModeConfigured { get; set; }
        public bool? PowerModeWarningChangedDrive { get; set; }
        public bool? PowerModeWarningChangedMode { get; set; }
        public string PowerModeWarningReboot { get; set; }
        public bool? PowerModeWarningTemperature { get; set; }
        public string PredictiveSpareRebuild { get; set; }
        public string QueueDepth { get; set; }
        public uint? ReadCachePercent { get; set; }
        public string RebuildPriority { get; set; }
        public string SerialNumber { get; set; }
        public string SoftwareRaidHbaFirmwareRev { get; set; }
        public string SoftwareRaidHbaModeOptionRomRev { get; set; }
        public uint? SparePhysicalDriveCount { get; set; }
        public Status Status { get; set; }
        /// <summary>
        /// Lists of supported modes and RAID levels stay as strings and are null when absent.
        /// </summary>
        public string[] SupportedOperatingModes { get; set; }
        public string[] SupportedPowerModes { get; set; }
        public string[] SupportedRaidLevels { get; set; }
        public string SurfaceScanAnalysisPriority { get; set; }

        public uint? UnassignedPhysicalDriveCount { get; set; }
        public uint? WriteCacheBypassThresholdKB { get; set; }
    }

    /// <summary>
    /// Enclosure collection, bound the same way as the controller collection.
    /// </summary>
    public class DraroroSmartStorageStorageEnclosureCollection
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public DraroroSmartStorageStorageEnclosure[] StorageEnclosures { get; set; }
        /// <summary>
        /// A plain int, so it reads as 0 when the count is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members@odata.count")]
        public int StorageEnclosureCount { get; set; }
    }

    public class DraroroSmartStorageStorageEnclosure
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Id { get; set; }
        public string Description { get; set; }
        public string DoorLockLED { get; set; }
        /// <summary>
        /// Non-nullable, so a missing bay count reads as 0 rather than null.
        /// </summary>
        public Int32 DriveBayCount { get; set; }
        public string EnclosureLogicalID { get; set; }
        public string FaultLED { get; set; }
        public CurrentFirmwareVersion FirmwareVersion { get; set; }
        /// <summary>
        /// Binds a key spelled IndictorLED, case aside; a key spelled differently does not fill it.
        /// </summary>
        public string IndictorLED { get; set; }
        public EnclosureLinks Links { get; set; }
        public string Location { get; set; }
        public string LocationFormat { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public Status Status { get; set; }
        public string SubEnclosureLocation { get; set; }
    }

    /// <summary>
    /// Disk drive collection: Members fills DiskDrives, and the count key fills DiskDrivesCount.
    /// </summary>
    public class DraroroSmartStorageDiskDriveCollection
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public DraroroSmartStorageDiskDrive[] DiskDrives { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members@odata.count")]
        public int DiskDrivesCount { get; set; }
    }

    public class DraroroSmartStorageDiskDrive
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Id { get; set; }
        /// <summary>
        /// Unlike the nullable sizes around it, BlockSizeBytes is a plain uint and reads as 0 when
        /// missing.
        /// </summary>
        public uint BlockSizeBytes { get; set; }
        public uint? CapacityGB { get; set; }
        /// <summary>
        /// A ulong, because a block count can pass the uint limit of 4,294,967,295. For example, a
        /// 4 TB drive with 512-byte blocks has 4,000,000,000,000 / 512 = 7,812,500,000 blocks.
        /// </summary>
        public ulong? CapacityLogicalBlocks { get; set; }
        public uint? CapacityMiB { get; set; }
        public string CarrierApplicationVersion { get; set; }
        public string CarrierAuthenticationStatus { get; set; }
        /// <summary>
        /// Temperatures are signed and nullable, unlike the unsigned counts.
        /// </summary>
        public int? CurrentTemperatureCelsius { get; set; }
        public string Description { get; set; }
        public string[] DiskDriveStatusReasons { get; set; }
        
        public string DiskDriveUse { get; set; }
        public bool? EncryptedDrive { get; set; }
        public uint? EraseCompletionPercentage { get; set; }
        public string ErasePattern { get; set; }
        public CurrentFirmwareVersion FirmwareVersion { get; set; }
        /// <summary>
        /// Here IndicatorLED is a nullable bool, while the enclosure class keeps its LED states as
        /// strings.
        /// </summary>
        public bool? IndicatorLED { get; set; }
        public uint? InterfaceSpeedMbps { get; set; }
        public string InterfaceType { get; set; }
        public string LegacyBootPriority { get; set; }
        public string Location { get; set; }
        public string LocationFormat { get; set; }
        public string Manufacturer { get; set; }
        public int? MaximumTemperatureCelsius { get; set; }
        public string MediaType { get; set; }
        public string MinimumGoodFirmwareVersion { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        
        public uint? NativeBlockSizeBytes { get; set; }
        public uint? PhyCount { get; set; }
        public uint? PortCount { get; set; }
        public uint? PowerOnHours { get; set; }
        public uint? RotationalSpeedRpm { get; set; }
        /// <summary>
        /// A nullable percentage; nothing here limits it to the range 0 to 100.
        /// </summary>
        public uint? SSDEnduranceUtilizationPercentage { get; set; }
        public string SerialNumber { get; set; }
        public string SpareRebuildMode { get; set; }
        public Status Status { get; set; }
        public uint? TransferSpeedMbps { get; set; }
        /// <summary>
        /// Drive identifiers such as WWID and SerialNumber stay as text.
        /// </summary>
        public string WWID { get; set; }
    }
}
