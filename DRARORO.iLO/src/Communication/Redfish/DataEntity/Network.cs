/*
 * Plain data classes that Newtonsoft.Json fills from the network-interface part of a Redfish
 * reply: DHCPv6 options, IPv4 and IPv6 settings with their addresses and static routes, interface
 * status, the shared-port choice and VLAN. Most flag properties are strings whose setters turn the
 * text "true" or "false" into a display word ("Enabled"/"Disabled", or "Yes"/"No" for VLAN) and
 * drop any other value. A dropped value leaves the property as it was, which is null on a new
 * object. Several JsonProperty attributes bind a JSON key to a property with a different name. The
 * classes share no state and hold no logic beyond these mappings.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// Holds six DHCPv6 switches, each stored as "Enabled", "Disabled" or null through the same
    /// setter pattern.
    /// </summary>
    public class Dhcpv6
    {
        private string m_StatefulModeEnabled;
        private string m_StatelessModeEnabled;
        private string m_UseDNSServers;
        private string m_UseDomainName;
        private string m_UseNTPServers;
        private string m_UseRapidCommit;
        public string StatefulModeEnabled
        {
            get
            {
                return this.m_StatefulModeEnabled;
            }
            set
            {
                // The match is exact and case-sensitive. "true" stores "Enabled" and "false"
                // stores "Disabled". Values such as "True", "Enabled", "" or null match no case
                // and leave the field unchanged. So feeding the getter's own output back in, for
                // example "Enabled", does not change the field, and a fresh object filled that way
                // stays null.
                switch (value)
                {
                    case "true":
                        {
                            this.m_StatefulModeEnabled = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_StatefulModeEnabled = "Disabled";
                            break;
                        }
                }
                value = this.m_StatefulModeEnabled;
            }
        }
        public string StatelessModeEnabled
        {
            get
            {
                return this.m_StatelessModeEnabled;
            }
            set
            {
                // Same mapping as StatefulModeEnabled: only "true" and "false" change the field.
                switch (value)
                {
                    case "true":
                        {
                            this.m_StatelessModeEnabled = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_StatelessModeEnabled = "Disabled";
                            break;
                        }
                }
                value = this.m_StatelessModeEnabled;
            }
        }
        public string UseDNSServers
        {
            get
            {
                return this.m_UseDNSServers;
            }
            set
            {
                // Each matching call replaces the field, so "true" after "false" turns "Disabled"
                // into "Enabled".
                switch (value)
                {
                    case "true":
                        {
                            this.m_UseDNSServers = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_UseDNSServers = "Disabled";
                            break;
                        }
                }
                value = this.m_UseDNSServers;
            }
        }
        public string UseDomainName
        {
            get
            {
                return this.m_UseDomainName;
            }
            set
            {
                // Same true/false to Enabled/Disabled mapping; other text is ignored.
                switch (value)
                {
                    case "true":
                        {
                            this.m_UseDomainName = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_UseDomainName = "Disabled";
                            break;
                        }
                }
                value = this.m_UseDomainName;
            }
        }
        public string UseNTPServers
        {
            get
            {
                return this.m_UseNTPServers;
            }
            set
            {
                // Same mapping; null input leaves the stored word as it was.
                switch (value)
                {
                    case "true":
                        {
                            this.m_UseNTPServers = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_UseNTPServers = "Disabled";
                            break;
                        }
                }
                value = this.m_UseNTPServers;
            }
        }
        public string UseRapidCommit
        {
            get
            {
                return this.m_UseRapidCommit;
            }
            set
            {
                // Same mapping as the other DHCPv6 flags.
                switch (value)
                {
                    case "true":
                        {
                            this.m_UseRapidCommit = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_UseRapidCommit = "Disabled";
                            break;
                        }
                }
                value = this.m_UseRapidCommit;
            }
        }
    }

    /// <summary>
    /// IPv4 settings of an interface. The two registration flags are mapped like the DHCPv6 ones,
    /// and the server lists and static routes pass through as deserialized.
    /// </summary>
    public class Ipv4
    {
        private string m_DDNSRegistration;
        private string m_WINSRegistration;
        public string DDNSRegistration
        {
            get
            {
                return this.m_DDNSRegistration;
            }
            set
            {
                // For example, setting "false" and then "maybe" leaves "Disabled", because an
                // unmatched value is dropped rather than stored.
                switch (value)
                {
                    case "true":
                        {
                            this.m_DDNSRegistration = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_DDNSRegistration = "Disabled";
                            break;
                        }
                }
                value = this.m_DDNSRegistration;
            }
        }
        /// <summary>
        /// Null when the key is absent; an empty JSON array gives an empty array, not null.
        /// </summary>
        public string[] DNSServers { get; set; }
        public IPv4Staticroute[] StaticRoutes { get; set; }
        public string WINSRegistration
        {
            get
            {
                return this.m_WINSRegistration;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        {
                            this.m_WINSRegistration = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_WINSRegistration = "Disabled";
                            break;
                        }
                }
                value = this.m_WINSRegistration;
            }
        }
        public string[] WINSServers { get; set; }
    }

    /// <summary>
    /// One IPv4 route. All three parts stay as text and are not checked or parsed here.
    /// </summary>
    public class IPv4Staticroute
    {
        public string Destination { get; set; }
        public string Gateway { get; set; }
        public string SubnetMask { get; set; }
    }

    /// <summary>
    /// IPv6 settings. DDNSRegistration and AddressAutoConfiguration use the true/false to
    /// Enabled/Disabled mapping.
    /// </summary>
    public class Ipv6
    {
        private string m_DDNSRegistration;
        private string m_AddressAutoConfiguration;
        public string DDNSRegistration
        {
            get
            {
                return this.m_DDNSRegistration;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        {
                            this.m_DDNSRegistration = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_DDNSRegistration = "Disabled";
                            break;
                        }
                }
                value = this.m_DDNSRegistration;
            }
        }
        public string[] DNSServers { get; set; }
        /// <summary>
        /// The JSON key SLAACEnabled fills this property, and serializing writes the mapped word
        /// back under SLAACEnabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SLAACEnabled")]
        public string AddressAutoConfiguration
        {
            get
            {
                return this.m_AddressAutoConfiguration;
            }

            set
            {
                switch (value)
                {
                    case "true":
                        {
                            this.m_AddressAutoConfiguration = "Enabled";
                            break;
                        }
                    case "false":
                        {
                            this.m_AddressAutoConfiguration = "Disabled";
                            break;
                        }
                }
                value = this.m_AddressAutoConfiguration;
            }
        }
        /// <summary>
        /// A single gateway kept as text; this class does no address parsing.
        /// </summary>
        public string StaticDefaultGateway { get; set; }
        public IPv6StaticRoute[] StaticRoutes { get; set; }
    }

    /// <summary>
    /// PrefixLength is nullable, so a missing length stays null and is not confused with a length
    /// of 0.
    /// </summary>
    public class IPv6StaticRoute
    {
        public string Destination { get; set; }
        public string Gateway { get; set; }
        public int? PrefixLength { get; set; }
        public string Status { get; set; }
    }

    public class EthernetInterfaceStatus
    {
        public string Health { get; set; }
        public string State { get; set; }
    }

    /// <summary>
    /// The JSON key Address is read into Value, so callers must use Value to get the address text.
    /// </summary>
    public class Ipv4addresses
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Address")]
        public string Value { get; set; }
        public string AddressOrigin { get; set; }
        public string Gateway { get; set; }
        public string SubnetMask { get; set; }
    }

    /// <summary>
    /// Label is typed object, so it takes whatever JSON value arrives. Precedence is null when
    /// absent.
    /// </summary>
    public class Ipv6addresspolicytable
    {
        public object Label { get; set; }
        public int? Precedence { get; set; }
        public string Prefix { get; set; }
    }

    /// <summary>
    /// Same Address-to-Value mapping as Ipv4addresses, plus the address state and a nullable prefix
    /// length.
    /// </summary>
    public class Ipv6addresses
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Address")]
        public string Value { get; set; }
        public string AddressOrigin { get; set; }
        public string AddressState { get; set; }
        public int? PrefixLength { get; set; }
    }

    /// <summary>
    /// Unlike Ipv6addresses, this class keeps the JSON name Address for its address.
    /// </summary>
    public class Ipv6staticaddresses
    {
        public string Address { get; set; }
        public int? PrefixLength { get; set; }
    }

    /// <summary>
    /// This POCO class represents shared network port option
    /// Network Interface card along with its port number
    /// </summary>
    public class SharedNetworkPortOptions
    {
        public string NIC { get; set; }
        /// <summary>
        /// Port is a plain int, so a missing port reads as 0 rather than null.
        /// </summary>
        public int Port { get; set; }
    }

    /// <summary>
    /// VLAN settings. The enable flag maps "true" to "Yes" and "false" to "No", unlike the
    /// Enabled/Disabled words used in the classes above.
    /// </summary>
    public class VLAN
    {
        private string m_VLANEnable;
        public string VLANEnable
        {
            get
            {
                return this.m_VLANEnable;
            }
            set
            {
                // Unmatched input, such as "Yes" or null, leaves the previous value in place.
                switch (value)
                {
                    case "true":
                        {
                            this.m_VLANEnable = "Yes";
                            break;
                        }
                    case "false":
                        {
                            this.m_VLANEnable = "No";
                            break;
                        }
                }
                value = this.m_VLANEnable;
            }
        }
        /// <summary>
        /// The VLAN ID stays a string, so no numeric range is checked here.
        /// </summary>
        public string VLANID { get; set; }
    }
}
