/*
 * Gets power supply details from iLO connections and turns each raw reply into a typed output
 * object, choosing the path by the connection's protocol. BeginCommand sets the security protocol
 * once, and EndCommand resets it through the same manager, so EndCommand depends on BeginCommand
 * having run first. For RIBCL, ProcessOutput passes the XML text to ConvertRIBCLResponse, which
 * deserializes the embedded health data and maps its power section through mapperConfigRIBCL. For
 * Redfish, ConvertRedfishResponse reads several JSON replies stored in the record's custom data,
 * maps each through mapperConfigRedfish and merges them into one result.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using Newtonsoft.Json;
using DRARORO.Framework.Logging;
using System;
using System.Management.Automation;
using System.Reflection;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Implements both the RIBCL and the Redfish processing interface, each with its own
    /// PowerSupplyInfo result type, and ProcessOutput decides for each record which of the two
    /// runs. Multithreading is declared with Connection as the target identifier.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPowerSupply")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPowerSupply : CmdletBase, IProcessRIBCL<Response.RIBCL.PowerSupplyInfo>, IProcessRedfish<Response.Redfish.PowerSupplyInfo>
    {
        #region Parameters
        // Mandatory array that can come from the pipeline by value or by property name.
        // ProcessOutput later reads a single Connection for each record under the Connection key.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Only Object, RawRequest or RawResponse are accepted, in any letter case, and the value
        // defaults to Object when the parameter is omitted.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(new String[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        public String OutputType { get; set; } = "Object";
        #endregion ex: Parameters

        private Connection[] m_Connection;

        // Created in BeginCommand and used again in EndCommand, so it stays null until
        // BeginCommand runs.
        private SecurityProtocolManager securityProtocolMgr;

        #region Mapper Configuration (RIBCL)
        // Maps the power section of GET_EMBEDDED_HEALTH_DATA to the RIBCL output. The nested maps
        // below let AutoMapper convert the summary element and the SUPPLY and IPDU collections
        // item by item.
        private MapperConfiguration mapperConfigRIBCL = new MapperConfiguration(cfg =>
        {
            // All three members are read from POWER_SUPPLIES. Status is ignored, so mapping leaves
            // it unset rather than taking it from the XML.
            cfg.CreateMap<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.PowerSupplyInfo>()
            .ForMember(dest => dest.PowerDiscoveryServicesiPDUSummary, opt => opt.MapFrom(src => src.POWER_SUPPLIES.POWER_DISCOVERY_SERVICES_IPDU_SUMMARY.IPDU))
            .ForMember(dest => dest.PowerSupplies, opt => opt.MapFrom(src => src.POWER_SUPPLIES.SUPPLY))
            .ForMember(dest => dest.PowerSupplySummary, opt => opt.MapFrom(src => src.POWER_SUPPLIES.POWER_SUPPLY_SUMMARY))
            .ForMember(dest => dest.Status, opt => opt.Ignore());

            // Each summary field is read from the VALUE of its XML element, so the output holds
            // plain values rather than wrapper objects.
            cfg.CreateMap<POWER_SUPPLY_SUMMARY, Response.RIBCL.PowerSupplySummary>()
            .ForMember(dest => dest.PresentPowerReading, opt => opt.MapFrom(src => src.PRESENT_POWER_READING.VALUE))
            .ForMember(dest => dest.PowerSystemRedundancy, opt => opt.MapFrom(src => src.POWER_SYSTEM_REDUNDANCY.VALUE))
            .ForMember(dest => dest.PowerManagementControllerFirmwareVersion, opt => opt.MapFrom(src => src.POWER_MANAGEMENT_CONTROLLER_FIRMWARE_VERSION.VALUE))
            .ForMember(dest => dest.HPPowerDiscoveryServicesRedundancyStatus, opt => opt.MapFrom(src => src.HP_POWER_DISCOVERY_SERVICES_REDUNDANCY_STATUS.VALUE))
            .ForMember(dest => dest.HighEfficiencyMode, opt => opt.MapFrom(src => src.HIGH_EFFICIENCY_MODE.VALUE));

            // Applied to each SUPPLY element in POWER_SUPPLIES. The SPARE element feeds
            // SparePartNumber, and every other field comes from the VALUE of the element with the
            // matching name.
            cfg.CreateMap<SUPPLY, Response.RIBCL.Supply>()
            .ForMember(dest => dest.Label, opt => opt.MapFrom(src => src.LABEL.VALUE))
            .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.MODEL.VALUE))
            .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
            .ForMember(dest => dest.Present, opt => opt.MapFrom(src => src.PRESENT.VALUE))
            .ForMember(dest => dest.SparePartNumber, opt => opt.MapFrom(src => src.SPARE.VALUE))
            .ForMember(dest => dest.HotPlugCapable, opt => opt.MapFrom(src => src.HOTPLUG_CAPABLE.VALUE))
            .ForMember(dest => dest.PDS, opt => opt.MapFrom(src => src.PDS.VALUE))
            .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE))
            .ForMember(dest => dest.Capacity, opt => opt.MapFrom(src => src.CAPACITY.VALUE))
            .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE));

            // Applied to each IPDU entry in the iPDU summary, again reading every field from an
            // element's VALUE.
            cfg.CreateMap<IPDU, PowerDiscoveryServicesiPDUSummary>()
            .ForMember(dest => dest.Bay, opt => opt.MapFrom(src => src.BAY.VALUE))
            .ForMember(dest => dest.IPDULink, opt => opt.MapFrom(src => src.IPDU_LINK.VALUE))
            .ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
            .ForMember(dest => dest.PartNumber, opt => opt.MapFrom(src => src.PART_NUMBER.VALUE))
            .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
            .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE));
        });
        #endregion ex: Mapper Configuration (RIBCL)

        #region Mapper Configuration (Redfish)
        // Several Redfish source types map to the same PowerSupplyInfo, and each fills only the
        // part its reply carries. ConvertRedfishResponse then merges these partial results into
        // one object.
        private readonly MapperConfiguration mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Lets the Status member inside supply data convert to the output Status type when
                // the supply map below runs.
                cfg.CreateMap<Communication.Redfish.DataEntity.Status, Response.Redfish.Status>();

                // Builds a new summary that carries only the firmware version. The other summary
                // fields stay null, so the merge can fill them from other replies.
                cfg.CreateMap<Communication.Redfish.DataEntity.PowerChassis, Response.Redfish.PowerSupplyInfo>()
                .ForMember(dest => dest.PowerSupplySummary, opt => opt.MapFrom(model => new Response.Redfish.PowerSupplySummary()
                {
                    PowerManagementControllerFirmwareVersion = model.PowerManagementControllerFirmwareVersion
                }));

                // The aggregate health reply contributes only the redundancy state, taken from
                // AggregateHealthStatus.PowerSupplyRedundancy through the summary map below.
                cfg.CreateMap<PowerSupplyAggregateHealth, Response.Redfish.PowerSupplyInfo>()
                .ForMember(dest => dest.PowerSupplySummary, opt => opt.MapFrom(model => model));

                cfg.CreateMap<PowerSupplyAggregateHealth, Response.Redfish.PowerSupplySummary>()
                .ForMember(dest => dest.PowerSystemRedundancy, opt => opt.MapFrom(model => model.AggregateHealthStatus.PowerSupplyRedundancy));

                // The chassis power reply fills both the summary, through the map below, and the
                // supply list, through the PowerSupplies-to-Supply map.
                cfg.CreateMap<ChassisPower, Response.Redfish.PowerSupplyInfo>()
                .ForMember(dest => dest.PowerSupplySummary, opt => opt.MapFrom(model => model))
                .ForMember(dest => dest.PowerSupplies, opt => opt.MapFrom(src => src.PowerSupplies));

                // PowerConsumedWatts becomes the present power reading.
                cfg.CreateMap<ChassisPower, Response.Redfish.PowerSupplySummary>()
                .ForMember(dest => dest.HighEfficiencyMode, opt => opt.MapFrom(model => model.HighEfficiencyMode))
                .ForMember(dest => dest.PresentPowerReading, opt => opt.MapFrom(model => model.PowerConsumedWatts));

                cfg.CreateMap<PowerChassis, Response.Redfish.PowerSupplyInfo>()
                .ForMember(dest => dest.PowerSupplySummary, opt => opt.MapFrom(model => model));

                cfg.CreateMap<PowerChassis, Response.Redfish.PowerSupplySummary>()
                .ForMember(dest => dest.PowerManagementControllerFirmwareVersion, opt => opt.MapFrom(model => model.PowerManagementControllerFirmwareVersion));

                // LastPowerOutputWatts becomes AveragePower and PowerCapacityWatts becomes
                // Capacity. Bay number, hot-plug capability, maximum output, mismatch flag, state
                // and iPDU data come from PowerSupplyOem.PowerSupplyDraroro.
                cfg.CreateMap<PowerSupplies, Response.Redfish.Supply>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.Model))
                .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SerialNumber))
                .ForMember(dest => dest.SparePartNumber, opt => opt.MapFrom(src => src.SparePartNumber))
                .ForMember(dest => dest.PowerSupplyType, opt => opt.MapFrom(src => src.PowerSupplyType))
                .ForMember(dest => dest.AveragePower, opt => opt.MapFrom(src => src.LastPowerOutputWatts))
                .ForMember(dest => dest.Capacity, opt => opt.MapFrom(src => src.PowerCapacityWatts))
                .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FirmwareVersion))
                .ForMember(dest => dest.LineInputVoltage, opt => opt.MapFrom(src => src.LineInputVoltage))
                .ForMember(dest => dest.LineInputVoltageType, opt => opt.MapFrom(src => src.LineInputVoltageType))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status))
                .ForMember(dest => dest.PartNumber, opt => opt.MapFrom(src => src.PartNumber))
                .ForMember(dest => dest.BayNumber, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.BayNumber))
                .ForMember(dest => dest.HotPlugCapable, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.HotplugCapable))
                .ForMember(dest => dest.MaxPowerOutputWatts, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.MaxPowerOutputWatts))
                .ForMember(dest => dest.Mismatched, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.Mismatched))
                .ForMember(dest => dest.PowerSupplyStatus, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.PowerSupplyStatus.State))
                .ForMember(dest => dest.iPDU, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.iPDU))
                .ForMember(dest => dest.iPDUCapable, opt => opt.MapFrom(src => src.PowerSupplyOem.PowerSupplyDraroro.iPDUCapable));

                // Applied to the iPDU member of each supply.
                cfg.CreateMap<Communication.Redfish.DataEntity.iPDU, Response.Redfish.iPDU>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id))
                .ForMember(dest => dest.IPAddress, opt => opt.MapFrom(src => src.IPAddress))
                .ForMember(dest => dest.iPDUStatus, opt => opt.MapFrom(src => src.iPDUStatus))
                .ForMember(dest => dest.MacAddress, opt => opt.MapFrom(src => src.MacAddress))
                .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.Model))
                .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SerialNumber));

                // With null collections allowed, a reply without a supply list maps PowerSupplies
                // to null instead of an empty list. The merge in ConvertRedfishResponse then skips
                // that null and keeps any list mapped from an earlier reply.
                cfg.AllowNullCollections = true;
            });
        #endregion ex: Mapper Configuration (Redfish)

        #region Constructor
        // Does no setup; per-invocation state is created in BeginCommand.
        public GetHPEiLOPowerSupply()
        {
            return;
        }
        #endregion ex: Constructor

        #region CmdletBase Overrides
        // Runs before records are processed. It creates the protocol manager and sets the security
        // protocol, and EndCommand later restores it through the same instance.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Picks the conversion by the record's connection type. RIBCL receives the raw output as
        // text, while Redfish ignores output and reads its replies from the record's custom data.
        // Any other connection type returns null. An exception is logged with its message, inner
        // exception and stack trace, then replaced by the exception ErrorHandler.GetException
        // builds from the message.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            string thisMethod = MethodBase.GetCurrentMethod().Name;
            // The parameter holds one Connection for this record, and its ConnectedVia tags every
            // log entry written below.
            Connection connections = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connections.ConnectedVia, thisMethod, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                object outputObject = null;

                switch (connections.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connections.ConnectedVia, thisMethod, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        outputObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connections.ConnectedVia, thisMethod, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        outputObject = ConvertRedfishResponse(cmdletRecord);
                        break;

                    default:
                        break;
                }
                ErrorHandler.LogMessage(connections.ConnectedVia, thisMethod, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return outputObject;
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connections.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connections.ConnectedVia, ex.Message);
            }
        }
        #endregion ex: CmdletBase Overrides

        #region IProcessRIBCL and IProcessRedfish Implementation
        // Deserializes the XML into GET_EMBEDDED_HEALTH_DATA and maps it with a mapper created
        // from the RIBCL configuration. PopulateCommonProperty then adds the shared properties
        // from the record.
        public Response.RIBCL.PowerSupplyInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            GET_EMBEDDED_HEALTH_DATA modelRIBCL = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);
            IMapper iMapper = mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.PowerSupplyInfo outputObject = iMapper.Map<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.PowerSupplyInfo>(modelRIBCL);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, outputObject);

            return outputObject;
        }

        // Each entry in the custom-data dictionary pairs a type name with the JSON text of one
        // reply. The key is resolved with Type.GetType, the JSON is deserialized to that type and
        // mapped to PowerSupplyInfo, and the result is merged into powerSupplyInfoObject.
        public Response.Redfish.PowerSupplyInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            Response.Redfish.PowerSupplyInfo powerSupplyInfoObject = new Response.Redfish.PowerSupplyInfo();
            Response.Redfish.PowerSupplyInfo powerSupplyInfo = null;
            object objSerialized = null;
            Dictionary<string, string> jsonResponseTypeMapper = cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;
            // Starts with an empty summary so the first merge step has an object whose properties
            // it can read.
            powerSupplyInfoObject.PowerSupplySummary = new Response.Redfish.PowerSupplySummary();
            IMapper iMapper = mapperConfigRedfish.CreateMapper();
            foreach (var jsonResponseType in jsonResponseTypeMapper.Keys)
            {
                Type jsonType = Type.GetType(jsonResponseType);
                try
                {
                    // JSON that fails to deserialize skips this entry; results merged from earlier
                    // replies are kept.
                    objSerialized = JsonConvert.DeserializeObject(jsonResponseTypeMapper[jsonResponseType], jsonType);
                }
                catch
                {
                    continue;
                }
                powerSupplyInfo = iMapper.Map(objSerialized, jsonType, powerSupplyInfoObject.GetType()) as Response.Redfish.PowerSupplyInfo;
                // Summary values already gathered are copied onto the new summary when they are
                // not null, so the first non-null value of each summary field wins. For example,
                // if a chassis power reply first sets PresentPowerReading and a later PowerChassis
                // reply sets only the firmware version, the new summary ends up with both values.
                foreach (var powerSupplySummaryProperty in powerSupplyInfoObject.PowerSupplySummary.GetType().GetProperties())
                {
                    if (powerSupplySummaryProperty.GetValue(powerSupplyInfoObject.PowerSupplySummary) !=null)
                    powerSupplyInfo.PowerSupplySummary.GetType().GetProperty(powerSupplySummaryProperty.Name).SetValue(powerSupplyInfo.PowerSupplySummary, 
                        powerSupplySummaryProperty.GetValue(powerSupplyInfoObject.PowerSupplySummary), null);
                }
                // Every non-null top-level property of the new result then replaces the
                // accumulator's, including the merged summary. A later reply's supply list
                // therefore overrides an earlier one, while a null list leaves the earlier one in
                // place.
                foreach (var powerSupplyInfoProperty in powerSupplyInfo.GetType().GetProperties())
                {
                    if(powerSupplyInfoProperty.GetValue(powerSupplyInfo)!=null)
                    powerSupplyInfoObject.GetType().GetProperty(powerSupplyInfoProperty.Name).SetValue(powerSupplyInfoObject, 
                        powerSupplyInfoProperty.GetValue(powerSupplyInfo), null);
                }
            }
             // Common properties are added once, after all replies are merged.
             ProcessResponse.PopulateCommonProperty(cmdletRecord, powerSupplyInfoObject);
            return powerSupplyInfoObject;
        }
        #endregion ex: IProcessRIBCL and IProcessRedfish Implementation

        #region Helper Methods
        // Restores the security protocol set in BeginCommand, using the manager created there.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion ex:Helper Methods
    }
}
