/*
 * Holds smart card login settings. The CRL issuer and serial, the LDAP certificate name mapping
 * and the OCSP URI are kept as received. Two flags are mapped from "true"/"false" to "Yes"/"No".
 * The class is internal, and the two flag setters are public while the rest are internal.
 */
using Newtonsoft.Json;
using System.Management.Automation;

namespace DRARORO.iLO.Response.Redfish
{
    internal class CACSmartCardAuthentication : ReturnStatus
    {
        private string m_CertificateLoginEnabled;
        private string m_StrictCACModeEnabled;

        [JsonProperty]
        public string CRLIssuer { get; internal set; }

        [JsonProperty]
        public string CRLSerial { get; internal set; }

        [JsonProperty]
        public string CertificateLoginEnabled
        {
            get { return this.m_CertificateLoginEnabled; }
            set{

                // The match is exact and case-sensitive. Any other string, or null, leaves the
                // earlier value, so a new object reads null.
                switch (value)
                {
                    case "true": { this.m_CertificateLoginEnabled = "Yes"; break; }
                    case "false": { this.m_CertificateLoginEnabled = "No"; break; }
                }
                value = this.m_CertificateLoginEnabled;
            }
        }

        [JsonProperty]
        public string LDAPCertificateNameMapping { get; internal set; }

        [JsonProperty]
        public string StrictCACModeEnabled
        {
            get { return this.m_StrictCACModeEnabled; }
            set{

                // Same mapping as CertificateLoginEnabled, kept in its own field.
                switch (value)
                {
                    case "true": { this.m_StrictCACModeEnabled = "Yes"; break; }
                    case "false": { this.m_StrictCACModeEnabled = "No"; break; }
                }
                value = this.m_StrictCACModeEnabled;
            }
        }

        [JsonProperty]
        public string OCSPUri { get; internal set; }
    }
}
