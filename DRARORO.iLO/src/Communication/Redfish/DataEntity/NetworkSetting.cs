/*
 * Deserialisation shapes for a collection of Ethernet interfaces, their OEM extension and the
 * DHCPv4 settings inside it. Most flag properties store their value through a setter that turns
 * the exact strings "true" and "false" into display words: "Enabled"/"Disabled" for some flags and
 * "Yes"/"No" for others. Any other input, null included, leaves the previous value in place. A
 * fresh object therefore reports null for a flag whose value was missing or not one of those two
 * strings. Properties without attributes bind to JSON keys of the same name.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class NetworkSetting
    {
        /// <summary>
        /// Each element of the JSON Members array becomes one EthernetInterface.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public EthernetInterface[] Members { get; set; }
    }

    public class EthernetInterface
    {
        private string m_SpeedAutoSelect;
        /// <summary>
        /// Reads the JSON key AutoNeg: "true" is stored as "Enabled" and "false" as "Disabled".
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "AutoNeg")]
        public string SpeedAutoSelect
        {
            get
            {
                return m_SpeedAutoSelect;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        m_SpeedAutoSelect = "Enabled";
                        break;
                    case "false":
                        m_SpeedAutoSelect = "Disabled";
                        break;
                }
                value = m_SpeedAutoSelect;
            }
        }

        public string FQDN { get; set; }
        private string m_FullDuplex;
        public string FullDuplex
        {
            get
            {
                return m_FullDuplex;
            }
            set
            {
                // Uses the same Enabled/Disabled wording as SpeedAutoSelect. Any other string
                // leaves the earlier value in place.
                switch (value)
                {
                    case "true":
                        m_FullDuplex = "Enabled";
                        break;
                    case "false":
                        m_FullDuplex = "Disabled";
                        break;

                }
                value = m_FullDuplex;
            }
        }
        public string HostName { get; set; }
        /// <summary>
        /// These address arrays and the nested Oem, Status and VLAN objects are stored as received,
        /// without translation.
        /// </summary>
        public Ipv4addresses[] IPv4Addresses { get; set; }
        public Ipv6addresspolicytable[] IPv6AddressPolicyTable { get; set; }
        public Ipv6addresses[] IPv6Addresses { get; set; }
        public string IPv6DefaultGateway { get; set; }
        public Ipv6staticaddresses[] IPv6StaticAddresses { get; set; }
        public string MACAddress { get; set; }
        public int? MaxIPv6StaticAddresses { get; set; }
        public EthernetInterfaceOem Oem { get; set; }
        public string PermanentMACAddress { get; set; }
        public int? SpeedMbps { get; set; }
        public EthernetInterfaceStatus Status { get; set; }
        public VLAN VLAN { get; set; }
    }

    public class EthernetInterfaceOem
    {
        public DraroroEthernetInterface Draroro { get; set; }
    }

    public class DraroroEthernetInterface
    {
        public Dhcpv4 DHCPv4 { get; set; }
        public Dhcpv6 DHCPv6 { get; set; }
        public string DomainName { get; set; }
        public string HostName { get; set; }
        public Ipv4 IPv4 { get; set; }
        public Ipv6 IPv6 { get; set; }
        public SharedNetworkPortOptions SharedNetworkPortOptions { get; set; }
        public string InterfaceType { get; set; }
        private string m_NICEnabled;
        /// <summary>
        /// Unlike the interface-level flags, this one uses Yes/No wording.
        /// </summary>
        public string NICEnabled
        {
            get
            {
                return m_NICEnabled;
            }
            set
            {
                // Example: "true" stores "Yes", while "True" or "1" matches no case and leaves the
                // stored value unchanged.
                switch (value)
                {
                    case "true":
                        m_NICEnabled = "Yes";
                        break;
                    case "false":
                        m_NICEnabled = "No";
                        break;
                }
                value = m_NICEnabled;
            }
        }
        private string m_NICSupportsIPv6;
        public string NICSupportsIPv6
        {
            get
            {
                return m_NICSupportsIPv6;
            }
            set
            {
                // Same Yes/No translation as NICEnabled.
                switch (value)
                {
                    case "true":
                        m_NICSupportsIPv6 = "Yes";
                        break;
                    case "false":
                        m_NICSupportsIPv6 = "No";
                        break;
                }
                value = m_NICSupportsIPv6;
            }
        }
        private string m_SupportsFlexibleLOM;
        public string SupportsFlexibleLOM
        {
            get
            {
                return m_SupportsFlexibleLOM;
            }
            set
            {
                // Yes/No wording again. An unrecognised string keeps whatever value the field
                // already held.
                switch (value)
                {
                    case "true":
                        m_SupportsFlexibleLOM = "Yes";
                        break;
                    case "false":
                        m_SupportsFlexibleLOM = "No";
                        break;
                }
                value = m_SupportsFlexibleLOM;
            }
        }

        private string m_SupportsLOM;
        public string SupportsLOM
        {
            get
            {
                return m_SupportsLOM;
            }
            set
            {
                // Yes/No wording, like the other support flags.
                switch (value)
                {
                    case "true":
                        m_SupportsLOM = "Yes";
                        break;
                    case "false":
                        m_SupportsLOM = "No";
                        break;
                }
                value = m_SupportsLOM;
            }
        }
        private string m_PingGatewayOnStartup;
        public string PingGatewayOnStartup
        {
            get
            {
                return m_PingGatewayOnStartup;
            }
            set
            {
                // Reported as Enabled/Disabled, unlike the Yes/No flags before it in this class.
                switch (value)
                {
                    case "true":
                        m_PingGatewayOnStartup = "Enabled";
                        break;
                    case "false":
                        m_PingGatewayOnStartup = "Disabled";
                        break;
                }
                value = m_PingGatewayOnStartup;
            }
        }
    }

    /// <summary>
    /// Mixed wording in this class: Enabled uses Yes/No, while each Use-prefixed option below uses
    /// Enabled/Disabled.
    /// </summary>
    public class Dhcpv4
    {
        private string m_Enabled;
        public string Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                // "true" stores "Yes" and "false" stores "No"; any other value keeps the previous
                // one.
                switch (value)
                {
                    case "true":
                        m_Enabled = "Yes";
                        break;
                    case "false":
                        m_Enabled = "No";
                        break;
                }
                value = m_Enabled;
            }
        }

        private string m_UseDNSServers;
        public string UseDNSServers
        {
            get
            {
                return m_UseDNSServers;
            }
            set
            {
                // Translated to Enabled/Disabled; a null or unexpected value leaves the field as
                // it was.
                switch (value)
                {
                    case "true":
                        m_UseDNSServers = "Enabled";
                        break;
                    case "false":
                        m_UseDNSServers = "Disabled";
                        break;
                }
                value = m_UseDNSServers;
            }
        }

        private string m_UseDomainName;
        public string UseDomainName
        {
            get
            {
                return m_UseDomainName;
            }
            set
            {
                // Same Enabled/Disabled translation as UseDNSServers.
                switch (value)
                {
                    case "true":
                        m_UseDomainName = "Enabled";
                        break;
                    case "false":
                        m_UseDomainName = "Disabled";
                        break;
                }
                value = m_UseDomainName;
            }
        }

        private string m_UseGateway;
        public string UseGateway
        {
            get
            {
                return m_UseGateway;
            }
            set
            {
                // Same Enabled/Disabled translation; only the two lowercase literals match.
                switch (value)
                {
                    case "true":
                        m_UseGateway = "Enabled";
                        break;
                    case "false":
                        m_UseGateway = "Disabled";
                        break;
                }
                value = m_UseGateway;
            }
        }

        private string m_UseNTPServers;
        public string UseNTPServers
        {
            get
            {
                return m_UseNTPServers;
            }
            set
            {
                // Enabled/Disabled translation. Setting this to an already translated word such as
                // "Enabled" changes nothing, since it matches no case.
                switch (value)
                {
                    case "true":
                        m_UseNTPServers = "Enabled";
                        break;
                    case "false":
                        m_UseNTPServers = "Disabled";
                        break;
                }
                value = m_UseNTPServers;
            }
        }

        private string m_UseStaticRoutes;
        public string UseStaticRoutes
        {
            get
            {
                return m_UseStaticRoutes; ;
            }
            set
            {
                // Enabled/Disabled translation like the other Use-prefixed options.
                switch (value)
                {
                    case "true":
                        m_UseStaticRoutes = "Enabled";
                        break;
                    case "false":
                        m_UseStaticRoutes = "Disabled";
                        break;
                }
                value = m_UseStaticRoutes;
            }
        }

        private string m_UseWINSServers;
        public string UseWINSServers
        {
            get
            {
                return m_UseWINSServers; ;
            }
            set
            {
                // Enabled/Disabled translation. As with each flag here, the getter returns only
                // the translated word or whatever value the field already held.
                switch (value)
                {
                    case "true":
                        m_UseWINSServers = "Enabled";
                        break;
                    case "false":
                        m_UseWINSServers = "Disabled";
                        break;
                }
                value = m_UseWINSServers;
            }
        }
    }
}
