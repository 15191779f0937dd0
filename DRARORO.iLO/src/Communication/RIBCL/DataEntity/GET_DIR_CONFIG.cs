using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The directory configuration reply. The numbered DIR_USER_CONTEXT_n start tags are renamed to
    /// DIR_USER_CONTEXT before deserializing, so the contexts bind as one repeated element.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "GET_DIR_CONFIG", Namespace = "", IsNullable = false)]
    public class GET_DIR_CONFIG
    {
        public DIR_VALUE DIR_AUTHENTICATION_ENABLED { get; set; }
        public DIR_VALUE DIR_LOCAL_USER_ACCT { get; set; }
        public DIR_VALUE DIR_SERVER_ADDRESS { get; set; }
        public DIR_VALUE DIR_SERVER_PORT { get; set; }
        public DIR_VALUE DIR_OBJECT_DN { get; set; }
        public DIR_VALUE DIR_ENABLE_GRP_ACCT { get; set; }
        public DIR_VALUE DIR_GENERIC_LDAP_ENABLED { get; set; }
        [XmlElement("DIR_USER_CONTEXT")]
        public USER_CONTEXT[] UserContextInfo { get; set; }
        public DIR_VALUE DIR_GRPACCT1_NAME { get; set; }
        public DIR_VALUE DIR_GRPACCT1_PRIV { get; set; }
        public DIR_VALUE DIR_GRPACCT1_SID { get; set; }
        public DIR_VALUE DIR_GRPACCT2_NAME { get; set; }
        public DIR_VALUE DIR_GRPACCT2_PRIV { get; set; }
        public DIR_VALUE DIR_GRPACCT2_SID { get; set; }
        public DIR_VALUE DIR_GRPACCT3_NAME { get; set; }
        public DIR_VALUE DIR_GRPACCT3_PRIV { get; set; }
        public DIR_VALUE DIR_GRPACCT3_SID { get; set; }
        public DIR_VALUE DIR_GRPACCT4_NAME { get; set; }
        public DIR_VALUE DIR_GRPACCT4_PRIV { get; set; }
        public DIR_VALUE DIR_GRPACCT4_SID { get; set; }
        public DIR_VALUE DIR_GRPACCT5_NAME { get; set; }
        public DIR_VALUE DIR_GRPACCT5_PRIV { get; set; }
        public DIR_VALUE DIR_GRPACCT5_SID { get; set; }
        public DIR_VALUE DIR_GRPACCT6_NAME { get; set; }
        public DIR_VALUE DIR_GRPACCT6_PRIV { get; set; }
        public DIR_VALUE DIR_GRPACCT6_SID { get; set; }
    }

    /// <summary>
    /// A directory reply element whose text sits in a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DIR_VALUE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    /// <summary>
    /// One user context; the VALUE attribute binds to UserContext, the name the output uses.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class USER_CONTEXT
    {
        [XmlAttribute("VALUE")]
        public string UserContext { get; set; }
        /// <summary>
        /// Set after mapping. Present so that the map does not make UserContextIndex from
        /// UserContext.Index(), the LINQ method the runtime has on strings.
        /// </summary>
        [XmlIgnore]
        public int? UserContextIndex { get; set; }
    }
}
