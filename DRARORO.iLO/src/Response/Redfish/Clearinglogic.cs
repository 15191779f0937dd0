/*
 * Holds a ClearsIf condition string and a ClearsMessages string array, both read from JSON.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class Clearinglogic
    {
      [JsonProperty]
        public string ClearsIf { get; set; }
        [JsonProperty]
        public string[] ClearsMessages { get; set; }
    }
}
