/*
 * Reads a host data reply rooted at GET_HOST_DATA into a list of SMBIOS records, all filled by
 * XmlSerializer. Each record has a numeric TYPE, optional B64_DATA text and a list of NAME/VALUE
 * fields.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute( ElementName = "GET_HOST_DATA")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class HostData
    {
        /// <summary>
        /// Repeated SMBIOS_RECORD children map straight into this array in reply order, with no
        /// wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SMBIOS_RECORD")]
        public SMBIOS_RECORD[] SMBIOSRecord
        {
            get; set;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class SMBIOS_RECORD
    {
        [System.Xml.Serialization.XmlElementAttribute("FIELD")]
        public FIELD[] Field
        {
            get;
            set;
        }

        /// <summary>
        /// A missing TYPE leaves 0, and non-integer text makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("TYPE")]
        public int Type
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as the attribute text; these types do not decode it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("B64_DATA")]
        public string B64Data
        {
            get;
            set;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class FIELD
    {
        /// <summary>
        /// Name and Value are both text. Several FIELD entries in one record may share a NAME, and
        /// all of them are kept, in order.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("NAME")]
        public string Name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute("VALUE")]
        public string Value
        {
            get;
            set;
        }
    }


}
