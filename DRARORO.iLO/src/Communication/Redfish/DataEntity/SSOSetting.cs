/*
 * Maps single sign-on settings: action targets for managing SSO records, the trusted certificate
 * records and the privileges granted to each role. Each action object holds only a target string.
 * Trusted certificate records carry their certificate details and an index read from the
 * SerialNumber key. The trust mode setter expands one short form before storing it.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SSO settings information.
    /// </summary>
    public class SSOSetting
    {
        public string odatacontext { get; set; }

        public string odataetag { get; set; }

        public string odataid { get; set; }

        public string odatatype { get; set; }
        public SSOActions Actions { get; set; }
        public string Id { get; set; }
        public Managertrustedcertificate[] ManagerTrustedCertificates { get; set; }

        public Ssosettings SSOsettings { get; set; }
    }

    public class SSOActions
    {
        public HpeilossoDeleteallssorecords HpeiLOSSODeleteAllSSORecords { get; set; }
        public HpeilossoDeletessorecordbynumber HpeiLOSSODeleteSSORecordbyNumber { get; set; }
        public HpeilossoImportcertificate HpeiLOSSOImportCertificate { get; set; }
        public HpeilossoImportdnsname HpeiLOSSOImportDNSName { get; set; }
    }

    public class HpeilossoDeleteallssorecords
    {
        public string target { get; set; }
    }

    public class HpeilossoDeletessorecordbynumber
    {
        public string target { get; set; }
    }

    public class HpeilossoImportcertificate
    {
        public string target { get; set; }
    }

    public class HpeilossoImportdnsname
    {
        public string target { get; set; }
    }

    public class Ssosettings
    {
        private string m_SSOTrustMode;

        /// <summary>
        /// Admin, operator and user privileges share the Privileges type, so each flag is shown as
        /// Yes or No in the same way as for user accounts.
        /// </summary>
        public Privileges AdminPrivilege { get; set; }
        public Privileges OperatorPrivilege { get; set; }
        public string SSOTrustMode
        {
            get
            {
                return m_SSOTrustMode;
            }
            set
            {
                // Example: "TrustbyCert" is stored as "TrustbyCertificate"; any other value, null
                // included, is stored unchanged.
                if (value == "TrustbyCert")
                    value = "TrustbyCertificate";
                else
                    m_SSOTrustMode = value;

                m_SSOTrustMode = value;
            }
        }
        public Privileges UserPrivilege { get; set; }
    }

    public class Managertrustedcertificate
    {
        public string odataid { get; set; }
        public string Certificate { get; set; }
        public Certificatedetails CertificateDetails { get; set; }
        public string RecordType { get; set; }

        /// <summary>
        /// The SerialNumber key is read into Index, which must fit an int.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SerialNumber")]
        public int Index { get; set; }
        public string ServerName { get; set; }
        public string Status { get; set; }
    }

    public class Certificatedetails
    {
        public string Issuer { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Dates are nullable, so a missing validity bound reads as null.
        /// </summary>
        public DateTime? ValidNotAfter { get; set; }
        public DateTime? ValidNotBefore { get; set; }
    }
}
