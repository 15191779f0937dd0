/*
 * Holds the indicator LED state; [JsonProperty] lets Json.NET set it despite the internal setter.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class UIDStatus : ReturnStatus
    {
        [JsonProperty]
        public string IndicatorLED { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
