/*
 * Maps SNMP alert settings and turns raw values into display words as they are set: source names
 * become hostname labels, and boolean strings become Enabled/Disabled or Yes/No. Each converting
 * setter writes its backing field only on a recognised input, so any other value leaves the field
 * as it was, which is null on a fresh object. The setters are internal, and the JsonProperty
 * attribute lets Newtonsoft still call them during deserialization.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SNMP alert setting
    /// </summary>
    public class SNMPAlertSetting
    {
        /// <summary>
        /// Backing fields hold the converted text, not the raw value from the JSON.
        /// </summary>
        private string m_TrapSourceIdentifier;
        private string m_AlertEnabled;
        private string m_SNMPv1Trap;

        [Newtonsoft.Json.JsonProperty("TrapSourceHostname")]
        public string TrapSourceHostname
        {
            get
            {
                return m_TrapSourceIdentifier;
            }
            internal set
            {
                // Example: "Manager" stores "iLOHostname" and "System" stores "OSHostname", and
                // the getter then returns those labels.
                switch (value)
                {
                    case "Manager":
                        m_TrapSourceIdentifier = "iLOHostname";
                        break;
                    case "System":
                        m_TrapSourceIdentifier = "OSHostname";
                        break;
                }
                value = m_TrapSourceIdentifier;
            }
        }

        [Newtonsoft.Json.JsonProperty("SNMPv1Traps")]
        public string SNMPv1Trap
        {
            get
            {
                return m_SNMPv1Trap;
            }
            internal set
            {
                // "true" becomes "Enabled" and "false" becomes "Disabled".
                switch (value)
                {
                    case "true":
                        m_SNMPv1Trap = "Enabled";
                        break;
                    case "false":
                        m_SNMPv1Trap = "Disabled";
                        break;
                }
                value = m_SNMPv1Trap;
            }
        }

        [Newtonsoft.Json.JsonProperty("AlertsEnabled")]
        public string AlertsEnabled
        {
            get
            {
                return m_AlertEnabled;
            }
            internal set
            {
                // "true" becomes "Yes" and "false" becomes "No", unlike the Enabled/Disabled
                // wording used for SNMPv1 traps.
                switch (value)
                {
                    case "true":
                        m_AlertEnabled = "Yes";
                        break;
                    case "false":
                        m_AlertEnabled = "No";
                        break;
                }
                value = m_AlertEnabled;
            }
        }

        public SNMPOem Oem { get; set; }
        public string PeriodicHSATrapConfig { get; set; }

    }

    [JsonObject("Oem")]
    public class SNMPOem
    {
        /// <summary>
        /// Holds the SNMP fields nested under the Draroro key inside the Oem object.
        /// </summary>
        public SNMPDraroro Draroro { get; set; }
    }

    [JsonObject("Draroro")]
    public class SNMPDraroro
    {
        private string m_ColdStartTrapBroadcast;

        [JsonProperty]
        public string SNMPColdStartTrapBroadcast
        {
            get
            {
                return m_ColdStartTrapBroadcast;
            }
            internal set
            {
                // Same mapping as SNMPv1Trap: "true" gives "Enabled", "false" gives "Disabled",
                // and anything else keeps the previous value.
                switch (value)
                {
                    case "true":
                        m_ColdStartTrapBroadcast = "Enabled";
                        break;
                    case "false":
                        m_ColdStartTrapBroadcast = "Disabled";
                        break;
                }
                value = m_ColdStartTrapBroadcast;
            }
        }
    }
}
