namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish BootMode - BIOS entity/factory action data from the ilo based on
    /// URL - https://localhost/redfish/v1/Systems/1/Bios/SD/Boot
    /// Redfish version
    /// </summary>
    public class SupportedBootMode
    {
        /// <summary>
        /// Mirrors the schema layout properties.Boot.properties.BootSourceOverrideMode.enum, one
        /// class per level.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "properties")]
        public Properties properties { get; set; }
    }

    public class Properties
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Boot")]
        public Boot Boot { get; set; }
    }

    public class Boot
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "properties")]
        public Properties1 properties { get; set; }
    }

    public class Properties1
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "BootSourceOverrideMode")]
        public Bootsourceoverridemode BootSourceOverrideMode { get; set; }
    }

    public class Bootsourceoverridemode
    {
        /// <summary>
        /// "enum" is a C# keyword, so the property uses an underscore and an explicit JSON name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "enum")]
        public string[] _enum { get; set; }
    }
}
