/*
 * Describes one IPv4 network interface result: address, mask and gateway, static routes, DNS and
 * WINS servers, DHCPv4 options, link and NIC flags, and VLAN and SNP fields. Most settings,
 * including on/off flags and link speed, are kept as strings, so their text is stored as supplied.
 * Only VLANID and SNPPort are nullable ints. Static routes are IPv4StaticRoute objects made of
 * destination, mask and gateway strings.
 */
using DRARORO.iLO.Response;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class IPv4NetworkSetting : ReturnStatus
    {
        public string IPv4Address { get; internal set; }

        public string IPv4SubnetMask { get; internal set; }

        public string IPv4Gateway { get; internal set; }

        public string IPv4AddressOrigin { get; internal set; }

        /// <summary>
        /// Null, not empty, until assigned, as are the DNSServer and WINSServer arrays, so callers
        /// that loop over them should check for null first.
        /// </summary>
        public IPv4StaticRoute[] IPv4StaticRoute { get; internal set; }

        public string[] DNSServer { get; internal set; }

        public string RegisterDDNSServer { get; internal set; }

        public string DHCPv4DomainName { get; internal set; }

        /// <summary>
        /// The DHCPv4 DNS and WINS entries are single strings, while DNSServer and WINSServer above
        /// and below are arrays.
        /// </summary>
        public string DHCPv4DNSServer { get; internal set; }

        public string DHCPv4Enabled { get; internal set; }

        public string DHCPv4SNTPSetting { get; internal set; }

        public string DHCPv4Gateway { get; internal set; }

        public string DHCPStaticRoute { get; internal set; }

        public string DHCPv4WINSServer { get; internal set; }

        public string RegisterWINSServer { get; internal set; }

        public string InterfaceType { get; internal set; }

        public string NICEnabled { get; internal set; }

        public string LinkSpeedMbps { get; internal set; }

        public string FullDuplex { get; internal set; }

        public string FQDN { get; internal set; }

        public string PermanentMACAddress { get; internal set; }

        public string MACAddress { get; internal set; }

        public string DNSName { get; internal set; }

        public string DomainName { get; internal set; }

        public string SpeedAutoselect { get; internal set; }

        public string PingGatewayOnStartup { get; internal set; }

        public string[] WINSServer { get; internal set; }

        public string VLANEnabled { get; internal set; }

        /// <summary>
        /// Nullable, so an absent VLAN ID stays null and is kept apart from an ID of 0.
        /// </summary>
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


    public class IPv4StaticRoute
    {
        public string Destination { get; internal set; }

        public string SubnetMask { get; internal set; }

        public string Gateway { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
