/*
 * Maps user certificate mappings read from the Members array, each linking a user name to a
 * certificate fingerprint and the digest algorithm that produced it.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing user certificate info in hypemedia format
    /// </summary>
    public class UserCertificateMappingInfo
    {
        /// <summary>
        /// The setters are internal, so only this assembly, or Newtonsoft through the JsonProperty
        /// attribute, can fill these values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public UserCertificateMapping[] UserCertificateMapping { get; internal set; }
    }

    public class UserCertificateMapping
    {
        [Newtonsoft.Json.JsonProperty]
        public string UserName { get; internal set; }
        [Newtonsoft.Json.JsonProperty]
        public string FingerprintDigestAlgorithm { get; internal set; }
        [Newtonsoft.Json.JsonProperty]
        public string Fingerprint { get; internal set; }
    }
}
