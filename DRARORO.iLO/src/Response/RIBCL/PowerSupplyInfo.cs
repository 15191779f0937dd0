/*
 * Power supply result: one summary object, an array of Supply records, and an array of power
 * discovery iPDU summaries. Every value is a string, including capacity and firmware version, and
 * the three nested types keep object.ToString, which returns their full type name.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class PowerSupplyInfo : ReturnStatus
    {
        /// <summary>
        /// A single summary rather than an array, null until assigned.
        /// </summary>
        public PowerSupplySummary PowerSupplySummary { get; internal set; }

        public Supply[] PowerSupplies { get; internal set; }

        public PowerDiscoveryServicesiPDUSummary[] PowerDiscoveryServicesiPDUSummary { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class PowerSupplySummary
    {
        public string HighEfficiencyMode { get; internal set; }

        public string HPPowerDiscoveryServicesRedundancyStatus { get; internal set; }

        public string PowerManagementControllerFirmwareVersion { get; internal set; }

        public string PowerSystemRedundancy { get; internal set; }

        public string PresentPowerReading { get; internal set; }
    }

    public class Supply
    {
        public string Label { get; internal set; }

        /// <summary>
        /// Present and HotPlugCapable are string flags, not bool, so tests compare text.
        /// </summary>
        public string Present { get; internal set; }

        public string Status { get; internal set; }

        public string PDS { get; internal set; }

        public string HotPlugCapable { get; internal set; }

        public string Model { get; internal set; }

        public string SparePartNumber { get; internal set; }

        public string SerialNumber { get; internal set; }

        public string Capacity { get; internal set; }

        public string FirmwareVersion { get; internal set; }
    }

    public class PowerDiscoveryServicesiPDUSummary
    {
        public string Bay { get; internal set; }

        public string Status { get; internal set; }

        public string PartNumber { get; internal set; }

        public string SerialNumber { get; internal set; }

        public string MACAddress { get; internal set; }

        public string IPDULink { get; internal set; }
    }
}
