/*
 * Maps the SNMP settings reply onto objects. Every single setting reads the child element named
 * like its property into an SNMP_IM_VALUE, which keeps the VALUE attribute and, where present,
 * VERSION. The three numbered addresses each come with ROCOMMUNITY and TRAPCOMMUNITY elements.
 * User profiles are the one repeated part: every SNMP_USER_PROFILE child becomes an array entry
 * whose own children reuse SNMP_IM_VALUE.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// SNMP settings reply: one child element per setting, its value in a VALUE attribute (trap
    /// communities also carry a VERSION); SNMPv3 users come as repeated SNMP_USER_PROFILE elements.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_SNMP_IM_SETTINGS
    {
        /// <summary>
        /// Absent settings stay null, and all values, the ports included, are strings as sent.
        /// </summary>
        public SNMP_IM_VALUE SNMP_ACCESS { get; set; }
        public SNMP_IM_VALUE SNMP_PORT { get; set; }
        public SNMP_IM_VALUE SNMP_TRAP_PORT { get; set; }
        public SNMP_IM_VALUE SNMP_V3_ENGINE_ID { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_1 { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_1_ROCOMMUNITY { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_1_TRAPCOMMUNITY { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_2 { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_2_ROCOMMUNITY { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_2_TRAPCOMMUNITY { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_3 { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_3_ROCOMMUNITY { get; set; }
        public SNMP_IM_VALUE SNMP_ADDRESS_3_TRAPCOMMUNITY { get; set; }
        public SNMP_IM_VALUE SNMP_SYS_CONTACT { get; set; }
        public SNMP_IM_VALUE SNMP_SYS_LOCATION { get; set; }
        public SNMP_IM_VALUE SNMP_SYSTEM_ROLE { get; set; }
        public SNMP_IM_VALUE SNMP_SYSTEM_ROLE_DETAIL { get; set; }
        public SNMP_IM_VALUE AGENTLESS_MANAGEMENT_ENABLE { get; set; }
        public SNMP_IM_VALUE RIB_TRAPS { get; set; }
        public SNMP_IM_VALUE OS_TRAPS { get; set; }
        public SNMP_IM_VALUE COLD_START_TRAP_BROADCAST { get; set; }
        public SNMP_IM_VALUE SNMP_V1_TRAPS { get; set; }
        public SNMP_IM_VALUE TRAP_SOURCE_IDENTIFIER { get; set; }
        public SNMP_IM_VALUE WEB_AGENT_IP_ADDRESS { get; set; }
        public SNMP_IM_VALUE CIM_SECURITY_MASK { get; set; }

        /// <summary>
        /// XmlElement with no wrapper means the profiles sit directly under GET_SNMP_IM_SETTINGS,
        /// mixed with the single settings, and become one array entry per element in document
        /// order.
        /// </summary>
        [XmlElement("SNMP_USER_PROFILE")]
        public SNMP_USER_PROFILE[] SNMP_USER_PROFILE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SNMP_IM_VALUE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }

        /// <summary>
        /// Stays null on any element without a VERSION attribute; the same class serves every
        /// setting, so a missing version cannot be told apart from an element that never has one.
        /// </summary>
        [XmlAttribute()]
        public string VERSION { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SNMP_USER_PROFILE
    {
        /// <summary>
        /// Kept as a string, so the profiles' order comes from the document, not from a parsed
        /// index.
        /// </summary>
        [XmlAttribute()]
        public string INDEX { get; set; }

        public SNMP_IM_VALUE SECURITY_NAME { get; set; }
        public SNMP_IM_VALUE AUTHN_PROTOCOL { get; set; }
        public SNMP_IM_VALUE PRIVACY_PROTOCOL { get; set; }
    }
}
