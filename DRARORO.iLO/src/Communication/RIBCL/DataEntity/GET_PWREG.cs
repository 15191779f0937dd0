using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Power regulator reply; the SNMP power alert is read from its PWRALERT element.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_PWREG
    {
        public PWRALERT PWRALERT { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PWRALERT
    {
        [XmlAttribute()]
        public string TYPE { get; set; }

        [XmlAttribute()]
        public string THRESHOLD { get; set; }

        [XmlAttribute()]
        public string DURATION { get; set; }
    }
}
