/*
 * Holds the last scan's time, result and failed image URI. The time is a nullable DateTime, so it
 * reads null when no scan time is present.
 */
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    internal class FirmwareVerificationLastScanResult : ReturnStatus
    {
        [JsonProperty]
        public DateTime? LastScanTime { get; internal set; }

        [JsonProperty]
        public string LastScanResult { get; internal set; }

        [JsonProperty]
        public string LastFailedImageUri { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
