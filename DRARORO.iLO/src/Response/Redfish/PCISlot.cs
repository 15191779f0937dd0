/*
 * Maps the JSON Members array to PCISlotDetail entries on top of ReturnStatus. ToString gives only
 * the type name.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class PCISlot : ReturnStatus
    {

       [JsonProperty(PropertyName = "Members")]
       public PCISlotDetail[] PCISlotDetail { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }


}
