/*
 * Maps the TPM status reply onto objects: the supported, present, enabled, module type and module
 * version elements are each read into a class of the same name that holds only a VALUE attribute
 * as text. The five classes have one shape, and the element matched comes from the property name,
 * so the separate types make no difference to parsing.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class GET_TPM_STATUS
    {
        /// <summary>
        /// A missing element leaves its property null, so check before reading VALUE.
        /// </summary>
        public TPM_SUPPORTED TPM_SUPPORTED { get; set; }
        public TPM_PRESENT TPM_PRESENT { get; set; }
        public TPM_ENABLED TPM_ENABLED { get; set; }
        public TRUSTED_MODULE_TYPE TRUSTED_MODULE_TYPE { get; set; }
        public TRUSTED_MODULE_VERSION TRUSTED_MODULE_VERSION { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TPM_SUPPORTED
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TPM_PRESENT
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TPM_ENABLED
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TRUSTED_MODULE_TYPE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TRUSTED_MODULE_VERSION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
