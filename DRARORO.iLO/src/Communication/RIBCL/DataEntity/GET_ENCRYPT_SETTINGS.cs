/*
 * Maps the key manager settings reply onto objects. Each property reads, by its own name, a child
 * element of GET_ENCRYPT_SETTINGS, and that element's VALUE attribute lands in a GLOBAL_SETTING. A
 * setting the reply leaves out stays null, so callers must check each one before reading VALUE.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Key manager settings reply: one element per setting, its text in a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_ENCRYPT_SETTINGS
    {
        /// <summary>
        /// Element names come from the property names, so renaming a property here changes which
        /// element it reads; ports and flags stay text as sent.
        /// </summary>
        public GLOBAL_SETTING ESKM_GRP_NAME { get; set; }
        public GLOBAL_SETTING ESKM_ACC_NAME { get; set; }
        public GLOBAL_SETTING ENABLE_REDUNDANCY { get; set; }
        public GLOBAL_SETTING ESKM_CERT_NAME { get; set; }
        public GLOBAL_SETTING ESKM_CERT_ISSUER { get; set; }
        public GLOBAL_SETTING ESKM_CERT_SUB { get; set; }
        public GLOBAL_SETTING ESKM_PRIMARY_SERVER_ADDRESS { get; set; }
        public GLOBAL_SETTING ESKM_PRIMARY_SERVER_PORT { get; set; }
        public GLOBAL_SETTING ESKM_SECONDARY_SERVER_ADDRESS { get; set; }
        public GLOBAL_SETTING ESKM_SECONDARY_SERVER_PORT { get; set; }
    }
}
