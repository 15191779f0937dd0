using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Power-on time reply: the minutes sit in the VALUE attribute of the root element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SERVER_POWER_ON_MINUTES
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
