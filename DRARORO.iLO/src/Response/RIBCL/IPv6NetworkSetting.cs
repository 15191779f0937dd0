/*
 * Holds a RIBCL response's IPv6 network configuration: current and static addresses, static
 * routes, DNS servers, default gateway, DHCPv6 and autoconfiguration options, NIC link details,
 * and VLAN and shared NIC port settings. Addresses use the Address type, each with a value, prefix
 * length, source and status; routes use StaticRoute, each with destination, prefix length, gateway
 * and status. Flags are kept as raw strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class IPv6NetworkSetting : ReturnStatus
    {
        public Address[] IPv6Address { get; internal set; }

        public Address[] IPv6StaticAddress { get; internal set; }

        public StaticRoute[] IPv6StaticRoute { get; internal set; }

        public string[] DNSServer { get; internal set; }

        public string IPv6DefaultGateway { get; internal set; }

        public string PreferredProtocol { get; internal set; }

        public string StatelessAddressAutoConfiguration { get; internal set; }

        public string RegisterDDNSServer { get; internal set; }

        public string DHCPv6DomainName { get; internal set; }

        public string DHCPv6DNSServer { get; internal set; }

        public string DHCPv6RapidCommit { get; internal set; }

        public string DHCPv6SNTPSetting { get; internal set; }

        public string DHCPv6StatefulMode { get; internal set; }

        public string DHCPv6StatelessMode { get; internal set; }

        public string InterfaceType { get; internal set; }

        public string NICEnabled { get; internal set; }

        public string LinkSpeedMbps { get; internal set; }

        public string FullDuplex { get; internal set; }

        public string PermanentMACAddress { get; internal set; }

        public string MACAddress { get; internal set; }

        public string DNSName { get; internal set; }

        public string DomainName { get; internal set; }

        public string SpeedAutoselect { get; internal set; }

        /// <summary>
        /// MaxIPv6StaticAddress is a plain int, unlike VLANID and SNPPort, so a response without it
        /// reads 0 rather than null.
        /// </summary>
        public int MaxIPv6StaticAddress { get; internal set; }

        public string VLANEnabled { get; internal set; }

        public Nullable<int> VLANID { get; internal set; }

        public string SNPNICSetting { get; internal set; }

        public Nullable<int> SNPPort { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class Address
    {
        public string Value { get; internal set; }

        /// <summary>
        /// Prefixlength is a non-nullable Int32, so an address filled without a prefix reads 0; it
        /// is spelled Prefixlength here but PrefixLength in StaticRoute, so code reading both must
        /// use each spelling.
        /// </summary>
        public Int32 Prefixlength { get; internal set; }

        public string AddressSource { get; internal set; }

        public string AddressStatus { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class StaticRoute
    {
        public string Destination { get; internal set; }

        /// <summary>
        /// PrefixLength is likewise a plain int and reads 0 when not set.
        /// </summary>
        public int PrefixLength { get; internal set; }

        public string Gateway { get; internal set; }

        public string AddressStatus { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
