/*
 * Maps the deployment profile list reply onto objects: every PROFILE_DESC child is gathered into
 * ProfileDescriptionList in document order. Each of its six child elements is read into a
 * PROFILE_VALUE holding the VALUE attribute as text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Deployment profile list reply: one PROFILE_DESC per stored profile description.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class PROFILE_DESC_LIST
    {
        [XmlElement("PROFILE_DESC")]
        public PROFILE_DESC[] ProfileDescriptionList { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROFILE_DESC
    {
        /// <summary>
        /// The XmlElement names bind the XML, so the C# names can change without affecting parsing;
        /// an element missing from a profile leaves that property null.
        /// </summary>
        [XmlElement("PROFILE_DESC_NAME")]
        public PROFILE_VALUE ProfileDescriptionName { get; set; }
        [XmlElement("PROFILE_DESCRIPTION")]
        public PROFILE_VALUE ProfileDescription { get; set; }
        [XmlElement("PROFILE_NAME")]
        public PROFILE_VALUE ProfileName { get; set; }
        [XmlElement("PROFILE_SCHEMA")]
        public PROFILE_VALUE ProfileSchema { get; set; }
        [XmlElement("BLOB_NAMESPACE")]
        public PROFILE_VALUE BLOBNamespace { get; set; }
        [XmlElement("BLOB_NAME")]
        public PROFILE_VALUE BLOBName { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROFILE_VALUE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
