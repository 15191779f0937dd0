using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Persistent mouse and keyboard reply: Y or N in the VALUE attribute of PERSMOUSE_ENABLED.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_PERS_MOUSE_KEYBOARD_ENABLED
    {
        public PERSMOUSE_ENABLED PERSMOUSE_ENABLED { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PERSMOUSE_ENABLED
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
