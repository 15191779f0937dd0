/*
 * Models smart array storage as a tree: a result holding controllers and a discovery status; each
 * controller holds enclosures, logical drives, and physical and unconfigured disk drives; each
 * logical drive holds its own data, transient and spare drive lists. Most counts, sizes and
 * percentages are nullable and stay null until assigned, so zero and absent are distinct. Setters
 * mix public and assembly-internal; the child collections and several Id fields are internal.
 * Controllers, enclosures, logical drives and disk drives each carry both a State string and a
 * Status object, which nothing here keeps in agreement.
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;

    [Serializable]
    public class SmartArrayStorageController : ReturnStatus
    {
        /// <summary>
        /// Null until assigned; callers must handle null as well as an empty array.
        /// </summary>
        public SmartArrayController[] Controllers { get; internal set; }

        public string SmartArrayDiscoveryStatus { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// One controller's settings, counts and child collections; all members are plain properties
    /// with no validation.
    /// </summary>
    [Serializable]
    public class SmartArrayController
    {
        /// <summary>
        /// Public setter, unlike the internal Id setters on enclosures and logical drives.
        /// </summary>
        public string Id { get; set; }

        public string AdapterType { get; internal set; }

        /// <summary>
        /// Array, logical drive and physical drive counts are reported values; they are not
        /// computed from the LogicalDrives or PhysicalDrives arrays.
        /// </summary>
        public uint? ArrayCount { get; set; }

        public string BackupPowerSourceStatus { get; set; }

        public string BootVolumePrimary { get; set; }

        public string BootVolumeSecondary { get; set; }

        public uint? CacheArrayCount { get; set; }

        public uint? CacheLogicalDriveCount { get; set; }

        public uint? CacheMemorySizeMiB { get; internal set; }

        public string CacheModuleSerialNumber { get; internal set; }

        public uint? CachePhysicalDriveCount { get; set; }

        /// <summary>
        /// Separate from ControllerBoard.Status; both may be populated and nothing links them.
        /// </summary>
        public string ControllerBoardStatus { get; internal set; }

        public string ControllerPartNumber { get; set; }

        /// <summary>
        /// Wraps only a Status object; it may be null even when ControllerBoardStatus has text.
        /// </summary>
        public ControllerBoard ControllerBoard { get; set; }

        public string CurrentOperatingMode { get; set; }

        public uint? CurrentParallelSurfaceScanCount { get; set; }

        public uint? DataLogicalDriveCount { get; set; }

        public uint? DataPhysicalDriveCount { get; set; }

        public string DegradedPerformanceOptimization { get; set; }

        public string Description { get; internal set; }

        public string DriveWriteCache { get; set; }

        public string ElevatorSort { get; set; }

        public string EncryptionBootPasswordSet { get; set; }

        /// <summary>
        /// Encryption flags are nullable booleans that can be true, false or null when unset, so
        /// test for null before using them in conditions.
        /// </summary>
        public bool? EncryptionCryptoOfficerPasswordSet { get; set; }

        /// <summary>
        /// The CSP test, enabled and self-test flags have internal setters, while the other
        /// encryption flags are publicly settable.
        /// </summary>
        public bool? EncryptionCSPTestPassed { get; internal set; }

        public bool? EncryptionEnabled { get; internal set; }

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

        public bool? EncryptionSelfTestPassed { get; internal set; }

        public bool? EncryptionUserPasswordSet { get; set; }

        public string ExpandPriority { get; set; }

        public uint? ExternalPortCount { get; set; }

        public string FirmwareVersion { get; internal set; }

        public string FlexibleLatencySchedulerSetting { get; set; }

        public string HardwareRevision { get; set; }

        public string InconsistencyRepairPolicy { get; set; }

        public uint? internalPortCount { get; set; }

        public bool? IsBootController { get; set; }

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

        /// <summary>
        /// Supported modes, power modes and RAID levels are string arrays that may be null; no
        /// member checks the current mode against them.
        /// </summary>
        public string[] SupportedOperatingModes { get; set; }

        public string[] SupportedPowerModes { get; set; }

        public string[] SupportedRaidLevels { get; set; }

        public string SurfaceScanAnalysisPriority { get; set; }

        public uint? UnassignedPhysicalDriveCount { get; set; }

        public uint? WriteCacheBypassThresholdKB { get; set; }

        /// <summary>
        /// The four collections below have internal setters, so only this assembly fills them; each
        /// is null until assigned.
        /// </summary>
        public LogicalDrive[] LogicalDrives { get; internal set; }

        public StorageEnclosure[] StorageEnclosures { get; internal set; }

        public DiskDrive[] PhysicalDrives { get; internal set; }

        /// <summary>
        /// Uses the same DiskDrive type as PhysicalDrives; nothing here keeps the two lists
        /// disjoint.
        /// </summary>
        public DiskDrive[] UnconfiguredDrives { get; internal set; }

        /// <summary>
        /// Free text set within this assembly, independent of Status.State below.
        /// </summary>
        public string State { get; internal set; }

        public Status Status { get; set; }

        /// <summary>
        /// Reports the type name only, so string output never includes identifiers such as
        /// SerialNumber.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    
    /// <summary>
    /// One storage enclosure; it has no ToString override and falls back to object.ToString, which
    /// also gives the type's full name.
    /// </summary>
    [Serializable]
    public class StorageEnclosure
    {
        /// <summary>
        /// Id, DriveBayCount and State have internal setters; every other member here is publicly
        /// settable.
        /// </summary>
        public string Id { get; internal set; }

        public string Description { get; set; }

        public string DoorLockLED { get; set; }

        /// <summary>
        /// Bay count is a string, not a number; parse it before doing arithmetic.
        /// </summary>
        public string DriveBayCount { get; internal set; }

        public string EnclosureLogicalID { get; set; }

        public string FaultLED { get; set; }

        public string FirmwareVersion { get; set; }

        public string IndictorLED { get; set; }

        public string Location { get; set; }

        public string LocationFormat { get; set; }

        public string Model { get; set; }

        public string Name { get; set; }

        public string SerialNumber { get; set; }

        public string SubEnclosureLocation { get; set; }

        public string State { get; internal set; }

        public Status Status { get; set; }
    }

    /// <summary>
    /// One logical drive with its configuration, progress percentages and member drive lists.
    /// </summary>
    [Serializable]
    public class LogicalDrive
    {
        public string Id { get; internal set; }

        public string AccelerationMethod { get; set; }

        public uint? BlockSizeBytes { get; set; }

        /// <summary>
        /// Capacity is nullable and set only within this assembly.
        /// </summary>
        public uint? CapacityMib { get; internal set; }

        public string Description { get; set; }

        public string DriveAccessName { get; set; }

        public string DriveGeometryCylinders { get; set; }

        public string DriveGeometryHeads { get; set; }

        public string DriveGeometrySectors { get; set; }

        public string LegacyBootPriority { get; set; }

        public string LogicalDriveEncryption { get; internal set; }

        /// <summary>
        /// The three data-key flags are nullable and independent; nothing here requires one to
        /// imply another.
        /// </summary>
        public bool? LogicalDriveEncryptionDataKeysVolatile { get; set; }

        public bool? LogicalDriveEncryptionDataKeysVolatileBackup { get; set; }

        public bool? LogicalDriveEncryptionDataKeysVolatileStatus { get; set; }

        public string LogicalDriveName { get; set; }

        public uint? LogicalDriveNumber { get; set; }

        public string LogicalDriveType { get; internal set; }

        public string MediaType { get; set; }

        public string InterfaceType { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Progress percentages for parity initialisation, rebuild and transformation are stored as
        /// reported and stay null until set.
        /// </summary>
        public uint? ParityInitializationCompletionPercentage { get; set; }

        public string ParityInitializationType { get; set; }

        public string PartitionInformation { get; set; }

        public string Raid { get; set; }

        public uint? RebuildCompletionPercentage { get; set; }

        public string SmartCacheState { get; set; }

        /// <summary>
        /// Strip and stripe sizes are two separate properties; neither is computed from the other.
        /// </summary>
        public uint? StripSizeBytes { get; set; }

        public uint? StripeSizeBytes { get; set; }

        public uint? TransformationCompletionPercentage { get; set; }

        public string VolumeUniqueIdentifier { get; set; }

        /// <summary>
        /// Drive lists are assembly-internal and each may be null; nothing here prevents a drive
        /// from appearing in more than one list.
        /// </summary>
        public DiskDrive[] DataDrives { get; internal set; }

        public DiskDrive[] TransientDataDrives { get; internal set; }

        public DiskDrive[] ActiveSpareDrives { get; internal set; }

        public DiskDrive[] StandbySpareDrives { get; internal set; }

        public string State { get; internal set; }

        public Status Status { get; set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    
    /// <summary>
    /// One physical drive, used both in the controller's lists and in each logical drive's lists.
    /// </summary>
    [Serializable]
    public class DiskDrive
    {
        public string Id { get; set; }

        /// <summary>
        /// Not nullable, unlike the other numeric members, so an unset block size reads as 0 rather
        /// than null.
        /// </summary>
        public uint BlockSizeBytes { get; set; }

        public uint? CapacityGB { get; internal set; }

        /// <summary>
        /// Held as ulong, so counts above uint's 4,294,967,295 maximum fit.
        /// </summary>
        public ulong? CapacityLogicalBlocks { get; set; }

        public uint? CapacityMiB { get; set; }

        public string CarrierApplicationVersion { get; set; }

        public string CarrierAuthenticationStatus { get; set; }

        /// <summary>
        /// Temperatures are signed nullable integers, so negative readings and unset values can
        /// both be represented.
        /// </summary>
        public int? CurrentTemperatureCelsius { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Reasons are a string array, null until assigned; no codes are interpreted here.
        /// </summary>
        public string[] DiskDriveStatusReasons { get; set; }

        public string DiskDriveUse { get; set; }

        public string DriveConfiguration { get; internal set; }

        public string EncryptedDrive { get; internal set; }

        public uint? EraseCompletionPercentage { get; set; }

        public string ErasePattern { get; set; }

        public string FirmwareVersion { get; internal set; }

        /// <summary>
        /// A nullable boolean here, while StorageEnclosure keeps its LED values as strings.
        /// </summary>
        public bool? IndicatorLED { get; set; }

        public uint? InterfaceSpeedMbps { get; set; }

        public string InterfaceType { get; set; }

        public string LegacyBootPriority { get; set; }

        public string Location { get; internal set; }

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

        public uint? SSDEnduranceUtilizationPercentage { get; set; }

        public string SerialNumber { get; set; }

        public string SpareRebuildMode { get; set; }

        public uint? TransferSpeedMbps { get; set; }

        public string WWID { get; set; }

        public string State { get; internal set; }

        public Status Status { get; set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// Holds only a Status and relies on object.ToString, which gives the full type name.
    /// </summary>
    [Serializable]
    public class ControllerBoard
    {
        /// <summary>
        /// Status for the controller board
        /// </summary>
        public Status Status { get; set; }
    }
}
