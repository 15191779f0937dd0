using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// SMH FQDN reply: the name sits in the VALUE attribute of the root.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SMH_FQDN
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
