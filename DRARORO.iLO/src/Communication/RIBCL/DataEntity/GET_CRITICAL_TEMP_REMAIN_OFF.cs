/*
 * The root element, named after the class, holds one CRITICAL_TEMP_REMAIN_OFF child. That child's
 * VALUE attribute is kept as an unparsed string.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Critical temperature action reply.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_CRITICAL_TEMP_REMAIN_OFF
    {
        public CRITICAL_TEMP_REMAIN_OFF CRITICAL_TEMP_REMAIN_OFF { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CRITICAL_TEMP_REMAIN_OFF
    {
        /// <summary>
        /// A child element without the attribute leaves VALUE null.
        /// </summary>
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
