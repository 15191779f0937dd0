/*
 * Maps time settings: NTP servers, the current time zone name and the list of selectable zones,
 * with the propagate-to-host flag turned into Enabled or Disabled.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SNTP setting
    /// </summary>
    public class SNTPSetting
    {
        private string m_PropagateTimeToHost;

        public string PropagateTimeToHost
        {
            get
            {
                return m_PropagateTimeToHost;
            }
            set
            {
                // Only "true" and "false" change the stored text; any other input leaves the
                // previous value, which is null on a new object.
                switch (value)
                {
                    case "true":
                        m_PropagateTimeToHost = "Enabled";
                        break;
                    case "false":
                        m_PropagateTimeToHost = "Disabled";
                        break;
                }
                value = m_PropagateTimeToHost;
            }
        }
        public string[] NTPServers { get; set; }

        /// <summary>
        /// The name is matched as the single key "TimeZone.Name", dot included.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "TimeZone.Name")]
        public string TimeZone { get; set; }
        public Timezonelist[] TimeZoneList { get; set; }
    }

    public class Timezonelist
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string UtcOffset { get; set; }
        public string Value { get; set; }
    }
}
