/*
 * Pairs an EnabledState string with an array of OperationalStatus entries, each holding one Status
 * string.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class PCISlotStatus
    {

        [JsonProperty]
        public string EnabledState { get; internal set; }

        [JsonProperty]
        public OperationalStatus[] OperationalStatus { get; internal set; }

     
        public override string ToString()
        {
            return GetType().FullName;
        }

    }


}
