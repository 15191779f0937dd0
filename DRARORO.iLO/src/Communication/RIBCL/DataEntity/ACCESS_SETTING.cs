using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The access settings replies (global, SNMP, server name and FQDN) under the root the cmdlet wraps them in.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ACCESS_SETTING
    {
        public GET_GLOBAL_SETTINGS GET_GLOBAL_SETTINGS { get; set; }
        public GET_SNMP_IM_SETTINGS GET_SNMP_IM_SETTINGS { get; set; }
        public GLOBAL_SETTING SERVER_FQDN { get; set; }
        public SERVER_NAME SERVER_NAME { get; set; }
    }
}
