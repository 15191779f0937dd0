/*
 * Carries the certificate signing request text from a RIBCL response, on top of its ReturnStatus
 * base.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class CertificateSigningRequestInfo : ReturnStatus
    {
        public string CertificateSigningRequest { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }

    }
}
