/*
 * Gets the multicast federation settings from one or more device connections and turns each reply
 * into a typed output object. The constructor builds two AutoMapper configurations, one for each
 * wire protocol. BeginCommand sets the security protocol and EndCommand resets it, so they bracket
 * the per-record processing. ProcessOutput picks the converter from the connection's
 * ConnectionType: RIBCL replies are read as XML text and Redfish replies as JSON taken from the
 * record's custom data. Both paths map five values (TTL, scope, the two authentication flags and
 * announcement interval) onto the output and then fill its common properties from the record.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet gets details about Federation Multicast Option.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOFederationMulticast", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsTransactions = false, SupportsPaging = false)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOFederationMulticast :
        CmdletBase, IProcessRIBCL<Response.RIBCL.FederationMulticast>, IProcessRedfish<Response.Redfish.FederationMulticast>
    {
        #region PARAMETERS

        // PARAMETER 1: Connection
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        // Backing field for Connection. ValidateNotNullOrEmpty makes PowerShell reject a null or
        // empty array, or one holding a null element, before the cmdlet runs.
        private Connection[] m_Connection;

        // PARAMETER 2: OutputType
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Starts as "Object" when the caller omits the parameter. ValidateSet accepts only the
        // three listed words, in any letter case.
        private string m_OutputType = "Object";

        // END PARAMETERS

        #endregion

        AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Both configurations are built once per cmdlet instance in the constructor. Each
        // conversion call then creates a mapper from them.
        AutoMapper.MapperConfiguration mapperConfigRedfish;

        // Created in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr;

        public GetHPEiLOFederationMulticast()
            : base()
        {
            // Each RIBCL member reads the VALUE of the matching XML element. For example,
            // MULTICAST_TTL.VALUE becomes MulticastTTL.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_FEDERATION_MULTICAST, Response.RIBCL.FederationMulticast>()
                .ForMember(dest => dest.MulticastTTL, opt => opt.MapFrom(src => src.MULTICAST_TTL.VALUE))
                .ForMember(dest => dest.MulticastScope, opt => opt.MapFrom(src => src.IPV6_MULTICAST_SCOPE.VALUE))
                .ForMember(dest => dest.FederationAuthentication, opt => opt.MapFrom(src => src.MULTICAST_FEDERATION_ENABLED.VALUE))
                .ForMember(dest => dest.DiscoveryAuthentication, opt => opt.MapFrom(src => src.MULTICAST_DISCOVERY_ENABLED.VALUE))
                .ForMember(dest => dest.AnnouncementInterval, opt => opt.MapFrom(src => src.MULTICAST_ANNOUNCEMENT_INTERVAL.VALUE))
                ;

                // With this setting, a null source collection maps to null instead of an empty
                // collection.
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Each Redfish member reads through Oem.Draroro.FederationConfig, so the
                // deserialized JSON must carry that whole path for these values to be filled.
                cfg.CreateMap<Communication.Redfish.DataEntity.FederationMulticast, Response.Redfish.FederationMulticast>()
                .ForMember(dest => dest.MulticastTTL, opt => opt.MapFrom(src => src.Oem.Draroro.FederationConfig.MulticastTTL))
                .ForMember(dest => dest.MulticastScope, opt => opt.MapFrom(src => src.Oem.Draroro.FederationConfig.MulticastScope))
                .ForMember(dest => dest.FederationAuthentication, opt => opt.MapFrom(src => src.Oem.Draroro.FederationConfig.FederationAuthentication))
                .ForMember(dest => dest.DiscoveryAuthentication, opt => opt.MapFrom(src => src.Oem.Draroro.FederationConfig.DiscoveryAuthentication))
                .ForMember(dest => dest.AnnouncementInterval, opt => opt.MapFrom(src => src.Oem.Draroro.FederationConfig.AnnouncementInterval))
                ;

                cfg.AllowNullCollections = true;
            });
        }

        /// <summary>
        /// Do the tasks for BeginCommand like setting the security protocol
        /// </summary>
        /// <param name="lstCmdletRecord">List of CmdletRecord</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Runs before any record is processed, so every request in this call uses the protocol
            // set here until EndCommand resets it.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This function does the processing of Response objects.
        /// </summary>
        /// <param name="cmdletRecord">The CmdletRecord object which has the response.</param>
        /// <param name="output">The response object.</param>
        /// <returns>The parsed response object.</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // Captured once so that the Begin, End and conversion log entries all name this
            // method.
            string methodName = MethodBase.GetCurrentMethod().Name;

            // The record stores its connection under the enum name of
            // CommonInputParameter.Connection. The as cast gives null if the stored value is not a
            // Response.Connection.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object returnResponseObject = null;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                // A connection type other than these two matches no case, so returnResponseObject
                // stays null and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);

                        // The RIBCL path uses the output argument as the raw XML text. The Redfish
                        // path below ignores output and reads the record's custom data instead.
                        returnResponseObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);

                        returnResponseObject = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);

                return returnResponseObject;
            }
            catch (Exception genEx)
            {
                // Each part starts on a new line. For example, a message "x" with no inner
                // exception gives a newline, "ExceptionMessage:x.", a newline, "InnerException:."
                // and so on through the stack trace.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, genEx.Message, genEx.InnerException, genEx.StackTrace);

                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, errorMessage: exceptionMessage);

                // The full details go only to the log. The thrown exception carries just the
                // original message, tagged with the connection's ConnectedVia.
                throw ErrorHandler.GetException(connection.ConnectedVia, genEx.Message);
            }
        }

        /// <summary>
        /// This function parses the RIBCL response to corresponding response object.
        /// </summary>
        /// <param name="cmdletRecord">The CmdletRecord object which has the response.</param>
        /// <param name="rawRIBCLResponse">The response object.</param>
        /// <returns>The FederationMulticast object.</returns>
        public Response.RIBCL.FederationMulticast ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Turns the XML text into the data entity whose nested elements the RIBCL map reads
            // from.
            GET_FEDERATION_MULTICAST ConvertRIBCLResponse = XMLSerializer.Deserialize<GET_FEDERATION_MULTICAST>(rawRIBCLResponse);

            // Created from the configuration built in the constructor, so the mapping rules match
            // those set there.
            IMapper mapper = mapperConfigRIBCL.CreateMapper();

            Response.RIBCL.FederationMulticast federationMulticastOutput = mapper.Map<GET_FEDERATION_MULTICAST, Response.RIBCL.FederationMulticast>(ConvertRIBCLResponse);

            // Called after mapping, so the common properties set from the record are not
            // overwritten by the map.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, federationMulticastOutput);

            return federationMulticastOutput;
        }

        /// <summary>
        /// This function parses the JSON response to corresponding response object.
        /// </summary>
        /// <param name="cmdletRecord">The CmdletRecord object which has the response.</param>
        /// <returns>The Response.Redfish.FederationMulticast object.</returns>
        public Response.Redfish.FederationMulticast ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // Redfish replies are stored under the SingleJSONResponseTypeMapper key. The stored
            // object's ToString must yield JSON text for the deserialization below.
            object jsonResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            IMapper mapper = mapperConfigRedfish.CreateMapper();

            // Json.NET fills only the properties it finds. If the Oem.Draroro.FederationConfig
            // path is absent, the mapped values cannot be filled.
            Communication.Redfish.DataEntity.FederationMulticast ResponseObject = JsonConvert.DeserializeObject<Communication.Redfish.DataEntity.FederationMulticast>(jsonResponse.ToString());

            Response.Redfish.FederationMulticast federationMulticastOutput = mapper.Map<Communication.Redfish.DataEntity.FederationMulticast, Response.Redfish.FederationMulticast>(ResponseObject);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, federationMulticastOutput);

            return federationMulticastOutput;
        }

        /// <summary>
        /// Do the tasks for EndCommand like resetting the security protocol
        /// </summary>
        /// <param name="lstCmdletRecord">List of CmdletRecord.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol set in BeginCommand after all records have been handled.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
