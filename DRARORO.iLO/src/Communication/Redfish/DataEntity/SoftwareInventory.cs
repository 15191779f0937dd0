/*
 * Classes that Newtonsoft.Json fills from a firmware inventory reply. Members becomes an array of
 * FirmwareInformation, several JSON keys are read into properties with different names, and vendor
 * detail sits under Oem.Draroro.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class FirmwareInventory
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public FirmwareInformation[] FirmwareInformation { get; set; }
    }

    public class FirmwareInformation
    {
        public string Description { get; set; }
        /// <summary>
        /// Id, Name and Version are read into Index, FirmwareName and FirmwareVersion, so callers
        /// must use these property names.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Id")]
        public string Index { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Name")]
        public string FirmwareName { get; set; }
        public FirmwareOem Oem { get; set; }
        public Status Status { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Version")]
        public string FirmwareVersion { get; set; }
    }

    public class FirmwareOem
    {
        public HpeiLOSoftwareInventory Draroro { get; set; }
    }

    public class HpeiLOSoftwareInventory
    {
        public string DeviceClass { get; set; }
        /// <summary>
        /// The JSON key DeviceContext is read into Location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "DeviceContext")]
        public string Location { get; set; }
        /// <summary>
        /// Null when the reply lists no targets.
        /// </summary>
        public string[] Targets { get; set; }
        public string DeviceInstance { get; set; }
    }
}
