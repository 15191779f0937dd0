/*
 * Plain data classes for storage inventory replies from the REST API, arranged as a tree.
 * SmartArrayStorageController is the root and holds an array of SmartArrayController. Each
 * controller holds LogicalDrive and StorageEnclosure arrays plus DiskDrive arrays, and each
 * LogicalDrive holds further DiskDrive arrays grouped by role. Status carries a shared health trio
 * and is reused by Redfish types such as SmartStorageBattery, TPMStatus and Temperature. Apart
 * from ToString the classes hold no logic; many setters are internal, which limits writing them to
 * the declaring assembly and any friend assemblies it names.
 */
using System;

namespace DRARORO.iLO.Response.REST
{
	#region REST Response

	/// <summary>
	/// Three health strings shared by several reply types; nothing here constrains their values,
	/// and each is null until set.
	/// </summary>
	public class Status
	{
		public string Health { get; set; }
		public string State { get; set; }
		public string HealthRollUp { get; set; }
	}

	#region Smart Storage
	/// <summary>
	/// Root of a storage reply; unlike the nested types it derives from ReturnStatus, so whatever
	/// that base carries travels with the controller data.
	/// </summary>
	[Serializable]
	public class SmartArrayStorageController : ReturnStatus
	{
		/// <summary>
		/// Null until assigned, so code that iterates it must allow for null as well as for an
		/// empty array.
		/// </summary>
		public SmartArrayController[] Controllers { get; internal set; }
		public string SmartArrayDiscoveryStatus { get; internal set; }

