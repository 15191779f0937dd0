/*
 * Maps the single sign-on settings reply onto objects. TRUST_MODE is read once, while USER_ROLE,
 * OPERATOR_ROLE, ADMINISTRATOR_ROLE and SSO_SERVER may each repeat directly under the root and are
 * gathered into arrays in document order. Role privileges and server records are read from
 * attributes, and the C# member names differ from the XML names they bind to.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // Single sign-on settings reply: each role element carries one privilege flag.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_SSO_SETTINGS
    {
        [XmlElement("TRUST_MODE")]
        public TRUST_MODE TrustMode { get; set; }

        [XmlElement("USER_ROLE")]
        public Privilege[] UserRole { get; set; }

        [XmlElement("OPERATOR_ROLE")]
        public Privilege[] OperatorRole { get; set; }

        [XmlElement("ADMINISTRATOR_ROLE")]
        public Privilege[] AdministratorRole { get; set; }

        [XmlElement("SSO_SERVER")]
        public SSO_SERVER[] SSOServer { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TRUST_MODE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Privilege
    {
        /// <summary>
        /// Each privilege binds to a fixed attribute name, so renaming a property leaves the XML
        /// unchanged. Note the pairings, such as ADMIN_PRIV into UserConfigPrivilege and
        /// RESET_SERVER_PRIV into VirtualPowerAndResetPrivilege; a role element without an
        /// attribute leaves that property null.
        /// </summary>
        [XmlAttribute("LOGIN_PRIV")]
        public string LoginPrivilege { get; set; }

        [XmlAttribute("REMOTE_CONS_PRIV")]
        public string RemoteConsolePrivilege { get; set; }

        [XmlAttribute("RESET_SERVER_PRIV")]
        public string VirtualPowerAndResetPrivilege { get; set; }

        [XmlAttribute("VIRTUAL_MEDIA_PRIV")]
        public string VirtualMediaPrivilege { get; set; }

        [XmlAttribute("CONFIG_ILO_PRIV")]
        public string iLOConfigPrivilege { get; set; }

        [XmlAttribute("ADMIN_PRIV")]
        public string UserConfigPrivilege { get; set; }
    }

    // A trusted server record: a certificate with its details, or only a name as the element text.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SSO_SERVER
    {
        /// <summary>
        /// A missing INDEX leaves 0, and text that is not an integer makes the whole
        /// deserialization throw.
        /// </summary>
        [XmlAttribute("INDEX")]
        public int Index { get; set; }

        [XmlAttribute("ISSUED_TO")]
        public string IssuedTo { get; set; }

        [XmlAttribute("ISSUED_BY")]
        public string IssuedBy { get; set; }

        [XmlAttribute("VALID_FROM")]
        public string ValidFrom { get; set; }

        [XmlAttribute("VALID_UNTIL")]
        public string ValidUntil { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
