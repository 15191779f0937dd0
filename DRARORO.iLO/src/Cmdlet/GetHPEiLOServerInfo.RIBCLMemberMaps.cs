/*
 * Converts iLO4 RIBCL data entities, whose fields hold their text in nested VALUE, STATUS or
 * similar members, into the cmdlet's response objects. Nearly every method takes AutoMapper's
 * member configuration expression and calls MapFrom on it. Each one therefore fits as the option
 * argument of a ForMember call and decides how one destination member is read from the source.
 * Several of them also strip a unit suffix before turning text into a number.
 * GetManualMemoryDetails instead builds memory details by hand with LINQ, and GetFirmwareIndex has
 * the shape of an after-map action that numbers firmware entries once they exist on the
 * destination.
 */
using System;
using System.Linq;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///     <para type="synopsis">
    ///         Returns the server information.
    ///     </para>
    ///     <para type="description">
    ///         Returns the server information.
    ///         For iLO4 Library
    ///     </para>
    /// </summary>
    /// <example>
    ///     <code>Get-HPEiLOServerInfo -Connection $conn</code>
    ///     <para>
    ///         This example shows how the Get-HPEiLOServerInfo is executed
    ///         against single/multiple DRARORO iLO BMC(s).
    ///     </para>
    /// </example>
    public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.iLO4.ServerInfo>, IProcessRedfish<DRARORO.iLO.Response.Redfish.ServerInfo>
    {
        #region iLO4

        /// <summary>
        /// Splits the comma separated AMP mode list with no trimming. "A,B" becomes ["A","B"], but
        /// "A, B" keeps the leading space in " B", and an empty value gives a one-element array
        /// holding an empty string.
        /// </summary>
        static void GetDefinedMembers(global::AutoMapper.IMemberConfigurationExpression<ADVANCED_MEMORY_PROTECTION, DRARORO.iLO.Response.RIBCL.AdvancedMemoryProtection, string[]> opt)
        {
            opt.MapFrom(src => src.AVAILABLE_AMP_MODES.VALUE.Split(','));
        }
        /// <summary>
        /// Copies the reported AMP mode status text unchanged; GetConfigureAMPModeStatus below does
        /// the same for the configured mode.
        /// </summary>
        static void GetAMPModeStatus(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.ADVANCED_MEMORY_PROTECTION, DRARORO.iLO.Response.RIBCL.AdvancedMemoryProtection, string> opt)
        {
            opt.MapFrom(src => src.AMP_MODE_STATUS.VALUE);
        }
        static void GetConfigureAMPModeStatus(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.ADVANCED_MEMORY_PROTECTION, DRARORO.iLO.Response.RIBCL.AdvancedMemoryProtection, string> opt)
        {
            opt.MapFrom(src => src.CONFIGURED_AMP_MODE.VALUE);
        }

        /// <summary>
        /// Yields a number only when the voltage text contains the UOM.v token, and Contains is
        /// ordinal and case-sensitive, so the unit must match in case. For "1.2v" every occurrence
        /// of the token is removed, leaving "1.2" for ToNullableDecimal. Text without the unit maps
        /// to null whatever else it holds.
        /// </summary>
        static void GetVoltage(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_DETAILS_SUMMARY, DRARORO.iLO.Response.RIBCL.MemoryDetailsSummary, decimal?> opt)
        {
            opt.MapFrom(src => src.OPERATING_VOLTAGE.VALUE.Contains(UOM.v.ToString()) ? src.OPERATING_VOLTAGE.VALUE.Replace(UOM.v.ToString(), string.Empty).ToNullableDecimal() : (decimal?)null);
        }

        /// <summary>
        /// Follows the same rule as GetVoltage, using the MHz token and an int result: "2133MHz"
        /// becomes "2133" before ToNullableInt32, while a value lacking "MHz" maps to null.
        /// </summary>
        static void GetSpeed(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_DETAILS_SUMMARY, DRARORO.iLO.Response.RIBCL.MemoryDetailsSummary, int?> opt)
        {
            opt.MapFrom(src => src.OPERATING_FREQUENCY.VALUE.Contains(UOM.MHz.ToString()) ? src.OPERATING_FREQUENCY.VALUE.Replace(UOM.MHz.ToString(), string.Empty).ToNullableInt32() : (int?)null);
        }

        /// <summary>
        /// Strips the GB token from the total size, so "64GB" gives 64. The value stays in
        /// gigabytes, unlike the per-DIMM CapacityMiB in GetManualMemoryDetails, which strips MB
        /// instead.
        /// </summary>
        static void GetCapacity(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_DETAILS_SUMMARY, DRARORO.iLO.Response.RIBCL.MemoryDetailsSummary, int?> opt)
        {
            opt.MapFrom(src => src.TOTAL_MEMORY_SIZE.VALUE.Contains(UOM.GB.ToString()) ? src.TOTAL_MEMORY_SIZE.VALUE.Replace(UOM.GB.ToString(), string.Empty).ToNullableInt32() : (int?)null);
        }

        /// <summary>
        /// Does no unit stripping; the socket count goes straight to the int member, and any
        /// conversion of VALUE is left to AutoMapper.
        /// </summary>
        static void GetCPUCount(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_DETAILS_SUMMARY, DRARORO.iLO.Response.RIBCL.MemoryDetailsSummary, int> opt)
        {
            opt.MapFrom(src => src.NUMBER_OF_SOCKETS.VALUE);
        }

        /// <summary>
        /// Reads Number directly rather than through a VALUE wrapper like the other source members.
        /// </summary>
        static void GetNumber(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_DETAILS_SUMMARY, DRARORO.iLO.Response.RIBCL.MemoryDetailsSummary, string> opt)
        {
            opt.MapFrom(src=> src.Number);
        }

        /// <summary>
        /// Groups flat per-DIMM entries into one MemoryDetails per CPUNumber and maps each entry by
        /// hand rather than through AutoMapper. An empty array gives an empty result. A null array,
        /// or a null nested element such as SIZE, throws, since nothing here guards against them.
        /// </summary>
        static DRARORO.iLO.Response.RIBCL.MemoryDetails[] GetManualMemoryDetails(DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORYDETAILS[] memDetailsArray)
        {
            // OrderBy is stable and GroupBy keeps first-appearance order, so for CPUNumbers 2,1,1
            // the result is CPU 1 with its two entries in their original order, then CPU 2. Slot
            // comes from the entry's SOCKET value, while Socket and MemoryLocation.Socket both
            // take the group's CPU number. Size, frequency and voltage use the same unit rule as
            // the summary methods: "8192MB" gives 8192, and text without the unit gives null.
            DRARORO.iLO.Response.RIBCL.MemoryDetails[] memoryDetails = memDetailsArray.OrderBy(cpu => cpu.CPUNumber).GroupBy(cpu => cpu.CPUNumber).Select(memDetails => new DRARORO.iLO.Response.RIBCL.MemoryDetails()
            {
                CPUNumber = memDetails.Key,
                MemoryData = memDetails.Select(memData => new DRARORO.iLO.Response.RIBCL.MemoryData()
                {
                    MemoryLocation = new DRARORO.iLO.Response.RIBCL.MemoryLocation() { Socket = memDetails.Key },
                    Slot = memData.SOCKET.VALUE.ToNullableInt32(),
                    Socket = memDetails.Key,
                    DIMMStatus = memData.STATUS.VALUE,
                    HPSmartMemory = memData.HP_SMART_MEMORY.VALUE,
                    PartNumber = memData.PART.NUMBER,
                    MemoryDeviceType = memData.TYPE.VALUE,
                    CapacityMiB = memData.SIZE.VALUE.Contains(UOM.MB.ToString()) ? memData.SIZE.VALUE.Replace(UOM.MB.ToString(), string.Empty).ToNullableInt32() : (int?)null,
                    OperatingSpeedMHz = memData.FREQUENCY.VALUE.Contains(UOM.MHz.ToString()) ? memData.FREQUENCY.VALUE.Replace(UOM.MHz.ToString(), string.Empty).ToNullableInt32() : (int?)null,
                    MinimumVoltageVolts = memData.MINIMUM_VOLTAGE.VALUE.Contains(UOM.v.ToString()) ? memData.MINIMUM_VOLTAGE.VALUE.Replace(UOM.v.ToString(), string.Empty).ToNullableDecimal() : (decimal?)null,
                    RankCount = memData.RANKS.VALUE,
                    BaseModuleType = memData.TECHNOLOGY.VALUE
                }).ToArray()
            }).ToArray();

            return memoryDetails;
        }

        /// <summary>
        /// Unlike the summary methods, the result stays a string, and text without the MHz token
        /// passes through unchanged instead of becoming null. So "1600MHz" gives "1600", while
        /// "Unknown" stays "Unknown".
        /// </summary>
        static void GetComponentSpeed(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_COMPONENT, DRARORO.iLO.Response.RIBCL.MemoryComponent, string> opt)
        {
            opt.MapFrom(src => src.MEMORY_SPEED.VALUE.Contains(DRARORO.iLO.Common.UOM.MHz.ToString()) ? src.MEMORY_SPEED.VALUE.Replace(DRARORO.iLO.Common.UOM.MHz.ToString(), string.Empty) : src.MEMORY_SPEED.VALUE);
        }
        /// <summary>
        /// Applies the same pass-through rule with the MB token: "4096MB" gives "4096", and any
        /// other text is kept as it is.
        /// </summary>
        static void GetComponentSize(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_COMPONENT, DRARORO.iLO.Response.RIBCL.MemoryComponent, string> opt)
        {
            opt.MapFrom(src => src.MEMORY_SIZE.VALUE.Contains(DRARORO.iLO.Common.UOM.MB.ToString()) ? src.MEMORY_SIZE.VALUE.Replace(DRARORO.iLO.Common.UOM.MB.ToString(), string.Empty) : src.MEMORY_SIZE.VALUE);
        }
        /// <summary>
        /// Copies the location text as is, with no unit handling.
        /// </summary>
        static void GetComponentLocation(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.MEMORY_COMPONENT, DRARORO.iLO.Response.RIBCL.MemoryComponent, string> opt)
        {
            opt.MapFrom(src => src.MEMORY_LOCATION.VALUE);
        }

        /// <summary>
        /// This method and the health methods after it each copy one subsystem's STATUS text into
        /// its own HealthSummaryInfo member. Only power supplies and fans also map a REDUNDANCY
        /// value.
        /// </summary>
        static void GetTemperatureStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src=>src.TEMPERATURE.STATUS);
        }
        static void GetStorageStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.STORAGE.STATUS);
        }

        static void GetProcessorStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.PROCESSOR.STATUS);
        }

        static void GetPowerSuppliesStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.POWER_SUPPLIES.STATUS);
        }

        static void GetPowerSuppliesRedundancy(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.POWER_SUPPLIES.REDUNDANCY);
        }

        static void GetNetworkStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.NETWORK.STATUS);
        }

        static void GetMemoryStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.MEMORY.STATUS);
        }

        static void GetFanStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.FANS.STATUS);
        }

        static void GetFanRedundancy(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.FANS.REDUNDANCY);
        }

        static void GetBiosStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.BIOS_HARDWARE.STATUS);
        }

        static void GetBatteryStatus(global::AutoMapper.IMemberConfigurationExpression<HEALTH_AT_A_GLANCE, DRARORO.iLO.Response.RIBCL.iLO4.HealthSummaryInfo, string> opt)
        {
            opt.MapFrom(src => src.BATTERY.STATUS);
        }

        /// <summary>
        /// Assigns the source adapter array to an array of NetworkAdapter, so each element goes
        /// through AutoMapper's element mapping. GetPorts and GetNetworkAdapterNames have the
        /// signature for that NETWORK_ADAPTER to NetworkAdapter map.
        /// </summary>
        static void GetNetworkAdapterInfo(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.NICINFO, DRARORO.iLO.Response.RIBCL.iLO4.NICInfo, DRARORO.iLO.Response.RIBCL.NetworkAdapter[]> opt)
        {
            opt.MapFrom(src => src.NETWORK_ADAPTERS.NETWORK_ADAPTER);
        }

        /// <summary>
        /// Works like GetNetworkAdapterInfo, but for Ethernet interfaces. The INTERFACE to
        /// EthernetInterface methods below read each interface's status, MAC, IP, location,
        /// description and port from their VALUE members.
        /// </summary>
        static void GetEthernetAdapterInfo(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.NICINFO, DRARORO.iLO.Response.RIBCL.iLO4.NICInfo, DRARORO.iLO.Response.RIBCL.EthernetInterface[]> opt)
        {
            opt.MapFrom(src => src.ETHERNET_INTERFACE.INTERFACE);
        }

        static void GetEthernetAdapterStatus(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.INTERFACE, DRARORO.iLO.Response.RIBCL.EthernetInterface, string> opt)
        {
            opt.MapFrom(src => src.STATUS.VALUE);
        }

        static void GetEthernetAdapterMAC(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.INTERFACE, DRARORO.iLO.Response.RIBCL.EthernetInterface, string> opt)
        {
            opt.MapFrom(src => src.MAC_ADDRESS.VALUE);
        }

        static void GetEthernetAdapterIP(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.INTERFACE, DRARORO.iLO.Response.RIBCL.EthernetInterface, string> opt)
        {
            opt.MapFrom(src => src.IP_ADDRESS.VALUE);
        }

        static void GetNetworkAdapterLocation(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.INTERFACE, DRARORO.iLO.Response.RIBCL.EthernetInterface, string> opt)
        {
            opt.MapFrom(src => src.LOCATION.VALUE);
        }

        static void GetNetworkAdapterDescription(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.INTERFACE, DRARORO.iLO.Response.RIBCL.EthernetInterface, string> opt)
        {
            opt.MapFrom(src => src.PORT_DESCRIPTION.VALUE);
        }

        static void GetInterfacePort(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.INTERFACE, DRARORO.iLO.Response.RIBCL.EthernetInterface, string> opt)
        {
            opt.MapFrom(src => src.NETWORK_PORT.VALUE);
        }

        /// <summary>
        /// Maps the nested PORTS.PORT array onto the Ports array. The PORT to Ports methods that
        /// follow read status, port number, location, MAC and IP for each element.
        /// </summary>
        static void GetPorts(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.NETWORK_ADAPTER, DRARORO.iLO.Response.RIBCL.NetworkAdapter, DRARORO.iLO.Response.RIBCL.Ports[]> opt)
        {
            opt.MapFrom(src => src.PORTS.PORT);
        }

        static void GetNetworkAdapterNames(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.NETWORK_ADAPTER, DRARORO.iLO.Response.RIBCL.NetworkAdapter, string> opt)
        {
            opt.MapFrom(src => src.NAME.VALUE);
        }

        static void GetPortStatus(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.PORT, DRARORO.iLO.Response.RIBCL.Ports, string> opt)
        {
            opt.MapFrom(src => src.STATUS.VALUE);
        }

        static void GetPortNumber(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.PORT, DRARORO.iLO.Response.RIBCL.Ports, string> opt)
        {
            opt.MapFrom(src => src.NETWORK_PORT.VALUE);
        }

        static void GetPortLocation(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.PORT, DRARORO.iLO.Response.RIBCL.Ports, string> opt)
        {
            opt.MapFrom(src => src.LOCATION.VALUE);
        }

        static void GetPortMAC(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.PORT, DRARORO.iLO.Response.RIBCL.Ports, string> opt)
        {
            opt.MapFrom(src => src.MAC_ADDRESS.VALUE);
        }

        static void GetPortIP(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.PORT, DRARORO.iLO.Response.RIBCL.Ports, string> opt)
        {
            opt.MapFrom(src => src.IP_ADDRESS.VALUE);
        }

        /// <summary>
        /// Has the (source, destination) shape of an after-map action. src is never read, and
        /// dest.FirmwareInfo must already be filled, since a null collection would make the foreach
        /// throw.
        /// </summary>
        static void GetFirmwareIndex(DRARORO.iLO.Communication.RIBCL.DataEntity.FIRMWARE_INFORMATION src, DRARORO.iLO.Response.RIBCL.iLO4.ServerInfo dest)
        {
            // Indexes start at 1 and follow the collection's enumeration order, so three entries
            // get 1, 2 and 3. Running it again rewrites the same numbers.
            int count = 1;
            foreach (var item in dest.FirmwareInfo)
            {
                item.Index = count++;
            }
        }

        /// <summary>
        /// Copies the firmware family text; GetFirmwareVersion below copies the version text the
        /// same way from its VALUE member.
        /// </summary>
        static void GetFirmwareFamily(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.FIRMWARE_INFO, DRARORO.iLO.Response.RIBCL.FirmwareInformation, string> opt)
        {
            opt.MapFrom(src => src.FIRMWARE_FAMILY.VALUE);
        }

        static void GetFirmwareVersion(global::AutoMapper.IMemberConfigurationExpression<DRARORO.iLO.Communication.RIBCL.DataEntity.FIRMWARE_INFO, DRARORO.iLO.Response.RIBCL.FirmwareInformation, string> opt)
        {
            opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE);
        }
        #endregion
    }
}
