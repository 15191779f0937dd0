/*
 * Maps smart storage battery entries reported under the Oem section, with failure prediction shown
 * as Yes or No. The batteries are read from a key named exactly "Oem.Draroro.SmartStorageBattery",
 * because Newtonsoft does not follow the dots into nested objects.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class SmartStorageBatteryInfo
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem.Draroro.SmartStorageBattery")]
        public SmartStorageBattery[] SmartStorageBattery { get; set; }
    }

    public class SmartStorageBattery
    {
        private string m_FailurePredicted;

        /// <summary>
        /// Index and MaximumCapWatts are non-nullable uint, so an absent key reads as 0, while the
        /// wear, charge and remaining-time values read as null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public uint Index { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string Model { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string SparePartNumber { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string SerialNumber { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string ProductName { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public uint MaximumCapWatts { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string FirmwareVersion { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public uint? BatteryWearLevelPercent { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public uint? ChargeLevelPercent { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string ErrorCode { get; set; }


        [Newtonsoft.Json.JsonProperty(PropertyName = "FailurePredicted")]
        public string FailurePredicted
        {
            get
            {
                return m_FailurePredicted;
            }
            // "true" becomes "Yes" and "false" becomes "No", and any other input, null included,
            // is stored unchanged; JsonProperty lets Newtonsoft use this internal setter.
            internal set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_FailurePredicted = value;
            }
        }

        [Newtonsoft.Json.JsonProperty]
        public uint? RemainingChargeTimeSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public Status Status { get; set; }
    }
}
