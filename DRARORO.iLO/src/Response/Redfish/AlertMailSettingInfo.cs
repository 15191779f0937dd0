/*
 * Holds the alert mail address, sender domain, SMTP server and port as received. It turns the
 * enabled flag from "true"/"false" into "Yes"/"No".
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class AlertMailSettingInfo : ReturnStatus
    {
        private string m_AlertMailEnabled;

        [JsonProperty]
        public string AlertMailEmail { get; internal set; }

        [JsonProperty]
        public string AlertMailEnabled
        {
            get { return this.m_AlertMailEnabled; }
            internal set
            {
                // Unlike the setters that store only on a match, this one rewrites value and
                // always stores it. An unrecognised string such as "True", or null, is kept as it
                // came in.
                switch (value)
                {
                    case "true": { value = "Yes"; break; }
                    case "false": { value = "No"; break; }
                }
                this.m_AlertMailEnabled = value;
            }
        }

        [JsonProperty]
        public string AlertMailSenderDomain { get; internal set; }

        /// <summary>
        /// A plain int, so it reads 0 when never set.
        /// </summary>
        [JsonProperty]
        public int AlertMailSMTPPort { get; internal set; }

        [JsonProperty]
        public string AlertMailSMTPServer { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
