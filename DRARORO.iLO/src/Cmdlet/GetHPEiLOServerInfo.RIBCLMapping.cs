/*
 * Registers the AutoMapper rules that turn parsed RIBCL embedded-health entities into the iLO4
 * ServerInfo response tree. The root map from GET_EMBEDDED_HEALTH_DATA points each section (fans,
 * temperatures, power, memory, health summary, NICs, host OS, firmware) at a child node, and
 * AutoMapper then resolves each child with the matching map declared further down in the same
 * method. Most device fields are read from the VALUE of a child element and copied as strings.
 * Numeric readings are parsed into nullable numbers after a unit suffix is matched and removed.
 * After-map callbacks assign 1-based numbers to temperature sensors and firmware entries, and
 * memory detail arrays are regrouped by CPU in one hand-written conversion.
 */
using System;
using System.Management.Automation;
using System.Linq;
using DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Communication.RIBCL;
using RESP = DRARORO.iLO.Response;
using DRARORO.iLO.Communication;
using DATA = DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response.Redfish;
using AutoMapper;
using DRARORO.iLO.Common;
using DRARORO.Framework.Core;


namespace DRARORO.iLO.Cmdlet
{
    public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.iLO4.ServerInfo>, IProcessRedfish<DRARORO.iLO.Response.Redfish.ServerInfo>
    {
        /// <summary>
        /// Adds every map to the supplied configuration expression and keeps no state of its own.
        /// Each nested type named by a ForMember needs its own CreateMap here, or AutoMapper has no
        /// type map when it reaches that member.
        /// </summary>
        private static void SetRIBCLMapping(IMapperConfigurationExpression cfg)
        {
            // Root map from the health document. Collection members such as FANS or TEMPERATURE
            // are mapped element by element through the DATA.FAN and DATA.TEMP maps below.
            // ServerName is lifted from the HOST_OS node directly, while HostOS itself goes
            // through the separate HOST_OS map.
            cfg.CreateMap<DATA.GET_EMBEDDED_HEALTH_DATA, RESP.RIBCL.iLO4.ServerInfo>()
                .ForMember<RESP.RIBCL.Fan[]>(dest => dest.FanInfo, opt => opt.MapFrom(src => src.FANS))
                .ForMember<RESP.RIBCL.Temperature[]>(dest => dest.TemperatureInfo, opt => opt.MapFrom(src => src.TEMPERATURE))
                .ForMember<RESP.RIBCL.iLO4.PowerSupply>(dest => dest.PowerSupplyInfo, opt => opt.MapFrom(src => src.POWER_SUPPLIES))
                .ForMember<RESP.RIBCL.iLO4.MemoryInfo>(dest => dest.MemoryInfo, opt => opt.MapFrom(src => src.MEMORY))
                .ForMember<RESP.RIBCL.iLO4.HealthSummaryInfo>(dest => dest.HealthSummaryInfo, 
                    opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE))
                .ForMember<RESP.RIBCL.iLO4.NICInfo>(dest => dest.NICInfo, opt => opt.MapFrom(src => src.NIC_INFORMATION))
                .ForMember<string>(dest => dest.ServerName, opt => opt.MapFrom(src => src.HOST_OS.SERVER_NAME.VALUE))
                .ForMember<RESP.RIBCL.iLO4.HostOS>(dest => dest.HostOS, opt => opt.MapFrom(src => src.HOST_OS))
                .ForMember<RESP.RIBCL.FirmwareInformation[]>(dest => dest.FirmwareInfo, 
                    opt => opt.MapFrom(src => src.FirmwareInformation.FirmwareInformation))
                .AfterMap(delegate (DATA.GET_EMBEDDED_HEALTH_DATA src, RESP.RIBCL.iLO4.ServerInfo dest)
                {
                    // Sensor numbers are not part of the source data and are assigned here by
                    // position in the mapped array, starting at 1. For example, three temperature
                    // entries receive 1, 2 and 3 in array order. The ?? guard matters because
                    // AllowNullCollections lets TemperatureInfo stay null, and in that case the
                    // loop does nothing.
                    int sensorNumber = 1;
                    foreach (RESP.RIBCL.Temperature temperature in dest.TemperatureInfo ?? Enumerable.Empty<RESP.RIBCL.Temperature>())
                    {
                        // Post-increment hands out the current value before bumping it, so the
                        // first sensor gets 1, not 2.
                        temperature.SensorNumber = new int?(sensorNumber++);
                    }
                });

            // Fan zone becomes Location and the label becomes Name. SpeedPercentage is parsed with
            // ToNullableInt32 instead of being copied as text.
            cfg.CreateMap<DATA.FAN, RESP.RIBCL.Fan>().
                ForMember<string>(dest => dest.Location, opt => opt.MapFrom(src => src.ZONE.VALUE))
                    .ForMember<int?>(dest => dest.SpeedPercentage, opt => opt.MapFrom(src => Extensions.ToNullableInt32(src.SPEED.VALUE)))
                    .ForMember<string>(dest => dest.Name, opt => opt.MapFrom(src => src.LABEL.VALUE))
                    .ForMember<string>(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE));
            // Only the OS name and version are taken from HOST_OS here. The server name is handled
            // by the root map.
            cfg.CreateMap<DATA.HOST_OS, RESP.RIBCL.iLO4.HostOS>().
                ForMember<string>(dest => dest.OSName, opt => opt.MapFrom(src => src.SERVER_OSNAME.VALUE))
                .ForMember<string>(dest => dest.OSVersion, opt => opt.MapFrom(src => src.SERVER_OSVERSION.VALUE));
            // Any value containing "N/A" maps to null, matched by case-sensitive ordinal Contains.
            // Otherwise the current reading goes through Convert.ToInt32, which throws a
            // FormatException on non-numeric text, while the two thresholds use ToNullableInt32.
            // The source CAUTION level fills UpperThresholdCritical and the source CRITICAL level
            // fills UpperThresholdFatal, so each destination name sits one level above its source
            // name.
            cfg.CreateMap<DATA.TEMP, RESP.RIBCL.Temperature>().ForMember<string>(dest => dest.Location, opt => opt.MapFrom(src => src.LOCATION.VALUE))
                .ForMember<string>(dest => dest.Name, opt => opt.MapFrom(src => src.LABEL.VALUE))
                .ForMember<int?>(dest => dest.CurrentReadingCelsius, opt => opt.MapFrom(src => src.CURRENTREADING.VALUE.Contains("N/A".ToString()) ? (int?)null : Convert.ToInt32(src.CURRENTREADING.VALUE)))
                .ForMember<string>(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE))
                .ForMember<int?>(dest => dest.UpperThresholdCritical, opt => opt.MapFrom(src => src.CAUTION.VALUE.Contains("N/A".ToString()) ? (int?)null : src.CAUTION.VALUE.ToNullableInt32()))
                .ForMember<int?>(dest => dest.UpperThresholdFatal, opt => opt.MapFrom(src => src.CRITICAL.VALUE.Contains("N/A".ToString()) ? (int?)null : src.CRITICAL.VALUE.ToNullableInt32()));
            // The power section splits into a single summary, the SUPPLY array, and the iPDU list.
            // The iPDU list is read one level deeper, from the IPDU children of the summary
            // container.
            cfg.CreateMap<DATA.POWER_SUPPLIES, RESP.RIBCL.iLO4.PowerSupply>()
                .ForMember<RESP.RIBCL.PowerSupplySummary>(dest => dest.PowerSupplySummary, 
                    opt => opt.MapFrom(src => src.POWER_SUPPLY_SUMMARY))
                .ForMember<RESP.RIBCL.Supply[]>(dest => dest.PowerSupplies, 
                    opt => opt.MapFrom(src => src.SUPPLY))
                .ForMember<RESP.RIBCL.PowerDiscoveryServicesiPDUSummary[]>(dest => dest.PowerDiscoveryServicesiPDUSummary,
                    opt => opt.MapFrom(src => src.POWER_DISCOVERY_SERVICES_IPDU_SUMMARY.IPDU));
            // Summary values, including the present power reading, stay as reported strings with
            // no unit stripping.
            cfg.CreateMap<DATA.POWER_SUPPLY_SUMMARY, RESP.RIBCL.PowerSupplySummary>()
                .ForMember<string>(dest => dest.PresentPowerReading, opt => opt.MapFrom(src => src.PRESENT_POWER_READING.VALUE))
                .ForMember<string>(dest => dest.PowerSystemRedundancy, opt => opt.MapFrom(src => src.POWER_SYSTEM_REDUNDANCY.VALUE))
                .ForMember<string>(dest => dest.PowerManagementControllerFirmwareVersion, 
                    opt => opt.MapFrom(src => src.POWER_MANAGEMENT_CONTROLLER_FIRMWARE_VERSION.VALUE))
                .ForMember<string>(dest => dest.HPPowerDiscoveryServicesRedundancyStatus,
                    opt => opt.MapFrom(src => src.HP_POWER_DISCOVERY_SERVICES_REDUNDANCY_STATUS.VALUE))
                .ForMember<string>(dest => dest.HighEfficiencyMode, opt => opt.MapFrom(src => src.HIGH_EFFICIENCY_MODE.VALUE));
            // Each supply field is a straight string copy. The source SPARE element is exposed as
            // SparePartNumber.
            cfg.CreateMap<DATA.SUPPLY, RESP.RIBCL.Supply>()
                .ForMember<string>(dest => dest.Label, opt => opt.MapFrom(src => src.LABEL.VALUE))
                .ForMember<string>(dest => dest.Model, opt => opt.MapFrom(src => src.MODEL.VALUE))
                .ForMember<string>(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
                .ForMember<string>(dest => dest.Present, opt => opt.MapFrom(src => src.PRESENT.VALUE))
                .ForMember<string>(dest => dest.SparePartNumber, opt => opt.MapFrom(src => src.SPARE.VALUE))
                .ForMember<string>(dest => dest.HotPlugCapable, opt => opt.MapFrom(src => src.HOTPLUG_CAPABLE.VALUE))
                .ForMember<string>(dest => dest.PDS, opt => opt.MapFrom(src => src.PDS.VALUE))
                .ForMember<string>(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE))
                .ForMember<string>(dest => dest.Capacity, opt => opt.MapFrom(src => src.CAPACITY.VALUE))
                .ForMember<string>(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE));
            // iPDU entries are copied field by field as strings.
            cfg.CreateMap<DATA.IPDU, RESP.RIBCL.PowerDiscoveryServicesiPDUSummary>()
                .ForMember<string>(dest => dest.Bay, opt => opt.MapFrom(src => src.BAY.VALUE))
                .ForMember<string>(dest => dest.IPDULink, opt => opt.MapFrom(src => src.IPDU_LINK.VALUE))
                .ForMember<string>(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                .ForMember<string>(dest => dest.PartNumber, opt => opt.MapFrom(src => src.PART_NUMBER.VALUE))
                .ForMember<string>(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
                .ForMember<string>(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE));
            // MEMORY_DETAILS is an array, so it goes through the array-to-array map below, which
            // regroups entries by CPU. The other collections map element by element.
            cfg.CreateMap<DATA.MemoryInfo, RESP.RIBCL.iLO4.MemoryInfo>().
                ForMember<RESP.RIBCL.AdvancedMemoryProtection>(dest => dest.AdvancedMemoryProtection, 
                    opt => opt.MapFrom(src => src.AdvancedMemoryProtection))
                .ForMember<RESP.RIBCL.MemoryDetailsSummary[]>(dest => dest.MemoryDetailsSummary,
                    opt => opt.MapFrom(src => src.MEMORY_DETAILS_SUMMARY))
                .ForMember<RESP.RIBCL.MemoryDetails[]>(dest => dest.MemoryDetails, 
                    opt => opt.MapFrom(src => src.MEMORY_DETAILS))
                .ForMember<RESP.RIBCL.MemoryComponent[]>(dest => dest.MemoryComponent, 
                    opt => opt.MapFrom(src => src.MEMORY_COMPONENTS));
            // AVAILABLE_AMP_MODES is split on commas with no trimming, so "A,B" gives ["A","B"]
            // while "A, B" gives ["A"," B"] with a leading space kept.
            cfg.CreateMap<DATA.ADVANCED_MEMORY_PROTECTION, RESP.RIBCL.AdvancedMemoryProtection>().
                ForMember<string>(dest => dest.AmpModeActive, 
                    opt => opt.MapFrom(src =>src.CONFIGURED_AMP_MODE.VALUE))
                .ForMember<string>(dest => dest.AmpModeStatus, 
                    opt => opt.MapFrom(src =>src.AMP_MODE_STATUS.VALUE))
                    .ForMember<string[]>(dest => dest.AmpModeSupported,
                        opt => opt.MapFrom(src => src.AVAILABLE_AMP_MODES.VALUE.Split(',')));
            // The CPU number comes from the Number member, and NumberOfSlots is taken from
            // NUMBER_OF_SOCKETS. Size, frequency and voltage are parsed only when their text
            // contains the unit token from UOM; the token is removed before parsing, and a value
            // without the unit maps to null. The matching is case-sensitive.
            cfg.CreateMap<DATA.MEMORY_DETAILS_SUMMARY, RESP.RIBCL.MemoryDetailsSummary>().
                ForMember<string>(dest => dest.CPUNumber, opt => opt.MapFrom(src => src.Number))
                .ForMember<int>(dest => dest.NumberOfSlots, opt => opt.MapFrom(src => src.NUMBER_OF_SOCKETS.VALUE))
                .ForMember<int?>(dest => dest.TotalMemorySizeGB, opt => opt.MapFrom(src => src.TOTAL_MEMORY_SIZE.VALUE.Contains(UOM.GB.ToString()) 
                ? Extensions.ToNullableInt32(src.TOTAL_MEMORY_SIZE.VALUE.Replace(UOM.GB.ToString(),string.Empty)) : (int?)null))
                .ForMember<int?>(dest => dest.OperatingFrequencyMHz, 
                    opt => opt.MapFrom(src => src.OPERATING_FREQUENCY.VALUE.Contains(UOM.MHz.ToString()) ? Extensions.ToNullableInt32(src.OPERATING_FREQUENCY.VALUE.Replace(UOM.MHz.ToString(), string.Empty)) : (int?)null))
                .ForMember<decimal?>(dest => dest.OperatingVoltage, 
                    opt => opt.MapFrom(src => src.OPERATING_VOLTAGE.VALUE.Contains(UOM.v.ToString()) ? Extensions.ToNullableDecimal(src.OPERATING_VOLTAGE.VALUE.Replace(UOM.v.ToString(), string.Empty)) : (decimal?)null));
            // ConstructUsing builds the whole destination array in one pass rather than mapping
            // element by element. Source entries, one per DIMM, are sorted by CPUNumber and then
            // grouped, so each CPU appears once with all of its modules.
            cfg.CreateMap<DATA.MEMORYDETAILS[], RESP.RIBCL.MemoryDetails[]>().
                ConstructUsing(delegate(DATA.MEMORYDETAILS[] memDetailsArray, ResolutionContext context)
                    {
                        // OrderBy is stable and group-by keeps the order of first appearance, so
                        // groups come out in ascending CPU order and DIMMs keep their input order
                        // within a CPU. For example, entries for CPUs 2, 1, 2 become group 1
                        // holding one DIMM, then group 2 holding the first and third entries.
                        RESP.RIBCL.MemoryDetails[] result = (from cpu in memDetailsArray.OrderBy(delegate(DATA.MEMORYDETAILS cpu)
                           {
                               return cpu.CPUNumber;
                           })
                           group cpu by cpu.CPUNumber into memDetails
                           select new RESP.RIBCL.MemoryDetails
                           {
                               // The group key is used as CPUNumber here and again as the Socket
                               // of every DIMM in that group.
                               CPUNumber = memDetails.Key,
                               MemoryData = (from memData in memDetails
                                             select new RESP.RIBCL.MemoryData()
                                             {
                                                 // Both Socket and MemoryLocation.Socket carry the
                                                 // CPU number, while Slot is parsed from the source
                                                 // SOCKET element. Capacity, speed and minimum
                                                 // voltage follow the same rule as the summary map:
                                                 // the value is parsed only if the UOM unit text (MB,
                                                 // MHz, v) is present, and null otherwise. Rank count
                                                 // and technology are copied as strings.
                                                 MemoryLocation = new RESP.RIBCL.MemoryLocation
                                                 {
                                                     Socket = new int?(memDetails.Key)
                                                 },
                                                 Slot = memData.SOCKET.VALUE.ToNullableInt32(),
                                                 Socket = new int?(memDetails.Key),
                                                 DIMMStatus = memData.STATUS.VALUE,
                                                 HPSmartMemory = memData.HP_SMART_MEMORY.VALUE,
                                                 PartNumber = memData.PART.NUMBER,
                                                 MemoryDeviceType = memData.TYPE.VALUE,
                                                 CapacityMiB = memData.SIZE.VALUE.Contains(UOM.MB.ToString())
                                                 ? memData.SIZE.VALUE.Replace(UOM.MB.ToString(), string.Empty).ToNullableInt32()
                                                 : (int?)null,
                                                 OperatingSpeedMHz =
                                                 (memData.FREQUENCY.VALUE.Contains(UOM.MHz.ToString()) ? memData.FREQUENCY.VALUE.Replace(UOM.MHz.ToString(), string.Empty).ToNullableInt32() : (int?)null),
                                                 MinimumVoltageVolts = (memData.MINIMUM_VOLTAGE.VALUE.Contains(UOM.v.ToString()))
                                                    ? memData.MINIMUM_VOLTAGE.VALUE.Replace(UOM.v.ToString(), string.Empty).ToNullableDecimal() : (decimal?)null,
                                                 RankCount = memData.RANKS.VALUE,
                                                 BaseModuleType = memData.TECHNOLOGY.VALUE
                                             }).ToArray()
                           }).ToArray();
                        // Both ToArray calls make the query run here, so the caller receives
                        // concrete arrays rather than a deferred query over the source.
                        return result;
                    });

            // Unlike the other memory maps, these stay strings. The unit is removed when present,
            // and any other text, such as a status word, passes through unchanged instead of
            // becoming null.
            cfg.CreateMap<DATA.MEMORY_COMPONENT, RESP.RIBCL.MemoryComponent>().
                ForMember<string>(dest => dest.MemoryLocation, 
                    opt => opt.MapFrom(src => src.MEMORY_LOCATION.VALUE))
                .ForMember<string>(dest => dest.MemorySizeMB, 
                    opt => opt.MapFrom(src =>src.MEMORY_SIZE.VALUE.Contains(UOM.MB.ToString())? src.MEMORY_SIZE.VALUE.Replace(UOM.MB.ToString(),string.Empty):src.MEMORY_SIZE.VALUE))
                .ForMember<string>(dest => dest.MemorySpeedMHz, 
                    opt => opt.MapFrom(src => src.MEMORY_SPEED.VALUE.Contains(UOM.MHz.ToString()) ? src.MEMORY_SPEED.VALUE.Replace(UOM.MHz.ToString(), string.Empty) : src.MEMORY_SPEED.VALUE));
            // Health summary fields read STATUS or REDUNDANCY directly on each section object, not
            // a VALUE child. Fans and power supplies contribute both a status and a redundancy
            // value.
            cfg.CreateMap<DATA.HEALTH_AT_A_GLANCE, RESP.RIBCL.iLO4.HealthSummaryInfo>().
                ForMember<string>(dest => dest.BatteryStatus, opt => opt.MapFrom(src => src.BATTERY.STATUS))
                .ForMember<string>(dest => dest.BIOSHardwareStatus, opt => opt.MapFrom(src => src.BIOS_HARDWARE.STATUS))
                .ForMember<string>(dest => dest.FanRedundancy, opt => opt.MapFrom(src => src.FANS.REDUNDANCY))
                .ForMember<string>(dest => dest.FanStatus, opt => opt.MapFrom(src => src.FANS.STATUS))
                .ForMember<string>(dest => dest.MemoryStatus, opt => opt.MapFrom(src => src.MEMORY.STATUS))
                .ForMember<string>(dest => dest.NetworkStatus, opt => opt.MapFrom(src => src.NETWORK.STATUS))
                .ForMember<string>(dest => dest.PowerSuppliesRedundancy,opt => opt.MapFrom(src => src.POWER_SUPPLIES.REDUNDANCY))
                .ForMember<string>(dest => dest.PowerSuppliesStatus,opt => opt.MapFrom(src => src.POWER_SUPPLIES.STATUS))
                .ForMember<string>(dest => dest.ProcessorStatus,opt => opt.MapFrom(src => src.PROCESSOR.STATUS))
                .ForMember<string>(dest => dest.StorageStatus,opt => opt.MapFrom(src => src.STORAGE.STATUS))
                .ForMember<string>(dest => dest.TemperatureStatus, opt => opt.MapFrom(src => src.TEMPERATURE.STATUS));
            // Ethernet interfaces and network adapters are each read from the repeated child
            // inside their container node.
            cfg.CreateMap<DATA.NICINFO, RESP.RIBCL.iLO4.NICInfo>().
                ForMember<RESP.RIBCL.EthernetInterface[]>(dest => dest.EthernetInterface, 
                    opt => opt.MapFrom(src => src.ETHERNET_INTERFACE.INTERFACE))
                .ForMember<RESP.RIBCL.NetworkAdapter[]>(dest => dest.NetworkAdapter, 
                    opt => opt.MapFrom(src => src.NETWORK_ADAPTERS.NETWORK_ADAPTER));
            // Interface fields are copied as strings from their VALUE elements.
            cfg.CreateMap<DATA.INTERFACE, RESP.RIBCL.EthernetInterface>().
                ForMember<string>(dest => dest.NetworkPort, opt => opt.MapFrom(src => src.NETWORK_PORT.VALUE))
                .ForMember<string>(dest => dest.PortDescription, opt => opt.MapFrom(src => src.PORT_DESCRIPTION.VALUE))
                .ForMember<string>(dest => dest.Location, opt => opt.MapFrom(src => src.LOCATION.VALUE))
                .ForMember<string>(dest => dest.IPAddress, opt => opt.MapFrom(src => src.IP_ADDRESS.VALUE))
                .ForMember<string>(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                .ForMember<string>(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE));
            // Each adapter's ports come from the PORT children of its PORTS node and are mapped by
            // the DATA.PORT map below.
            cfg.CreateMap<DATA.NETWORK_ADAPTER, RESP.RIBCL.NetworkAdapter>().
                ForMember<string>(dest => dest.Name, opt => opt.MapFrom(src => src.NAME.VALUE))
                .ForMember<RESP.RIBCL.Ports[]>(dest => dest.Ports, opt => opt.MapFrom(src => src.PORTS.PORT));
            // Port fields mirror the interface fields except for the port description.
            cfg.CreateMap<DATA.PORT, RESP.RIBCL.Ports>().
                ForMember<string>(dest => dest.IPAddress, opt => opt.MapFrom(src => src.IP_ADDRESS.VALUE))
                .ForMember<string>(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                .ForMember<string>(dest => dest.Location, opt => opt.MapFrom(src => src.LOCATION.VALUE))
                .ForMember<string>(dest => dest.NetworkPort, opt => opt.MapFrom(src => src.NETWORK_PORT.VALUE))
                .ForMember<string>(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE));
            // This map does no member mapping of its own. It only numbers the FirmwareInfo entries
            // already on the destination from 1 upward, in array order. It expects FirmwareInfo to
            // be non-null when it runs, because, unlike the temperature loop, it has no ?? guard.
            cfg.CreateMap<DATA.FIRMWARE_INFORMATION, RESP.RIBCL.iLO4.ServerInfo>()
                .AfterMap(delegate(DATA.FIRMWARE_INFORMATION src, RESP.RIBCL.iLO4.ServerInfo dest)
                {
                int num = 1;
                foreach (RESP.RIBCL.FirmwareInformation firmware in dest.FirmwareInfo)
                    {
                        // Same post-increment numbering as the temperature sensors: the first
                        // firmware entry gets Index 1.
                        firmware.Index = num++;
                    }
                });
            // Firmware name, version and family are copied as strings.
            cfg.CreateMap<DATA.FIRMWARE_INFO, RESP.RIBCL.FirmwareInformation>()
                .ForMember<string>(dest => dest.FirmwareName, opt => opt.MapFrom(src => src.FIRMWARE_NAME.VALUE))
                .ForMember<string>(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE))
                .ForMember<string>(dest => dest.FirmwareFamily, opt => opt.MapFrom(src => src.FIRMWARE_FAMILY.VALUE));

            // With this setting, a null source collection maps to a null destination instead of an
            // empty array, which is why the temperature after-map guards against null. It is a
            // configuration-wide option, so it applies to every map in this method even though it
            // is set last.
            cfg.AllowNullCollections = true;
        }
    }
}
