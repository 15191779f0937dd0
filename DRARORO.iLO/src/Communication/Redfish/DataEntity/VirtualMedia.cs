using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// The virtual media collection read with $expand, one member per device.
    /// </summary>
    public class VirtualMediaAllStatus
    {
        public VirtualMedia[] Members { get; set; }
    }

    /// <summary>
    /// One virtual media device; the members carry the names of the output's properties.
    /// </summary>
    public class VirtualMedia
    {
        public string ConnectedVia { get; set; }

        [JsonProperty(PropertyName = "MediaTypes")]
        public string[] Device { get; set; }

        [JsonProperty(PropertyName = "Inserted")]
        public string ImageInserted { get; set; }

        public string ImageName { get; set; }

        [JsonProperty(PropertyName = "Image")]
        public string ImageURL { get; set; }

        [JsonProperty(PropertyName = "WriteProtected")]
        public string VMWriteProtect { get; set; }

        public VirtualMediaOem Oem { get; set; }
    }

    public class VirtualMediaOem
    {
        public VirtualMediaDraroro Draroro { get; set; }
    }

    public class VirtualMediaDraroro
    {
        public string BootOnNextServerReset { get; set; }
    }
}
