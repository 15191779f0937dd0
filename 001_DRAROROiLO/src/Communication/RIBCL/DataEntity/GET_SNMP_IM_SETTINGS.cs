using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// SNMP and management-agent settings reply: one element per setting, its text in a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_SNMP_IM_SETTINGS
    {
        public GLOBAL_SETTING CIM_SECURITY_MASK { get; set; }
    }
}
