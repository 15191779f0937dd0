/*
 * Reads hot key settings from a reply rooted at GET_HOTKEY_CONFIG. Each key from CTRL_T to CTRL_Y
 * is a child element named after its property. XmlSerializer stores that element's VALUE attribute
 * as text in a wrapper class of the same name. The six wrappers are alike apart from their names,
 * and no value is checked or converted.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// XmlRoot gives no ElementName, so the root element name is the class name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class GET_HOTKEY_CONFIG
    {

        /// <summary>
        /// Each field stays null when the reply has no element for that key.
        /// </summary>
        private CTRL_T cTRL_TField;

        private CTRL_U cTRL_UField;

        private CTRL_V cTRL_VField;

        private CTRL_W cTRL_WField;

        private CTRL_X cTRL_XField;

        private CTRL_Y cTRL_YField;

        /// <summary>
        /// Without XmlElement the property name is the element name, so changing the CTRL_ spelling
        /// or case stops the reply from binding.
        /// </summary>
        public CTRL_T CTRL_T
        {
            get
            {
                return this.cTRL_TField;
            }
            set
            {
                this.cTRL_TField = value;
            }
        }

        public CTRL_U CTRL_U
        {
            get
            {
                return this.cTRL_UField;
            }
            set
            {
                this.cTRL_UField = value;
            }
        }

        public CTRL_V CTRL_V
        {
            get
            {
                return this.cTRL_VField;
            }
            set
            {
                this.cTRL_VField = value;
            }
        }

        public CTRL_W CTRL_W
        {
            get
            {
                return this.cTRL_WField;
            }
            set
            {
                this.cTRL_WField = value;
            }
        }

        public CTRL_X CTRL_X
        {
            get
            {
                return this.cTRL_XField;
            }
            set
            {
                this.cTRL_XField = value;
            }
        }

        public CTRL_Y CTRL_Y
        {
            get
            {
                return this.cTRL_YField;
            }
            set
            {
                this.cTRL_YField = value;
            }
        }
    }

    /// <summary>
    /// The key setting is the raw VALUE text. An element present without VALUE leaves null, and an
    /// empty VALUE leaves an empty string, so both cases need handling wherever the text is shown
    /// or sent back.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class CTRL_T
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
    public class CTRL_U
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
    public class CTRL_V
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
    /// CTRL_W, like the others, keeps whatever text the reply holds, including text that is not a
    /// known key sequence.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class CTRL_W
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
    public class CTRL_X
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
    /// CTRL_Y is the last hot key wrapper, and its VALUE is handled exactly like CTRL_T's.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class CTRL_Y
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
