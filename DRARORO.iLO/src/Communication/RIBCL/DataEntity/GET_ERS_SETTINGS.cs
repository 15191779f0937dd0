/*
 * Maps the remote support settings reply onto objects: every property reads the child element of
 * the same name, and ERS_VALUE keeps that element's VALUE attribute as a string. Nothing is
 * parsed, so dates, ports and error numbers reach callers as raw text, and any element absent from
 * the reply leaves its property null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Remote support settings reply: one element per setting, its text in a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_ERS_SETTINGS
    {
        /// <summary>
        /// Child elements may come in any order, and ones not declared here are skipped rather than
        /// failing the read.
        /// </summary>
        public ERS_VALUE ERS_AGENT { get; set; }
        public ERS_VALUE ERS_COLLECTION_FREQUENCY { get; set; }
        public ERS_VALUE ERS_CONNECT_MODEL { get; set; }
        public ERS_VALUE ERS_DESTINATION_PORT { get; set; }
        public ERS_VALUE ERS_DESTINATION_URL { get; set; }
        public ERS_VALUE ERS_HPP_USERNAME { get; set; }
        public ERS_VALUE ERS_LAST_TRANSMISSION_DATE { get; set; }
        public ERS_VALUE ERS_LAST_TRANSMISSION_ERRNO { get; set; }
        public ERS_VALUE ERS_LAST_TRANSMISSION_TYPE { get; set; }
        public ERS_VALUE ERS_STATE { get; set; }
        public ERS_VALUE ERS_WEB_PROXY_PORT { get; set; }
        public ERS_VALUE ERS_WEB_PROXY_URL { get; set; }
        public ERS_VALUE ERS_WEB_PROXY_USERNAME { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ERS_VALUE
    {
        /// <summary>
        /// An absent VALUE attribute leaves this null, while an empty one gives an empty string.
        /// </summary>
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
