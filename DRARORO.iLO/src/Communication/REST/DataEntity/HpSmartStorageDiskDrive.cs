/*
 * Deserialization target for one physical disk drive resource under a storage controller, filled
 * by Newtonsoft.Json from the REST response. Most numeric fields are nullable, so a key the
 * response leaves out stays null. The @odata keys are mapped through JsonProperty because they are
 * not legal identifiers.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    public class HpSmartStorageDiskDrive
    {
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Not nullable, unlike the other sizes: when the key is missing it reads as 0, so a 0 here
        /// cannot be told apart from an absent value.
        /// </summary>
        public uint BlockSizeBytes { get; set; }
        public uint? CapacityGB { get; set; }
        /// <summary>
        /// ulong, because a drive above 2 TB with 512-byte blocks has more than 4294967295 blocks.
        /// </summary>
        public ulong? CapacityLogicalBlocks { get; set; }
        public uint? CapacityMiB { get; set; }
        public string CarrierApplicationVersion { get; set; }
        public string CarrierAuthenticationStatus { get; set; }
        /// <summary>
        /// Signed and nullable, so a reading below zero fits and a missing one stays null;
        /// MaximumTemperatureCelsius follows the same rule.
        /// </summary>
        public int? CurrentTemperatureCelsius { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Null when the key is absent; otherwise one string per reason given by the response.
        /// </summary>
        public string[] DiskDriveStatusReasons { get; set; }
        public bool? EncryptedDrive { get; set; }
        public uint? EraseCompletionPercentage { get; set; }
        public string ErasePattern { get; set; }
        public CurrentFirmwareVersion FirmwareVersion { get; set; }
        public bool? IndicatorLED { get; set; }
        public uint? InterfaceSpeedMbps { get; set; }
        public string InterfaceType { get; set; }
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
        public uint? SSDEnduranceUtilizationPercentage { get; set; }
        public string SerialNumber { get; set; }
        public string SpareRebuildMode { get; set; }
        public Status Status { get; set; }
        public uint? TransferSpeedMbps { get; set; }
        public string WWID { get; set; }

    }
}
