/*
 * Retrieves battery backup unit information from iLO connections and turns each Redfish JSON
 * response into a PowerShell output object. BeginCommand switches the security protocol through a
 * SecurityProtocolManager, and EndCommand restores it with the same instance, so that field
 * carries state from the start of the command to its end. ProcessOutput takes one CmdletRecord,
 * reads its Connection, and for Redfish connections calls ConvertRedfishResponse. That method
 * deserializes the stored JSON, maps it through the AutoMapper configuration built in the
 * constructor, and fills the common properties before returning it.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using System.Management.Automation;
using System.Reflection;
using System.Security.Principal;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Get", "HPEiLOBatteryBackUpUnit")]
    public class GetHPEiLOBatteryBackUpUnit : CmdletBase, IProcessRedfish<Response.Redfish.BatteryBackUpUnitInfo>
    {
        #region Properties

        #region Parameter

        // Mandatory and accepted from the pipeline by value or property name; ProcessOutput later
        // reads one Connection back from each record's Parameters under the Connection key.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Framework.Core.ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true,
                  ValueFromPipeline = true,
                  ValueFromPipelineByPropertyName = true,
                  ValueFromRemainingArguments = false,
                  Position = 0)]
        public Connection[] Connection { set; get; }

        // Backing value for OutputType; it starts as "Object", and ValidateSet limits assigned
        // values to the three listed names, compared without regard to case.
        private string m_OutputType = "Object";

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Framework.Core.ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            set { m_OutputType = value; }
            get { return m_OutputType; }
        }

        #endregion

        #endregion

        // Built once per cmdlet instance in the constructor; ConvertRedfishResponse creates a new
        // mapper from it on every call.
        private MapperConfiguration mapperConfigRedfish;
        // Stays null until BeginCommand runs, and EndCommand uses it, so EndCommand depends on
        // BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr;

        #region Constructor

        public GetHPEiLOBatteryBackUpUnit()
            : base()
        {

            //
            // Registering Type Adapters/Converters
            //
            
            // Redfish response to PowerShell output object
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Maps the Redfish Status entity to the output Status type by AutoMapper's
                // matching of member names.
                cfg.CreateMap<Status, Response.Redfish.Status>();

                cfg.CreateMap<BatteryBackUpUnitInfo, Response.Redfish.BatteryBackUpUnitInfo>()
                    .ForMember(dest => dest.BbuPowerSupplyAction, opt => opt.ResolveUsing(src => src.BbuPowerSupplyAction))
                    .ForMember(dest => dest.BatteryBackUpUnit, opt => opt.ResolveUsing(src => src.BatteryBackUpUnit));

                // Each listed member is copied from the source member of the same name.
                cfg.CreateMap<BatteryBackUpUnit, Response.Redfish.BatteryBackUpUnit>()
                    .ForMember(dest => dest.BayNumber, opt => opt.MapFrom(src => src.BayNumber))
                    .ForMember(dest => dest.CapacityWatts, opt => opt.MapFrom(src => src.CapacityWatts))
                    .ForMember(dest => dest.CutOffSetPointmAh, opt => opt.MapFrom(src => src.CutOffSetPointmAh))
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FirmwareVersion))
                    .ForMember(dest => dest.PercentCharge, opt => opt.MapFrom(src => src.PercentCharge))
                    .ForMember(dest => dest.RemainingCapacitymAh, opt => opt.MapFrom(src => src.RemainingCapacitymAh))
                    .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SerialNumber))
                    .ForMember(dest => dest.TimeToCutOffSeconds, opt => opt.MapFrom(src => src.TimeToCutOffSeconds))
                    .ForMember(dest => dest.TimeToFullChargeMinutes, opt => opt.MapFrom(src => src.TimeToFullChargeMinutes))
                    .ForMember(dest => dest.UsableCapacitymAh, opt => opt.MapFrom(src => src.UsableCapacitymAh))
                    .ForMember(dest => dest.BBUStatus, opt => opt.MapFrom(src => src.BBUStatus));

                // With this setting a null source collection stays null in the output object
                // instead of becoming an empty collection.
                cfg.AllowNullCollections = true;
            });
            
        }
        #endregion

        #region Cmdlet Overrides

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Sets the security protocol before the command's work, and EndCommand resets it
            // afterwards.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                object tempOutput = null;
                // Only Redfish is handled here, so any other connection type leaves tempOutput
                // null and returns null.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        tempOutput = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return tempOutput;
            }
            catch (Exception e)
            {
                // Puts a newline before each part, giving four lines: ExceptionMessage,
                // InnerException, StackTrace, each followed by a period.
                String errorMsg = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, errorMsg);
                // The full details are only logged; the thrown exception is built from the
                // connection and e.Message alone.
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        public Response.Redfish.BatteryBackUpUnitInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            var outputTypeMapper = mapperConfigRedfish.CreateMapper();
            // The raw JSON response for this record is read from CustomData under the
            // SingleJSONResponseTypeMapper key, and ToString supplies the JSON text.
            var responseObj = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            
            // Newtonsoft fills the Redfish data entity from the JSON, and then the mapper converts
            // it to the PowerShell-facing type.
            BatteryBackUpUnitInfo batteryBackUpUnitInfoObj = JsonConvert.DeserializeObject<BatteryBackUpUnitInfo>(responseObj.ToString());

            var outputObj = outputTypeMapper.Map<BatteryBackUpUnitInfo, Response.Redfish.BatteryBackUpUnitInfo>(batteryBackUpUnitInfoObj);
            // Adds the shared per-record properties to the mapped object before it is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, outputObj);
            return outputObj;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol that BeginCommand changed, through the same manager
            // instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion


    }
}
