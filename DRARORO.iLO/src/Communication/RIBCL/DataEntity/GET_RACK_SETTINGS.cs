/*
 * Maps the rack settings reply onto objects: the rack name, enclosure name, serial number, type,
 * UUID and bay each come as a child element whose VALUE attribute RACK_SETTING keeps as text. A
 * missing element leaves its property null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class GET_RACK_SETTINGS
    {
        public RACK_SETTING RACK_NAME { get; set; }
        public RACK_SETTING ENCLOSURE_NAME { get; set; }
        public RACK_SETTING ENCLOSURE_SN { get; set; }
        public RACK_SETTING ENCLOSURE_TYPE { get; set; }
        public RACK_SETTING ENCLOSURE_UUID { get; set; }
        public RACK_SETTING BAY { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class RACK_SETTING
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
