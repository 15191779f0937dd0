/*
 * Reads the system maintenance switch settings of a device over a Redfish connection and returns
 * them as a response object. The constructor builds one AutoMapper configuration that flattens the
 * data entity's OEM switch fields Sw1 to Sw12 onto named properties. BeginCommand sets the
 * security protocol before any record is handled, and EndCommand resets it afterwards. For each
 * record, ProcessOutput reads the record's connection and, for the Redfish type only, calls
 * ConvertRedfishResponse. That method deserializes the JSON stored in the record's custom data,
 * maps it and populates common properties. Failures are logged with message, inner exception and
 * stack trace, then rethrown through ErrorHandler.GetException.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;
using System;
using System.Management.Automation;


namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOSystemMaintenanceSwitch",
    ConfirmImpact = ConfirmImpact.None,
    SupportsPaging = false,
    SupportsShouldProcess = false,
    SupportsTransactions = false,
    RemotingCapability = RemotingCapability.None)]
    public class GetHPEiLOSystemMaintenanceSwitch : CmdletBase, IProcessRedfish<DRARORO.iLO.Response.Redfish.SystemMaintenanceSwitch>
    {
        // Built once per cmdlet instance; ConvertRedfishResponse creates a mapper from it on every
        // call.
        private MapperConfiguration mapperConfigRedfish;
        // Set in BeginCommand and used again in EndCommand, so EndCommand depends on BeginCommand
        // having run first.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        #region Constructor
        public GetHPEiLOSystemMaintenanceSwitch()
        {
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Sw1 goes to OverrideiLOSecuritySwitch and Sw5 to BIOSPasswordDisableSwitch;
                // every other SwN goes to SwitchN with the same number, for example Sw7 to
                // Switch7.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.SystemMaintenanceSwitch, DRARORO.iLO.Response.Redfish.SystemMaintenanceSwitch>().ForMember(dest => dest.BIOSPasswordDisableSwitch, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw5)).ForMember(dest => dest.OverrideiLOSecuritySwitch, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw1))
.ForMember(dest => dest.Switch2, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw2))
.ForMember(dest => dest.Switch3, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw3))
.ForMember(dest => dest.Switch4, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw4))
.ForMember(dest => dest.Switch6, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw6))
.ForMember(dest => dest.Switch7, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw7))
.ForMember(dest => dest.Switch8, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw8))
.ForMember(dest => dest.Switch9, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw9))
.ForMember(dest => dest.Switch10, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw10))
.ForMember(dest => dest.Switch11, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw11))
.ForMember(dest => dest.Switch12, opt => opt.MapFrom(src => src.OemDraroroSystemMaintenanceSwitches.Sw12))
;
                // With this setting, null collections in the source stay null on the result
                // instead of becoming empty collections.
                cfg.AllowNullCollections = true;
            });
        }
        #endregion

        #region Parameters
        // Must be given and may not be null or empty; ProcessOutput later reads a single
        // Connection per record from the record's parameters.
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }
        private Connection[] m_Connection;

        // Accepts only Object, RawRequest or RawResponse, in any letter case, and defaults to
        // Object when omitted.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType { get; set; } = "Object";
        #endregion


        #region CmdletBase Member Functions
        protected override void BeginCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Called once for the whole run, before any record is processed.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string currentMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The as cast gives null when the stored parameter is not a Connection.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                // Remains null unless a handled connection type sets it.
                object cmdletOutput = null;

                CommunicationProtocolType communicationType = connection.ConnectionType;
                // Only Redfish is handled; any other connection type falls through and the method
                // returns null.
                switch (communicationType)
                {
                    case CommunicationProtocolType.Redfish:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting JSON response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                            cmdletOutput = ConvertRedfishResponse(cmdletRecord);
                        }
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return cmdletOutput;
            }
            catch (Exception ex)
            {
                // The message starts with a newline, then gives ExceptionMessage, InnerException
                // and StackTrace, each on its own line and ending with a period.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // The exception raised to the caller carries only the message text; the inner
                // exception and stack trace go only to the log.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }


        protected override void EndCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol setting made in BeginCommand once all records are done.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

        #region IProcessRedfish Member Functions
        #region Conversion
        public DRARORO.iLO.Response.Redfish.SystemMaintenanceSwitch ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            // The stored value's ToString() must give the JSON text of one SystemMaintenanceSwitch
            // data entity, because it is deserialized as that type.
            object singleTypeMapper = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            mapper = mapperConfigRedfish.CreateMapper();
            var outputRecordRedfish = Newtonsoft.Json.JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.SystemMaintenanceSwitch>(singleTypeMapper.ToString());
            // Turns the flat Sw1 to Sw12 fields under the OEM section into the response's named
            // switch properties, using the rules set in the constructor.
            var result = mapper.Map<DRARORO.iLO.Communication.Redfish.DataEntity.SystemMaintenanceSwitch, DRARORO.iLO.Response.Redfish.SystemMaintenanceSwitch>(outputRecordRedfish);

            // The record and the mapped result are handed to
            // ProcessResponse.PopulateCommonProperty before the result is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, result);
            return result;
        }

        #endregion

        #endregion
    }
}
