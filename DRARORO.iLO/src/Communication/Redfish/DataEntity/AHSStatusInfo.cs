/*
 * Classes that Newtonsoft.Json fills with AHS status. The flag properties carry JsonProperty,
 * which lets the serializer use their internal setters, and those setters rewrite the text before
 * storing it.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class AHSStatusInfo
    {
        [JsonProperty]
        public string AHSFileStart { get; set; }
        [JsonProperty]
        public string AHSFileEnd { get; set; }

        private string m_AHSEnabled;

        /// <summary>
        /// Only the lowercase texts "true" and "false" become "Yes" and "No"; any other value, such
        /// as "True" or null, is stored unchanged. Code outside this assembly can read the value
        /// but not set it.
        /// </summary>
        [JsonProperty(PropertyName = "AHSEnabled")]
        public string AHSEnabled { get { return m_AHSEnabled; } internal set {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                    m_AHSEnabled = value; } }

        /// <summary>
        /// No attribute and a public setter, so it binds to a nested object by the property name
        /// and stays null when absent.
        /// </summary>
        public AHSStatus AHSStatus { get; set; }

    }

    public class AHSStatus
    {
        private string m_SoftwareEnabled;
        /// <summary>
        /// Same rewrite as AHSEnabled: "true" is stored as "Yes", "false" as "No", and other text
        /// passes through.
        /// </summary>
        [JsonProperty(PropertyName = "SoftwareEnabled")]
        public string SoftwareEnabled { get { return m_SoftwareEnabled; } internal set {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                    m_SoftwareEnabled = value; } }
        /// <summary>
        /// Identical rule, so the caller sees Yes, No or the raw text.
        /// </summary>
        private string m_HardwareEnabled;
        [JsonProperty(PropertyName = "HardwareEnabled")]
        public string HardwareEnabled
        {
            get { return m_HardwareEnabled; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_HardwareEnabled = value;
            }
        }

        /// <summary>
        /// Same rule again, so the flags in this class (SoftwareEnabled, HardwareEnabled,
        /// TemporaryHoldEnabled) show values in the same way.
        /// </summary>
        private string m_TemporaryHoldEnabled;
        [JsonProperty(PropertyName = "TemporaryHoldEnabled")]
        public string TemporaryHoldEnabled
        {
            get { return m_TemporaryHoldEnabled; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_TemporaryHoldEnabled = value;
            }
        }
    }
}
