/*
 * Network inventory types. NICInfo holds arrays of EthernetInterface and NetworkAdapter records,
 * and each adapter holds Ports and FCPorts arrays. The flags NICEnabled, NICSupportsIPv6 and
 * FullDuplex are strings whose setters turn "true" into "Yes" and "false" into "No", keeping the
 * previous value for anything else. Unlike most properties here, those flag setters and the
 * adapter's StructuredName and UEFIDevicePath setters are public.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class NICInfo : ReturnStatus
    {
        public EthernetInterface[] EthernetInterface { get; internal set; }
        public NetworkAdapter[] NetworkAdapter { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    public class EthernetInterface
    {
        public string Name { get; internal set; }
        public string InterfaceType { get; internal set; }
        public string IPv4Address { get; internal set; }
        public string IPv6Address { get; internal set; }
        public string MACAddress { get; internal set; }
        private string m_NICEnabled;
        /// <summary>
        /// Public setter. The switch has no default, so "True" or null falls through both cases and
        /// m_NICEnabled keeps whatever it held.
        /// </summary>
        public string NICEnabled
        {
            get { return m_NICEnabled; }
            set
            {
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
        /// <summary>
        /// Same mapping as NICEnabled; the getter returns null until "true" or "false" has been
        /// assigned.
        /// </summary>
        public string NICSupportsIPv6
        {
            get { return m_NICSupportsIPv6; }
            set
            {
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
        public Status Status { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    /// <summary>
    /// One adapter with its Ports and FcPorts arrays, either of which is null when never set.
    /// </summary>
    public class NetworkAdapter
    {
        public string Name { get; internal set; }
        public string Id { get; internal set; }
        public string PartNumber { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string Firmware { get; internal set; }
        /// <summary>
        /// Public setters here, unlike the internal ones around them.
        /// </summary>
        public string StructuredName { get; set; }
        public string UEFIDevicePath { get; set; }
        public Ports[] Ports { get; internal set; }
        public FCPorts[] FcPorts { get; internal set; }

        public Status Status { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }
    public class Ports
    {
        public string IPv4Address { get; internal set; }
        public string IPv6Address { get; internal set; }
        public string MacAddress { get; internal set; }
        public string Name { get; internal set; }
        public Status Status { get; internal set; }
        private string m_FullDuplex;
        /// <summary>
        /// "true" stores "Yes" and "false" stores "No"; any other string leaves m_FullDuplex as
        /// before.
        /// </summary>
        public string FullDuplex
        {
            get { return m_FullDuplex; }
            set
            {
                switch (value)
                {
                    case "true":
                        m_FullDuplex = "Yes";
                        break;
                    case "false":
                        m_FullDuplex = "No";
                        break;
                }
                value = m_FullDuplex;
            }
        }
        /// <summary>
        /// Speed and counters are UInt32, so they read 0 when unset and cannot be negative;
        /// SpeedMbps 1000 means 1 Gbit/s.
        /// </summary>
        public UInt32 SpeedMbps { get; internal set; }
        public string UEFIDevicePath { get; internal set; }
        public UInt32 BadReceives { get; internal set; }
        public UInt32 BadTransmits { get; internal set; }
        public UInt32 GoodReceives { get; internal set; }
        public UInt32 GoodTransmits { get; internal set; }
    }
    /// <summary>
    /// One port number with its WWNN and WWPN strings, kept exactly as assigned with no format
    /// check.
    /// </summary>
    public class FCPorts
    {
        public UInt32 PortNumber { get; internal set; }
        public string WWNN { get; internal set; }
        public string WWPN { get; internal set; }
    }
}
