/*
 * Maps the SD card status reply onto objects: the SDCARD_STATUS child element fills SDCard, and
 * its VALUE attribute fills State, so the C# names differ from the XML names they bind to.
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
    public class GET_SDCARD_STATUS
    {
        [XmlElement("SDCARD_STATUS")]
        public SDCARD_STATUS SDCard { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SDCARD_STATUS
    {
        [XmlAttribute("VALUE")]
        public string State { get; set; }
    }
}
