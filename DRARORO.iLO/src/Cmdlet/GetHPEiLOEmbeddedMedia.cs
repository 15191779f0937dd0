/*
 * Implements a PowerShell cmdlet that reads embedded media (SD card) status from iLO connections
 * and turns either a RIBCL XML reply or a Redfish JSON reply into an output object. The
 * constructor builds one AutoMapper configuration for each protocol. BeginCommand sets the
 * security protocol, and EndCommand resets it through the same manager instance. ProcessOutput
 * reads the record's Connection and picks the converter by connection type. Both converters
 * deserialize, map, and then attach common properties through
 * ProcessResponse.PopulateCommonProperty.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Management.Automation;

using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using R = DRARORO.iLO.Response.RIBCL.iLO4;
using RD = DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using D = DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Get, "HPEiLOEmbeddedMedia", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    public class GetHPEiLOEmbeddedMedia : CmdletBase, IProcessRIBCL<R.EmbeddedMedia>, IProcessRedfish<D.EmbeddedMedia>
    {
       #region Cmdlet Parameters

        // Mandatory, in position 0, and accepted from the pipeline by value or by property name.
        // ValidateNotNullOrEmpty rejects a null or empty array.
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection { get { return this.m_Connection; } set { this.m_Connection = value; } }




       // Only the three listed values pass validation, compared case-insensitively. If the caller
       // omits it, the field default "Object" applies.
       [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public String OutputType { get { return this.m_OutputType; } set { this.m_OutputType = value; } }
        private String m_OutputType = "Object";
        #endregion

       #region Global Variables
        Connection[] m_Connection;
        // Both configurations are readonly and built once per cmdlet instance. Each conversion
        // creates its mapper from them.
        private readonly MapperConfiguration mapperConfigRIBCL;
        private readonly MapperConfiguration mapperConfigRedfish;
        private SecurityProtocolManager securityProtocolMgr;


       #endregion

       #region Constructor/Configurations
        public GetHPEiLOEmbeddedMedia() {
        #region RIBCL Mapper Config
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_SDCARD_STATUS, R.EmbeddedMedia>();
                cfg.CreateMap<SDCARD_STATUS, R.SDCard>();
                // AutoMapper normally maps a null source collection to an empty one; this setting
                // keeps it null instead.
                cfg.AllowNullCollections = true;
            });
            #endregion

            #region Redfish Mapper Config
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<RD.Status, D.Status>(); // Commom
                // Flattens the nested Firmware.Current.VersionString into a single
                // CurrentFirmwareVersion property.
                cfg.CreateMap<RD.Controller, D.Controller>()
                   .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status))
                   .ForMember(dest => dest.CurrentFirmwareVersion, opt => opt.MapFrom(src => src.Firmware.Current.VersionString)); // End Commom
                // State is copied only when Status.Health is set. For example, Health null with
                // State "Enabled" yields a State of null.
                cfg.CreateMap<RD.Sdcard, D.SDCard>().ForMember(dest => dest.State, opt => opt.MapFrom(src => src.Status.Health != null ? src.Status.State : null))
                                                    .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status));
                cfg.CreateMap<RD.EmbeddedMedia, D.EmbeddedMedia>();
                // Keeps null Redfish collections null rather than empty, matching the RIBCL
                // configuration.
                cfg.AllowNullCollections = true;
            });
            #endregion
        }
        #endregion

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)	
        {
            // Runs before any record is processed. EndCommand relies on this field, so this must
            // have run first.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            String methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The connection is looked up by the enum name's string key. The "as" cast gives null
            // if the stored value is not a Connection.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            Object response = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia,methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                // A connection type other than RIBCL or Redfish matches no case, so response stays
                // null and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia,methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For RIBCL, the raw XML reply is the output object's string form.
                        response = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia,methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For Redfish, the output argument is not used; the JSON is taken from the
                        // record's custom data instead.
                        response = this.ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia,methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return response;
            }
            catch (Exception ex)
            {
                // Puts each part on its own line, for example a newline, then
                // "ExceptionMessage:Timeout.", then a newline, then "InnerException:." when there
                // is no inner exception.
                String errMsg = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                                             Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia,String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, errMsg);
                // The full details go only to the log. The thrown exception is built from the
                // message alone.
                throw ErrorHandler.GetException(connection.ConnectedVia,ex.Message);
            }
        }

        public R.EmbeddedMedia ConvertRIBCLResponse(CmdletRecord cmdletRecord, String rawRIBCLResponse)
        {
            IMapper mapper;
            R.EmbeddedMedia getEmbeddedMediaStatus = new R.EmbeddedMedia();
            // The instance created on the line above is replaced by the mapping result, so only
            // this deserialized reply determines the output.
            GET_SDCARD_STATUS embeddedMediaStatusResponse = XMLSerializer.Deserialize<GET_SDCARD_STATUS>(rawRIBCLResponse);

            mapper = mapperConfigRIBCL.CreateMapper();
            getEmbeddedMediaStatus = mapper.Map<GET_SDCARD_STATUS, R.EmbeddedMedia>(embeddedMediaStatusResponse);

            // Common properties are filled in after mapping, so the mapper does not overwrite
            // them.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, getEmbeddedMediaStatus);
            return getEmbeddedMediaStatus;
        }

        public D.EmbeddedMedia ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            // The value is stored under the enum member's name and converted to a string before it
            // is deserialized as JSON.
            String singleJSONResponseTypeMapper = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            RD.EmbeddedMedia embeddedMediaResponse = JsonConvert.DeserializeObject<RD.EmbeddedMedia>(singleJSONResponseTypeMapper);
            mapper = mapperConfigRedfish.CreateMapper();
            D.EmbeddedMedia getEmbeddedSDStatus = mapper.Map<RD.EmbeddedMedia, D.EmbeddedMedia>(embeddedMediaResponse);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, getEmbeddedSDStatus);
            return getEmbeddedSDStatus;
        }
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets the protocol that BeginCommand set, using the manager created there.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }


    }
}
