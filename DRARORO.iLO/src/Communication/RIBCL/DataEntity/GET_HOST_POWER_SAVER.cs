using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Power regulator reply: the mode number in the HOST_POWER_SAVER attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_HOST_POWER_SAVER
    {
        [XmlAttribute()]
        public string HOST_POWER_SAVER { get; set; }
    }
}
