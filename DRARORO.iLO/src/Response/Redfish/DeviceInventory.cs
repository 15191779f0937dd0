using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    /// <summary>
    /// Device inventory. The JSON "Members" collection is mapped to Devices.
    /// </summary>
    public class DeviceInventory : ReturnStatus
    {
        /// <summary>
        /// A list of entries in the device inventory collection  
        /// </summary>
        [JsonProperty("Members")]
        public DeviceInfo[] Devices { get; internal set; }

        /// <summary>
        /// System setting that indicates if the MCTP protocol is enabled on the server
        /// </summary>
        [JsonProperty]
        public bool MCTPEnabledOnServer { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
    /// <summary>
    /// One inventory entry. The firmware version is nested as
    /// FirmwareVersion.Current.VersionString, matching the JSON shape.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Device type
        /// </summary>
        [JsonProperty]
        public string DeviceType { get; internal set; }

        /// <summary>
        /// Current firmware version
        /// </summary>
        [JsonProperty]
        public Firmwareversion FirmwareVersion { get; internal set; }

        /// <summary>
        /// Device location
        /// </summary>
        [JsonProperty]
        public string Location { get; internal set; }

        /// <summary>
        /// Hardware manufacturer
        /// </summary>
        [JsonProperty]
        public string Manufacturer { get; internal set; }

        /// <summary>
        /// Device name
        /// </summary>
        [JsonProperty]
        public string Name { get; internal set; }

        /// <summary>
        /// Device part number
        /// </summary>
        [JsonProperty]
        public string PartNumber { get; internal set; }

        /// <summary>
        /// Product part number
        /// </summary>
        [JsonProperty]
        public string ProductPartNumber { get; internal set; }

        /// <summary>
        /// Product version
        /// </summary>
        [JsonProperty]
        public string ProductVersion { get; internal set; }

        /// <summary>
        /// Device serial number
        /// </summary>
        [JsonProperty]
        public string SerialNumber { get; internal set; }

        /// <summary>
        /// Device status
        /// </summary>
        [JsonProperty]
        public Status Status { get; internal set; }

        /// <summary>
        /// System setting that indicates if the MCTP protocol is disabled on the device 
        /// </summary>
        [JsonProperty]
        public bool MCTPProtocolDisabled { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
    /// <summary>
    /// Wraps the current firmware version so the nesting matches the JSON.
    /// </summary>
    public class Firmwareversion
    {
        [JsonProperty]
        public Current Current { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
    /// <summary>
    /// Holds the version string.
    /// </summary>
    public class Current
    {
        [JsonProperty]
        public string VersionString { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

}
