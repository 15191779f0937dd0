/*
 * Deserialization target for one storage enclosure resource. Its links property leads to the
 * enclosure's drives, and Status and FirmwareVersion are nested objects.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    public class HpSmartStorageEnclosure
    {
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Id { get; set; }
        public string Description { get; set; }
        public string DoorLockLED { get; set; }
        /// <summary>
        /// Plain int, so a response without DriveBayCount yields 0 rather than null.
        /// </summary>
        public int DriveBayCount { get; set; }
        public string EnclosureLogicalID { get; set; }
        public string FaultLED { get; set; }
        public CurrentFirmwareVersion FirmwareVersion { get; set; }
        public string IndictorLED { get; set; }
        /// <summary>
        /// Bound case-insensitively by Newtonsoft; Drives points at the enclosure's drive
        /// collection and Self back at the enclosure.
        /// </summary>
        public EnclosureLinks links { get; set; }
        public string Location { get; set; }
        public string LocationFormat { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string PartNumber { get; set; }
        public string SerialNumber { get; set; }
        public string SKU { get; set; }
        public string SubEnclosureLocation { get; set; }
        public Status Status { get; set; }
    }
}
