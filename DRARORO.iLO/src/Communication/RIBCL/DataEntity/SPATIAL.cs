using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Location discovery reply. Each value is the text of its element; the numbers are read as
    /// numbers, so such an element must hold digits or be left out.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SPATIAL
    {
        public string PLATFORM { get; set; }
        public string DISCOVERY_RACK { get; set; }
        public string DISCOVERY_DATA { get; set; }
        public int? TAG_VERSION { get; set; }
        public string RACK_ID { get; set; }
        public string RACK_ID_PN { get; set; }
        public string RACK_cUUID { get; set; }
        public string RACK_DESCRIPTION { get; set; }
        public int? RACK_UHEIGHT { get; set; }
        public int? UPOSITION { get; set; }
        public string ULOCATION { get; set; }
        public string cUUID { get; set; }
        public decimal UHEIGHT { get; set; }
        public int? UOFFSET { get; set; }
        public int? BAY { get; set; }
        public int? DEVICE_UPOSITION { get; set; }
        public string ENCLOSURE_cUUID { get; set; }
        public string ENCLOSURE_SN { get; set; }
    }
}
