/*
 * Maps the global settings reply onto objects. Each property reads the child element named exactly
 * like it, and GLOBAL_SETTING holds that element's VALUE attribute. Flags, ports, counts and
 * timeouts all stay strings, so any conversion happens in the caller. GLOBAL_SETTING is also the
 * value type of the key manager settings, and this class is nested inside the SNTP settings root,
 * so a change to either type reaches those replies too.
 */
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
        /// <summary>
        /// A setting missing from the reply leaves its property null, so reading VALUE needs a null
        /// check first; element names are case sensitive and must match these property names
        /// exactly.
        /// </summary>
        public GLOBAL_SETTING ALERTMAIL_EMAIL_ADDRESS { get; set; }
        public GLOBAL_SETTING ALERTMAIL_ENABLE { get; set; }
        public GLOBAL_SETTING ALERTMAIL_SENDER_DOMAIN { get; set; }
        public GLOBAL_SETTING ALERTMAIL_SMTP_PORT { get; set; }
        public GLOBAL_SETTING ALERTMAIL_SMTP_SERVER { get; set; }
        public GLOBAL_SETTING AUTHENTICATION_FAILURES_BEFORE_DELAY { get; set; }
        public GLOBAL_SETTING AUTHENTICATION_FAILURE_DELAY_SECS { get; set; }
        public GLOBAL_SETTING AUTHENTICATION_FAILURE_LOGGING { get; set; }
        public GLOBAL_SETTING ENFORCE_AES { get; set; }
        public GLOBAL_SETTING F8_LOGIN_REQUIRED { get; set; }
        public GLOBAL_SETTING F8_PROMPT_ENABLED { get; set; }
        public GLOBAL_SETTING HTTPS_PORT { get; set; }
        public GLOBAL_SETTING HTTP_PORT { get; set; }
        public GLOBAL_SETTING ILO_FUNCT_ENABLED { get; set; }
        public GLOBAL_SETTING IPMI_DCMI_OVER_LAN_ENABLED { get; set; }
        public GLOBAL_SETTING IPMI_DCMI_OVER_LAN_PORT { get; set; }
        public GLOBAL_SETTING LOCK_CONFIGURATION { get; set; }
        public GLOBAL_SETTING MIN_PASSWORD { get; set; }
        public GLOBAL_SETTING PROPAGATE_TIME_TO_HOST { get; set; }
        public GLOBAL_SETTING RBSU_POST_IP { get; set; }
        public GLOBAL_SETTING REMOTE_CONSOLE_PORT { get; set; }
        public GLOBAL_SETTING REMOTE_SYSLOG_ENABLE { get; set; }
        public GLOBAL_SETTING REMOTE_SYSLOG_PORT { get; set; }
        public GLOBAL_SETTING REMOTE_SYSLOG_SERVER_ADDRESS { get; set; }
        public GLOBAL_SETTING SERIAL_CLI_SPEED { get; set; }
        public GLOBAL_SETTING SERIAL_CLI_STATUS { get; set; }
        public GLOBAL_SETTING SESSION_TIMEOUT { get; set; }
        public GLOBAL_SETTING SNMP_ACCESS_ENABLED { get; set; }
        public GLOBAL_SETTING SNMP_PORT { get; set; }
        public GLOBAL_SETTING SNMP_TRAP_PORT { get; set; }
        public GLOBAL_SETTING SSH_PORT { get; set; }
        public GLOBAL_SETTING SSH_STATUS { get; set; }
        public GLOBAL_SETTING VIRTUAL_MEDIA_PORT { get; set; }
        public GLOBAL_SETTING VSP_LOG_ENABLE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class GLOBAL_SETTING
    {
        /// <summary>
        /// Holds the attribute text as sent, with no trimming or conversion.
        /// </summary>
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
