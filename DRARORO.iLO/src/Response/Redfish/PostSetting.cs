/*
 * Internal response type, since the class has no access modifier. [JsonProperty] lets Json.NET
 * fill its internal setters, and EndOfPostDelaySeconds stays null when absent.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    class PostSetting : ReturnStatus
    {
        [JsonProperty]
        public string PostState { get; internal set; }
        [JsonProperty]
        public string PostMode { get; internal set; }
        [JsonProperty]
        public string PostDiscoveryCompleteTimeStamp { get; internal set; }
        [JsonProperty]
        public uint? EndOfPostDelaySeconds { get; internal set; }
        [JsonProperty]
        public string PostDiscoveryMode { get; internal set; }
    }
}
