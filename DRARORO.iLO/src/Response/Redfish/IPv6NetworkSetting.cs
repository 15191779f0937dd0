/*
 * Describes one IPv6 network interface result. IPv6NetworkSetting carries arrays of assigned
 * addresses (Address), static routes (StaticRoute), configured static addresses (StaticAddress)
 * and address policy entries (AddressPolicyTable). Alongside these it holds DNS, DHCPv6, link,
 * VLAN and SNP settings, mostly as strings. The static address limit, prefix lengths, precedence,
 * VLAN ID and port are nullable ints, so an absent value stays null instead of becoming 0.
 */
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class IPv6NetworkSetting : ReturnStatus
    {
        /// <summary>
        /// Assigned addresses, each with an origin and state, unlike IPv6StaticAddress, whose
        /// entries hold only an address and prefix length.
        /// </summary>
        public Address[] IPv6Address { get; internal set; }

        public StaticRoute[] IPv6StaticRoute { get; internal set; }

        public StaticAddress[] IPv6StaticAddress { get; internal set; }

        public string[] DNSServer { get; internal set; }

        public string IPv6DefaultGateway { get; internal set; }

        public string FullDuplex { get; internal set; }

        public string MACAddress { get; internal set; }

        /// <summary>
        /// Nullable, so null means no limit was supplied, not a limit of zero.
        /// </summary>
        public int? MaxIPv6StaticAddress { get; internal set; }

        public string DNSName { get; internal set; }

        public string DomainName { get; internal set; }

        public string InterfaceType { get; internal set; }

        public string NICEnabled { get; internal set; }

        public string NICSupportsIPv6 { get; internal set; }

        public string PermanentMACAddress { get; internal set; }

        public string LinkSpeedMbps { get; internal set; }

        public string SpeedAutoSelect { get; internal set; }

        public string StatelessAddressAutoConfiguration { get; internal set; }

        public string RegisterDDNSServer { get; internal set; }

        public string DHCPv6StatelessMode { get; internal set; }

        public string DHCPv6StatefulMode { get; internal set; }

        public string DHCPv6RapidCommit { get; internal set; }

        public string DHCPv6DomainName { get; internal set; }

        public string DHCPv6SNTPSetting { get; internal set; }

        public string DHCPv6DNSServer { get; internal set; }

        /// <summary>
        /// Each entry pairs a Label, a Precedence and a Prefix; null until assigned.
        /// </summary>
        public AddressPolicyTable[] IPv6AddressPolicyTable { get; internal set; }

        public string VLANEnabled { get; internal set; }

        public int? VLANID { get; internal set; }

        public string SNPNICSetting { get; internal set; }

        public string SupportsFlexibleLOM { get; internal set; }

        public string SupportsLOM { get; internal set; }

        public int? SNPPort { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// Unlike the other types in this file, Address and StaticRoute have public setters, so any
    /// code can fill or change their values.
    /// </summary>
    public class Address
    {
        public string Value { get; set; }
        
        public string AddressOrigin { get; set; }
        
        public string AddressState { get; set; }
        
        public int? PrefixLength { get; set; }
        
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class StaticRoute
    {
        public string Destination { get; set; }
        
        public string Gateway { get; set; }
        
        public int? PrefixLength { get; set; }
        
        /// <summary>
        /// Within StaticRoute, Status is a plain string, not the Status object type that other
        /// result classes in this namespace use.
        /// </summary>
        public string Status { get; set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class AddressPolicyTable
    {
        /// <summary>
        /// Typed object, so it keeps whatever value it is given, and callers must check its runtime
        /// type before using it.
        /// </summary>
        public object Label { get; internal set; }

        public int? Precedence { get; internal set; }

        public string Prefix { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class StaticAddress
    {
        public string Address { get; internal set; }

        public int? PrefixLength { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
