using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Enclosure manager reply. The members carry the names of the output object, which is mapped
    /// from it by name; each value is the text of its element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class GET_OA_INFO
    {
        [XmlElement("IPADDRESS")]
        public string OAIPv4Address { get; set; }
        [XmlElement("IPV6ADDRESS")]
        public string[] OAIPv6Address { get; set; }
        [XmlElement("MACADDRESS")]
        public string MACAddress { get; set; }
        [XmlElement("RACK")]
        public string Rack { get; set; }
        [XmlElement("ENCLOSURE")]
        public string Enclosure { get; set; }
        [XmlElement("LOCATION")]
        public int Location { get; set; }
        [XmlElement("SYSTEM_HEALTH")]
        public int SystemHealth { get; set; }
        [XmlElement("UID_STATUS")]
        public string UIDStatus { get; set; }
    }
}
