/*
 * Wraps one GeneralDraroro object, read from the JSON property named Draroro.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class GeneralOem
    {
        [JsonProperty]
        public GeneralDraroro Draroro { get; set; }
    }
}
