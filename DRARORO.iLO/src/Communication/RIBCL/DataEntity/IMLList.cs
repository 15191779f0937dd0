/*
 * Reads an event list rooted at EVENT_LOG into IMLList, with one IMLEvent per EVENT child. It uses
 * the same element and attribute names as EventLogInfo and Event, so the same reply can be read
 * into either set of classes. Values stay as text except COUNT.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The root name EVENT_LOG is shared with EventLogInfo, and which class a reply becomes depends
    /// only on the type handed to XmlSerializer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "EVENT_LOG")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IMLList
    {
        private IMLEvent[] iMLEventLog;
        private string description;

        /// <summary>
        /// Repeated EVENT elements, unwrapped, in reply order; the property name IMLLog is not an
        /// XML name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EVENT")]
        public IMLEvent[] IMLLog
        {
            get
            {
                return this.iMLEventLog;
            }
            set
            {
                this.iMLEventLog = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("DESCRIPTION")]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IMLEvent
    {
        /// <summary>
        /// As in Event, Source holds CLASS, Message holds DESCRIPTION and Class holds EVENT_CLASS.
        /// The field names follow the properties, not the XML.
        /// </summary>
        private string severity;
        private string source;
        private string updated;
        private string created;
        private int count;
        private string message;
        private string eventClass;
        private string eventCode;
        [System.Xml.Serialization.XmlAttributeAttribute("SEVERITY")]
        public string Severity
        {
            get
            {
                return this.severity;
            }
            set
            {
                this.severity = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("CLASS")]
        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
            }
        }

        /// <summary>
        /// LAST_UPDATE and INITIAL_UPDATE are kept as text, so sorting by them compares strings,
        /// not times.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("LAST_UPDATE")]
        public string Updated
        {
            get
            {
                return this.updated;
            }
            set
            {
                this.updated = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("INITIAL_UPDATE")]
        public string Created
        {
            get
            {
                return this.created;
            }
            set
            {
                this.created = value;
            }
        }

        /// <summary>
        /// Integer count from COUNT: 0 when absent, and non-numeric text fails the read of the
        /// whole log.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("COUNT")]
        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("DESCRIPTION")]
        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        /// <summary>
        /// EVENT_CLASS and EVENT_CODE are plain text, with no mapping to any enumeration.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("EVENT_CLASS")]
        public string Class
        {
            get
            {
                return this.eventClass;
            }
            set
            {
                this.eventClass = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("EVENT_CODE")]
        public string EventCode
        {
            get
            {
                return this.eventCode;
            }
            set
            {
                this.eventCode = value;
            }
        }
    }
}
