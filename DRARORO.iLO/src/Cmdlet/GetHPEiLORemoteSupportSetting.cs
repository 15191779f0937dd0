/*
 * Turns a remote-support settings response from a device connection into a typed output object. It
 * takes one of two paths, chosen by the connection's protocol type: XML text for RIBCL or JSON for
 * Redfish. The constructor builds one AutoMapper configuration per protocol. ProcessOutput picks
 * the path, and the chosen converter deserializes the raw response, maps it, and hands it to
 * ProcessResponse.PopulateCommonProperty. BeginCommand creates a SecurityProtocolManager and
 * applies its setting, and EndCommand resets it through the same instance, so EndCommand depends
 * on BeginCommand having run first.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;


#region Namespace
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.Redfish;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;
#endregion

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///     <para type="synopsis">
    ///     This method gets the Remote Support Setting for a given login session.
    ///     </para>
    /// 
    ///     <para type="description">
    ///     This method gets the Remote Support Setting for a given login session. 
    ///     The connection object can be obtained from the Connect-HPEiLO cmdlet. 
    ///     This cmdlet uses the existing iLO session and obtains the Remote Support Setting
    ///     </para>
    /// 
    /// <para type="link">Get-Help</para>
    /// 
    /// <para type="link">Connect-HPEiLO</para>
    /// 
    /// <para type="link">Disconnect-HPEiLO</para>
    ///
    /// <para type="link">Get-HPEiLORemoteSupportSetting</para>
    /// 
    /// <para type="link">Test-HPEiLOConnection</para>
    /// 
    ///     <example>   
    ///        <code>Get-HPEiLORemoteSupportSetting -Connection $connection</code>   
    ///    </example>
    /// </summary>
    /// 
    [CmdletCustom(MultiThreadSupport = true,
        TargetIdentifier = new string[] { "Connection" })]
    [CmdletAttribute(VerbsCommon.Get, "HPEiLORemoteSupportSetting",
       RemotingCapability = RemotingCapability.None,
       ConfirmImpact = ConfirmImpact.None
     )]
    [ProductAttribute(Company = "DRARORO", Device = "iLO")]

    public class GetHPEiLORemoteSupportSetting : CmdletBase,
         IProcessRIBCL<DRARORO.iLO.Response.RIBCL.RemoteSupportSetting>,
          IProcessRedfish<DRARORO.iLO.Response.Redfish.RemoteSupportSetting>
    {

        #region Parameter

        // Takes one or more connections by position, straight from the pipeline, or by property
        // name. ProcessOutput later reads each record's connection back from its Parameters under
        // the key "Connection".
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterAttribute(Position =  0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Mandatory =  true)]
        public Connection[] Connection { get; set; }

        /// <summary>
        /// Defines the Value from which we create the inline Output object. It can be Object,RawRequest,RawResponse
        /// </summary>
        /// <value>The type of the output.</value>

        [ValueExtensibilityType(ExtensibilityType.None), ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet( "Object", "RawRequest", "RawResponse", IgnoreCase=true)]
        [ValidateNotNullOrEmptyAttribute()]
        [ParameterAttribute(Mandatory =  false)]
        public string OutputType {get;set;} = "Object";

        #endregion



        #region Constructors

        public GetHPEiLORemoteSupportSetting()
        {
            // In the RIBCL map, each destination property reads the VALUE member of one named
            // element of GET_ERS_SETTINGS. For example, ERS_STATE.VALUE becomes
            // RemoteSupportEnabled and ERS_LAST_TRANSMISSION_ERRNO.VALUE becomes
            // LastTransmissionError.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_ERS_SETTINGS, DRARORO.iLO.Response.RIBCL.RemoteSupportSetting>()
                        .ForMember(dest => dest.ERSCollectionFrequency, opt => opt.MapFrom(src => src.ERS_COLLECTION_FREQUENCY.VALUE))
                        .ForMember(dest => dest.DestinationPort, opt => opt.MapFrom(src => src.ERS_DESTINATION_PORT.VALUE))
                        .ForMember(dest => dest.ERSAgent, opt => opt.MapFrom(src => src.ERS_AGENT.VALUE))
                        .ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.ERS_CONNECT_MODEL.VALUE))
                        .ForMember(dest => dest.DestinationURL, opt => opt.MapFrom(src => src.ERS_DESTINATION_URL.VALUE))
                        .ForMember(dest => dest.DRAROROPassportUserID, opt => opt.MapFrom(src => src.ERS_HPP_USERNAME.VALUE))
                        .ForMember(dest => dest.WebProxyUsername, opt => opt.MapFrom(src => src.ERS_WEB_PROXY_USERNAME.VALUE))
                        .ForMember(dest => dest.WebProxyServer, opt => opt.MapFrom(src => src.ERS_WEB_PROXY_URL.VALUE))
                         .ForMember(dest => dest.WebProxyPort, opt => opt.MapFrom(src => src.ERS_WEB_PROXY_PORT.VALUE))
                         .ForMember(dest => dest.RemoteSupportEnabled, opt => opt.MapFrom(src => src.ERS_STATE.VALUE))
                         .ForMember(dest => dest.LastTransmissionType, opt => opt.MapFrom(src => src.ERS_LAST_TRANSMISSION_TYPE.VALUE))
                         .ForMember(dest => dest.LastTransmissionError, opt => opt.MapFrom(src => src.ERS_LAST_TRANSMISSION_ERRNO.VALUE))
                         .ForMember(dest => dest.LastTransmissionDate, opt => opt.MapFrom(src => src.ERS_LAST_TRANSMISSION_DATE.VALUE));

                // With this set, a null collection in the source maps to null rather than to an
                // empty collection.
                cfg.AllowNullCollections = true;
            });

            // The Redfish map copies mostly flat JSON fields, with some renamed
            // (DataCollectionFrequencyInDays becomes ERSCollectionFrequencyDays, ConnectModel
            // becomes InterfaceType). The three web proxy properties come from the nested
            // ProxySettings object.
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<RemoteSupportSettingInfo, DRARORO.iLO.Response.Redfish.RemoteSupportSetting>()
                        .ForMember(dest => dest.ERSCollectionFrequencyDays, opt => opt.MapFrom(src => src.DataCollectionFrequencyInDays))
                        .ForMember(dest => dest.DestinationPort, opt => opt.MapFrom(src => src.DestinationPort))
                        .ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.ConnectModel))
                        .ForMember(dest => dest.DestinationURL, opt => opt.MapFrom(src => src.DestinationURL))
                        .ForMember(dest => dest.DRAROROPassportUserID, opt => opt.MapFrom(src => src.DraroroPassportUserId))
                        .ForMember(dest => dest.WebProxyUsername, opt => opt.MapFrom(src => src.ProxySettings.Username))
                        .ForMember(dest => dest.WebProxyServer, opt => opt.MapFrom(src => src.ProxySettings.Url))
                         .ForMember(dest => dest.WebProxyPort, opt => opt.MapFrom(src => src.ProxySettings.Port))
                         .ForMember(dest => dest.RemoteSupportEnabled, opt => opt.MapFrom(src => src.RemoteSupportEnabled))
                         .ForMember(dest => dest.LastTransmissionType, opt => opt.MapFrom(src => src.LastTransmissionType))
                         .ForMember(dest => dest.LastTransmissionError, opt => opt.MapFrom(src => src.LastTransmissionError))
                         .ForMember(dest => dest.LastTransmissionDate, opt => opt.MapFrom(src => src.LastTransmissionDate));

                cfg.AllowNullCollections = true;
            });
        }
        #endregion
        #region Abstract Method implement Method
        // Both configurations are built once in the constructor and shared by every record this
        // instance converts. Each conversion creates a fresh mapper from them.
        private readonly MapperConfiguration mapperConfigRIBCL;
        private MapperConfiguration mapperConfigRedfish;
        // Assigned only in BeginCommand. EndCommand calls ResetSecurityProtocol on this same
        // instance.
        SecurityProtocolManager securityProtocolMgr;

        // The record list is not read here; the method only sets up the process security protocol
        // that EndCommand later resets.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
    
            //Initialize security protocol manager
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // For RIBCL, the output argument's ToString text is the XML that gets deserialized. For
        // Redfish, the output argument is not used, and the JSON is taken from the record's
        // CustomData instead.
        protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            // Resolves to "ProcessOutput" and is passed as the method name on the Begin, step and
            // End log entries.
            string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[nameof(CommonInputParameter.Connection)] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "Begin", Logger.Level.INFO, cmdletRecord);
                Object objReturn = null;

                // A ConnectionType that matches neither case skips both branches. objReturn then
                // stays null and is returned as null after the End log entry.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                        objReturn = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                        objReturn = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "End", Logger.Level.INFO, cmdletRecord);
                return objReturn;
            }
            catch (Exception ex)
            {
                // Joins the exception message, inner exception and stack trace on separate lines,
                // so the log keeps details that the rethrown exception does not.
                string strDetailedError = $"{System.Environment.NewLine}ExceptionMessage:{ex.Message}.{System.Environment.NewLine}InnerException:{ex.InnerException}.{System.Environment.NewLine}StackTrace:{ex.StackTrace}";
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, strDetailedError);
                // The exception thrown to the caller is built only from the connection's
                // ConnectedVia and the original message.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This methods converts RIBCL response to its respective output object.
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public DRARORO.iLO.Response.RIBCL.RemoteSupportSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {

            // Deserializes the raw XML text into GET_ERS_SETTINGS, the source type that the RIBCL
            // map expects.
            GET_ERS_SETTINGS deserializeObj = XMLSerializer.Deserialize<GET_ERS_SETTINGS>(rawRIBCLResponse);

            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            // Uses the explicit GET_ERS_SETTINGS to RemoteSupportSetting mapping set up in the
            // constructor.
            DRARORO.iLO.Response.RIBCL.RemoteSupportSetting output = mapper.Map<GET_ERS_SETTINGS, DRARORO.iLO.Response.RIBCL.RemoteSupportSetting>(deserializeObj);

            // Passes the record and the mapped object to ProcessResponse.PopulateCommonProperty
            // before the object is returned to ProcessOutput.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, output);
            return output;
        }

        /// <summary>
        /// This methods converts JSON response to its respective output object.
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        public DRARORO.iLO.Response.Redfish.RemoteSupportSetting ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The JSON text is stored in the record's CustomData under the key
            // "SingleJSONResponseTypeMapper", and its ToString value is what gets deserialized
            // below.
            object rawRedfishResponse = cmdletRecord.CustomData[nameof(CustomData.SingleJSONResponseTypeMapper)];
            
            IMapper mapper = mapperConfigRedfish.CreateMapper();

            // Newtonsoft.Json fills RemoteSupportSettingInfo by property name before the Redfish
            // map converts it to the output type.
            RemoteSupportSettingInfo deserializeObj = JsonConvert.DeserializeObject<RemoteSupportSettingInfo>(rawRedfishResponse.ToString());
            DRARORO.iLO.Response.Redfish.RemoteSupportSetting output = mapper.Map<RemoteSupportSettingInfo, DRARORO.iLO.Response.Redfish.RemoteSupportSetting>(deserializeObj);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, output);
            return output;
        }
        // Undoes the protocol change made in BeginCommand, using the manager created there.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Reset security protocol manager
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
