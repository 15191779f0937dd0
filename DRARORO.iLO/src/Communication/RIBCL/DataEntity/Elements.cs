/*
 * Small XmlSerializer bindings that the rooted reply classes reuse. Leaf classes keep one
 * element's VALUE attribute as an unparsed string. MEMORY_COMPONENT and HEALTH_AT_A_GLANCE group
 * such leaves by child element name. The section classes collect repeated children into arrays.
 * None carries XmlRoot, so each is read only as a child of a rooted reply.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // Reply elements whose text sits in a VALUE attribute.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class LABEL
    {
        /// <summary>
        /// The attribute name comes from the property name; an element without a VALUE attribute
        /// leaves it null.
        /// </summary>
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MODEL
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SERIAL_NUMBER
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CAPACITY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FIRMWARE_VERSION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SERVER_NAME
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUFREQUENCY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUMINIMUM_VOLTAGE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPURANKS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUTECHNOLOGY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SNTP_SERVER
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORY_LOCATION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORY_SIZE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORY_SPEED
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORY_COMPONENT
    {
        /// <summary>
        /// Child element names must match these property names exactly, case included; a missing
        /// child leaves its property null.
        /// </summary>
        public MEMORY_LOCATION MEMORY_LOCATION { get; set; }
        public MEMORY_SIZE MEMORY_SIZE { get; set; }
        public MEMORY_SPEED MEMORY_SPEED { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class HEALTH_STATUS
    {
        /// <summary>
        /// STATUS and REDUNDANCY are read independently, so an element carrying only STATUS leaves
        /// REDUNDANCY null.
        /// </summary>
        [XmlAttribute()]
        public string STATUS { get; set; }
        [XmlAttribute()]
        public string REDUNDANCY { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class HEALTH_AT_A_GLANCE
    {
        /// <summary>
        /// Every subsystem element reuses HEALTH_STATUS, so each is read through the same two
        /// attributes.
        /// </summary>
        public HEALTH_STATUS BIOS_HARDWARE { get; set; }
        public HEALTH_STATUS FANS { get; set; }
        public HEALTH_STATUS TEMPERATURE { get; set; }
        public HEALTH_STATUS POWER_SUPPLIES { get; set; }
        public HEALTH_STATUS BATTERY { get; set; }
        public HEALTH_STATUS PROCESSOR { get; set; }
        public HEALTH_STATUS MEMORY { get; set; }
        public HEALTH_STATUS NETWORK { get; set; }
        public HEALTH_STATUS STORAGE { get; set; }
        public HEALTH_STATUS DRIVE { get; set; }
        public HEALTH_STATUS VRM { get; set; }
    }

    // Sections whose members the cmdlets that read them add.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class STORAGE
    {
        public DISCOVERY_STATUS DISCOVERY_STATUS { get; set; }
        /// <summary>
        /// With XmlElement on an array, each CONTROLLER child directly under STORAGE becomes one
        /// entry, in document order, with no wrapper element around them.
        /// </summary>
        [XmlElement("CONTROLLER")]
        public CONTROLLER[] CONTROLLER { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FIRMWARE_INFORMATION
    {
        /// <summary>
        /// Only children named exactly INDEX bind here; a numbered tag left unrenamed does not
        /// match and the serializer skips it.
        /// </summary>
        [XmlElement("INDEX")]
        public FIRMWARE_INFO[] FirmwareInformation { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ETHERNET_INTERFACE
    {
        /// <summary>
        /// NIC children are bound as INTERFACE objects here, while NETWORK_ADAPTERS binds the same
        /// tag name to NETWORK_ADAPTER, so the parent element decides the class.
        /// </summary>
        [XmlElement("NIC")]
        public INTERFACE[] INTERFACE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class NETWORK_ADAPTERS
    {
        [XmlElement("NIC")]
        public NETWORK_ADAPTER[] NETWORK_ADAPTER { get; set; }
    }
}
