/*
 * Holds one disk drive's properties as read from a REST response: identity, capacity in several
 * units, temperatures, firmware, erase progress, interface and media details, and a nested Status.
 * Most numeric members are nullable, so a value absent from the response can stay null instead of
 * reading as zero. Five string members and CapacityGB have internal setters, so only code in this
 * assembly can fill them.
 */
using System;

namespace DRARORO.iLO.Response.REST
{
    [Serializable]
    public class DiskDrive
    {
        public string Id { get; set; }

        /// <summary>
        /// BlockSizeBytes is the one plain uint here, so a missing value reads as 0 rather than
        /// null.
        /// </summary>
        public uint BlockSizeBytes { get; set; }

        public uint? CapacityGB { get; internal set; }

        public ulong? CapacityLogicalBlocks { get; set; }

        public uint? CapacityMiB { get; set; }

        public string CarrierApplicationVersion { get; set; }

        public string CarrierAuthenticationStatus { get; set; }

        public int? CurrentTemperatureCelsius { get; set; }

        public string Description { get; set; }

        public string[] DiskDriveStatusReasons { get; set; }

        public string DriveConfiguration { get; internal set; }

        public string EncryptedDrive { get; internal set; }

        public uint? EraseCompletionPercentage { get; set; }

        public string ErasePattern { get; set; }

        public string FirmwareVersion { get; internal set; }

        public bool? IndicatorLED { get; set; }

        public uint? InterfaceSpeedMbps { get; set; }

        public string InterfaceType { get; set; }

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

        /// <summary>
        /// Returns the runtime type's full name, not any drive data, so logging an instance prints
        /// only the type name.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
