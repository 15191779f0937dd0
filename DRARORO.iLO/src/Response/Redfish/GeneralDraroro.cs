/*
 * Groups a ClearingLogic object with HealthCategory and Type strings, each filled from the JSON
 * property of the same name.
 */
using System;
using Newtonsoft.Json;
namespace DRARORO.iLO.Response.Redfish
{
    public class GeneralDraroro
    {
        [JsonProperty]
        public Clearinglogic ClearingLogic { get; set; }
        [JsonProperty]
        public string HealthCategory { get; set; }
        [JsonProperty]
        public string Type { get; set; }
    }
}
