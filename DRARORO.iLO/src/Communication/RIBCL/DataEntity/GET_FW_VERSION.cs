/*
 * Holds a firmware version reply read by XmlSerializer. XmlRoot gives no ElementName, so the root
 * element must be named GET_FW_VERSION, the class name, and the three values come from its
 * attributes.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class GET_FW_VERSION
    {

        private decimal firmwareVersionField;

        private string firmwareDateField;

        private string managerTypeField;


        /// <summary>
        /// Parsed as decimal. A missing FIRMWARE_VERSION leaves 0, and non-numeric text makes
        /// deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("FIRMWARE_VERSION")]
        public decimal FirmwareVersion
        {
            get
            {
                return this.firmwareVersionField;
            }
            set
            {
                this.firmwareVersionField = value;
            }
        }

        /// <summary>
        /// Kept as the reply's text and not parsed into a date.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("FIRMWARE_DATE")]
        public string FirmwareDate
        {
            get
            {
                return this.firmwareDateField;
            }
            set
            {
                this.firmwareDateField = value;
            }
        }


        [System.Xml.Serialization.XmlAttributeAttribute("MANAGEMENT_PROCESSOR")]
        public string ManagerType
        {
            get
            {
                return this.managerTypeField;
            }
            set
            {
                this.managerTypeField = value;
            }
        }


    }
}
