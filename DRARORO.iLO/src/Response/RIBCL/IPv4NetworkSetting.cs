/*
 * Holds a RIBCL response's IPv4 network configuration: address, mask and gateway, static routes,
 * DNS and WINS server lists, DHCP options, NIC link details, NIC failover settings, and VLAN and
 * shared NIC port settings. Almost all values are raw strings, flags included, so they keep
 * whatever text the response carried. The five numeric values are nullable ints, so an absent
 * number stays null rather than reading as 0.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class IPv4NetworkSetting : ReturnStatus
    {
        public string IPv4Address { get; internal set; }

        public string IPv4SubnetMask { get; internal set; }

        public string IPv4Gateway { get; internal set; }

        /// <summary>
        /// Static routes are held as IPv4StaticRoute entries, each with destination, mask and
        /// gateway strings.
        /// </summary>
        public IPv4StaticRoute[] IPv4StaticRoute { get; internal set; }

        public string[] DNSServer { get; internal set; }

        public string RegisterDDNSServer { get; internal set; }

        public string DHCPv4DomainName { get; internal set; }

        public string DHCPv4DNSServer { get; internal set; }

        public string DHCPv4Enabled { get; internal set; }

        public string DHCPv4SNTPSetting { get; internal set; }

        public string DHCPv4Gateway { get; internal set; }

        public string DHCPStaticRoute { get; internal set; }

        public string DHCPv4WINSServer { get; internal set; }

        public string RegisterWINSServer { get; internal set; }

        public string InterfaceType { get; internal set; }

        public string NICEnabled { get; internal set; }

        /// <summary>
        /// LinkSpeedMbps is kept as a string, unlike the nullable ints below, so it is not parsed
        /// here.
        /// </summary>
        public string LinkSpeedMbps { get; internal set; }

        public string FullDuplex { get; internal set; }

        public string PermanentMACAddress { get; internal set; }

        public string MACAddress { get; internal set; }

        public string DNSName { get; internal set; }

        public string DomainName { get; internal set; }

        public string SpeedAutoselect { get; internal set; }

        public string PingGatewayOnStartup { get; internal set; }

        public Nullable<int> iLONICAutoDelay { get; internal set; }

        public string iLONICAutoSelect { get; internal set; }

        public Nullable<int> iLONICAutoSNPScan { get; internal set; }

        public string iLONICFailOver { get; internal set; }

        public Nullable<int> iLONICFailOverDelay { get; internal set; }

        /// <summary>
        /// WINSServer, like DNSServer, is an array, so several servers can be held in the order
        /// filled.
        /// </summary>
        public string[] WINSServer { get; internal set; }

        public string VLANEnabled { get; internal set; }

        public Nullable<int> VLANID { get; internal set; }

        public string SNPNICSetting { get; internal set; }

        public Nullable<int> SNPPort { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
