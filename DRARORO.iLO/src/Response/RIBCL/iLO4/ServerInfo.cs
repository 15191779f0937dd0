/*
 * Gathers a RIBCL server information response into one object: fan, firmware, temperature and
 * processor arrays, power supply, memory and NIC groups, a health summary, the server name and the
 * host OS. The nested group types wrap further arrays: power supplies with their summary and iPDU
 * summaries, memory summaries, details and components, and Ethernet interfaces with network
 * adapters. None of the nested types derive from ReturnStatus, so only the top object carries a
 * return status.
 */
using System;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class ServerInfo : ReturnStatus
    {
        public Fan[] FanInfo { get; internal set; }

        /// <summary>
        /// The firmware list reuses FirmwareInformation from the base RIBCL namespace, the same
        /// entry type FirmwareInfo holds.
        /// </summary>
        public FirmwareInformation[] FirmwareInfo { get; internal set; }

        public Temperature[] TemperatureInfo { get; internal set; }

        public PowerSupply PowerSupplyInfo { get; internal set; }

        public MemoryInfo MemoryInfo { get; internal set; }

        public NICInfo NICInfo { get; internal set; }

        public Processor[] ProcessorInfo { get; internal set; }

        public HealthSummaryInfo HealthSummaryInfo { get; internal set; }

        public string ServerName { get; internal set; }

        /// <summary>
        /// HostOS has a public setter, unlike the other members here, so code outside this assembly
        /// can replace it.
        /// </summary>
        public HostOS HostOS { get; set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class HostOS
    {
        public string OSName { get; internal set; }

        public string OSVersion { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class PowerSupply
    {
        public PowerSupplySummary PowerSupplySummary { get; internal set; }

        public Supply[] PowerSupplies { get; internal set; }

        public PowerDiscoveryServicesiPDUSummary[] PowerDiscoveryServicesiPDUSummary { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class MemoryInfo
    {
        public AdvancedMemoryProtection AdvancedMemoryProtection { get; internal set; }

        public MemoryDetailsSummary[] MemoryDetailsSummary { get; internal set; }

        public MemoryDetails[] MemoryDetails { get; internal set; }

        public MemoryComponent[] MemoryComponent { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class NICInfo
    {
        public EthernetInterface[] EthernetInterface { get; internal set; }

        public NetworkAdapter[] NetworkAdapter { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// Has the same eleven status strings as iLO4.HealthSummary but derives from nothing, so it
    /// carries no return status of its own.
    /// </summary>
    public class HealthSummaryInfo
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
