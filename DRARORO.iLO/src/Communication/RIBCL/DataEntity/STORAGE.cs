/*
 * XML binding classes for a storage reply, read and written through XmlSerializer. A CONTROLLER
 * holds its own status fields, any number of DRIVE_ENCLOSURE and LOGICAL_DRIVE entries, and each
 * LOGICAL_DRIVE holds its own PHYSICAL_DRIVE entries. Most leaf classes carry one string VALUE
 * taken from an attribute, so a caller reads for example controller.FW_VERSION.VALUE, and an
 * element missing from the reply leaves that property null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Maps an element whose only mapped child is STATUS; any other child elements are not bound to
    /// a property.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DISCOVERY_STATUS
    {
        public STATUS STATUS { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CONTROLLER
    {
        public LABEL LABEL { get; set; }
        public STATUS STATUS { get; set; }
        public CONTROLLER_STATUS CONTROLLER_STATUS { get; set; }
        public SERIAL_NUMBER SERIAL_NUMBER { get; set; }
        public MODEL MODEL { get; set; }
        public FW_VERSION FW_VERSION { get; set; }
        public CACHE_MODULE_STATUS CACHE_MODULE_STATUS { get; set; }
        public CACHE_MODULE_SERIAL_NUM CACHE_MODULE_SERIAL_NUM { get; set; }
        public CACHE_MODULE_MEMORY CACHE_MODULE_MEMORY { get; set; }
        public ENCRYPTION_STATUS ENCRYPTION_STATUS { get; set; }
        public ENCRYPTION_CSP_STATUS ENCRYPTION_CSP_STATUS { get; set; }
        public ENCRYPTION_SELF_TEST_STATUS ENCRYPTION_SELF_TEST_STATUS { get; set; }
        /// <summary>
        /// Because the XmlElement name is given, each DRIVE_ENCLOSURE child sitting directly under
        /// the controller becomes one array entry with no wrapping list element; for example, two
        /// such sibling elements give an array of length two.
        /// </summary>
        [XmlElement("DRIVE_ENCLOSURE")]
        public DRIVE_ENCLOSURE[] DRIVE_ENCLOSURE { get; set; }
        /// <summary>
        /// Logical drives use the same flat mapping, and each entry carries its own PHYSICAL_DRIVE
        /// array.
        /// </summary>
        [XmlElement("LOGICAL_DRIVE")]
        public LOGICAL_DRIVE[] LOGICAL_DRIVE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DRIVE_ENCLOSURE
    {
        public LABEL LABEL { get; set; }
        public STATUS STATUS { get; set; }
        /// <summary>
        /// This is a single object, not an array, so the enclosure's drive bay is read from one
        /// DRIVE_BAY element.
        /// </summary>
        public DRIVE_BAY DRIVE_BAY { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class LOGICAL_DRIVE
    {
        public LABEL LABEL { get; set; }
        public STATUS STATUS { get; set; }
        public CAPACITY CAPACITY { get; set; }
        public FAULT_TOLERANCE FAULT_TOLERANCE { get; set; }
        public LOGICAL_DRIVE_TYPE LOGICAL_DRIVE_TYPE { get; set; }
        public ENCRYPTION_STATUS ENCRYPTION_STATUS { get; set; }
        /// <summary>
        /// Physical drives are listed under the logical drive they belong to, so reaching a drive
        /// means walking from the controller to the logical drive and then into this array.
        /// </summary>
        [XmlElement("PHYSICAL_DRIVE")]
        public PHYSICAL_DRIVE[] PHYSICAL_DRIVE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PHYSICAL_DRIVE
    {
        public LABEL LABEL { get; set; }
        public STATUS STATUS { get; set; }
        public SERIAL_NUMBER SERIAL_NUMBER { get; set; }
        public MODEL MODEL { get; set; }
        public CAPACITY CAPACITY { get; set; }
        /// <summary>
        /// MARKETING_CAPACITY is a separate value from CAPACITY, and neither is parsed as a number
        /// here.
        /// </summary>
        public MARKETING_CAPACITY MARKETING_CAPACITY { get; set; }
        public FW_VERSION FW_VERSION { get; set; }
        public DRIVE_CONFIGURATION DRIVE_CONFIGURATION { get; set; }
        public ENCRYPTION_STATUS ENCRYPTION_STATUS { get; set; }
        public MEDIA_TYPE MEDIA_TYPE { get; set; }
    }

    /// <summary>
    /// Every class from here down follows the same leaf pattern: the value lives in the VALUE
    /// attribute, so &lt;CONTROLLER_STATUS VALUE="OK"/&gt; gives VALUE "OK", and any element text
    /// is not mapped.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CONTROLLER_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FW_VERSION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CACHE_MODULE_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CACHE_MODULE_SERIAL_NUM
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CACHE_MODULE_MEMORY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ENCRYPTION_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ENCRYPTION_CSP_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ENCRYPTION_SELF_TEST_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DRIVE_BAY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FAULT_TOLERANCE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class LOGICAL_DRIVE_TYPE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MARKETING_CAPACITY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DRIVE_CONFIGURATION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEDIA_TYPE
    {
        /// <summary>
        /// VALUE is kept as a raw string, so comparing it with expected media names is left to the
        /// code that reads this object.
        /// </summary>
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
