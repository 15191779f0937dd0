/*
 * Maps one local user reply onto an object: the names and privilege flags are all attributes of
 * the root element, mapped onto properties with different C# names. A missing attribute leaves its
 * property null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // One local user account; every value is an attribute of the GET_USER element.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_USER
    {
        [XmlAttribute("USER_NAME")]
        public string UserName { get; set; }

        [XmlAttribute("USER_LOGIN")]
        public string LoginName { get; set; }

        /// <summary>
        /// ADMIN_PRIV binds to UserConfigPrivilege, the same pairing the SSO Privilege class uses.
        /// </summary>
        [XmlAttribute("ADMIN_PRIV")]
        public string UserConfigPrivilege { get; set; }

        [XmlAttribute("REMOTE_CONS_PRIV")]
        public string RemoteConsolePrivilege { get; set; }

        [XmlAttribute("RESET_SERVER_PRIV")]
        public string VirtualPowerAndResetPrivilege { get; set; }

        [XmlAttribute("VIRTUAL_MEDIA_PRIV")]
        public string VirtualMediaPrivilege { get; set; }

        [XmlAttribute("CONFIG_ILO_PRIV")]
        public string iLOConfigPrivilege { get; set; }
    }
}
