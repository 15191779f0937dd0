/*
 * Classes that Newtonsoft.Json fills with battery backup unit data. The outer class reads two keys
 * whose names contain dots, and each array entry carries numeric readings, identifiers and a
 * Status.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class BatteryBackUpUnitInfo
    {
        /// <summary>
        /// Newtonsoft treats the dotted text as one literal key rather than a path, so the JSON
        /// must contain a property named exactly Oem.Draroro.BbuPowerSupply.
        /// </summary>
        [JsonProperty(PropertyName = "Oem.Draroro.BbuPowerSupply")]
        public string BbuPowerSupplyAction { get; internal set; }

        [JsonProperty(PropertyName = "Oem.Draroro.BatteryBackedUnits")]
        public BatteryBackUpUnit[] BatteryBackUpUnit { get; set; }
    }

    public class BatteryBackUpUnit
    {
        /// <summary>
        /// The numeric readings are uint, so they cannot hold negative values, and any reading
        /// missing from the JSON stays 0.
        /// </summary>
        [JsonProperty]
        public uint TimeToCutOffSeconds { get; internal set; }

        [JsonProperty]
        public uint TimeToFullChargeMinutes { get; internal set; }

        [JsonProperty]
        public uint UsableCapacitymAh { get; internal set; }

        [JsonProperty]
        public uint RemainingCapacitymAh { get; internal set; }

        [JsonProperty]
        public uint CutOffSetPointmAh { get; internal set; }

        [JsonProperty]
        public uint PercentCharge { get; internal set; }

        [JsonProperty]
        public uint CapacityWatts { get; internal set; }

        [JsonProperty]
        public string SerialNumber { get; internal set; }

        [JsonProperty]
        public string FirmwareVersion { get; internal set; }

        [JsonProperty]
        public uint BayNumber { get; internal set; }

        [JsonProperty]
        public Status BBUStatus { get; internal set; }
    }
}
