/*
 * Converts fan data from an iLO connection into typed fan objects, taking either an XML (RIBCL) or
 * a JSON (Redfish) path depending on each connection's protocol. BeginCommand creates a
 * SecurityProtocolManager and sets the security protocol, and EndCommand resets it through that
 * same field, so EndCommand depends on BeginCommand having run first. For each record,
 * ProcessOutput reads the record's Connection and dispatches on its ConnectionType. The chosen
 * converter deserializes the raw response, maps it with an AutoMapper configuration built once in
 * the constructor, and fills the common properties. Any exception is logged with its details and
 * rethrown as the exception ErrorHandler builds.
 */
using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using System.Collections.Generic;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using AutoMapper;
using DRARORO.iLO.Common;
using DRARORO.Framework.Logging;
using System.Reflection;
using Newtonsoft.Json;
using DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    [System.Management.Automation.CmdletAttribute("Get", "HPEiLOFan", ConfirmImpact = System.Management.Automation.ConfirmImpact.None, RemotingCapability = System.Management.Automation.RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOFan : CmdletBase, IProcessRIBCL<iLO.Response.RIBCL.FanInformation>, IProcessRedfish<iLO.Response.Redfish.FanInformation>
    {
        // Takes one or more connections, including from the pipeline; ProcessOutput later reads a
        // single Connection back out of each record's Parameters.
        [System.Management.Automation.ParameterAttribute(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public iLO.Response.Connection[] Connection
        {
            get { return m_Connection; } 
            set { m_Connection = value; }
        }
        private iLO.Response.Connection[] m_Connection;

        // Accepts only Object, RawRequest or RawResponse, in any letter case; the backing field
        // makes Object the default.
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [System.Management.Automation.ParameterAttribute(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        private string m_OutputType = "Object";

        // Both configurations are built once per cmdlet instance, and each conversion creates a
        // fresh mapper from one of them.
        private readonly MapperConfiguration mapperConfigRIBCL;
        private readonly MapperConfiguration mapperConfigRedfish;

        // Stays null until BeginCommand assigns it.
        private SecurityProtocolManager securityProtocolMgr = null;
        
        public GetHPEiLOFan()
        {
            // The top-level health data maps to FanInformation by matching member names, while
            // each FAN needs explicit members because its source values sit inside wrapper
            // elements exposing VALUE.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_EMBEDDED_HEALTH_DATA, iLO.Response.RIBCL.FanInformation>();
                // SPEED.VALUE goes through ToNullableInt32 to fill SpeedPercentage, so the result
                // is a nullable int rather than the raw text.
                cfg.CreateMap<FAN, iLO.Response.RIBCL.Fan>()
                            .ForMember
                            (
                                dest => dest.Location,
                                opt => { opt.MapFrom(src => src.ZONE.VALUE); }
                            )
                            .ForMember
                            (
                                dest => dest.SpeedPercentage,
                                opt => { opt.MapFrom(src => src.SPEED.VALUE.ToNullableInt32()); }
                            )
                            .ForMember
                            (
                                dest => dest.Name,
                                opt => { opt.MapFrom(src => src.LABEL.VALUE); }
                            )
                            .ForMember
                            (
                                dest => dest.State,
                                opt => { opt.MapFrom(src => src.STATUS.VALUE); }
                            );
                // AutoMapper then leaves a null source collection as null in the output instead of
                // creating an empty one.
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // The Status map is required so nested Status objects on fans can be mapped to the
                // response Status type.
                cfg.CreateMap<Thermal, iLO.Response.Redfish.FanInformation>();
                cfg.CreateMap<Communication.Redfish.DataEntity.Status, iLO.Response.Redfish.Status>();
                // SpeedPercentage comes from Reading, and Location, Redundant and HotPluggable
                // come from the Oem.Draroro block. State prefers Status.Health and falls back to
                // Status.State only when Health is null; for example, Health null with State
                // "Absent" yields "Absent".
                cfg.CreateMap<Fan, iLO.Response.Redfish.Fan>()
                            .ForMember(dest => dest.Location,
                                opt => { opt.MapFrom(src => src.Oem.Draroro.Location); }
                            ).ForMember(dest => dest.Redundant,
                                opt => { opt.MapFrom(src => src.Oem.Draroro.Redundant); }
                            ).ForMember(dest => dest.SpeedPercentage,
                                opt => { opt.MapFrom(src => src.Reading); }
                            ).ForMember(dest => dest.HotPluggable,
                                    opt => { opt.MapFrom(src => src.Oem.Draroro.HotPluggable); }
                            ).ForMember(dest => dest.State,
                                opt => { opt.MapFrom(src => src.Status.Health != null ? src.Status.Health : src.Status.State); }
                            ).ForMember(dest => dest.Status,
                                opt => { opt.MapFrom(src => src.Status); }
                            );
                cfg.AllowNullCollections = true;
            });
        }

        // Prepares the process-wide protocol state once for the command, before EndCommand undoes
        // it.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The Connection entry selects the protocol path and supplies ConnectedVia for every
            // log call below.
            iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as iLO.Response.Connection;
            object resultToSend = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                // A connection type other than RIBCL or Redfish matches neither case, so the
                // method returns null.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // Only the RIBCL path uses output, taking it as the raw XML text.
                        resultToSend = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The Redfish path ignores output and reads its JSON from the record's
                        // CustomData instead.
                        resultToSend = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
                return resultToSend;
            }
            catch (Exception exception)
            {
                // Combines the message, inner exception and stack trace, each on its own line,
                // into one log entry.
                string errorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}." +
                    "{0}StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errorMessage);
                // The caller receives a new exception carrying only the original message; the full
                // details exist only in the log.
                throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
            }
        }

        public iLO.Response.RIBCL.FanInformation ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper;
            iLO.Response.RIBCL.FanInformation fanInfo = new iLO.Response.RIBCL.FanInformation();
            // The XML response must deserialize into GET_EMBEDDED_HEALTH_DATA, and the fan entries
            // are taken from it by the mapping.
            var healthData = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);
            mapper = mapperConfigRIBCL.CreateMapper();
            fanInfo = mapper.Map<GET_EMBEDDED_HEALTH_DATA, iLO.Response.RIBCL.FanInformation>(healthData);
            // Copies the properties shared across cmdlet outputs from the record onto the mapped
            // result.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, fanInfo);
            return fanInfo;
        }

        public iLO.Response.Redfish.FanInformation ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            // The expected JSON is a single Thermal resource, stored under the
            // SingleJSONResponseTypeMapper key.
            string singleJSONResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            Thermal thermal = JsonConvert.DeserializeObject<Thermal>(singleJSONResponse);
            mapper = mapperConfigRedfish.CreateMapper();
            var fanInformation = mapper.Map<Thermal, DRARORO.iLO.Response.Redfish.FanInformation>(thermal);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, fanInformation);
            return fanInformation;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol set in BeginCommand, using the manager created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
