/*
 * Holds an update state and a result message identifier; Json.NET matches these dotted names as
 * whole literal keys, not as paths into nested objects.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class UpdateService
    {
        [JsonProperty("Oem.Draroro.State")]
        public string State { get; internal set; }
        [JsonProperty("Oem.Draroro.Result.MessageId")]
        public string Result { get; internal set; }
    }
}
