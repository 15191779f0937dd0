/*
 * Maps the power readings reply onto objects: the present, average, maximum and minimum readings
 * each come as a child element read into a POWER_READING. Its VALUE and UNIT attributes stay text,
 * so VALUE="45" arrives as the string "45".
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
    public class GET_POWER_READINGS
    {
        public POWER_READING PRESENT_POWER_READING { get; set; }
        public POWER_READING AVERAGE_POWER_READING { get; set; }
        public POWER_READING MAXIMUM_POWER_READING { get; set; }
        public POWER_READING MINIMUM_POWER_READING { get; set; }
    }

    /// <summary>
    /// One reading: the number in VALUE, its unit in UNIT.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class POWER_READING
    {
        /// <summary>
        /// Not converted to a number here.
        /// </summary>
        [XmlAttribute()]
        public string VALUE { get; set; }
        [XmlAttribute()]
        public string UNIT { get; set; }
    }
}
