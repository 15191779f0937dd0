/*
 * Holds SNTP time settings and the list of supported time zones, with Json.NET attributes naming
 * the keys that fill them.
 */
using System;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class SNTPSetting : ReturnStatus
    {
        [JsonProperty]
        public string PropagateTimetoHost { get; internal set; }
        [JsonProperty]
        public string[] SNTPServer { get; internal set; }
        /// <summary>
        /// The reply key "TimeZoneName" fills TimeZone, so renaming the property keeps the mapping,
        /// but changing the attribute's name breaks it.
        /// </summary>
        [JsonProperty(PropertyName = "TimeZoneName")]
        public string TimeZone { get; internal set; }
        [JsonProperty]
        public string DHCPv4NTPServer { get; internal set; }
        [JsonProperty]
        public string DHCPv6NTPServer { get; internal set; }
        [JsonProperty]
        public TimeZoneList[] SupportedTimeZone { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
    }

	public class TimeZoneList
	{
        /// <summary>
        /// TimeZoneList has public setters and no attributes, so Json.NET matches its fields by
        /// property name.
        /// </summary>
        public int Index { get; set; }
        public string Name { get; set; }
        public string UtcOffset { get; set; }
		public string Value { get; set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
