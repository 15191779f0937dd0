/*
 * Storage controller result built as a tree: each Controller holds its LogicalDrives and
 * StorageEnclosures, and each LogicalDrive lists its DiskDrive records as DataDrives. Sizes are
 * nullable uint and encryption flags are nullable bool, so a missing value stays null instead of
 * becoming 0 or false.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class SmartArrayStorageController : ReturnStatus
    {
        public Controller[] Controllers { get; internal set; }

        /// <summary>
        /// Discovery status sits on the result, not on each controller.
        /// </summary>
        public string SmartArrayDiscoveryStatus { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class Controller
    {
        public uint? CacheMemorySizeMiB { get; internal set; }

        public string CacheModuleSerialNumber { get; internal set; }

        public string CacheModuleStatus { get; internal set; }

        public string ControllerBoardStatus { get; internal set; }

        public string Description { get; internal set; }

        /// <summary>
        /// Three-state flags: true, false, or null when unset.
        /// </summary>
        public bool? EncryptionEnabled { get; internal set; }

        public bool? EncryptionStandaloneModeEnabled { get; internal set; }

        public bool? EncryptionSelfTestPassed { get; internal set; }

        public bool? EncryptionCSPTestPassed { get; internal set; }

        public string FirmwareVersion { get; internal set; }

        public string Model { get; internal set; }

        public string SerialNumber { get; internal set; }

        public string State { get; internal set; }

        /// <summary>
        /// Arrays stay null until assigned, so callers that iterate them need a null check.
        /// </summary>
        public LogicalDrive[] LogicalDrives { get; internal set; }

        public StorageEnclosure[] StorageEnclosures { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    /// <summary>
    /// StorageEnclosure keeps object.ToString, which returns its full type name just as the
    /// overrides do.
    /// </summary>
    [Serializable]
    public class StorageEnclosure
    {
        public string DriveBayCount { get; internal set; }

        public string Location { get; internal set; }

        public string State { get; internal set; }
    }

    [Serializable]
    public class LogicalDrive
    {
        public string Id { get; internal set; }

        public uint? CapacityMiB { get; internal set; }

        public string Raid { get; internal set; }

        public string LogicalDriveEncryption { get; internal set; }

        public string LogicalDriveType { get; internal set; }

        public DiskDrive[] DataDrives { get; internal set; }

        public string State { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class DiskDrive
    {
        public uint? CapacityMiB { get; internal set; }

        public string DiskDriveUse { get; internal set; }

        public string EncryptedDrive { get; internal set; }

        public string FirmwareVersion { get; internal set; }

        public string Location { get; internal set; }

        /// <summary>
        /// CapacityGB and CapacityMiB are separate values, and neither is computed from the other
        /// here.
        /// </summary>
        public uint? CapacityGB { get; internal set; }

        public string MediaType { get; internal set; }

        public string Model { get; internal set; }

        public string SerialNumber { get; internal set; }

        public string State { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
