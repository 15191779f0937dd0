/*
 * Holds the service port settings as four "Yes"/"No" flags, each setter mapping the exact strings
 * "true" and "false" and ignoring any other value. The class is internal but its setters are
 * public, so Json.NET or any code in this assembly can assign them. It has no ToString override
 * and falls back to object.ToString, which also gives the full type name.
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    internal class ServicePort : ReturnStatus
	{
        /// <summary>
        /// Backing fields, one per flag; each stays null until its setter receives "true" or
        /// "false".
        /// </summary>
        private string m_MassStorageAuthenticationRequired;
        private string m_USBEthernetAdaptersEnabled;
        private string m_USBFlashDriveEnabled;
        private string m_iLOServicePortEnabled;

        #region Fields

        /// <summary>
        /// Mass Storage authentication required.
        /// </summary>
        [JsonProperty]
        public string MassStorageAuthenticationRequired
        {
            get { return m_MassStorageAuthenticationRequired; }
            // Case-sensitive match: "True", "1" or null are ignored and the previous value is
            // kept.
            set { switch (value)
                {
                    case "true":
                        m_MassStorageAuthenticationRequired = "Yes";
                       break;
                    case "false":
                        m_MassStorageAuthenticationRequired = "No";
                        break;
                }
                value = m_MassStorageAuthenticationRequired;
            }
        }

        /// <summary>
        /// USB Ethernet Adapters Enabled.
        /// </summary>
        [JsonProperty]
        public string USBEthernetAdaptersEnabled
        {
            get { return m_USBEthernetAdaptersEnabled; }
            // Same mapping as the other flags; an unrecognised value arriving after a recognised
            // one leaves the earlier "Yes" or "No" in place.
            set { switch (value)
                {
                    case "true":
                        m_USBEthernetAdaptersEnabled = "Yes";
                        break;
                    case "false":
                        m_USBEthernetAdaptersEnabled = "No";
                        break;
                }
                value = m_USBEthernetAdaptersEnabled;
            }
        }

        /// <summary>
        /// iLO service USBFlashDrive.
        /// </summary>
        [JsonProperty]
        public string USBFlashDriveEnabled
        {
            get { return m_USBFlashDriveEnabled; }
            set
            {
                // For example, setting "false" then "TRUE" leaves "No", since the second value
                // matches no case.
                switch (value)
                {
                    case "true":
                        m_USBFlashDriveEnabled = "Yes";
                        break;
                    case "false":
                        m_USBFlashDriveEnabled = "No";
                        break;
                }
                value = m_USBFlashDriveEnabled;
            }
        }

        /// <summary>
        /// iLO service Port enabled.
        /// </summary>
        [JsonProperty]
        public string iLOServicePortEnabled
        {
            get { return m_iLOServicePortEnabled; }
            set
            {
                // Same rule again; if the mapping rule changes, change all four setters together
                // to keep the flags consistent.
                switch (value)
                {
                    case "true":
                        m_iLOServicePortEnabled = "Yes";
                        break;
                    case "false":
                        m_iLOServicePortEnabled = "No";
                        break;
                }
                value = m_iLOServicePortEnabled;
            }
        }
        #endregion
	}
}
