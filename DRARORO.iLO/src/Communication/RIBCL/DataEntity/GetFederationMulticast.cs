/*
 * Reads multicast federation settings from a reply whose root element is GET_FEDERATION_MULTICAST.
 * Each setting is a child element named after its property, with its value in a VALUE attribute.
 * XmlSerializer places that value in a one-member wrapper class. Four of the wrappers keep the
 * value as text, and MULTICAST_TTL alone converts it to an int.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// XmlRoot has no ElementName, so the root name comes from the class name, and renaming the
    /// class changes the root element it expects.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class GET_FEDERATION_MULTICAST
    {

        private MULTICAST_FEDERATION_ENABLED mULTICAST_FEDERATION_ENABLEDField;

        private MULTICAST_DISCOVERY_ENABLED mULTICAST_DISCOVERY_ENABLEDField;

        private MULTICAST_ANNOUNCEMENT_INTERVAL mULTICAST_ANNOUNCEMENT_INTERVALField;

        private IPV6_MULTICAST_SCOPE iPV6_MULTICAST_SCOPEField;

        private MULTICAST_TTL mULTICAST_TTLField;

        /// <summary>
        /// These properties have no XmlElement attribute, so each binds to the child element whose
        /// name equals the property name. A missing child leaves the property null.
        /// </summary>
        public MULTICAST_FEDERATION_ENABLED MULTICAST_FEDERATION_ENABLED
        {
            get
            {
                return this.mULTICAST_FEDERATION_ENABLEDField;
            }
            set
            {
                this.mULTICAST_FEDERATION_ENABLEDField = value;
            }
        }

        public MULTICAST_DISCOVERY_ENABLED MULTICAST_DISCOVERY_ENABLED
        {
            get
            {
                return this.mULTICAST_DISCOVERY_ENABLEDField;
            }
            set
            {
                this.mULTICAST_DISCOVERY_ENABLEDField = value;
            }
        }

        public MULTICAST_ANNOUNCEMENT_INTERVAL MULTICAST_ANNOUNCEMENT_INTERVAL
        {
            get
            {
                return this.mULTICAST_ANNOUNCEMENT_INTERVALField;
            }
            set
            {
                this.mULTICAST_ANNOUNCEMENT_INTERVALField = value;
            }
        }

        public IPV6_MULTICAST_SCOPE IPV6_MULTICAST_SCOPE
        {
            get
            {
                return this.iPV6_MULTICAST_SCOPEField;
            }
            set
            {
                this.iPV6_MULTICAST_SCOPEField = value;
            }
        }

        public MULTICAST_TTL MULTICAST_TTL
        {
            get
            {
                return this.mULTICAST_TTLField;
            }
            set
            {
                this.mULTICAST_TTLField = value;
            }
        }
    }

    /// <summary>
    /// Enabled flags are kept as sent. Unlike DIR_KERBEROS_ENABLED, there is no rewording to Yes or
    /// No and no conversion to bool.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class MULTICAST_FEDERATION_ENABLED
    {

        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class MULTICAST_DISCOVERY_ENABLED
    {

        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    /// <summary>
    /// The announcement interval stays a string, so it is not checked as a number. An empty VALUE
    /// is kept as an empty string.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class MULTICAST_ANNOUNCEMENT_INTERVAL
    {

        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    /// <summary>
    /// The scope is kept as the reply's text, with no check against any set of allowed values.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_MULTICAST_SCOPE
    {

        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    /// <summary>
    /// The only numeric wrapper: VALUE is parsed as int, so a non-numeric attribute makes
    /// deserialization of the whole reply fail. An element present without VALUE leaves 0, which
    /// cannot be told apart from a TTL of 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class MULTICAST_TTL
    {

        private int vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }
}
