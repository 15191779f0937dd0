using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL
{
    /// <summary>
    /// Profile apply results reply: one Item per file the last apply handled.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class PROFILE_APPLY_GET_RESULTS
    {
        public Item[] results { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    public class Item
    {
        public string file { get; set; }
        public sbyte @return { get; set; }
        public string message { get; set; }
    }
}
