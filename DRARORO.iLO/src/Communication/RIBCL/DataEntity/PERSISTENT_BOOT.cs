/*
 * Maps the persistent boot order reply onto objects: each DEVICE child becomes one
 * PERSISTENT_BOOT_DEVICE in the array, kept in document order, with its two attributes read as
 * text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Persistent boot order reply: one DEVICE per boot entry, in boot order.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class PERSISTENT_BOOT
    {
        [XmlElement("DEVICE")]
        public PERSISTENT_BOOT_DEVICE[] DEVICE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PERSISTENT_BOOT_DEVICE
    {
        /// <summary>
        /// The attribute name comes from the property, so it matches value in lower case exactly.
        /// </summary>
        [XmlAttribute()]
        public string value { get; set; }

        [XmlAttribute()]
        public string DESCRIPTION { get; set; }
    }
}
