/*
 * Boot mode replies are read with XmlSerializer: the Boot_Mode root holds three child elements,
 * and each binds to the same BOOT_MODE_REPLY class. That reply keeps its text one level deeper, in
 * the VALUE attribute of a BOOT_MODE or SUPPORTED_BOOT_MODE child.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Boot mode replies (current, pending, supported) under the Boot_Mode wrapper the cmdlet adds.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Boot_Mode
    {
        public BOOT_MODE_REPLY GET_CURRENT_BOOT_MODE { get; set; }
        public BOOT_MODE_REPLY GET_PENDING_BOOT_MODE { get; set; }
        public BOOT_MODE_REPLY GET_SUPPORTED_BOOT_MODE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class BOOT_MODE_REPLY
    {
        /// <summary>
        /// Each reply fills only the child it actually contains; the other stays null.
        /// </summary>
        public BOOT_MODE_VALUE BOOT_MODE { get; set; }
        public BOOT_MODE_VALUE SUPPORTED_BOOT_MODE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class BOOT_MODE_VALUE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
