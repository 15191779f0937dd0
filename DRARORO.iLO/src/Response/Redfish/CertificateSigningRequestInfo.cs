/*
 * Carries a certificate signing request as a single string, filled through its internal setter.
 * ToString returns the full type name.
 */
using System;
using Newtonsoft.Json;
using System.Management.Automation;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class CertificateSigningRequestInfo : ReturnStatus
    {
        [JsonProperty]
        public string CertificateSigningRequest { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
