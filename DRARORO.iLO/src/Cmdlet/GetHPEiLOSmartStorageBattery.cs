/*
 * Retrieves smart storage battery details through iLO connections and turns each raw device
 * response into an output object. The constructor builds two AutoMapper configurations, one for
 * RIBCL and one for Redfish. BeginCommand sets the security protocol and EndCommand resets it,
 * using the same manager field. In between, ProcessOutput runs for each record and picks a
 * converter from the connection type. The RIBCL path deserializes the XML passed in as output,
 * while the Redfish path deserializes JSON stored in the record's custom data; both then map the
 * data and fill in common properties.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Management.Automation;
using System.Reflection;

using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication;
using AutoMapper;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet that implements both protocol conversion interfaces, so each connection's response is
    /// converted by ConvertRIBCLResponse or ConvertRedfishResponse depending on that connection's
    /// protocol; Connection is named as the target identifier in the custom cmdlet attribute.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOSmartStorageBattery", ConfirmImpact = ConfirmImpact.None,
        RemotingCapability = RemotingCapability.None, SupportsShouldProcess = false, SupportsTransactions = false,
        SupportsPaging = false)]
    [Product(Company = "DRARORO", Device = "iLO")]

    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]

    public class GetHPEiLOSmartStorageBattery : DRARORO.Framework.Core.CmdletBase,
    IProcessRIBCL<DRARORO.iLO.Response.RIBCL.SmartStorageBatteryInfo>,
    IProcessRedfish<DRARORO.iLO.Response.Redfish.SmartStorageBatteryInfo>

    {
        #region Parameters




        // Mandatory, positional and pipeline-bound list of connections; ProcessOutput reads a
        // single Connection per record from the record parameters, so each element is handled as
        // its own record.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0,
            ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }

        // Backing store for the Connection parameter.
        private DRARORO.iLO.Response.Connection[] m_Connection;

        // Optional output selector limited to three case-insensitive values.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public String OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
        // Defaults to "Object" when the caller does not pass the parameter.
        private String m_OutputType = "Object";

        #endregion Parameters


        #region Define custom mapping

        // Built once per cmdlet instance in the constructor; ConvertRIBCLResponse creates a mapper
        // from it on every call.
        private AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Redfish counterpart of the RIBCL configuration, used by ConvertRedfishResponse.
        private AutoMapper.MapperConfiguration mapperConfigRedfish;
        // Created in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run first.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        public GetHPEiLOSmartStorageBattery()
        {
            // The battery list is taken from POWER_SUPPLIES.SMART_STORAGE_BATTERY inside the
            // embedded health data; the top-level Status is skipped by the mapper and keeps its
            // default unless something else sets it.
            this.mapperConfigRIBCL = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_EMBEDDED_HEALTH_DATA,
                    DRARORO.iLO.Response.RIBCL.SmartStorageBatteryInfo>()
                        .ForMember(dest => dest.SmartStorageBattery, opt => opt.MapFrom(src => src.POWER_SUPPLIES.SMART_STORAGE_BATTERY))
                        .ForMember(dest => dest.Status, opt => opt.Ignore())                        
                        ;


                // Each XML element carries its text in a VALUE member, so every property is
                // flattened from element.VALUE; Present exists only on the RIBCL side.
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.SMART_STORAGE_BATTERY,
                    DRARORO.iLO.Response.RIBCL.SmartStorageBattery>()
                        .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE))
                        .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE))                        
                        .ForMember(dest => dest.Capacity, opt => opt.MapFrom(src => src.CAPACITY.VALUE))
                        .ForMember(dest => dest.SparePartNumber, opt => opt.MapFrom(src => src.SPARE.VALUE))
                        .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.MODEL.VALUE))
                        .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
                        .ForMember(dest => dest.Present, opt => opt.MapFrom(src => src.PRESENT.VALUE))
                        .ForMember(dest => dest.Label, opt => opt.MapFrom(src => src.LABEL.VALUE))
                        ;


            });

            this.mapperConfigRedfish = new AutoMapper.MapperConfiguration(cfg =>
            {

                // Maps the nested Status type used by the battery map below, which lets the Status
                // member of each battery be mapped as a complex object rather than a string.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status,
                    DRARORO.iLO.Response.Redfish.Status>();


                // The battery collection is passed through a resolver, and the element map defined
                // next converts each entry.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.SmartStorageBatteryInfo,
                    DRARORO.iLO.Response.Redfish.SmartStorageBatteryInfo>()
                        .ForMember(dest => dest.SmartStorageBattery, opt => opt.ResolveUsing(src => src.SmartStorageBattery))
                        ;


                // Redfish adds health fields the RIBCL map lacks, such as FailurePredicted,
                // ChargeLevelPercent and RemainingChargeTimeSeconds, and derives two values:
                // Capacity appends a unit, so MaximumCapWatts 96 becomes "96 Watts", and Label is
                // the numeric Index as text, so Index 2 becomes "2".
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.SmartStorageBattery,
                    DRARORO.iLO.Response.Redfish.SmartStorageBattery>()
                        .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status))
                        .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FirmwareVersion))
                        .ForMember(dest => dest.Capacity, opt => opt.MapFrom(src => src.MaximumCapWatts + " Watts"))
                        .ForMember(dest => dest.ProductName, opt => opt.MapFrom(src => src.ProductName))
                        .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SerialNumber))
                        .ForMember(dest => dest.SparePartNumber, opt => opt.MapFrom(src => src.SparePartNumber))
                        .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.Model))
                        .ForMember(dest => dest.Label, opt => opt.MapFrom(src => src.Index.ToString()))
                        .ForMember(dest => dest.FailurePredicted, opt => opt.MapFrom(src => src.FailurePredicted))                        
                        .ForMember(dest => dest.ErrorCode, opt => opt.MapFrom(src => src.ErrorCode))
                        .ForMember(dest => dest.ChargeLevelPercent, opt => opt.MapFrom(src => src.ChargeLevelPercent))
                        .ForMember(dest => dest.BatteryWearLevelPercent, opt => opt.MapFrom(src => src.BatteryWearLevelPercent))
                        .ForMember(dest => dest.RemainingChargeTimeSeconds, opt => opt.MapFrom(src => src.RemainingChargeTimeSeconds))                        
                        ;

                // With this set, a null source collection maps to null instead of an empty
                // collection.
                cfg.AllowNullCollections = true;


            });
        }
        #endregion Define custom mapping


        #region Overriden methods

        /// <summary>
        /// Perform Pre-Processing
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Set the SecurityProtocol by instantiating SecurityProtocolManager
            securityProtocolMgr = new SecurityProtocolManager();
            // Applied once for the whole command before any record is processed; EndCommand undoes
            // it.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Process the output based on connection type
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            // Get the name of the this function
            string methodFullName = MethodBase.GetCurrentMethod().Name;

            // Get connection object
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            // The connection is fetched before the try block, so the catch block can still log and
            // build the exception with its ConnectedVia value.
            try
            {
                // Begin and End markers bracket the conversion in the log for each record.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodFullName, "Begin", Logger.Level.INFO,
                        cmdletRecord, false, "");

                // Stays null for any connection type other than the two handled cases.
                object returnOutput = null;
                // The protocol is chosen per connection, so one invocation can mix RIBCL and
                // Redfish targets.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodFullName,
                            "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For RIBCL, the output object holds the raw XML text, so its string form
                        // is passed directly.
                        returnOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodFullName,
                            "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For Redfish, the output argument is not used; the JSON comes from the
                        // record's custom data.
                        returnOutput = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodFullName, "End", Logger.Level.INFO,
                        cmdletRecord, false, "");

                return returnOutput;
            }
            catch (Exception ex)
            {
                // Puts each part on its own line: the message, the inner exception and the stack
                // trace.
                String message = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                // The full details go to the error log only.
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR,
                    cmdletRecord, false, message);

                // The exception passed back to the caller carries only the connection and the
                // original message text.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        #endregion Overriden methods

        #region Implementation of RawRespones handlers

        // Deserializes the XML into the embedded-health data model, maps it to the output type and
        // fills in the common record properties.
        public DRARORO.iLO.Response.RIBCL.SmartStorageBatteryInfo ConvertRIBCLResponse(DRARORO.Framework.Core.CmdletRecord cmdletRecord, String rawRIBCLResponse)
        {
            // Map the output object
            DRARORO.iLO.Communication.RIBCL.DataEntity.GET_EMBEDDED_HEALTH_DATA deserialisedDataModel =
                DRARORO.iLO.Common.XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);

            // A new mapper is created on every call from the configuration built in the
            // constructor.
            var mapper = mapperConfigRIBCL.CreateMapper();
            DRARORO.iLO.Response.RIBCL.SmartStorageBatteryInfo smartStorageBatteryInfo = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_EMBEDDED_HEALTH_DATA,
                DRARORO.iLO.Response.RIBCL.SmartStorageBatteryInfo>(deserialisedDataModel);

            // Runs after mapping, so any common properties it sets are not overwritten by the
            // mapper.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, smartStorageBatteryInfo);
            return smartStorageBatteryInfo;
        }

        // Reads the stored JSON, deserializes it, maps it and fills in the common record
        // properties, mirroring the RIBCL converter.
        public DRARORO.iLO.Response.Redfish.SmartStorageBatteryInfo ConvertRedfishResponse(DRARORO.Framework.Core.CmdletRecord cmdletRecord)
        {
            // Get dataModel from redfish response
            Object rawJSONResponse = cmdletRecord.CustomData[DRARORO.iLO.Common.CustomData.SingleJSONResponseTypeMapper.ToString()];

            // Map the output object
            var mapper = mapperConfigRedfish.CreateMapper();
            // The JSON text comes from the custom-data entry keyed by SingleJSONResponseTypeMapper
            // and is deserialized from its string form.
            DRARORO.iLO.Communication.Redfish.DataEntity.SmartStorageBatteryInfo deserialisedDataModel =
                JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.SmartStorageBatteryInfo>(rawJSONResponse.ToString());

            // Uses the Redfish mapping rules, including the unit suffix on Capacity and the
            // Index-based Label.
            DRARORO.iLO.Response.Redfish.SmartStorageBatteryInfo smartStorageBatteryInfo =
                mapper.Map<DRARORO.iLO.Communication.Redfish.DataEntity.SmartStorageBatteryInfo,
                DRARORO.iLO.Response.Redfish.SmartStorageBatteryInfo>(deserialisedDataModel);

            // Applied last, as in the RIBCL converter, so the mapping does not overwrite these
            // properties.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, smartStorageBatteryInfo);

            return smartStorageBatteryInfo;
        }

        #endregion

        #region Implementation of Postrequest cleanup

        /// <summary>
        /// Cleans up resources after execution
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Reset the SecurityProtocol through the SecurityProtocolManager object
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion Postrequest cleanup
    }
}
