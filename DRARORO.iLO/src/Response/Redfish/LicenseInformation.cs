/*
 * Models a license result for Newtonsoft.Json. LicenseInfo holds license strings plus nested
 * ConfirmationRequest, Confirmation and LicenseFeatures objects, and ConfirmationRequest in turn
 * nests an EON and a LicenseSystem. Each property is marked [JsonProperty], so the deserializer
 * can set it through its internal setter while other assemblies can only read it. Every value here
 * is a string or a nested object except EON.Quantity.
 */
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class LicenseInfo : ReturnStatus
    {
        [JsonProperty]
        public ConfirmationRequest ConfirmationRequest { get; internal set; }

        [JsonProperty]
        public Confirmation Confirmation { get; internal set; }

        [JsonProperty]
        public string License { get; internal set; }

        [JsonProperty]
        public string LicenseExpire { get; internal set; }

        /// <summary>
        /// The JSON key is LicenseErr; the explicit name maps it onto the longer property name, so
        /// renaming the property leaves the key unchanged.
        /// </summary>
        [JsonProperty("LicenseErr")]
        public string LicenseError { get; internal set; }

        [JsonProperty]
        public string LicenseClass { get; internal set; }

        [JsonProperty]
        public LicenseFeatures LicenseFeatures { get; internal set; }

        [JsonProperty]
        public string LicenseInstallDate { get; internal set; }

        [JsonProperty]
        public string LicenseKey { get; internal set; }

        [JsonProperty]
        public string LicenseType { get; internal set; }

        [JsonProperty]
        public string LicenseTier { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class ConfirmationRequest
    {
        [JsonProperty]
        public EON EON { get; internal set; }

        [JsonProperty]
        public string Signer { get; internal set; }

        [JsonProperty]
        public LicenseSystem System { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class EON
    {
        [JsonProperty]
        public string License { get; internal set; }

        /// <summary>
        /// A non-nullable int, so a missing quantity reads 0 and looks the same as an explicit 0.
        /// </summary>
        [JsonProperty]
        public int Quantity { get; internal set; }

        [JsonProperty]
        public string State { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class LicenseSystem
    {
        [JsonProperty]
        public string ChipID { get; internal set; }

        [JsonProperty]
        public string Product { get; internal set; }

        [JsonProperty]
        public string SerialNumber { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// Reports an outcome as four strings; Code is kept as text, not a number.
    /// </summary>
    public class Confirmation
    {
        [JsonProperty]
        public string Code { get; internal set; }

        [JsonProperty]
        public string Message { get; internal set; }

        [JsonProperty]
        public string Status { get; internal set; }

        [JsonProperty]
        public string Service { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
