using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Global settings reply: one element per setting, its text in a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_GLOBAL_SETTINGS
    {
        public GLOBAL_SETTING ALERTMAIL_EMAIL_ADDRESS { get; set; }
        public GLOBAL_SETTING ALERTMAIL_ENABLE { get; set; }
        public GLOBAL_SETTING ALERTMAIL_SENDER_DOMAIN { get; set; }
        public GLOBAL_SETTING ALERTMAIL_SMTP_PORT { get; set; }
        public GLOBAL_SETTING ALERTMAIL_SMTP_SERVER { get; set; }
        public GLOBAL_SETTING REMOTE_SYSLOG_ENABLE { get; set; }
        public GLOBAL_SETTING REMOTE_SYSLOG_PORT { get; set; }
        public GLOBAL_SETTING REMOTE_SYSLOG_SERVER_ADDRESS { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class GLOBAL_SETTING
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
