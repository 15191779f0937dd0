/*
 * Describes a battery backup unit report: a power-supply action string and an array of units. Each
 * unit holds capacity, charge, timing, identity and a Status value.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class BatteryBackUpUnitInfo : ReturnStatus
    {
        public string BbuPowerSupplyAction { get; internal set; }
        /// <summary>
        /// This setter is public while the other members are internal, so any caller can replace or
        /// clear the whole unit list.
        /// </summary>
        public BatteryBackUpUnit[] BatteryBackUpUnit { get; set; }
    }

    public class BatteryBackUpUnit
    {
        /// <summary>
        /// Unsigned values cannot be negative, and each reads 0 when never set.
        /// </summary>
        public uint TimeToCutOffSeconds { get; internal set; }
        public uint TimeToFullChargeMinutes { get; internal set; }
        public uint UsableCapacitymAh { get; internal set; }
        public uint RemainingCapacitymAh { get; internal set; }
        public uint CutOffSetPointmAh { get; internal set; }
        public uint PercentCharge { get; internal set; }
        public uint CapacityWatts { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string FirmwareVersion { get; internal set; }
        public uint BayNumber { get; internal set; }
        public Status BBUStatus { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
