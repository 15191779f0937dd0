/*
 * One firmware entry is bound as three child elements, each holding its text in a VALUE attribute.
 * FIRMWARE_VERSION reuses the leaf class declared with the other reply elements, while name and
 * family get their own classes here. FIRMWARE_INFORMATION collects the entries into its array.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// One firmware entry; the reply numbers them INDEX_1, INDEX_2, ..., which the reader renames INDEX.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FIRMWARE_INFO
    {
        public FIRMWARE_NAME FIRMWARE_NAME { get; set; }
        public FIRMWARE_VERSION FIRMWARE_VERSION { get; set; }
        public FIRMWARE_FAMILY FIRMWARE_FAMILY { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FIRMWARE_NAME
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FIRMWARE_FAMILY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
