/*
 * Shapes for Newtonsoft.Json deserialisation of federation group privileges and multicast
 * settings. The multicast data sits nested under Oem and Draroro before reaching FederationConfig.
 * Three FederationConfig setters rewrite incoming values into display text as they store them, so
 * the getters return the rewritten form, not the raw JSON value.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class Group
    {
        /// <summary>
        /// Each element of the JSON Members array becomes one FederationGroup exposed through
        /// GroupDetail.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public FederationGroup[] GroupDetail { get; set; }
    }

    public class FederationGroup
    {
        public Privileges Privileges { get; set; }
        public string Name { get; set; }
    }

    public class FederationMulticast
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem")]
        public Oem Oem { get; set; }
    }

    public class Oem
    {
        public Draroro Draroro { get; set; }
    }

    public class Draroro
    {
        public FederationConfig FederationConfig { get; set; }
    }

    public class FederationConfig
    {
        /// <summary>
        /// These two values are renamed from their JSON keys and stored exactly as received.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "IPv6MulticastScope")]
        public string MulticastScope { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "MulticastTimeToLive")]
        public string MulticastTTL { get; set; }

        private string m_AnnouncementInterval;
        [Newtonsoft.Json.JsonProperty(PropertyName = "MulticastAnnouncementInterval")]
        public string AnnouncementInterval
        {
            get
            {
                return m_AnnouncementInterval;
            }
            set
            {
                string tempString = value as string;
                // An interval of "0" is stored as "Disabled". Any other value, null included, is
                // kept as received.
                switch (tempString)
                {
                    case "0":
                        value = "Disabled";
                        break;
                }
                m_AnnouncementInterval = value;
            }
        }

        private string m_DiscoveryAuthentication;
        [Newtonsoft.Json.JsonProperty(PropertyName = "MulticastDiscovery")]
        public string DiscoveryAuthentication
        {
            get
            {
                return m_DiscoveryAuthentication;
            }
            set
            {
                // Maps "Enabled" to "Yes" and "Disabled" to "No". Any other value passes through
                // unchanged, so every assignment replaces the stored value.
                switch (value)
                {
                    case "Enabled":
                        value = "Yes";
                        break;
                    case "Disabled":
                        value = "No";
                        break;
                }
                m_DiscoveryAuthentication = value;
            }
        }

        private string m_FederationAuthentication;
        [Newtonsoft.Json.JsonProperty(PropertyName = "iLOFederationManagement")]
        public string FederationAuthentication
        {
            get
            {
                return m_FederationAuthentication;
            }
            set
            {
                // Same translation as DiscoveryAuthentication, bound to the
                // iLOFederationManagement key.
                switch (value)
                {
                    case "Enabled":
                        value = "Yes";
                        break;
                    case "Disabled":
                        value = "No";
                        break;
                }
                m_FederationAuthentication = value;
            }
        }
    }
}