		/// <summary>
		/// Returns only the namespace-qualified type name, ending in
		/// ".SmartArrayStorageController", not any field values, so logging an instance shows no
		/// data.
		/// </summary>
		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// One controller in the reply; besides its scalar settings it owns the drive and enclosure
	/// arrays that form the next levels of the tree.
	/// </summary>
	[Serializable]
	public class SmartArrayController
	{
		public string Id { get; set; }
		public string AdapterType { get; internal set; }
		/// <summary>
		/// Counts are nullable so that a count the reply did not supply (null) stays distinct from
		/// a real count of zero.
		/// </summary>
		public uint? ArrayCount { get; set; }
		public string BackupPowerSourceStatus { get; set; }
		public string BootVolumePrimary { get; set; }
		public string BootVolumeSecondary { get; set; }
		public uint? CacheArrayCount { get; set; }
		public uint? CacheLogicalDriveCount { get; set; }
		/// <summary>
		/// Setter access is mixed: this property and a few others, such as AdapterType,
		/// Description, FirmwareVersion, State and the nested arrays, have internal setters, while
		/// most properties can be set by any caller.
		/// </summary>
		public uint? CacheMemorySizeMiB { get; internal set; }
		public string CacheModuleStatus { get; internal set; }
		public uint? CachePhysicalDriveCount { get; set; }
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
		/// The encryption flags are nullable booleans with three states: true, false, or null when
		/// not reported; EncryptionBootPasswordSet just above is a string instead.
		/// </summary>
		public bool? EncryptionCryptoOfficerPasswordSet { get; set; }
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
		/// <summary>
		/// Supported modes and RAID levels are kept as raw strings; no set of allowed values is
		/// enforced here.
		/// </summary>
		public string[] SupportedOperatingModes { get; set; }
		public string[] SupportedPowerModes { get; set; }
		public string[] SupportedRaidLevels { get; set; }
		public string SurfaceScanAnalysisPriority { get; set; }
		public uint? UnassignedPhysicalDriveCount { get; set; }
		/// <summary>
		/// These four arrays lead to the next tree level; PhysicalDrives and UnconfiguredDrives
		/// share the DiskDrive element type.
		/// </summary>
		public LogicalDrive[] LogicalDrives { get; internal set; }
		public StorageEnclosure[] StorageEnclosures { get; internal set; }
		public DiskDrive[] PhysicalDrives { get; internal set; }
		public DiskDrive[] UnconfiguredDrives { get; internal set; }
		/// <summary>
		/// State is a separate string from the Status object below, and the two are set
		/// independently.
		/// </summary>
		public string State { get; internal set; }
		public Status Status { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// A drive enclosure under a controller; every field is a string, counts and LED states
	/// included, so DriveBayCount needs parsing before any arithmetic.
	/// </summary>
	[Serializable]
	public class StorageEnclosure
	{
		public string Id { get; internal set; }
		public string Description { get; set; }
		public string DoorLockLED { get; set; }
		public string DriveBayCount { get; internal set; }
		public string EnclosureLogicalID { get; set; }
		public string FaultLED { get; set; }
		public string FirmwareVersion { get; set; }
		public string IndictorLED { get; set; }
		public string Location { get; set; }
		public string LocationFormat { get; set; }
		public string Manufacturer { get; set; }
		public string Model { get; set; }
		public string Name { get; set; }
		public string PartNumber { get; set; }
		public string SerialNumber { get; set; }
		public string SKU { get; set; }
		public string SubEnclosureLocation { get; set; }
		public string State { get; internal set; }
		public Status Status { get; set; }
	}

	/// <summary>
	/// A logical volume on a controller, with capacity, geometry, RAID, encryption and progress
	/// fields, plus the DiskDrive arrays that make it up.
	/// </summary>
	[Serializable]
	public class LogicalDrive
	{
		public string Id { get; internal set; }
		public uint? BlockSizeBytes { get; set; }
		public uint? CapacityMib { get; internal set; }
		public string Description { get; set; }
		public string DriveAccessName { get; set; }
		public string DriveGeometryCylinders { get; set; }
		public string DriveGeometryHeads { get; set; }
		public string DriveGeometrySectors { get; set; }
		public string LegacyBootPriority { get; set; }
		public string LogicalDriveEncryption { get; internal set; }
		public bool? LogicalDriveEncryptionDataKeysVolatile { get; set; }
		public bool? LogicalDriveEncryptionDataKeysVolatileBackup { get; set; }
		public bool? LogicalDriveEncryptionDataKeysVolatileStatus { get; set; }
		public string LogicalDriveName { get; set; }
		public uint? LogicalDriveNumber { get; set; }
		public string LogicalDriveType { get; internal set; }
		public string Name { get; set; }
		/// <summary>
		/// The parity, rebuild and transformation progress values are nullable unsigned ints; null
		/// means not reported, and nothing here limits them to 0 to 100.
		/// </summary>
		public uint? ParityInitializationCompletionPercentage { get; set; }
		public string ParityInitializationType { get; set; }
		public string PartitionInformation { get; set; }
		public string Raid { get; set; }
		public uint? RebuildCompletionPercentage { get; set; }
		public string SmartCacheState { get; set; }
		/// <summary>
		/// StripSizeBytes and StripeSizeBytes are separate values, and as uint each is capped at
		/// 4294967295 bytes.
		/// </summary>
		public uint? StripSizeBytes { get; set; }
		public uint? StripeSizeBytes { get; set; }
		public uint? TransformationCompletionPercentage { get; set; }
		public string VolumeUniqueIdentifier { get; set; }
		/// <summary>
		/// Member drives are split by role into four separate arrays, so a caller that wants every
		/// drive of the volume has to combine them.
		/// </summary>
		public DiskDrive[] DataDrives { get; internal set; }
		public DiskDrive[] TransientDataDrives { get; internal set; }
		public DiskDrive[] ActiveSpareDrives { get; internal set; }
		public DiskDrive[] StandbySpareDrives { get; internal set; }
		public string State { get; internal set; }
		public Status Status { get; set; }

		/// <summary>
		/// Like the other overrides, this returns only the qualified type name, so two LogicalDrive
		/// instances print identically whatever their contents.
		/// </summary>
		public override string ToString()
		{
			return GetType().FullName;
		}
	}
	#endregion Smart Storage
	#endregion REST Response
}
