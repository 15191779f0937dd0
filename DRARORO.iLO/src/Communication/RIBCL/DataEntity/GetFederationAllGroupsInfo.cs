/*
 * Reads a list of federation groups and their privileges from a reply whose root element is
 * GET_FEDERATION_ALL_GROUPS_INFO. Each FEDERATION_GROUP child becomes one FEDERATION_GROUP object.
 * Each element inside a group becomes a wrapper class holding that element's VALUE attribute as
 * text. Below the root list no property carries an XmlElement attribute, so XmlSerializer matches
 * child elements by property name, and renaming a property changes the XML name it reads.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class GET_FEDERATION_ALL_GROUPS_INFO
    {

        private FEDERATION_GROUP[] fEDERATION_GROUPField;

        /// <summary>
        /// Filled with one entry per FEDERATION_GROUP child, in document order. Because XmlElement
        /// sits on the array, there is no wrapping element around the groups.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FEDERATION_GROUP")]
        public FEDERATION_GROUP[] FEDERATION_GROUP
        {
            get
            {
                return this.fEDERATION_GROUPField;
            }
            set
            {
                this.fEDERATION_GROUPField = value;
            }
        }
    }
    /// <summary>
    /// One group: a name plus six privilege wrappers. A wrapper is null when its element is missing
    /// from that group, so a group that sends only GROUP_NAME leaves the other six null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class FEDERATION_GROUP
    {

        private GROUP_NAME gROUP_NAMEField;

        private ADMIN_PRIV aDMIN_PRIVField;

        private REMOTE_CONS_PRIV rEMOTE_CONS_PRIVField;

        private RESET_SERVER_PRIV rESET_SERVER_PRIVField;

        private VIRTUAL_MEDIA_PRIV vIRTUAL_MEDIA_PRIVField;

        private CONFIG_ILO_PRIV cONFIG_ILO_PRIVField;

        private LOGIN_PRIV lOGIN_PRIVField;


        /// <summary>
        /// There is no attribute here, so XmlSerializer uses the property name GROUP_NAME as the
        /// element name. The upper-case spelling must stay exactly as it is for the reply to bind.
        /// </summary>
        public GROUP_NAME GROUP_NAME
        {
            get
            {
                return this.gROUP_NAMEField;
            }
            set
            {
                this.gROUP_NAMEField = value;
            }
        }

        /// <summary>
        /// The privilege properties follow the same naming rule as GROUP_NAME: each binds to the
        /// child element spelled like the property.
        /// </summary>
        public ADMIN_PRIV ADMIN_PRIV
        {
            get
            {
                return this.aDMIN_PRIVField;
            }
            set
            {
                this.aDMIN_PRIVField = value;
            }
        }

        public REMOTE_CONS_PRIV REMOTE_CONS_PRIV
        {
            get
            {
                return this.rEMOTE_CONS_PRIVField;
            }
            set
            {
                this.rEMOTE_CONS_PRIVField = value;
            }
        }

        public RESET_SERVER_PRIV RESET_SERVER_PRIV
        {
            get
            {
                return this.rESET_SERVER_PRIVField;
            }
            set
            {
                this.rESET_SERVER_PRIVField = value;
            }
        }

        public VIRTUAL_MEDIA_PRIV VIRTUAL_MEDIA_PRIV
        {
            get
            {
                return this.vIRTUAL_MEDIA_PRIVField;
            }
            set
            {
                this.vIRTUAL_MEDIA_PRIVField = value;
            }
        }

       

        /// <summary>
        /// Read from the CONFIG_ILO_PRIV child element, again matched by property name.
        /// </summary>
        public CONFIG_ILO_PRIV CONFIG_ILO_PRIV
        {
            get
            {
                return this.cONFIG_ILO_PRIVField;
            }
            set
            {
                this.cONFIG_ILO_PRIVField = value;
            }
        }
        
        public LOGIN_PRIV LOGIN_PRIV
        {
            get
            {
                return this.lOGIN_PRIVField;
            }
            set
            {
                this.lOGIN_PRIVField = value;
            }
        }
    }

    /// <summary>
    /// The group's name arrives in the VALUE attribute of GROUP_NAME. It stays null when the
    /// element is present without that attribute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class GROUP_NAME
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
    /// The privilege classes from here on share one shape: a single VALUE attribute stored as the
    /// exact text sent. It is not converted to bool, so tests against it must match the reply's
    /// spelling and case.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class ADMIN_PRIV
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
    public class REMOTE_CONS_PRIV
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
    public class RESET_SERVER_PRIV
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
    public class VIRTUAL_MEDIA_PRIV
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
    public class CONFIG_ILO_PRIV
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
    /// LOGIN_PRIV follows the same pattern. A VALUE attribute that is absent leaves null even when
    /// the element itself is present.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class LOGIN_PRIV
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
}
