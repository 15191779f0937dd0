/*
 * Reports the brownout flag, storing "Yes" for "true" and "No" for "false". Any other string
 * leaves the stored value unchanged, which is null on a new object.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class Brownout : ReturnStatus
    {
        private string m_BrownoutEnabled;

        [JsonProperty]
        public string BrownoutEnabled
        {
            get { return this.m_BrownoutEnabled; }
            internal set
            {
                switch (value)
                {
                    case "true": { this.m_BrownoutEnabled = "Yes"; break; }
                    case "false": { this.m_BrownoutEnabled = "No"; break; }
                }
                value = this.m_BrownoutEnabled;
            }
        }
    }
}
