using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Virtual media status of one device, all in attributes; the members carry the names of the
    /// output's properties.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_VM_STATUS
    {
        [XmlAttribute("DEVICE")]
        public string Device { get; set; }

        [XmlAttribute("VM_APPLET")]
        public string VMApplet { get; set; }

        [XmlAttribute("BOOT_OPTION")]
        public string VMBootOption { get; set; }

        [XmlAttribute("WRITE_PROTECT")]
        public string VMWriteProtect { get; set; }

        [XmlAttribute("IMAGE_INSERTED")]
        public string ImageInserted { get; set; }

        [XmlAttribute("IMAGE_URL")]
        public string ImageURL { get; set; }
    }

    /// <summary>
    /// Status of every device: the GET_VM_STATUS replies under the GET_ALL_VM_STATUS wrapper the
    /// cmdlet adds.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("GET_ALL_VM_STATUS", Namespace = "", IsNullable = false)]
    public class VirtualMediaAllStatus
    {
        [XmlElement("GET_VM_STATUS")]
        public GET_VM_STATUS[] VirtualMediaInformation { get; set; }
    }
}
