/*
 * Power cap response: cap values arrive as strings. The MinimumSafelyAchievableCapValid flag is
 * stored as "Yes" or "No" by its internal setter, which [JsonProperty] makes usable by Json.NET.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    public class PowerCapInfo : ReturnStatus
    {
        [JsonProperty]
        public string PowerCap { get; internal set; }
        [JsonProperty]
        public string CorrectionInMs { get; internal set; }
        private string m_MinimumSafelyAchievableCapValid;
        [JsonProperty]
        public string MinimumSafelyAchievableCapValid
        {
            get { return m_MinimumSafelyAchievableCapValid; }
            internal set
            {
                // "true" gives "Yes" and "false" gives "No"; other input leaves the field
                // unchanged, so it reads null if never matched.
                switch (value)
                {
                    case "true":
                        m_MinimumSafelyAchievableCapValid = "Yes";
                        break;
                    case "false":
                        m_MinimumSafelyAchievableCapValid = "No";
                        break;
                }
                value = m_MinimumSafelyAchievableCapValid;
            }
        }
        [JsonProperty]
        public string MinimumSafelyAchievableCap { get; internal set; }
        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
