/*
 * Holds background scan settings. The scan flag is mapped to "Yes"/"No", and the integrity failure
 * action and scan interval are kept as raw strings.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    internal class FirmwareVerificationScanSetting : ReturnStatus
    {
        private string m_BackgroundScanEnabled;

        [JsonProperty]
        public string BackgroundScanEnabled
        {
            get { return this.m_BackgroundScanEnabled; }
            internal set
            {
                // Only an exact "true" or "false" changes the stored text. Any other string leaves
                // it as it was, which is null on a new object.
                switch (value)
                {
                    case "true": { this.m_BackgroundScanEnabled = "Yes"; break; }
                    case "false": { this.m_BackgroundScanEnabled = "No"; break; }
                }
                value = this.m_BackgroundScanEnabled;
            }
        }

        [JsonProperty]
        public string IntegrityFailureAction { get; internal set; }

        [JsonProperty]
        public string ScanInterval { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
