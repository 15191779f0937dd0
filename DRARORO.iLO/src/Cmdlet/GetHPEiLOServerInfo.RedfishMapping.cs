/*
 * Registers AutoMapper maps that turn Redfish data entities into the Response.Redfish objects
 * returned for server information. Several source entities, among them Thermal, Memory, the power
 * entities, ServerNameInfo, Processors, the NIC entities and FirmwareInventory, each have a map
 * onto ServerInfo that fills only one or a few of its members. Nested maps below those then
 * convert the child entities, such as fans, DIMMs, power supplies, processors, ports and firmware
 * entries. Many destination members read values directly from the Oem.Draroro blocks of the
 * source. Memory details are the exception: a hand-written constructor groups the DIMMs by socket
 * instead of relying on member-name matching.
 */
using System;
using System.Linq;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using AutoMapper;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<Response.RIBCL.iLO4.ServerInfo>, IProcessRedfish<Response.Redfish.ServerInfo>
    {
        /// <summary>
        /// Adds every map to the supplied configuration expression and maps nothing itself. The
        /// maps take effect only once the configuration that holds them is built, and
        /// AllowNullCollections, set at the end, applies to all of them.
        /// </summary>
        static void SetMapping(IMapperConfigurationExpression cfg)
        {
            #region Status

            // Maps by member-name convention. The fan, temperature, processor, power supply, NIC,
            // port and firmware maps below rely on it when they copy their Status members.
            cfg.CreateMap<Communication.Redfish.DataEntity.Status, Response.Redfish.Status>();

            #endregion

            #region Thermal

            // Fills only FanInfo and TemperatureInfo on ServerInfo. Each element of Fans and
            // Temperature is converted by the Fan and Temperature maps that follow.
            cfg.CreateMap<Communication.Redfish.DataEntity.Thermal, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.FanInfo, opt => { opt.MapFrom(src => src.Fans); })
                .ForMember(dest => dest.TemperatureInfo, opt => { opt.MapFrom(src => src.Temperature); });

            // State is forced to null because the fan's state is carried inside Status. Location,
            // Redundant and HotPluggable read Oem.Draroro, so a fan without that block fails
            // during mapping.
            cfg.CreateMap<Communication.Redfish.DataEntity.Fan, Response.Redfish.Fan>()
                .ForMember(dest => dest.Location, opt => { opt.MapFrom(src => src.Oem.Draroro.Location); })
                .ForMember(dest => dest.Redundant, opt => { opt.MapFrom(src => src.Oem.Draroro.Redundant); })
                .ForMember(dest => dest.SpeedPercentage, opt => { opt.MapFrom(src => src.Reading); })
                .ForMember(dest => dest.HotPluggable, opt => { opt.MapFrom(src => src.Oem.Draroro.HotPluggable); })
                .ForMember(dest => dest.State, opt => { opt.UseValue((string)null); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); });

            // As with fans, State is left null and the position fields depend on Oem.Draroro
            // being present.
            cfg.CreateMap<Communication.Redfish.DataEntity.Temperature, Response.Redfish.Temperature>()
                .ForMember(dest => dest.Location, opt => { opt.MapFrom(src => src.PhysicalContext); })
                .ForMember(dest => dest.LocationXmm, opt => { opt.MapFrom(src => src.Oem.Draroro.LocationXmm); })
                .ForMember(dest => dest.LocationYmm, opt => { opt.MapFrom(src => src.Oem.Draroro.LocationYmm); })
                .ForMember(dest => dest.LocationZmm, opt => { opt.MapFrom(src => src.Oem.Draroro.LocationZmm); })
                .ForMember(dest => dest.CurrentReadingCelsius, opt => { opt.MapFrom(src => src.ReadingCelsius); })
                .ForMember(dest => dest.State, opt => { opt.UseValue((string)null); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); });

            #endregion

            #region Memory

            // Passes the whole Memory entity as the source of MemoryInfo. AutoMapper then maps it
            // again through a map registered from Memory, such as the one to MemoryInfoDetail
            // below.
            cfg.CreateMap<Communication.Redfish.DataEntity.Memory, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.MemoryInfo, opt => { opt.MapFrom(src => src); });

            // AdvancedMemoryProtection receives the whole Oem.Draroro object, which goes through
            // the DraroroAdvancedMemoryProtection map. MemoryDetailsSummary comes from MemoryList,
            // and MemoryDetails comes from Members, which goes through the array map below.
            cfg.CreateMap<Communication.Redfish.DataEntity.Memory, Response.Redfish.MemoryInfoDetail>()
                .ForMember(dest => dest.AdvancedMemoryProtection, opt => { opt.MapFrom(src => src.Oem.Draroro); })
                .ForMember(dest => dest.MemoryDetailsSummary, opt => { opt.MapFrom(src => src.Oem.Draroro.MemoryList); })
                .ForMember(dest => dest.MemoryDetails, opt => { opt.MapFrom(src => src.Members); });

            // These maps match members by name. Any member whose name differs between source and
            // destination is left unset.
            cfg.CreateMap<Communication.Redfish.DataEntity.Memorylist, Response.Redfish.MemoryDetailsSummary>();
            // Used when the whole Oem.Draroro block of a Memory entity becomes
            // AdvancedMemoryProtection.
            cfg.CreateMap<Communication.Redfish.DataEntity.DraroroAdvancedMemoryProtection, Response.Redfish.AdvancedMemoryProtection>();
            // Maps a single DIMM by name convention. The array map that follows builds its own
            // Response.Redfish.MemoryData objects by hand and does not use this map.
            cfg.CreateMap<Communication.Redfish.DataEntity.MemoryData, Response.Redfish.MemoryData>();

            // Builds the whole destination array itself, with one MemoryDetails per distinct
            // socket. DIMMs are first ordered by MemoryLocation.Socket and then grouped on the
            // same key. A DIMM with no MemoryLocation gets a null key, and the default comparer
            // sorts null first. Because OrderBy is stable and GroupBy keeps the order in which
            // keys first appear, the groups come out in ascending socket order. Within a group,
            // DIMMs keep their input order. For example, DIMMs on sockets 2, 1 and 2 give two
            // entries: socket 1 holding one DIMM, then socket 2 holding two DIMMs in their
            // original order.
            cfg.CreateMap<Communication.Redfish.DataEntity.MemoryData[], Response.Redfish.MemoryDetails[]>()
                .ConstructUsing((memDetailsArray, context) => (from memDetails in (from cpu in memDetailsArray
                                                                         orderby cpu.MemoryLocation == null ? null : cpu.MemoryLocation.Socket
                                                                         group cpu by cpu.MemoryLocation == null ? null : cpu.MemoryLocation.Socket into CpuGroups
                                                                         select CpuGroups)
                                                    select new Response.Redfish.MemoryDetails()
                                                    {
                                                        // CPUNumber is the socket value used as the group
                                                        // key. It is null for the group of DIMMs that have
                                                        // no MemoryLocation.
                                                        CPUNumber = memDetails.Key,
                                                        MemoryData = (from memData in memDetails
                                                                      select new Response.Redfish.MemoryData()
                                                                      {
                                                                          // MemoryLocation is always a new object, even when
                                                                          // the source has none. Its four fields are then null
                                                                          // in that case. Socket and Slot are also copied to
                                                                          // the top level of the DIMM. Status is likewise
                                                                          // always created, with State, Health and
                                                                          // HealthRollUp null when the source Status is null.
                                                                          // The Oem.Draroro values are read with no such
                                                                          // check. MinimumVoltageVoltsX10 is divided by the
                                                                          // decimal 10m, so a source value of 12 becomes 1.2.
                                                                          MemoryLocation = new Response.Redfish.MemoryLocation()
                                                                          {
                                                                              Socket = memData.MemoryLocation == null ? null : memData.MemoryLocation.Socket,
                                                                              Slot = memData.MemoryLocation == null ? null : memData.MemoryLocation.Slot,
                                                                              Channel = memData.MemoryLocation == null ? null : memData.MemoryLocation.Channel,
                                                                              MemoryController = memData.MemoryLocation == null ? null : memData.MemoryLocation.MemoryController
                                                                          },
                                                                          Socket = memData.MemoryLocation == null ? null : memData.MemoryLocation.Socket,
                                                                          Slot = memData.MemoryLocation == null ? null : memData.MemoryLocation.Slot,
                                                                          DIMMStatus = memData.Oem.Draroro.DIMMStatus,
                                                                          PartNumber = memData.PartNumber,
                                                                          MemoryDeviceType = memData.MemoryDeviceType,
                                                                          CapacityMiB = memData.CapacityMiB,
                                                                          OperatingSpeedMHz = memData.OperatingSpeedMHz,
                                                                          BusWidthBits = memData.BusWidthBits,
                                                                          DataWidthBits = memData.DataWidthBits,
                                                                          DeviceLocator = memData.DeviceLocator,
                                                                          ErrorCorrection = memData.ErrorCorrection,
                                                                          DeviceID = memData.DeviceID,
                                                                          MemoryMedia = memData.MemoryMedia,
                                                                          MemoryType = memData.MemoryType,
                                                                          Name = memData.Name,
                                                                          OperatingMemoryModes = memData.OperatingMemoryModes,
                                                                          PersistentRegionSizeLimitMiB = memData.PersistentRegionSizeLimitMiB,
                                                                          SerialNumber = memData.SerialNumber,
                                                                          SubsystemDeviceID = memData.SubsystemDeviceID,
                                                                          SubsystemVendorID = memData.SubsystemVendorID,
                                                                          VolatileRegionSizeLimitMiB = memData.VolatileRegionSizeLimitMiB,
                                                                          Armed = memData.Oem.Draroro.Armed,
                                                                          PredictedMediaLifeLeftPercent = memData.Oem.Draroro.PredictedMediaLifeLeftPercent,
                                                                          ProductName = memData.Oem.Draroro.ProductName,
                                                                          SPDBytes = memData.Oem.Draroro.SPDBytes,
                                                                          RelatedPhysicalDIMMs = memData.Oem.Draroro.RelatedPhysicalDIMMs,
                                                                          RelatedBackupStores = memData.Oem.Draroro.RelatedBackupStores,
                                                                          RelatedPowerBackupUnitBays = memData.Oem.Draroro.RelatedPowerBackupUnitBays,
                                                                          MinimumVoltageVolts = memData.Oem.Draroro.MinimumVoltageVoltsX10 / 10m,
                                                                          RankCount = memData.RankCount,
                                                                          BaseModuleType = memData.BaseModuleType,
                                                                          VendorID = memData.VendorID,
                                                                          Status = new Response.Redfish.Status()
                                                                          {
                                                                              State = memData.Status?.State,
                                                                              Health = memData.Status?.Health,
                                                                              HealthRollUp = memData.Status?.HealthRollUp
                                                                          }
                                                                      }).ToArray()
                                                    }).ToArray()
                );

            #endregion

            #region Power

            // Passes the whole PowerChassis as PowerSupplyInfo, so it is mapped again through a
            // PowerChassis-to-PowerSupply map.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerChassis, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.PowerSupplyInfo, opt => { opt.MapFrom(src => src); });

            cfg.CreateMap<Communication.Redfish.DataEntity.PowerChassis, Response.Redfish.PowerSupply>()
                .ForMember(dest => dest.PowerSupplySummary, MapPowerSupplySummary);

            cfg.CreateMap<Communication.Redfish.DataEntity.PowerChassis, Response.Redfish.PowerSupply>()
                .ForMember(dest => dest.PowerSupplySummary, opt => { opt.MapFrom(model => model); });

            // Names PowerManagementControllerFirmwareVersion explicitly. The other summary members
            // are matched by name from PowerChassis.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerChassis, Response.Redfish.PowerSupplySummary>()
                .ForMember(dest => dest.PowerManagementControllerFirmwareVersion, opt => { opt.MapFrom(model => model.PowerManagementControllerFirmwareVersion); });

            // Passes the whole ChassisPower entity as PowerSupplyInfo, in the same way as the
            // PowerChassis map above.
            cfg.CreateMap<Communication.Redfish.DataEntity.ChassisPower, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.PowerSupplyInfo, opt => { opt.MapFrom(src => src); });

            // The summary is built from the same ChassisPower object by the next map. The
            // PowerSupplies list is converted element by element by the PowerSupplies-to-Supply
            // map further down.
            cfg.CreateMap<Communication.Redfish.DataEntity.ChassisPower, Response.Redfish.PowerSupply>()
                .ForMember(dest => dest.PowerSupplySummary, opt => { opt.MapFrom(model => model); })
                .ForMember(dest => dest.PowerSupplies, opt => { opt.MapFrom(src => src.PowerSupplies); });

            // PresentPowerReading takes PowerConsumedWatts, so the two members differ in name but
            // carry the same value.
            cfg.CreateMap<Communication.Redfish.DataEntity.ChassisPower, Response.Redfish.PowerSupplySummary>()
                .ForMember(dest => dest.HighEfficiencyMode, opt => { opt.MapFrom(model => model.HighEfficiencyMode); })
                .ForMember(dest => dest.PresentPowerReading, opt => { opt.MapFrom(model => model.PowerConsumedWatts); });

            // Fills three ServerInfo members from one entity. PowerSupplyInfo takes the whole
            // object, HealthSummaryInfo goes through the PowerSupplyAggregateHealthStatus map in
            // the HealthSummary region, and HostOS goes through the HostOS map below.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerSupplyAggregateHealth, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.PowerSupplyInfo, opt => { opt.MapFrom(src => src); })
                .ForMember(dest => dest.HealthSummaryInfo, opt => { opt.MapFrom(src => src.AggregateHealthStatus); })
                .ForMember(dest => dest.HostOS, opt => { opt.MapFrom(src => src.HostOs); });

            // The summary is built from the same object by the next map, which sets
            // PowerSystemRedundancy.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerSupplyAggregateHealth, Response.Redfish.PowerSupply>()
                .ForMember(dest => dest.PowerSupplySummary, opt => { opt.MapFrom(model => model); });

            // Reads the same source value that the health summary map copies into
            // PowerSuppliesRedundancy.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerSupplyAggregateHealth, Response.Redfish.PowerSupplySummary>()
                .ForMember(dest => dest.PowerSystemRedundancy, opt => { opt.MapFrom(model => model.AggregateHealthStatus.PowerSupplyRedundancy); });

            // Sets only ServerName on ServerInfo.
            cfg.CreateMap<Communication.Redfish.DataEntity.ServerNameInfo, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.ServerName, opt => { opt.MapFrom(src => src.ServerName); });

            // Each destination member spells OS in capitals where the source uses Os, and each
            // pair is linked explicitly.
            cfg.CreateMap<Communication.Redfish.DataEntity.HostOS, Response.Redfish.HostOS>()
                .ForMember(dest => dest.OSName, opt => { opt.MapFrom(model => model.OsName); })
                .ForMember(dest => dest.OSSysDescription, opt => { opt.MapFrom(model => model.OsSysDescription); })
                .ForMember(dest => dest.OSType, opt => { opt.MapFrom(model => model.OsType); })
                .ForMember(dest => dest.OSVersion, opt => { opt.MapFrom(model => model.OsVersion); });

            // AveragePower is taken from LastPowerOutputWatts, a last reading rather than an
            // average. Every OEM member reads PowerSupplyOem.PowerSupplyDraroro, and
            // PowerSupplyStatus reads one level deeper into its State.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerSupplies, Response.Redfish.Supply>()
                .ForMember(dest => dest.Name, opt => { opt.MapFrom(src => src.Name); })
                .ForMember(dest => dest.Model, opt => { opt.MapFrom(src => src.Model); })
                .ForMember(dest => dest.SerialNumber, opt => { opt.MapFrom(src => src.SerialNumber); })
                .ForMember(dest => dest.SparePartNumber, opt => { opt.MapFrom(src => src.SparePartNumber); })
                .ForMember(dest => dest.PowerSupplyType, opt => { opt.MapFrom(src => src.PowerSupplyType); })
                .ForMember(dest => dest.AveragePower, opt => { opt.MapFrom(src => src.LastPowerOutputWatts); })
                .ForMember(dest => dest.Capacity, opt => { opt.MapFrom(src => src.PowerCapacityWatts); })
                .ForMember(dest => dest.FirmwareVersion, opt => { opt.MapFrom(src => src.FirmwareVersion); })
                .ForMember(dest => dest.LineInputVoltage, opt => { opt.MapFrom(src => src.LineInputVoltage); })
                .ForMember(dest => dest.LineInputVoltageType, opt => { opt.MapFrom(src => src.LineInputVoltageType); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); })
                .ForMember(dest => dest.PartNumber, opt => { opt.MapFrom(src => src.PartNumber); })
                .ForMember(dest => dest.BayNumber, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.BayNumber); })
                .ForMember(dest => dest.HotPlugCapable, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.HotplugCapable); })
                .ForMember(dest => dest.MaxPowerOutputWatts, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.MaxPowerOutputWatts); })
                .ForMember(dest => dest.Mismatched, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.Mismatched); })
                .ForMember(dest => dest.PowerSupplyStatus, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.PowerSupplyStatus.State); })
                .ForMember(dest => dest.iPDU, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.iPDU); })
                .ForMember(dest => dest.iPDUCapable, opt => { opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.iPDUCapable); });

            // Every member is named the same on both sides. The map converts the iPDU value read
            // by the power supply map above.
            cfg.CreateMap<Communication.Redfish.DataEntity.iPDU, Response.Redfish.iPDU>()
                .ForMember(dest => dest.Id, opt => { opt.MapFrom(src => src.Id); })
                .ForMember(dest => dest.IPAddress, opt => { opt.MapFrom(src => src.IPAddress); })
                .ForMember(dest => dest.iPDUStatus, opt => { opt.MapFrom(src => src.iPDUStatus); })
                .ForMember(dest => dest.MacAddress, opt => { opt.MapFrom(src => src.MacAddress); })
                .ForMember(dest => dest.Model, opt => { opt.MapFrom(src => src.Model); })
                .ForMember(dest => dest.SerialNumber, opt => { opt.MapFrom(src => src.SerialNumber); });

            #endregion

            #region Processor

            // Fills ProcessorInfo from the Processor collection. Each element goes through the
            // Processor map below.
            cfg.CreateMap<Communication.Redfish.DataEntity.Processors, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.ProcessorInfo, opt => { opt.MapFrom(src => src.Processor); });

            // These four maps match members by name. They convert the ProcessorID, ConfigStatus,
            // Cache and MicrocodePatches values that the Processor map reads.
            cfg.CreateMap<Communication.Redfish.DataEntity.ProcessorID, Response.Redfish.ProcessorID>();
            // Converts the ConfigStatus read from Oem.Draroro in the Processor map.
            cfg.CreateMap<Communication.Redfish.DataEntity.ConfigStatus, Response.Redfish.ConfigStatus>();
            // Converts the Cache entries read from Oem.Draroro in the Processor map.
            cfg.CreateMap<Communication.Redfish.DataEntity.Cache, Response.Redfish.Cache>();
            // Converts the MicrocodePatches read from Oem.Draroro in the Processor map.
            cfg.CreateMap<Communication.Redfish.DataEntity.MicrocodePatch, Response.Redfish.MicrocodePatch>();
            cfg.CreateMap<Communication.Redfish.DataEntity.Status, Response.Redfish.Status>();

            // Most processor members come from Oem.Draroro, and VoltageVoltsX10 keeps the X10
            // scale of the source.
            cfg.CreateMap<Communication.Redfish.DataEntity.Processor, Response.Redfish.Processor>()
                .ForMember(dest => dest.ConfigStatus, opt => { opt.MapFrom(src => src.Oem.Draroro.ConfigStatus); })
                .ForMember(dest => dest.CoresEnabled, opt => { opt.MapFrom(src => src.Oem.Draroro.CoresEnabled); })
                .ForMember(dest => dest.PartNumber, opt => { opt.MapFrom(src => src.Oem.Draroro.PartNumber); })
                .ForMember(dest => dest.RatedSpeedMHz, opt => { opt.MapFrom(src => src.Oem.Draroro.RatedSpeedMHz); })
                .ForMember(dest => dest.SerialNumber, opt => { opt.MapFrom(src => src.Oem.Draroro.SerialNumber); })
                .ForMember(dest => dest.VoltageVoltsX10, opt => { opt.MapFrom(src => src.Oem.Draroro.VoltageVoltsX10); })
                .ForMember(dest => dest.Characteristics, opt => { opt.MapFrom(src => src.Oem.Draroro.Characteristics); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); })
                .ForMember(dest => dest.ExternalClockMHz, opt => { opt.MapFrom(src => src.Oem.Draroro.ExternalClockMHz); })
                .ForMember(dest => dest.MicrocodePatches, opt => { opt.MapFrom(src => src.Oem.Draroro.MicrocodePatches); })
                .ForMember(dest => dest.ProcessorID, opt => { opt.MapFrom(src => src.ProcessorID); })
                .ForMember(dest => dest.Cache, opt => { opt.MapFrom(src => src.Oem.Draroro.Cache); });

            #endregion

            #region HealthSummary

            // Most status members take only Health from the Status of a nested block, for example
            // Fans.Status.Health for FanStatus. AgentlessManagementService, FanRedundancy and
            // PowerSupplyRedundancy are copied directly. PowerSuppliesMismatch comes from
            // PowerSupplies rather than from its Status.
            cfg.CreateMap<Communication.Redfish.DataEntity.PowerSupplyAggregateHealthStatus, Response.Redfish.HealthSummaryInfo>()
                .ForMember(dest => dest.AgentlessManagementService, opt => { opt.MapFrom(src => src.AgentlessManagementService); })
                .ForMember(dest => dest.BatteryStatus, opt => { opt.MapFrom(src => src.SmartStorageBattery.Status.Health); })
                .ForMember(dest => dest.BIOSHardwareStatus, opt => { opt.MapFrom(src => src.BiosOrHardwareHealth.Status.Health); })
                .ForMember(dest => dest.FanRedundancy, opt => { opt.MapFrom(src => src.FanRedundancy); })
                .ForMember(dest => dest.FanStatus, opt => { opt.MapFrom(src => src.Fans.Status.Health); })
                .ForMember(dest => dest.MemoryStatus, opt => { opt.MapFrom(src => src.Memory.Status.Health); })
                .ForMember(dest => dest.NetworkStatus, opt => { opt.MapFrom(src => src.Network.Status.Health); })
                .ForMember(dest => dest.PowerSuppliesRedundancy, opt => { opt.MapFrom(src => src.PowerSupplyRedundancy); })
                .ForMember(dest => dest.PowerSuppliesStatus, opt => { opt.MapFrom(src => src.PowerSupplies.Status.Health); })
                .ForMember(dest => dest.ProcessorStatus, opt => { opt.MapFrom(src => src.Processors.Status.Health); })
                .ForMember(dest => dest.StorageStatus, opt => { opt.MapFrom(src => src.Storage.Status.Health); })
                .ForMember(dest => dest.TemperatureStatus, opt => { opt.MapFrom(src => src.Temperatures.Status.Health); })
                .ForMember(dest => dest.PowerSuppliesMismatch, opt => { opt.MapFrom(src => src.PowerSupplies.PowerSuppliesMismatch); });

            #endregion

            #region NIC Information 

            // Passes the whole NICEthernetInterfaceInfo as NICInfo, which then goes through the
            // NICInfoDetail map below.
            cfg.CreateMap<Communication.Redfish.DataEntity.NICEthernetInterfaceInfo, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.NICInfo, opt => { opt.MapFrom(src => src); });

            // Sets only EthernetInterface here. NetworkAdapter is filled by the separate
            // NICNetworkAdapters map.
            cfg.CreateMap<Communication.Redfish.DataEntity.NICEthernetInterfaceInfo, Response.Redfish.NICInfoDetail>()
                .ForMember(dest => dest.EthernetInterface, opt => { opt.MapFrom(src => src.EthernetInterface); });

            // The IPv4Address and IPv6Address lambdas ignore their argument, so both members are
            // always null. InterfaceType, NICEnabled and NICSupportsIPv6 come from Oem.Draroro.
            cfg.CreateMap<Communication.Redfish.DataEntity.EthernetInterfaces, Response.Redfish.EthernetInterface>()
                .ForMember(dest => dest.Name, opt => { opt.MapFrom(src => src.Name); })
                .ForMember(dest => dest.InterfaceType, opt => { opt.MapFrom(src => src.Oem.Draroro.InterfaceType); })
                .ForMember(dest => dest.IPv4Address, opt => { opt.MapFrom(dest => (string)null); })
                .ForMember(dest => dest.IPv6Address, opt => { opt.MapFrom(dest => (string)null); })
                .ForMember(dest => dest.MACAddress, opt => { opt.MapFrom(src => src.MACAddress); })
                .ForMember(dest => dest.NICEnabled, opt => { opt.MapFrom(src => src.Oem.Draroro.NICEnabled); })
                .ForMember(dest => dest.NICSupportsIPv6, opt => { opt.MapFrom(src => src.Oem.Draroro.NICSupportsIPv6); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); });

            #endregion

            #region NetworkAdapter Information 

            // Passes the whole NICNetworkAdapters as NICInfo, the same destination member that the
            // Ethernet interface map fills.
            cfg.CreateMap<Communication.Redfish.DataEntity.NICNetworkAdapters, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.NICInfo, opt => { opt.MapFrom(src => src); });

            // Sets only NetworkAdapter on the NICInfoDetail.
            cfg.CreateMap<Communication.Redfish.DataEntity.NICNetworkAdapters, Response.Redfish.NICInfoDetail>()
                .ForMember(dest => dest.NetworkAdapter, opt => { opt.MapFrom(src => src.NetworkAdapter); });

            // Firmware is flattened to the string Firmware.Current.VersionString. FcPorts and
            // Ports are converted element by element by the FCPorts and Ports maps below.
            cfg.CreateMap<Communication.Redfish.DataEntity.NetworkAdapter, Response.Redfish.NetworkAdapter>()
                .ForMember(dest => dest.Name, opt => { opt.MapFrom(src => src.Name); })
                .ForMember(dest => dest.Id, opt => { opt.MapFrom(src => src.Id); })
                .ForMember(dest => dest.PartNumber, opt => { opt.MapFrom(src => src.PartNumber); })
                .ForMember(dest => dest.SerialNumber, opt => { opt.MapFrom(src => src.SerialNumber); })
                .ForMember(dest => dest.StructuredName, opt => { opt.MapFrom(src => src.StructuredName); })
                .ForMember(dest => dest.UEFIDevicePath, opt => { opt.MapFrom(src => src.UEFIDevicePath); })
                .ForMember(dest => dest.Firmware, opt => { opt.MapFrom(src => src.Firmware.Current.VersionString); })
                .ForMember(dest => dest.FcPorts, opt => { opt.MapFrom(src => src.FcPorts); })
                .ForMember(dest => dest.Ports, opt => { opt.MapFrom(src => src.Ports); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); });

            // Copies the port number and the two worldwide names of each Fibre Channel port.
            cfg.CreateMap<Communication.Redfish.DataEntity.FCPorts, Response.Redfish.FCPorts>()
                .ForMember(dest => dest.PortNumber, opt => { opt.MapFrom(src => src.PortNumber); })
                .ForMember(dest => dest.WWNN, opt => { opt.MapFrom(src => src.WWNN); })
                .ForMember(dest => dest.WWPN, opt => { opt.MapFrom(src => src.WWPN); });

            // Port IP addresses are forced to null, as they are for the Ethernet interface. The
            // traffic counters read Oem.Draroro.
            cfg.CreateMap<Communication.Redfish.DataEntity.Ports, Response.Redfish.Ports>()
                .ForMember(dest => dest.Name, opt => { opt.MapFrom(src => src.Name); })
                .ForMember(dest => dest.IPv4Address, opt => { opt.MapFrom(dest => (string)null); })
                .ForMember(dest => dest.IPv6Address, opt => { opt.MapFrom(dest => (string)null); })
                .ForMember(dest => dest.MacAddress, opt => { opt.MapFrom(src => src.MacAddress); })
                .ForMember(dest => dest.FullDuplex, opt => { opt.MapFrom(src => src.FullDuplex); })
                .ForMember(dest => dest.SpeedMbps, opt => { opt.MapFrom(src => src.SpeedMbps); })
                .ForMember(dest => dest.UEFIDevicePath, opt => { opt.MapFrom(src => src.UEFIDevicePath); })
                .ForMember(dest => dest.GoodTransmits, opt => { opt.MapFrom(src => src.Oem.Draroro.GoodTransmits); })
                .ForMember(dest => dest.GoodReceives, opt => { opt.MapFrom(src => src.Oem.Draroro.GoodReceives); })
                .ForMember(dest => dest.BadTransmits, opt => { opt.MapFrom(src => src.Oem.Draroro.BadTransmits); })
                .ForMember(dest => dest.BadReceives, opt => { opt.MapFrom(src => src.Oem.Draroro.BadReceives); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); });

            #endregion

            #region FirmwareInventory Information

            // Fills FirmwareInfo from FirmwareInformation. Each entry goes through the
            // FirmwareInformation map below.
            cfg.CreateMap<Communication.Redfish.DataEntity.FirmwareInventory, Response.Redfish.ServerInfo>()
                .ForMember(dest => dest.FirmwareInfo, opt => { opt.MapFrom(src => src.FirmwareInformation); });

            // Location, DeviceClass, DeviceInstance and Targets come from Oem.Draroro, while
            // Status uses the shared Status map.
            cfg.CreateMap<Communication.Redfish.DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation>()
                .ForMember(dest => dest.Location, opt => { opt.MapFrom(src => src.Oem.Draroro.Location); })
                .ForMember(dest => dest.DeviceClass, opt => { opt.MapFrom(src => src.Oem.Draroro.DeviceClass); })
                .ForMember(dest => dest.DeviceInstance, opt => { opt.MapFrom(src => src.Oem.Draroro.DeviceInstance); })
                .ForMember(dest => dest.Targets, opt => { opt.MapFrom(src => src.Oem.Draroro.Targets); })
                .ForMember(dest => dest.Status, opt => { opt.MapFrom(src => src.Status); });

            #endregion

            // With this setting, a null source collection maps to null instead of to an empty
            // collection. Because the setting is configuration-wide, it covers every map
            // registered above.
            cfg.AllowNullCollections = true;
        }
    }
}
