namespace DRARORO.iLO.Response.Redfish
{
    using System;

    /// <summary>
    /// Operating system identity values, all stored as the text the server reports.
    /// </summary>
    public class HostOS
    {
        #region Fileds

        /// <summary>
        /// OS full name.
        /// </summary>
        public string OSName { get; internal set; }

        /// <summary>
        /// OS Description.
        /// </summary>
        public string OSSysDescription { get; internal set; }

        /// <summary>
        /// OS Type.
        /// </summary>
        public string OSType { get; internal set; }

        /// <summary>
        /// OS version.
        /// </summary>
        public string OSVersion { get; internal set; }

        #endregion

        /// <summary>
        /// Returns the type name, not the operating system details.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// MemoryInfo class that holds members corresponding to Memory pertinent arguments in GetHostData response.
    /// </summary>
    public class MemoryInfoDetail
    {
        #region Fileds

        /// <summary>
        /// Corresponds to Advanced memory protection option in server.
        /// </summary>
        public AdvancedMemoryProtection AdvancedMemoryProtection { get; internal set; }

        /// <summary>
        /// Memory Details summary from Systems/Memory/MemoryDetailsSummary.
        /// </summary>
        public MemoryDetailsSummary[] MemoryDetailsSummary { get; internal set; }

        /// <summary>
        /// Memory Details.
        /// </summary>
        public MemoryDetails[] MemoryDetails { get; internal set; }

        #endregion

        /// <summary>
        /// Returns the type name only. Use the arrays to see the memory details.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// PowerSupply class holds members corresponding to power supply pertinnet attributes in GetHostData.
    /// </summary>
    public class PowerSupply
    {
        #region Fields

        /// <summary>
        /// Summary across all power supplies. The individual units are listed in PowerSupplies.
        /// </summary>
        public PowerSupplySummary PowerSupplySummary { get; internal set; }

        public Supply[] PowerSupplies { get; internal set; }

        #endregion

        /// <summary>
        /// Returns the type name, not the supply data.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// HealthSummaryInfo class that holds members corresponding to Health Summary pertinent attributes in GetHostData.
    /// </summary>
    public class HealthSummaryInfo
    {
        #region Fields

        /// <summary>
        /// Corresponds to Agentless Management Service In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string AgentlessManagementService { get; internal set; }

        /// <summary>
        /// Corresponds to Battery Health In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string BatteryStatus { get; internal set; }

        /// <summary>
        /// Corresponds to BIOS/Hardware Health In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string BIOSHardwareStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Fans In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string FanStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Fan Redundancy In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string FanRedundancy { get; internal set; }

        /// <summary>
        /// Corresponds to Memory In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string MemoryStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Network In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string NetworkStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Power Supplies In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string PowerSuppliesStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Power Supplies Redundancy In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string PowerSuppliesRedundancy { get; internal set; }

        /// <summary>
        /// Corresponds to Power Supplies Mismatch In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string PowerSuppliesMismatch { get; internal set; }

        /// <summary>
        /// Corresponds to Processor In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string ProcessorStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Storage In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string StorageStatus { get; internal set; }

        /// <summary>
        /// Corresponds to Temperature In Health Summary pertinent attribute in GetHostData.
        /// </summary>
        public string TemperatureStatus { get; internal set; }

        #endregion

        /// <summary>
        /// Returns the type name. Every status above is a plain string shown as the server reports
        /// it.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// NICInfo class that holds members corresponding to Network pertinent attributes in GetHostData response.
    /// </summary>
    public class NICInfoDetail
    {
        #region Fields

        /// <summary>
        /// Corresponds to iLO (Management NIC) attributes in GetHostData.
        /// </summary>
        public EthernetInterface[] EthernetInterface { get; internal set; }

        /// <summary>
        /// Corresponds to NIC attributes in GetHostData.
        /// </summary>
        public NetworkAdapter[] NetworkAdapter { get; internal set; }

        #endregion

        /// <summary>
        /// Returns the type name only, not the interface or adapter lists.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
