/*
 * Holds ESKM key server settings from a RIBCL response: account, redundancy flag, certificate
 * names and the primary and secondary key server addresses. Both ports are nullable, so a port
 * missing from the response stays null instead of 0; the other values are raw strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class ESKMSetting : ReturnStatus
    {
        public string AccountGroup { get; internal set; }
        public string AccountName { get; internal set; }
        public string EnableRedundancy { get; internal set; }
        public string ESKMLocalCACertificateName { get; internal set; }
        public string ImportedCertificateIssuer { get; internal set; }
        public string ImportedCertificateSubject { get; internal set; }
        public string PrimaryKeyServerAddress { get; internal set; }
        public Nullable<int> PrimaryKeyServerPort { get; internal set; }
        public string SecondaryKeyServerAddress { get; internal set; }
        public Nullable<int> SecondaryKeyServerPort { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
