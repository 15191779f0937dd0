using System;
using System.Management.Automation;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Common;
using AutoMapper;
using DRARORO.Framework.Core;
using System.Collections.Generic;
using DRARORO.iLO.Response;
using System.Reflection;
using DRARORO.Framework.Logging;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// MultiThreadSupport lets connections be processed in parallel, which is why per-record state
    /// stays in CmdletRecord and not in fields.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOSNMPAlertSetting")]
    public class GetHPEiLOSNMPAlertSetting : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.iLO4.SNMPAlertSetting>, IProcessRedfish<DRARORO.iLO.Response.Redfish.SNMPAlertSetting>
    {
        // Replicate runs the command once per Connection in the array, each record carrying a
        // single Connection read back in ProcessOutput.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // CmdletGlobal applies one OutputType to every connection; it defaults to Object.
        [Parameter(Mandatory = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        private Connection[] m_Connection;
        string m_OutputType = "Object";
        MapperConfiguration mapperConfigRIBCL;
        MapperConfiguration mapperConfigRedfish;
        private SecurityProtocolManager securityProtocolMgr;


        /// <summary>
        /// 	<para type="description">
        /// 	Default constructor. Initialzed required Mapper objects.
        /// </summary>
        public GetHPEiLOSNMPAlertSetting()
        {
            // Both mapper configurations are built once per cmdlet instance and reused for every
            // connection in the pipeline; only the mapper itself is created per response.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Each RIBCL field is wrapped in an element whose VALUE attribute carries the
                // setting, so every member maps from .VALUE; a missing element leaves that member
                // at its default because AutoMapper tolerates null in MapFrom chains.
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_SNMP_IM_SETTINGS, DRARORO.iLO.Response.RIBCL.iLO4.SNMPAlertSetting>()
                   .ForMember(dest => dest.SNMPv1Trap, opt => opt.MapFrom(src => src.SNMP_V1_TRAPS.VALUE))
                   .ForMember(dest => dest.OSTrap, opt => opt.MapFrom(src => src.OS_TRAPS.VALUE))
                   .ForMember(dest => dest.WebAgentIPAddress, opt => opt.MapFrom(src => src.WEB_AGENT_IP_ADDRESS.VALUE))
                   .ForMember(dest => dest.TrapSourceIdentifier, opt => opt.MapFrom(src => src.TRAP_SOURCE_IDENTIFIER.VALUE))
                   .ForMember(dest => dest.ColdStartTrapBroadcast, opt => opt.MapFrom(src => src.COLD_START_TRAP_BROADCAST.VALUE))
                   .ForMember(dest => dest.AlertEnabled, opt => opt.MapFrom(src => src.RIB_TRAPS.VALUE));
            });
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Redfish names differ from the output names, e.g. AlertsEnabled becomes
                // AlertEnabled, and the cold-start flag sits under Oem.Draroro; members with
                // matching names map by convention.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.SNMPAlertSetting, DRARORO.iLO.Response.Redfish.SNMPAlertSetting>()
                   .ForMember(dest => dest.TrapSourceIdentifier, opt => opt.MapFrom(src => src.TrapSourceHostname))
                   .ForMember(dest => dest.PeriodicHSATrapConfiguration, opt => opt.MapFrom(src => src.PeriodicHSATrapConfig))
                   .ForMember(dest => dest.ColdStartTrapBroadcast, opt => opt.MapFrom(src => src.Oem.Draroro.SNMPColdStartTrapBroadcast))
                   .ForMember(dest => dest.AlertEnabled, opt => opt.MapFrom(src => src.AlertsEnabled));
            });
        }

        /// <summary>
        /// 	<para type="description">
        /// 	Initialize the Security Protocol
        /// </summary>
        /// <param name="lstCmdletRecord">Contexxt information of Cmdlet</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Set Security Protocol for Cmdlet Invocation 
            securityProtocolMgr = new SecurityProtocolManager();
            // The protocol set here stays in force for every connection in the invocation until
            // EndCommand resets it, so BeginCommand must run before any request is sent.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// 	<para type="description">
        /// 	Process output received from iLO. The method perform the following operation
        /// 	   1. Convert RIBCL responds to respective output object in case user specify connection of ConnectionType "RIBCL"
        ///        2. Convert JSON responds to respective output object in case user specify connection of ConnectionType "Redfish"
        /// 	   3. Populate Common Properties
        /// </summary>
        /// <param name="cmdletRecord">Context information of Cmdlet</param>
        /// <param name="output">Output object return from operation execution </param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string strMethodName = MethodBase.GetCurrentMethod().Name;
            // The connection is resolved before the try block, so a record whose Connection
            // parameter is missing or not a Connection fails outside the error logging below.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Begin", Logger.Level.INFO, cmdletRecord);
                object returnObject = null;
                // A connection type other than RIBCL or Redfish falls through both cases, logs
                // "End" and returns null rather than raising an error.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, @"Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                        // RIBCL hands over the raw XML in the output argument; only this branch
                        // uses it.
                        returnObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, @"Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                        returnObject = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "End", Logger.Level.INFO, cmdletRecord);
                return returnObject;
            }
            catch (Exception ex)
            {
                // Every failure, including a null connection or a deserialization error, is logged
                // in full with inner exception and stack trace, then rethrown as a single message
                // tied to the connection it came from.
                string logMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, errorMessage: logMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// 	<para type="description">
        /// 	Decode the raw RIBCL response and Convert the same to required Output Object.
        /// </summary>
        /// <param name="cmdletRecord">Context information of Cmdlet</param>
        /// <param name="rawRIBCLResponse">Raw respond recived from iLO in form of RIBCL</param>
        public DRARORO.iLO.Response.RIBCL.iLO4.SNMPAlertSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            DRARORO.iLO.Communication.RIBCL.DataEntity.GET_SNMP_IM_SETTINGS ribclResponseObject = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_SNMP_IM_SETTINGS>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            DRARORO.iLO.Response.RIBCL.iLO4.SNMPAlertSetting returnObject = mapper.Map<DRARORO.iLO.Response.RIBCL.iLO4.SNMPAlertSetting>(ribclResponseObject);
            // Common properties are filled after mapping so the mapper cannot overwrite them.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, returnObject);
            return returnObject;
        }

        /// <summary>
        /// 	<para type="description">
        /// 	Decode the Redfish response and convert the same to required Output Object.
        /// 	Decoding is done by deserializing the single JSON response held in the CustomData of the cmdlet record
        /// </summary>
        /// <param name="cmdletRecord">Context information of Cmdlet</param>
        public DRARORO.iLO.Response.Redfish.SNMPAlertSetting ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The Redfish branch ignores the output argument and reads the reply from CustomData
            // instead; a record without the SingleJSONResponseTypeMapper entry throws here rather
            // than returning null.
            string strSingleTypeMapper = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            DRARORO.iLO.Communication.Redfish.DataEntity.SNMPAlertSetting redfishResponseObject = JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.SNMPAlertSetting>(strSingleTypeMapper);
            IMapper mapper = mapperConfigRedfish.CreateMapper();
            DRARORO.iLO.Response.Redfish.SNMPAlertSetting returnObject = mapper.Map<DRARORO.iLO.Response.Redfish.SNMPAlertSetting>(redfishResponseObject);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, returnObject);
            return returnObject;
        }

        /// <summary>
        /// 	<para type="description">
        /// 	Restore the existing Security Protocol Setting.
        /// </summary>
        /// <param name="lstCmdletRecord">Contexxt information of Cmdlet</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Restore the Security Protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
