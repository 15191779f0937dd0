using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// One-time boot reply: the boot target in the VALUE attribute of BOOT_TYPE.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ONE_TIME_BOOT
    {
        public BOOT_TYPE BOOT_TYPE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class BOOT_TYPE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
