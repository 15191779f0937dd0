/*
 * Holds the certificate fields of a reply; the validity dates stay strings, so no date parsing or
 * format check happens here, and [JsonProperty] lets Json.NET fill the internal setters.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class SSLCertificateInfo : ReturnStatus
    {
        [JsonProperty]
        public string Issuer { get; internal set; }
        [JsonProperty]
        public string SerialNumber { get; internal set; }
        [JsonProperty]
        public string Subject { get; internal set; }
        [JsonProperty]
        public string ValidNotAfter { get; internal set; }
        [JsonProperty]
        public string ValidNotBefore { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
