/*
 * Maps SNMP port details, reading the port number and turning the protocol-enabled flag into Yes
 * or No.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SNMP Port information.
    /// </summary>
    public class SNMPPortInfo
    {
        private string m_SNMPProtocolEnabled;
        
        /// <summary>
        /// Newtonsoft matches "SNMP.Port" as one key name, dot included, not as a path into a
        /// nested SNMP object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SNMP.Port")]
        public int SNMPPort { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "SNMP.ProtocolEnabled")]
        public string SNMPProtocolEnabled
        {
            get
            {
                return m_SNMPProtocolEnabled;
            }
            internal set
            {
                // Unlike setters that change only on a match, this one stores any other input as
                // given: "Unknown" stays "Unknown" and null stays null.
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_SNMPProtocolEnabled = value;
            }
        }
    }
}
