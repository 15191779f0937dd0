/*
 * Registers AutoMapper maps that turn Redfish data entities into the Redfish ServerInfo response
 * and the types nested inside it. ConfigureRedfishModelsWithConvention writes every map into the
 * static Mapper configuration, so it has to run before any Mapper.Map call that uses these type
 * pairs. Members that are listed are read from renamed or nested source paths. Any other
 * destination members are filled by name, following AutoMapper's conventions. Several maps feed
 * ServerInfo: from PowerSupplyAggregateHealth, ServerNameInfo and Processors. Each of these sets a
 * different group of members, and some pass the whole source object on to further maps.
 */
using System;
using System.Net;
using System.Management.Automation;

using DRARORO.Framework.Core;

using DRARORO.iLO.Model;
using DRARORO.iLO.DataType;

using DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Communication.RIBCL.iLO4;

using DRARORO.iLO.Communication.Redfish;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Model;

using DRARORO.iLO.Communication.ClientCommunication;
using DRARORO.iLO.Communication.ClientCommunication.Command;
using DRARORO.iLO.Communication.ClientCommunication.Command.RIBCL;
using DRARORO.iLO.Communication.ClientCommunication.Command.RIBCL.MonolithicRIBCL;
using DRARORO.iLO.Communication.ClientCommunication.Command.RIBCL.ModularRIBCL;
using DRARORO.iLO.Communication.ClientCommunication.Command.Redfish;

using DRARORO.iLO.Request;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.PassThru.iLO4;

using AutoMapper;

