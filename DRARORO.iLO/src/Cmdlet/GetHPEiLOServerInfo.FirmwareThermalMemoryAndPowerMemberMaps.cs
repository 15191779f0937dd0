/*
 * Supplies AutoMapper member-configuration callbacks that tell the mapping profiles of
 * GetHPEiLOServerInfo how to fill response objects. The sources are RIBCL firmware data and
 * Redfish thermal, memory and power entities. Each small static method receives the expression for
 * one destination member and registers a MapFrom source expression on it. Several of them hand the
 * whole source object on (src => src), so a nested destination type is then filled by its own
 * member maps against that same source. Generate_MemoryDetailsList is different: it is a
 * hand-written LINQ projection that groups Redfish memory modules by processor socket into
 * response objects.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Linq.Expressions;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication.RIBCL.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<Response.RIBCL.iLO4.ServerInfo>, IProcessRedfish<Response.Redfish.ServerInfo>
    {
        /// <summary>
        /// Flattens the nested RIBCL element, so the destination string takes the VALUE of
        /// FIRMWARE_NAME rather than the element object.
        /// </summary>
        private static void MapFirmwareInformation(IMemberConfigurationExpression<FIRMWARE_INFO, Response.RIBCL.FirmwareInformation, string> opt)
        {
            opt.MapFrom(src => src.FIRMWARE_NAME.VALUE);
        }

        #region Redfish::V1::ServerInfo

        /// <summary>
        /// Fills the whole temperature array of the response from the Thermal entity's Temperature
        /// collection. The per-sensor fields come from the Temperature-to-response maps further
        /// down.
        /// </summary>
        private static void MapTemperature(IMemberConfigurationExpression<Thermal, Response.Redfish.ServerInfo, Response.Redfish.Temperature[]> opt)
        {
            opt.MapFrom(src => src.Temperature);
        }

        /// <summary>
        /// The source member is Fans, while the destination is the fan array of the response. Each
        /// element is then shaped by the Fan member maps that follow.
        /// </summary>
        private static void MapFan(IMemberConfigurationExpression<Thermal, Response.Redfish.ServerInfo, Response.Redfish.Fan[]> opt)
        {
            opt.MapFrom(src => src.Fans);
        }

        /// <summary>
        /// Copies the Status object as a whole. MapFanHealth separately reduces the same Status to
        /// one string.
        /// </summary>
        private static void MapFanStatus(IMemberConfigurationExpression<Fan, Response.Redfish.Fan, Response.Redfish.Status> opt)
        {
            opt.MapFrom(src => src.Status);
        }

        private static void MapFanHealth(IMemberConfigurationExpression<Fan, Response.Redfish.Fan, string> opt)
        {
            // Health wins whenever it is non-null, and State is only the fallback. For example,
            // Health "OK" gives "OK" whatever State holds, while Health null with State "Absent"
            // gives "Absent".
            opt.MapFrom(src => src.Status.Health != null ?
                src.Status.Health :
                src.Status.State);
        }

        private static void MapFanHotPluggable(IMemberConfigurationExpression<Fan, Response.Redfish.Fan, string> opt)
        {
            // Requires Oem.Draroro to be present on every fan. The Redundant and Location maps
            // below read from the same block.
            opt.MapFrom(src => src.Oem.Draroro.HotPluggable);
        }

        /// <summary>
        /// Reading is nullable, so a fan that reports no reading keeps null here instead of 0.
        /// </summary>
        private static void MapFanReading(IMemberConfigurationExpression<Fan, Response.Redfish.Fan, int?> opt)
        {
            opt.MapFrom(src => src.Reading);
        }

        /// <summary>
        /// Reads the same OEM block as MapFanHotPluggable and carries the same requirement on
        /// Oem.Draroro.
        /// </summary>
        private static void MapFanRedundant(IMemberConfigurationExpression<Fan, Response.Redfish.Fan, string> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.Redundant);
        }

        /// <summary>
        /// Location is also read from the OEM block, not from any top-level member of the fan.
        /// </summary>
        private static void MapFanLocation(IMemberConfigurationExpression<Fan, Response.Redfish.Fan, string> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.Location);
        }

        /// <summary>
        /// Same pattern as MapFanStatus: the full Status is kept, and MapTemperatureHealth gives
        /// the flattened string.
        /// </summary>
        private static void MapTemperatureStatus(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, Response.Redfish.Status> opt)
        {
            opt.MapFrom(src => src.Status);
        }

        private static void MapTemperatureHealth(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, string> opt)
        {
            // Uses the same Health-then-State fallback as the fan map, so fans and temperature
            // sensors report health the same way.
            opt.MapFrom(src => src.Status.Health != null ?
                src.Status.Health :
                src.Status.State);
        }

        private static void MapTemperatureReadingCelsius(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, int?> opt)
        {
            // Passes the nullable Celsius reading through unchanged. A sensor without a reading
            // stays null.
            opt.MapFrom(src => src.ReadingCelsius);
        }

        /// <summary>
        /// The Z, Y and X coordinates are three separate single-member maps, each reading its own
        /// nullable field from the OEM block.
        /// </summary>
        private static void MapTemperatureOemDraroroLocationZmm(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, int?> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.LocationZmm);
        }

        /// <summary>
        /// Y coordinate from the same OEM block as the Z and X maps.
        /// </summary>
        private static void MapTemperatureOemDraroroLocationYmm(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, int?> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.LocationYmm);
        }

        /// <summary>
        /// X coordinate, completing the three-axis position taken from Oem.Draroro.
        /// </summary>
        private static void MapTemperatureOemDraroroLocationXmm(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, int?> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.LocationXmm);
        }

        private static void MapTemperatureOemDraroroPhysicalContext(IMemberConfigurationExpression<Temperature, Response.Redfish.Temperature, string> opt)
        {
            // Despite the OEM wording in the method name, this reads the top-level
            // PhysicalContext, not a member of Oem.Draroro.
            opt.MapFrom(src => src.PhysicalContext);
        }

        private static void MapMemoryOemDraroro(IMemberConfigurationExpression<Memory, Response.Redfish.ServerInfo, Response.Redfish.MemoryInfoDetail> opt)
        {
            // Passes the whole ServerInfo through as the source for the nested memory detail map.
            // The MemoryInfoDetail members are then filled by the MapMemoryOemDraroro*
            // expressions, which read from the Memory entity.
            opt.MapFrom(src => src);
        }

        /// <summary>
        /// Takes the Memory entity's Members collection as the source of the per-socket detail
        /// array. Converting its elements into MemoryDetails is left to the configured mapping for
        /// that member.
        /// </summary>
        private static void MapMemoryOemDraroroMemoryDetails(IMemberConfigurationExpression<Memory, Response.Redfish.MemoryInfoDetail, Response.Redfish.MemoryDetails[]> opt)
        {
            opt.MapFrom(src => src.Members);
        }

        private static void MapMemoryOemDraroroMemoryDetailsSummary(IMemberConfigurationExpression<Memory, Response.Redfish.MemoryInfoDetail, Response.Redfish.MemoryDetailsSummary[]> opt)
        {
            // The summary array comes only from the OEM MemoryList. It is independent of the
            // Members array used for the detail list.
            opt.MapFrom(src => src.Oem.Draroro.MemoryList);
        }

        private static void MapMemoryOemDraroroAdvancedMemoryProtection(IMemberConfigurationExpression<Memory, Response.Redfish.MemoryInfoDetail, Response.Redfish.AdvancedMemoryProtection> opt)
        {
            // Gives Oem.Draroro itself as the source, so the AdvancedMemoryProtection fields are
            // mapped by name from that OEM block.
            opt.MapFrom(src => src.Oem.Draroro);
        }

        /// <summary>
        /// The mapping from DataEntity.MemoryData[] to Response.MemoryDetails[]
        /// </summary>
        private static Response.Redfish.MemoryDetails[] Generate_MemoryDetailsList(MemoryData[] memDetailsArray)
        {
            // Groups memory modules by processor socket, and entries with no MemoryLocation go
            // into one group whose key (CPUNumber) is null. The OrderBy runs before GroupBy so the
            // groups come out in socket order; GroupBy keeps the order in which each key first
            // appears. When ordering, a null socket sorts before every non-null socket. An empty
            // input gives an empty array. Each memData must have a non-null Oem.Draroro, or
            // reading DIMMStatus and the later OEM fields throws.
            Response.Redfish.MemoryDetails[] temp = memDetailsArray.OrderBy(cpu => cpu.MemoryLocation == null ? null : cpu.MemoryLocation.Socket).GroupBy(cpu => cpu.MemoryLocation == null ? null : cpu.MemoryLocation.Socket)
                .Select(memDetails =>
                            new Response.Redfish.MemoryDetails()
                            {
                                CPUNumber = memDetails.Key,
                                MemoryData = memDetails.Select(memData =>
                                         new Response.Redfish.MemoryData()
                                         {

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
                                             MinimumVoltageVolts = memData.Oem.Draroro.MinimumVoltageVoltsX10,
                                             RankCount = memData.RankCount,
                                             BaseModuleType = memData.BaseModuleType,
                                             VendorID = memData.VendorID,
                                             Status = new Response.Redfish.Status()
                                             {
                                                 State = memData.Status != null ? memData.Status.State : null,
                                                 Health = memData.Status != null ? memData.Status.Health : null,
                                                 HealthRollUp = memData.Status != null ? memData.Status.HealthRollUp : null
                                             }
                                         }).ToArray()
                            }).ToArray();
            // For example, modules on sockets 2, 1 and 2 plus one without MemoryLocation sort to
            // null, 1, 2, 2. That yields three groups: null with one module, 1 with one, and 2
            // with two. Within the socket-2 group the two modules keep their input order, because
            // OrderBy is a stable sort. Every output module gets a non-null MemoryLocation and
            // Status object even when the source lacks one; in that case their fields are simply
            // null.
            return temp;
        }
        #endregion

        #region ChassisTTV-Redfish
        /// <summary>
        /// Passes the whole PowerChassis on as the source for PowerSupply. Its members, including
        /// the summary, are then filled by MapPowerSupplySummary or MapPowerSupplySummaryV2.
        /// </summary>
        private static void MapPowerSupply(IMemberConfigurationExpression<PowerChassis, Response.Redfish.ServerInfo, Response.Redfish.PowerSupply> opt)
        {
            opt.MapFrom(src => src);
        }

        /// <summary>
        /// Expression mapping used for PowerSupply
        /// </summary>
        private static void MapPowerSupplySummary(IMemberConfigurationExpression<PowerChassis, Response.Redfish.PowerSupply, Response.Redfish.PowerSupplySummary> opt) 
        { 
            // Builds a fresh summary that sets only the firmware version. Any other summary member
            // stays at its default value.
            opt.MapFrom(model => new Response.Redfish.PowerSupplySummary() 
                { PowerManagementControllerFirmwareVersion = model.PowerManagementControllerFirmwareVersion}); 
        }

        /// <summary>
        /// Expression mapping used for PowerSupply
        /// </summary>
        private static void MapPowerSupplySummaryV2(IMemberConfigurationExpression<PowerChassis, Response.Redfish.PowerSupply, Response.Redfish.PowerSupplySummary> opt)
        {
            // The alternative to MapPowerSupplySummary. It passes the whole PowerChassis on, so
            // the summary members are filled by their own member maps, such as
            // MapPowerSupplyFirmwareVersion.
            opt.MapFrom(model => model);
        }

        /// <summary>
        /// Expression mapping used in PowerSupplySummary
        /// </summary>
        private static void MapPowerSupplyFirmwareVersion(IMemberConfigurationExpression<PowerChassis, Response.Redfish.PowerSupplySummary, string> opt)
        {
            // Fills the firmware version when the summary is built through the V2 route, which
            // supplies PowerChassis as the source.
            opt.MapFrom(model => model.PowerManagementControllerFirmwareVersion);
        }
     
        private static void MapPowerSupplies(IMemberConfigurationExpression<ChassisPower, Response.Redfish.ServerInfo, Response.Redfish.PowerSupply> opt)
        {
            // Same whole-object hand-off as MapPowerSupply, but starting from the ChassisPower
            // entity. The PowerSupply members then map against ChassisPower, such as the details
            // array in MapPowerSupplyDetails.
            opt.MapFrom(src => src);
        }

        private static void MapPowerSupplyDetails(IMemberConfigurationExpression<ChassisPower, Response.Redfish.PowerSupply, Response.Redfish.Supply[]> opt)
        {
            // Copies the ChassisPower PowerSupplies collection into the Supply array. Its elements
            // are converted by whatever map is configured for Supply.
            opt.MapFrom(src => src.PowerSupplies);
        }
        #endregion
    }
}
