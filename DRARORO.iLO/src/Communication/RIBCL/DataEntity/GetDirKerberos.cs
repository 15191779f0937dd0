/*
 * Reads the Kerberos part of a directory configuration reply. The root element is GET_DIR_CONFIG,
 * and each setting is a child element whose value sits in its VALUE attribute. Each property is
 * therefore a small wrapper object rather than a string. XmlSerializer fills the wrappers, and the
 * enabled flag is reworded to Yes or No as it is set.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The XmlRoot name differs from the class name, so serializing this type writes GET_DIR_CONFIG
    /// and deserializing expects it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "GET_DIR_CONFIG", Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class GET_DIR_KERBEROS
    {
        /// <summary>
        /// Each of these properties is null when its element is absent, so check the wrapper before
        /// reading VALUE.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DIR_KERBEROS_ENABLED")]
            public DIR_KERBEROS_ENABLED DIR_KERBEROS_ENABLED {get;set;}

        [System.Xml.Serialization.XmlElementAttribute("DIR_KERBEROS_REALM")]
            public DIR_KERBEROS_REALM DIR_KERBEROS_REALM {get;set;}

        [System.Xml.Serialization.XmlElementAttribute("DIR_KERBEROS_KDC_ADDRESS")]
        public DIR_KERBEROS_KDC_ADDRESS DIR_KERBEROS_KDC_ADDRESS { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DIR_KERBEROS_KDC_PORT")]
        public DIR_KERBEROS_KDC_PORT DIR_KERBEROS_KDC_PORT { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class DIR_KERBEROS_ENABLED
    {
        string m_VALUE;
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE {
            get {
                return m_VALUE;
            }
            // Runs on every assignment, including during deserialization. Y becomes Yes and N
            // becomes No. Any other text, including lower-case y, an empty string or null, is
            // stored unchanged. Serializing afterwards writes the reworded form.
            set {
                switch (value)
                {
                    case "Y":
                        value = "Yes" ;
                        break;
                    case "N":
                        value = "No";
                        break;
                }
                m_VALUE = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class DIR_KERBEROS_REALM
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class DIR_KERBEROS_KDC_ADDRESS
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class DIR_KERBEROS_KDC_PORT
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE { get; set; }
    }
}
