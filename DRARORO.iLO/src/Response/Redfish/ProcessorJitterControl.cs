/*
 * Internal type holding a Mode string and an optional unsigned FrequencyLimitMHz, which is null
 * when absent.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    class ProcessorJitterControl : ReturnStatus
    {
        [JsonProperty]
        public string Mode { get; internal set; }

        [JsonProperty]
        public uint? FrequencyLimitMHz { get; internal set; }
    }
}
