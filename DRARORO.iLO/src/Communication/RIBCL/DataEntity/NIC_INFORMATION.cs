using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// One controller interface of the NICINFO the NIC readers rebuild from the NIC_INFORMATION
    /// section; every field is an element whose text sits in its VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class INTERFACE
    {
        public NIC_VALUE NETWORK_PORT { get; set; }
        public NIC_VALUE PORT_DESCRIPTION { get; set; }
        public NIC_VALUE LOCATION { get; set; }
        public IP_ADDRESS IP_ADDRESS { get; set; }
        public MAC_ADDRESS MAC_ADDRESS { get; set; }
        public STATUS STATUS { get; set; }
    }

    /// <summary>
    /// One adapter: its name and its ports, as the NIC readers group them.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class NETWORK_ADAPTER
    {
        public NIC_VALUE NAME { get; set; }
        public PORTS PORTS { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PORTS
    {
        [XmlElement("PORT")]
        public PORT[] PORT { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PORT
    {
        public NIC_VALUE NETWORK_PORT { get; set; }
        public NIC_VALUE LOCATION { get; set; }
        public IP_ADDRESS IP_ADDRESS { get; set; }
        public MAC_ADDRESS MAC_ADDRESS { get; set; }
        public STATUS STATUS { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class NIC_VALUE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
