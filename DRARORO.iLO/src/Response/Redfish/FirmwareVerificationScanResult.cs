/*
 * Holds a scan time as a nullable DateTime and the result and failed image URI as strings. Its
 * members carry no [JsonProperty] attributes.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    internal class FirmwareVerificationScanResult : ReturnStatus
    {
        public DateTime? ScanTime { get; internal set; }
        public string ScanResult { get; internal set; }
        public string FailedImageUri { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
