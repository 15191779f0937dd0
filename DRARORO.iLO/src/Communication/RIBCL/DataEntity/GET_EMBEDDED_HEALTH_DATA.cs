/*
 * Maps the XML answer to a RIBCL GET_EMBEDDED_HEALTH_DATA request onto a tree of plain classes
 * that XmlSerializer fills. GET_EMBEDDED_HEALTH_DATA is the root, and each of its properties holds
 * one section: fans, temperatures, power, voltage modules, processors, memory and more. Most
 * leaves are small wrapper classes whose one member is a string read from the element's VALUE
 * attribute. If an element is missing from the response, its property stays null, so readers must
 * null-check each level. A few setters change text as it is read: fan and temperature status "Not
 * Installed" becomes "Absent", and DIMM status loses its commas and spaces.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// XmlRoot gives no ElementName, so the root element must be named GET_EMBEDDED_HEALTH_DATA,
    /// like the class, and carry no XML namespace for Deserialize to accept it.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class GET_EMBEDDED_HEALTH_DATA
    {
        /// <summary>
        /// XmlArrayItem means the XML has a FANS wrapper element with one FAN child per fan. With
        /// no wrapper the array stays null, and an empty wrapper gives a zero-length array.
        /// </summary>
        [XmlArrayItem("FAN")]
        public FAN[] FANS { get; set; }
        /// <summary>
        /// Same wrapper pattern: the wrapper takes its name, TEMPERATURE, from the property, and
        /// each TEMP child becomes one array entry.
        /// </summary>
        [XmlArrayItem("TEMP")]
        public TEMP[] TEMPERATURE { get; set; }
        /// <summary>
        /// A single object rather than an array; POWER_SUPPLIES itself declares the repeated SUPPLY
        /// and battery children.
        /// </summary>
        public POWER_SUPPLIES POWER_SUPPLIES { get; set; }
        /// <summary>
        /// The VRM wrapper holds MODULE children, each read as a MODULE with only a label and a
        /// status.
        /// </summary>
        [XmlArrayItem("MODULE")]
        public MODULE[] VRM { get; set; }
        [XmlArrayItem("PROCESSOR")]
        public PROCESSOR[] PROCESSORS { get; set; }
        /// <summary>
        /// When MemoryInfo is used as a member, its element name comes from this property name,
        /// MEMORY. The XmlRoot on MemoryInfo applies only when that class is read as a document
        /// root.
        /// </summary>
        public MemoryInfo MEMORY { get; set; }
        /// <summary>
        /// Renamed so that the XML element NICINFO fills a property with a different C# name.
        /// Changing the string here changes which element is matched.
        /// </summary>
        [XmlElement("NICINFO")]
        public NICINFO NIC_INFORMATION { get; set; }
        public STORAGE STORAGE { get; set; }
        /// <summary>
        /// The element keeps its XML name while the property uses C# casing; the attribute string,
        /// not the property name, must match the response.
        /// </summary>
        [XmlElement("FIRMWARE_INFORMATION")]
        public FIRMWARE_INFORMATION FirmwareInformation { get; set; }
        public HEALTH_AT_A_GLANCE HEALTH_AT_A_GLANCE { get; set; }
        public HOST_OS HOST_OS { get; set; }
    }

    /// <summary>
    /// Groups three descriptors of the host system, each read as a separate child element with its
    /// own VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class HOST_OS
    {
        public SERVER_NAME SERVER_NAME { get; set; }
        public SERVER_OSNAME SERVER_OSNAME { get; set; }
        public SERVER_OSVERSION SERVER_OSVERSION { get; set; }
    }
    /// <summary>
    /// Typical leaf: an unnamed XmlAttribute binds the attribute called VALUE, so an element of the
    /// form &lt;SERVER_OSNAME VALUE="..."/&gt; fills this property. If the attribute is missing, it
    /// stays null.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SERVER_OSNAME
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SERVER_OSVERSION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }



    /// <summary>
    /// Type names such as FANLABEL and FANSTATUS only keep the C# types apart. The XML elements are
    /// plain LABEL, STATUS and SPEED, taken from the property names, so the same element names
    /// appear in other sections.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FAN
    {
        public ZONE ZONE { get; set; }
        public FANLABEL LABEL { get; set; }
        public FANSTATUS STATUS { get; set; }
        public FANSPEED SPEED { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ZONE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FANLABEL
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FANSTATUS
    {
        /// <summary>
        /// Backing field for VALUE, so the setter can store a changed string instead of the raw
        /// attribute text.
        /// </summary>
        private string m_Value;
        
        [XmlAttribute()]
        public string VALUE { 
            get { return m_Value; }
            set { 
                // XmlSerializer assigns through this setter, so the mapping runs during
                // deserialization. Only an exact, case-sensitive "Not Installed" becomes "Absent";
                // any other text, null included, is stored unchanged.
                switch(value){
                    case "Not Installed":
                        m_Value = "Absent";
                        break;
                    default:
                        m_Value = value;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Speed and unit stay separate strings and no number is parsed, so callers must convert them;
    /// odd text cannot make deserialization fail here.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FANSPEED
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
        [XmlAttribute()]
        public string UNIT { get; set; }
    }

    /// <summary>
    /// One temperature sensor: its label, location and status, plus the current reading and the
    /// caution and critical thresholds, each a child element.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMP
    {
        public TEMPLABEL LABEL { get; set; }
        public TEMPLOCATION LOCATION { get; set; }
        public TEMPSTATUS STATUS { get; set; }
        public TEMPCURRENTREADING CURRENTREADING { get; set; }
        public TEMPCAUTION CAUTION { get; set; }
        public TEMPCRITICAL CRITICAL { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMPLABEL
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMPLOCATION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMPSTATUS
    {
        private string m_Value;
        
        [XmlAttribute()]
        public string VALUE { 
            get{
                return m_Value;
            }
            set {
                // Same mapping as FANSTATUS: "Not Installed" is stored as "Absent", and all else
                // passes through. Keep the two setters in step so that fan and temperature
                // statuses compare alike.
                switch(value){
                    case "Not Installed":
                        m_Value = "Absent";
                        break;
                    default:
                        m_Value = value;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// The reading, caution and critical classes share a VALUE plus UNIT shape held as text.
    /// Comparing a reading with a threshold needs a numeric conversion of both VALUE strings.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMPCURRENTREADING
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
        [XmlAttribute()]
        public string UNIT { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMPCAUTION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
        [XmlAttribute()]
        public string UNIT { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TEMPCRITICAL
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
        [XmlAttribute()]
        public string UNIT { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class POWER_SUPPLIES
    {
        public POWER_SUPPLY_SUMMARY POWER_SUPPLY_SUMMARY { get; set; }
      
        /// <summary>
        /// XmlElement on an array means the SUPPLY elements repeat directly inside POWER_SUPPLIES
        /// with no wrapper. Each one found becomes an entry; if there are none, the array stays
        /// null.
        /// </summary>
        [XmlElement("SUPPLY")]
        public SUPPLY[] SUPPLY { get; set; }        
        public POWER_DISCOVERY_SERVICES_IPDU_SUMMARY POWER_DISCOVERY_SERVICES_IPDU_SUMMARY { get; set; }

        /// <summary>
        /// Same unwrapped repeat pattern as SUPPLY. Batteries sit beside the supplies inside the
        /// same POWER_SUPPLIES element.
        /// </summary>
        [XmlElement("SMART_STORAGE_BATTERY")]
        public SMART_STORAGE_BATTERY[] SMART_STORAGE_BATTERY { get; set; }
    }

    /// <summary>
    /// Power-wide facts sent once per response, each a child element with a single VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class POWER_SUPPLY_SUMMARY
    {
        public PRESENT_POWER_READING PRESENT_POWER_READING { get; set; }

        public POWER_MANAGEMENT_CONTROLLER_FIRMWARE_VERSION POWER_MANAGEMENT_CONTROLLER_FIRMWARE_VERSION { get; set; }

        public POWER_SYSTEM_REDUNDANCY POWER_SYSTEM_REDUNDANCY { get; set; }
        public HP_POWER_DISCOVERY_SERVICES_REDUNDANCY_STATUS HP_POWER_DISCOVERY_SERVICES_REDUNDANCY_STATUS { get; set; }
        public HIGH_EFFICIENCY_MODE HIGH_EFFICIENCY_MODE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PRESENT_POWER_READING
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class POWER_MANAGEMENT_CONTROLLER_FIRMWARE_VERSION
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class POWER_SYSTEM_REDUNDANCY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class HP_POWER_DISCOVERY_SERVICES_REDUNDANCY_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class HIGH_EFFICIENCY_MODE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    /// <summary>
    /// SUPPLY and SMART_STORAGE_BATTERY share the leaf types LABEL, PRESENT, MODEL, SPARE,
    /// SERIAL_NUMBER, CAPACITY and FIRMWARE_VERSION, so changing one of those classes affects both.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SUPPLY
    {
        public LABEL LABEL { get; set; }
        public PRESENT PRESENT { get; set; }
        /// <summary>
        /// SUPPLYSTATUS has no setter logic, so a supply status keeps the raw text, unlike fan and
        /// temperature statuses.
        /// </summary>
        public SUPPLYSTATUS STATUS { get; set; }
        public PDS PDS { get; set; }
        public HOTPLUG_CAPABLE HOTPLUG_CAPABLE { get; set; }
        public MODEL MODEL { get; set; }
        public SPARE SPARE { get; set; }
        public SERIAL_NUMBER SERIAL_NUMBER { get; set; }
        public CAPACITY CAPACITY { get; set; }
        public FIRMWARE_VERSION FIRMWARE_VERSION { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SMART_STORAGE_BATTERY
    {
        public LABEL LABEL { get; set; }
        public PRESENT PRESENT { get; set; }
        public SMART_STORAGE_BATTERYSTATUS STATUS { get; set; }
        public MODEL MODEL { get; set; }
        public SPARE SPARE { get; set; }
        public SERIAL_NUMBER SERIAL_NUMBER { get; set; }
        public CAPACITY CAPACITY { get; set; }
        public FIRMWARE_VERSION FIRMWARE_VERSION { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PRESENT
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SUPPLYSTATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PDS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class HOTPLUG_CAPABLE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SPARE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SMART_STORAGE_BATTERYSTATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class POWER_DISCOVERY_SERVICES_IPDU_SUMMARY
    {
        /// <summary>
        /// IPDU elements repeat directly under the summary element with no wrapper; with none
        /// present, the array stays null.
        /// </summary>
        [XmlElement("IPDU")]
        public IPDU[] IPDU { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class IPDU
    {
        /// <summary>
        /// The XML element is BAY, from the property name, while the type IPDU_BAY keeps it apart
        /// from other bay-like classes.
        /// </summary>
        public IPDU_BAY BAY { get; set; }
        public STATUS STATUS { get; set; }
        public PART_NUMBER PART_NUMBER { get; set; }
        public SERIAL_NUMBER SERIAL_NUMBER { get; set; }
        public MAC_ADDRESS MAC_ADDRESS { get; set; }
        public IPDU_LINK IPDU_LINK { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class IPDU_BAY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PART_NUMBER
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class IPDU_LINK
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SMART_STORAGE_BATTERYFIRMWARE_VERSION
    {
        /// <summary>
        /// XmlSerializer parses this attribute with XML number rules, which use a '.' separator
        /// whatever the culture. So "2.5" reads as 2.5, but text such as "2.5a" makes Deserialize
        /// throw an InvalidOperationException.
        /// </summary>
        [XmlAttribute()]
        public decimal VALUE { get; set; }
    }

    /// <summary>
    /// One voltage-module entry from the VRM wrapper, holding only a label and a status.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MODULE
    {
        public MODULELABEL LABEL { get; set; }
        public MODULESTATUS STATUS { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MODULELABEL
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MODULESTATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    /// <summary>
    /// Every processor field, speed and cache sizes included, is kept as the reported text, so
    /// units stay embedded in the strings.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSOR
    {
        public PROCESSORLABEL LABEL { get; set; }
        
        public PROCESSORNAME NAME { get; set; }
        
        public PROCESSORSTATUS STATUS { get; set; }
        public PROCESSORSPEED SPEED { get; set; }
        public PROCESSOREXECUTION_TECHNOLOGY EXECUTION_TECHNOLOGY { get; set; }
        public PROCESSORMEMORY_TECHNOLOGY MEMORY_TECHNOLOGY { get; set; }
        public PROCESSORINTERNAL_L1_CACHE INTERNAL_L1_CACHE { get; set; }
        public PROCESSORINTERNAL_L2_CACHE INTERNAL_L2_CACHE { get; set; }
        public PROCESSORINTERNAL_L3_CACHE INTERNAL_L3_CACHE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORLABEL
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORNAME
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORSTATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORSPEED
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSOREXECUTION_TECHNOLOGY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORMEMORY_TECHNOLOGY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORINTERNAL_L1_CACHE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORINTERNAL_L2_CACHE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PROCESSORINTERNAL_L3_CACHE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }


    /// <summary>
    /// Unlike the other classes, this type is not anonymous and carries its own XmlRoot naming
    /// MEMORY. That allows a MEMORY document to be read on its own as well as through
    /// GET_EMBEDDED_HEALTH_DATA.MEMORY.
    /// </summary>
    [Serializable()]
    [XmlRoot(Namespace = "", ElementName = "MEMORY", IsNullable = false)]
    [DesignerCategory("code")]
    public class MemoryInfo
    {
        [XmlElement("ADVANCED_MEMORY_PROTECTION")]
        public ADVANCED_MEMORY_PROTECTION AdvancedMemoryProtection { get; set; }
        /// <summary>
        /// Both arrays use CPU as the item name, but each sits in its own wrapper element. A CPU
        /// element is therefore read as MEMORY_DETAILS_SUMMARY or MEMORYDETAILS according to its
        /// parent.
        /// </summary>
        [XmlArrayItem("CPU", IsNullable = false)]
        public MEMORY_DETAILS_SUMMARY[] MEMORY_DETAILS_SUMMARY { get; set; }
        [XmlArrayItem("CPU", IsNullable = false)]
        public MEMORYDETAILS[] MEMORY_DETAILS { get; set; }
        /// <summary>
        /// The MEMORY_COMPONENTS wrapper holds MEMORY_COMPONENT children, one array entry each.
        /// </summary>
        [XmlArrayItem("MEMORY_COMPONENT", IsNullable = false)]
        public MEMORY_COMPONENT[] MEMORY_COMPONENTS { get; set; }
    }

    /// <summary>
    /// Groups the advanced memory protection settings, each a child element with a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public  class ADVANCED_MEMORY_PROTECTION
    {
        public AMP_MODE_STATUS AMP_MODE_STATUS { get; set; }
        public CONFIGURED_AMP_MODE CONFIGURED_AMP_MODE { get; set; }
        public AVAILABLE_AMP_MODES AVAILABLE_AMP_MODES { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class AMP_MODE_STATUS
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class CONFIGURED_AMP_MODE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class AVAILABLE_AMP_MODES
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
        
    /// <summary>
    /// Per-CPU memory summary, with the CPU index taken from the Number attribute of its CPU
    /// element.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORY_DETAILS_SUMMARY
    {
        public NUMBER_OF_SOCKETS NUMBER_OF_SOCKETS { get; set; }

        public TOTAL_MEMORY_SIZE TOTAL_MEMORY_SIZE { get; set; }

        public OPERATING_FREQUENCY OPERATING_FREQUENCY { get; set; }

        public OPERATING_VOLTAGE OPERATING_VOLTAGE { get; set; }

        /// <summary>
        /// Kept as a string here, while MEMORYDETAILS reads the same attribute as an int. Matching
        /// a summary to its details needs a conversion, for example int.Parse("1") == 1.
        /// </summary>
        [XmlAttribute()]
        public string Number { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class NUMBER_OF_SOCKETS
    {
        /// <summary>
        /// Parsed as int: a missing attribute leaves 0, and non-integer text makes deserialization
        /// throw.
        /// </summary>
        [XmlAttribute()]
        public int VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TOTAL_MEMORY_SIZE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class OPERATING_FREQUENCY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class OPERATING_VOLTAGE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    /// <summary>
    /// Memory details for one CPU element; the fields are read from child elements, and the CPU
    /// index from the element's Number attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYDETAILS
    {
        public MEMORYCPUSOCKET SOCKET { get; set; }
        public MEMORYCPUSTATUS STATUS { get; set; }
        public MEMORYCPUHP_SMART_MEMORY HP_SMART_MEMORY { get; set; }
        public MEMORYCPUPART PART { get; set; }
        public MEMORYCPUTYPE TYPE { get; set; }
        public MEMORYCPUSIZE SIZE { get; set; }
        public MEMORYCPUFREQUENCY FREQUENCY { get; set; }
        public MEMORYCPUMINIMUM_VOLTAGE MINIMUM_VOLTAGE { get; set; }
        public MEMORYCPURANKS RANKS { get; set; }
        public MEMORYCPUTECHNOLOGY TECHNOLOGY { get; set; }
        /// <summary>
        /// XmlAttribute("Number") binds the attribute name while the property is called CPUNumber.
        /// Absent means 0, and non-integer text fails deserialization.
        /// </summary>
        [XmlAttribute("Number")]
        public int CPUNumber { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUSOCKET
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUSTATUS
    {
        /// <summary>
        /// Backing field so the setter can store the cleaned status rather than the raw text.
        /// </summary>
        private string m_DIMMStatus;
        [XmlAttribute()]
        public string VALUE
        {
            get { return m_DIMMStatus; }
            // Removes every comma and space, so "Good, In Use" is stored as "GoodInUse", a form
            // that can be compared directly with identifier-like text. XmlSerializer calls this
            // only when the attribute exists; code setting it directly must pass a non-null
            // string, because Replace is called on the value.
            set { m_DIMMStatus = value.Replace(",", string.Empty).Replace(" ", string.Empty); }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUHP_SMART_MEMORY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUPART
    {
        /// <summary>
        /// The part number is read from an attribute named NUMBER, not VALUE, so this class differs
        /// from the other leaves.
        /// </summary>
        [XmlAttribute()]
        public string NUMBER { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUTYPE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class MEMORYCPUSIZE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
