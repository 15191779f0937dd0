/*
 * Network result: a list of the server's Ethernet interfaces and a list of adapters, each adapter
 * holding its Ports. A Ports entry has the same fields as EthernetInterface except
 * PortDescription, and all values are strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class NICInfo : ReturnStatus
    {
        public EthernetInterface[] EthernetInterface { get; internal set; }

        public NetworkAdapter[] NetworkAdapter { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class EthernetInterface
    {
        public string NetworkPort { get; internal set; }

        public string PortDescription { get; internal set; }

        public string Location { get; internal set; }

        public string IPAddress { get; internal set; }

        public string MACAddress { get; internal set; }

        public string Status { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class NetworkAdapter
    {
        public string Name { get; internal set; }

        /// <summary>
        /// Ports has no ToString override, so object.ToString applies and returns its full type
        /// name.
        /// </summary>
        public Ports[] Ports { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class Ports
    {
        public string NetworkPort { get; internal set; }

        public string Location { get; internal set; }

        public string IPAddress { get; internal set; }

        public string MACAddress { get; internal set; }

        public string Status { get; internal set; }
    }
}
