/*
 * Describes one PCI slot from JSON: its name, bus, device and function numbers, size and lane
 * text, status, and hot-plug support.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class PCISlotDetail
    {

        [JsonProperty]
        public string Name { get; internal set; }

        /// <summary>
        /// The bus, device and function numbers are nullable, so each reads as null when the JSON
        /// omits it.
        /// </summary>
        [JsonProperty]
        public int? BusNumber { get; internal set; }

        /// <summary>
        /// Typed as object, so it keeps whatever JSON shape Json.NET produces.
        /// </summary>
        [JsonProperty]
        public object Characteristics { get; internal set; }

        [JsonProperty]
        public int? DeviceNumber { get; internal set; }

        [JsonProperty]
        public int? FunctionNumber { get; internal set; }

        /// <summary>
        /// Length and LinkLanes are kept as text, not numbers.
        /// </summary>
        [JsonProperty]
        public string Length { get; internal set; }

        [JsonProperty]
        public string LinkLanes { get; internal set; }

        [JsonProperty]
        public PCISlotStatus Status { get; internal set; }

        /// <summary>
        /// Not nullable, so an absent JSON value leaves it false.
        /// </summary>
        [JsonProperty]
        public bool SupportsHotPlug { get; internal set; }

        [JsonProperty]
        public string Technology { get; internal set; }

        [JsonProperty]
        public string UEFIDevicePath { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }

    }


}
