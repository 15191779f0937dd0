/*
 * Reads an event log reply whose root element is EVENT_LOG into objects through XmlSerializer.
 * EventLogInfo carries the log's DESCRIPTION attribute and one Event for each repeated EVENT
 * child. Each Event copies that child's attributes into its properties, and every value except
 * COUNT stays as the raw attribute text. The classes hold no logic: the serializer fills them
 * through the public setters and writes them back through the getters.
 */
using System;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// AnonymousType marks the schema type as anonymous. XmlRoot fixes the root element name at
    /// EVENT_LOG whatever the class is called. IMLList declares the same root name, so one reply
    /// can be read into either class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "EVENT_LOG")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public  class EventLogInfo
    {
        private Event[] eventLog;
        private string description;


        /// <summary>
        /// XmlElement on an array makes each EVENT child directly under EVENT_LOG one Event, in
        /// document order, with no wrapping element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EVENT")]
        public Event[]  EventLog
        {
            get
            {
                return this.eventLog;
            }
            set
            {
                this.eventLog = value;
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


    /// <summary>
    /// One EVENT element. Three property names do not match their XML names: Source holds CLASS,
    /// Message holds DESCRIPTION and Class holds EVENT_CLASS. Code that looks values up by XML name
    /// must use the attribute strings, not the property names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public  class Event
    {
        private string severity;
        private string source;
        private string updated;
        private string created;
        /// <summary>
        /// This is the only numeric member. A missing COUNT leaves 0, and text that is not an
        /// integer makes deserialization of the whole log fail.
        /// </summary>
        private int count;
        private string message;
        private string eventCode;
        private string eventClass;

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
    }
}
