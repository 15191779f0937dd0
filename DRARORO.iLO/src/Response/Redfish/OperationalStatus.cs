/*
 * Holds one Status string from JSON; PCISlotStatus keeps an array of these.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class OperationalStatus
    {
        [JsonProperty]
        public string Status { get; internal set; }

       
        public override string ToString()
        {
            return GetType().FullName;
        }

    }


}
