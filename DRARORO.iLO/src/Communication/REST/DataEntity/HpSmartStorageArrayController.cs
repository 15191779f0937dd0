/*
 * Deserialization target for one array controller resource read from the iLO REST interface with
 * Newtonsoft.Json. JSON keys bind to the properties by name. The three @odata keys are not legal
 * C# identifiers, so JsonProperty maps them. Nullable value types let a caller tell a field the
 * response left out, which stays null, from a real zero or false. The links property carries the
 * references a caller follows to reach the controller's logical drives, enclosures and physical
 * drives, which deserialize into the other HpSmartStorage types.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    public class HpSmartStorageArrayController
    {
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Id { get; set; }
        public string AdapterType { get; set; }
        /// <summary>
        /// Nullable like the other counts here, so a missing ArrayCount reads as null rather than
        /// 0.
        /// </summary>
        public uint? ArrayCount { get; set; }
        public string BackupPowerSourceStatus { get; set; }
        public string BootVolumePrimary { get; set; }
        public string BootVolumeSecondary { get; set; }
        public uint? CacheArrayCount { get; set; }
        public uint? CacheLogicalDriveCount { get; set; }
        public uint? CacheMemorySizeMiB { get; set; }
        public uint? CachePhysicalDriveCount { get; set; }
        public string CurrentOperatingMode { get; set; }
        public uint? CurrentParallelSurfaceScanCount { get; set; }
        public uint? DataLogicalDriveCount { get; set; }
        public uint? DataPhysicalDriveCount { get; set; }
        public string DegradedPerformanceOptimization { get; set; }
        public string Description { get; set; }
        public string DriveWriteCache { get; set; }
        public string ElevatorSort { get; set; }
        public string EncryptionBootPasswordSet { get; set; }
        /// <summary>
        /// The encryption flags are bool?, so each has three states: true, false, and null when the
        /// key is absent.
        /// </summary>
        public bool? EncryptionCryptoOfficerPasswordSet { get; set; }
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
        public bool? EncryptionUserPasswordSet { get; set; }
        public string ExpandPriority { get; set; }
        public uint? ExternalPortCount { get; set; }
        /// <summary>
        /// A nested object deserialized into CurrentFirmwareVersion; null if the response has no
        /// FirmwareVersion key.
        /// </summary>
        public CurrentFirmwareVersion FirmwareVersion { get; set; }
        public string FlexibleLatencySchedulerSetting { get; set; }
        public string HardwareRevision { get; set; }
        public string InconsistencyRepairPolicy { get; set; }
        /// <summary>
        /// Newtonsoft falls back to a case-insensitive name match, so this lowercase name still
        /// binds a key written InternalPortCount.
        /// </summary>
        public uint? internalPortCount { get; set; }
        public bool? IsBootController { get; set; }
        /// <summary>
        /// Also bound case-insensitively; its Link values point at the controller's logical drive,
        /// enclosure, physical and unconfigured drive collections and at the controller itself.
        /// </summary>
        public ArrayControllerLinks links { get; set; }
        public string Location { get; set; }
        public string LocationFormat { get; set; }
        public uint? LogicalDriveCount { get; set; }
        public string Manufacturer { get; set; }
        public uint? MaxParallelSurfaceScanCount { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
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
        public string RebuildPriority { get; set; }
        public string SerialNumber { get; set; }
        public string SoftwareRaidHbaFirmwareRev { get; set; }
        public string SoftwareRaidHbaModeOptionRomRev { get; set; }
        public uint? SparePhysicalDriveCount { get; set; }
        public Status Status { get; set; }
        /// <summary>
        /// The Supported arrays are null when the key is absent and empty when the response sends
        /// an empty list.
        /// </summary>
        public string[] SupportedOperatingModes { get; set; }
        public string[] SupportedPowerModes { get; set; }
        public string[] SupportedRaidLevels { get; set; }
        public string SurfaceScanAnalysisPriority { get; set; }
        public uint? UnassignedPhysicalDriveCount { get; set; }

    }
}