namespace DRARORO.iLO.Cmdlet
{
    public partial class GetHPEiLOServerInfo : CmdletBase
        , DRARORO.iLO.Communication.IProcessRIBCL<DRARORO.iLO.Response.RIBCL.iLO4.ServerInfo>
        , DRARORO.iLO.Communication.IProcessRedfish<DRARORO.iLO.Response.Redfish.ServerInfo>
    {
        /// <summary>
        /// The maps are registered in one static place, so calling this again would register the
        /// same type pairs again rather than add to them.
        /// </summary>
        static void ConfigureRedfishModelsWithConvention()
        {
            // PowerSupplySummary receives the whole ChassisPower object. AutoMapper then builds
            // the summary with the ChassisPower-to-PowerSupplySummary map registered just below.
            Mapper.CreateMap<ChassisPower, Response.Redfish.PowerSupply>()
                .ForMember(opt => opt.PowerSupplySummary, x => x.MapFrom(model => model));
            // Only two members are renamed here. HighEfficiencyMode becomes PowerSupplyMediumMode,
            // and its value is copied as it is.
            Mapper.CreateMap<ChassisPower, Response.Redfish.PowerSupplySummary>()
                .ForMember(opt => opt.ConsumedPowerWatt, x => x.MapFrom(model => model.PowerConsumedWatts))
                .ForMember(opt => opt.PowerSupplyMediumMode, x => x.MapFrom(model => model.HighEfficiencyMode));

            // This map chains through other maps. PowerSupply passes the same source object on, so
            // the result reaches the PowerSupplySummary map further down. HealthSummaryInfo and
            // HostOSInfo are built by the maps registered for the types of their source members.
            Mapper.CreateMap<PowerSupplyAggregateHealth, Response.Redfish.ServerInfo>()
                .ForMember(opt => opt.HostOSInfo, x => x.MapFrom(src => src.HostOs))
                .ForMember(opt => opt.HealthSummaryInfo, x => x.MapFrom(src => src.AggregateHealthStatus))
                .ForMember(opt => opt.PowerSupply, x => x.MapFrom(src => src));
            // The source is passed down one more level, so PowerSupplySummary.Status ends up taken
            // from AggregateHealthStatus.PowerSupplyRedundancy.
            Mapper.CreateMap<PowerSupplyAggregateHealth, Response.Redfish.PowerSupply>()
                .ForMember(opt => opt.PowerSupplySummary, x => x.MapFrom(model => model));
            // For this source only Status is configured. Other summary members are matched by
            // name, such as ConsumedPowerWatt, which the ChassisPower map sets explicitly.
            Mapper.CreateMap<PowerSupplyAggregateHealth, Response.Redfish.PowerSupplySummary>()
                .ForMember(opt => opt.Status, x => x.MapFrom(model => model.AggregateHealthStatus.PowerSupplyRedundancy));
            // This map sets only SystemModel, which it reads from ServerName.
            Mapper.CreateMap<ServerNameInfo, Response.Redfish.ServerInfo>()
                .ForMember(opt => opt.SystemModel, x => x.MapFrom(src => src.ServerName));
            // OsSysDescription is the only renamed member. The other three lines spell out matches
            // that naming would also produce.
            Mapper.CreateMap<HostOS, Response.Redfish.HostOS>()
                .ForMember(opt => opt.OsVersion, x => x.MapFrom(model => model.OsVersion))
                .ForMember(opt => opt.OsType, x => x.MapFrom(model => model.OsType))
                .ForMember(opt => opt.OsSystemDescription, x => x.MapFrom(model => model.OsSysDescription))
                .ForMember(opt => opt.OsName, x => x.MapFrom(model => model.OsName));
            // Most supply fields come from the Oem.PowerSupplyDraroro subtree. Condition is read
            // from that subtree's PowerSupplyStatus.State, while PowerSupplyStatus is taken from
            // the top-level Status. PowerSupplyWatts carries LastPowerOutputWatts, which is the
            // last reading and not a capacity value. SparePartNumber is configured twice, once
            // from PartNumber and once from SparePartNumber.
            Mapper.CreateMap<PowerSupplies, Response.Redfish.Supply>()
                .ForMember(opt => opt.RackiPDUAttached, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.iPDUCapable))
                .ForMember(opt => opt.iPDU, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.iPDU))
                .ForMember(opt => opt.Condition, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.PowerSupplyStatus.State))
                .ForMember(opt => opt.Mismatched, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.Mismatched))
                .ForMember(opt => opt.MaxPowerOutput, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.MaxPowerOutputWatts))
                .ForMember(opt => opt.HotPlugCapable, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.HotplugCapable))
                .ForMember(opt => opt.BayNumber, x => x.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.BayNumber))
                .ForMember(opt => opt.SparePartNumber, x => x.MapFrom(src => src.PartNumber))
                .ForMember(opt => opt.PowerSupplyStatus, x => x.MapFrom(src => src.Status))
                .ForMember(opt => opt.LineInputVoltageType, x => x.MapFrom(src => src.LineInputVoltageType))
                .ForMember(opt => opt.LineInputVoltage, x => x.MapFrom(src => src.LineInputVoltage))
                .ForMember(opt => opt.FirmwareVersion, x => x.MapFrom(src => src.FirmwareVersion))
                .ForMember(opt => opt.PowerCapacityWatts, x => x.MapFrom(src => src.PowerCapacityWatts))
                .ForMember(opt => opt.PowerSupplyWatts, x => x.MapFrom(src => src.LastPowerOutputWatts))
                .ForMember(opt => opt.Type, x => x.MapFrom(src => src.PowerSupplyType))
                .ForMember(opt => opt.SparePartNumber, x => x.MapFrom(src => src.SparePartNumber))
                .ForMember(opt => opt.SerialNumber, x => x.MapFrom(src => src.SerialNumber))
                .ForMember(opt => opt.Model, x => x.MapFrom(src => src.Model))
                .ForMember(opt => opt.Name, x => x.MapFrom(src => src.Name));
            // The iPDU property on Supply is built through this map. Its Status comes from
            // iPDUStatus.
            Mapper.CreateMap<iPDU, Response.Redfish.iPDU>()
                .ForMember(opt => opt.SerialNumber, x => x.MapFrom(src => src.SerialNumber))
                .ForMember(opt => opt.Model, x => x.MapFrom(src => src.Model))
                .ForMember(opt => opt.MacAddress, x => x.MapFrom(src => src.MacAddress))
                .ForMember(opt => opt.Status, x => x.MapFrom(src => src.iPDUStatus))
                .ForMember(opt => opt.IPAddress, x => x.MapFrom(src => src.IPAddress))
                .ForMember(opt => opt.Id, x => x.MapFrom(src => src.Id));
            // HardWareInfo is filled from Processor, and the Processor map that follows converts
            // its contents.
            Mapper.CreateMap<Processors, Response.Redfish.ServerInfo>().ForMember(opt => opt.HardWareInfo, x => x.MapFrom(src => src.Processor));
            // Most processor details sit under Oem.Draroro. ProcessorId and Status are the only
            // members read from the top level.
            Mapper.CreateMap<Processor, Response.Redfish.Processor>()
                .ForMember(opt => opt.Cache, x => x.MapFrom(src => src.Oem.Draroro.Cache))
                .ForMember(opt => opt.ProcessorId, x => x.MapFrom(src => src.ProcessorID))
                .ForMember(opt => opt.MicrocodePatch, x => x.MapFrom(src => src.Oem.Draroro.MicrocodePatches))
                .ForMember(opt => opt.ExternalClock, x => x.MapFrom(src => src.Oem.Draroro.ExternalClockMHz))
                .ForMember(opt => opt.Status, x => x.MapFrom(src => src.Status))
                .ForMember(opt => opt.Characteristics, x => x.MapFrom(src => src.Oem.Draroro.Characteristics))
                .ForMember(opt => opt.Voltage, x => x.MapFrom(src => src.Oem.Draroro.VoltageVoltsX10))
                .ForMember(opt => opt.SerialNumber, x => x.MapFrom(src => src.Oem.Draroro.SerialNumber))
                .ForMember(opt => opt.Speed, x => x.MapFrom(src => src.Oem.Draroro.RatedSpeedMHz))
                .ForMember(opt => opt.PartNumber, x => x.MapFrom(src => src.Oem.Draroro.PartNumber))
                .ForMember(opt => opt.Core, x => x.MapFrom(src => src.Oem.Draroro.CoresEnabled))
                .ForMember(opt => opt.ConfigStatus, x => x.MapFrom(src => src.Oem.Draroro.ConfigStatus));
            // Each health value is taken from one nested level. For example, TemperatureHealth
            // reads Temperatures.Status.Health and not Temperatures.Status itself.
            Mapper.CreateMap<PowerSupplyAggregateHealthStatus, Response.Redfish.HealthSummaryInfo>()
                .ForMember(opt => opt.PowerMismatch, x => x.MapFrom(src => src.PowerSupplies.PowerSuppliesMismatch))
                .ForMember(opt => opt.TemperatureHealth, x => x.MapFrom(src => src.Temperatures.Status.Health))
                .ForMember(opt => opt.StorageHealth, x => x.MapFrom(src => src.Storage.Status.Health));
        }
    }
}
