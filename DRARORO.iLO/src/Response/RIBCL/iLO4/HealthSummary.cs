/*
 * Holds the iLO 4 health summary from a RIBCL response: one status string each for battery, BIOS
 * hardware, fans, memory, network, power supplies, processors, storage and temperature, plus
 * redundancy strings for fans and power supplies. ServerInfo carries the same values in its
 * HealthSummaryInfo type, which has no ReturnStatus base.
 */
using System;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class HealthSummary : ReturnStatus
    {
        public string BatteryStatus { get; internal set; }

        public string BIOSHardwareStatus { get; internal set; }

        public string FanStatus { get; internal set; }

        public string FanRedundancy { get; internal set; }

        public string MemoryStatus { get; internal set; }

        public string NetworkStatus { get; internal set; }

        public string PowerSuppliesStatus { get; internal set; }

        public string PowerSuppliesRedundancy { get; internal set; }

        public string ProcessorStatus { get; internal set; }

        public string StorageStatus { get; internal set; }

        public string TemperatureStatus { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
