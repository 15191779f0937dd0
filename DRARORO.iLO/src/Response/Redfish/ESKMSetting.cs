/*
 * Holds key manager settings: the account group and name, the primary and secondary key server
 * addresses with nullable ports, certificate names and an array of event log entries. Only the
 * redundancy flag is converted, from "true"/"false" to "Yes"/"No".
 */
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class ESKMSetting : ReturnStatus
    {
        private string m_EnableRedundancy;

        [JsonProperty]
        public string AccountGroup { get; internal set; }

        [JsonProperty]
        public string AccountName { get; internal set; }

        [JsonProperty]
        public string EnableRedundancy
        {
            get { return this.m_EnableRedundancy; }
            internal set
            {
                // The mapped text replaces value, and value is always stored. Anything else, such
                // as "True", passes through as received.
                switch (value)
                {
                    case "true": { value = "Yes"; break; }
                    case "false": { value = "No"; break; }
                }
                this.m_EnableRedundancy = value;
            }
        }

        [JsonProperty]
        public string ESKMLocalCACertificateName { get; internal set; }

        [JsonProperty]
        public string ImportedCertificateIssuer { get; internal set; }

        [JsonProperty]
        public string ImportedCertificateSubject { get; internal set; }

        [JsonProperty]
        public string PrimaryKeyServerAddress { get; internal set; }

        /// <summary>
        /// Nullable, so a port absent from the data reads as null rather than 0.
        /// </summary>
        [JsonProperty]
        public int? PrimaryKeyServerPort { get; internal set; }

        [JsonProperty]
        public string SecondaryKeyServerAddress { get; internal set; }

        [JsonProperty]
        public int? SecondaryKeyServerPort { get; internal set; }

        [JsonProperty]
        public ESKMEventLog[] ESKMEventLog { get; internal set; }


        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    /// <summary>
    /// One log entry: the event text and its timestamp, both kept as strings without parsing.
    /// </summary>
    public class ESKMEventLog
    {
        [JsonProperty]
        public string Event { get; internal set; }

        [JsonProperty]
        public string Timestamp { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
