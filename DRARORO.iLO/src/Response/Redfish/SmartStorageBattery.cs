/*
 * Describes one storage battery and does not derive from ReturnStatus. Its health uses the shared
 * Status type from the REST namespace, and the percentage and seconds fields are nullable so that
 * an absent value reads null.
 */
using DRARORO.iLO.Response.REST;

namespace DRARORO.iLO.Response.Redfish
{
    public class SmartStorageBattery
    {
        public string Label { get; internal set; }
        public string Model { get; internal set; }
        public string SparePartNumber { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string ProductName { get; set; }
        public string Capacity { get; internal set; }
        public string FirmwareVersion { get; internal set; }
        /// <summary>
        /// Percentages are unsigned and nullable; nothing here limits them to 0 to 100.
        /// </summary>
        public uint? BatteryWearLevelPercent { get; internal set; }
        public uint? ChargeLevelPercent { get; internal set; }
        public string ErrorCode { get; internal set; }
        public string FailurePredicted { get; internal set; }
        public uint? RemainingChargeTimeSeconds { get; internal set; }
        public Status Status { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
