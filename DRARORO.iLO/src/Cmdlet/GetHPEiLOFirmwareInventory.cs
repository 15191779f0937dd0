namespace DRARORO.iLO.Cmdlet
{
    using System;
    using System.Linq;
    using System.Management.Automation;
    using System.Security.Cryptography;
    using System.Collections.Generic;
    using Common;
    using Communication;
    using DataEntity = Communication.Redfish.DataEntity;
    using Framework.Core;
    using Framework.Logging;

    #region Cmdlet

    /// <summary>
    /// Cmdlet to get information about firmware version for components such as server ROM, iLO, system programmable logic device, power management controller firmware, intelligent provisioning for ProLiant server, iLO server management software for iLO for ProLiant server, Innovation Engine firmware on the server
    /// </summary>
    [CmdletAttribute(VerbsCommon.Get, Tokens.HPEiLOFirmwareInventory, ConfirmImpact = ConfirmImpact.Low, RemotingCapability = RemotingCapability.SupportedByCommand, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company = Tokens.DRARORO, Device = Tokens.iLO)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]

    // GetHPEiLOFirmwareInventory class is derived from CmdletBase.
    public class GetHPEiLOFirmwareInventory : CmdletBase, Communication.IProcessRIBCL<Response.RIBCL.FirmwareInfo>, Communication.IProcessRedfish<Response.Redfish.FirmwareInfo>
    {
        #region Global Variables

        #region Input Parameters of Cmdlet

        #region Connection

        /// <summary>
        ///     Gets or sets the Connection parameter of the cmdlet.
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        // Replicate is set for this parameter, so each connection in the array is handled as its
        // own record; the class attributes make Connection the target identifier and allow
        // multithreaded runs.
        private Response.Connection[] m_Connection;

        #endregion

        #region OutputType

        /// <summary>
        /// Gets or sets the OutputType parameter of the cmdlet.
        /// </summary>
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.CmdletGlobal)]
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty, ValidateSet(new string[]{
            Tokens.OutputTypeObject,
            Tokens.OutputTypeRawRequest,
            Tokens.OutputTypeRawResponse
			}, IgnoreCase = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
        // The default is Tokens.OutputTypeObject, so converted objects are returned unless a raw
        // request or raw response output type is asked for.
        private string m_OutputType = Tokens.OutputTypeObject;

        #endregion

        #endregion

        #region RIBCL Xml Response

        #region Constant Strings

        private const string EmbeddedHealthStartTag = "<GET_EMBEDDED_HEALTH_DATA>";
        private const string EmbeddedHealthEndTag = "</GET_EMBEDDED_HEALTH_DATA>";

        // Regex parts for ending and starting index tag.
        private const string RegexIndexStartTag = @"<INDEX_\d+";
        private const string RegexIndexEndTag = @"</INDEX_\d+";

        // Non-regex updated tag parts
        private const string IndexStartTag = "<INDEX";
        private const string IndexEndTag = "</INDEX";

        #endregion

        #endregion

        /// <summary>
        /// Mapper configuration for RIBCL responses
        /// </summary>
        private readonly AutoMapper.MapperConfiguration mapperConfigRIBCL;

        /// <summary>
        /// Mapper configurtation for Redfish responses
        /// </summary>
        private readonly AutoMapper.MapperConfiguration mapperConfigRedfish;

        /// <summary>
        /// Manages security protocol for Cmdlet
        /// </summary>
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        /// <summary>
        /// Initializes a new instance of the Cmdlet class.
        /// </summary>
        public GetHPEiLOFirmwareInventory() : base()
        {
            this.mapperConfigRIBCL = new AutoMapper.MapperConfiguration(cfg =>
            {
                // AfterMap runs after the member mapping, so FirmwareInformation is already filled
                // when the indexes are assigned. If the source list is null, AllowNullCollections
                // leaves the target null and this foreach throws.
                cfg.CreateMap<Communication.RIBCL.DataEntity.FIRMWARE_INFORMATION, Response.RIBCL.FirmwareInfo>().AfterMap((src, dest) =>
                {
                    // The numbering is 1-based and restarts at 1 for each response mapped.
                    int index = 1;

                    foreach(var firmwareProvInfo in dest.FirmwareInformation)
                    {
                        firmwareProvInfo.Index = index++;
                    }
                });

                // Each RIBCL field arrives wrapped as an element with a VALUE attribute, so the
                // mapping reads .VALUE. If a field is absent from the XML, AutoMapper's null
                // handling on MapFrom decides the result.
                cfg.CreateMap<Communication.RIBCL.DataEntity.FIRMWARE_INFO, Response.RIBCL.FirmwareInformation>()
                    .ForMember(dest => dest.FirmwareName, opt => opt.MapFrom(src => src.FIRMWARE_NAME.VALUE))
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE))
                    .ForMember(dest => dest.FirmwareFamily, opt => opt.MapFrom(src => src.FIRMWARE_FAMILY.VALUE));

                // To set empty collections as null, if null assigned to collection properties in source property.
                cfg.AllowNullCollections = true;
            });

            this.mapperConfigRedfish = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Communication.Redfish.DataEntity.FirmwareInventory, Response.Redfish.FirmwareInfo>();
                cfg.CreateMap<Communication.Redfish.DataEntity.Status, Response.Redfish.Status>();
                // The location, device class, instance and targets exist only under the vendor Oem
                // section in Redfish, so they are flattened here onto the output object.
                cfg.CreateMap<Communication.Redfish.DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation>()
                    .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.Oem.Draroro.Location))
                    .ForMember(dest => dest.DeviceClass, opt => opt.MapFrom(src => src.Oem.Draroro.DeviceClass))
                    .ForMember(dest => dest.DeviceInstance, opt => opt.MapFrom(src => src.Oem.Draroro.DeviceInstance))
                    .ForMember(dest => dest.Targets, opt => opt.MapFrom(src => src.Oem.Draroro.Targets))
                    .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status));

                // To set empty collections as null, if null assigned to collection properties in source property.
                cfg.AllowNullCollections = true;
            });
        }

        /// <summary>
        /// Begin processing Cmdlet for each iLO connection.
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // To set the Security protocol.
            this.securityProtocolMgr = new SecurityProtocolManager();
            // The process-wide security protocol is changed here for the whole command and
            // restored in EndCommand. The two calls must stay paired.
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Process output for RIBCL and Redfish
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The current method name is used as the method label in the Begin, End and conversion
            // log entries.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            // Collect common input parameters for response to send to logger
            Response.Connection connection = cmdletRecord.Parameters[Common.CommonInputParameter.Connection.ToString()] as Response.Connection;

            object formattedOutput = null;
            string logMessage;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

                // Only RIBCL and Redfish produce an object. Any other connection type falls
                // through, logs End and returns null.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);

                            // For RIBCL the raw XML is passed in as output and converted to text
                            // with ToString.
                            formattedOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }
                    case CommunicationProtocolType.Redfish:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);

                            formattedOutput = ConvertRedfishResponse(cmdletRecord);
                            break;
                        }
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);

                return formattedOutput;
            }
            catch (Exception ex)
            {
                // The full message, inner exception and stack trace go to the log. The caller only
                // receives the message, wrapped for the connection it was sent through.
                logMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);

                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logMessage);

                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        #region IProcessRIBCL implementation

        /// <summary>
        /// Convert raw RIBCL response to Firmware Inventory Information
        /// </summary>
        public Response.RIBCL.FirmwareInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            #region Global Variables
            Response.RIBCL.FirmwareInfo firmwareInfo = new Response.RIBCL.FirmwareInfo();
            #endregion

            // Numbered tags such as <INDEX_3 all become <INDEX, so every entry has one element
            // name and can deserialize as a single repeated element of FIRMWARE_INFORMATION. Only
            // the start and end tag prefixes are rewritten, so attributes and the closing '>' stay
            // in place.
            rawRIBCLResponse = System.Text.RegularExpressions.Regex.Replace(rawRIBCLResponse, RegexIndexStartTag, IndexStartTag);
            // This must match the start-tag rewrite. If only one side were replaced, open and
            // close tags would differ and the XML would no longer be well formed.
            rawRIBCLResponse = System.Text.RegularExpressions.Regex.Replace(rawRIBCLResponse, RegexIndexEndTag, IndexEndTag);
            // The GET_EMBEDDED_HEALTH_DATA wrapper is removed so that FIRMWARE_INFORMATION becomes
            // the root element the serializer expects. Because this is a plain string replace,
            // both tags must match exactly, including case.
            rawRIBCLResponse = rawRIBCLResponse.Replace(EmbeddedHealthStartTag, string.Empty).Replace(EmbeddedHealthEndTag, string.Empty);

            // The rewritten XML must now have FIRMWARE_INFORMATION as its root. Any leftover
            // wrapper or numbered INDEX tag would make the deserialization fail, and ProcessOutput
            // rethrows that failure as a connection error.
            Communication.RIBCL.DataEntity.FIRMWARE_INFORMATION firmwareESPInvenorty = XMLSerializer.Deserialize<Communication.RIBCL.DataEntity.FIRMWARE_INFORMATION>(rawRIBCLResponse);

            // Mapping Properties
            AutoMapper.IMapper mapperObj = this.mapperConfigRIBCL.CreateMapper();
            // The AfterMap step renumbers the entries 1, 2, 3 in document order. It does not use
            // the numbers that were removed from the INDEX tags, so three entries always get Index
            // 1 to 3.
            firmwareInfo = mapperObj.Map<Communication.RIBCL.DataEntity.FIRMWARE_INFORMATION, Response.RIBCL.FirmwareInfo>(firmwareESPInvenorty);

            // Populate common property for response
            ProcessResponse.PopulateCommonProperty(cmdletRecord, firmwareInfo);

            return firmwareInfo;
        }

        #endregion

        #region IProcessRedfish implementation

        /// <summary>
        /// Convert raw Redfish response to Firmware Inventory Information
        /// </summary>
        public Response.Redfish.FirmwareInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The Redfish path ignores the output argument and reads the JSON that was stored
            // under SingleJSONResponseTypeMapper. That entry must be present, or the indexer or
            // ToString throws before any mapping happens.
            string rawJSONResponseMapper = cmdletRecord.CustomData[Common.CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();

            // Deserialize JSON to FirmwareInventory
            DataEntity.FirmwareInventory objFirmwareInventory = Newtonsoft.Json.JsonConvert.DeserializeObject<DataEntity.FirmwareInventory>(rawJSONResponseMapper);

            // Mapping Properties
            AutoMapper.IMapper mapperObj = this.mapperConfigRedfish.CreateMapper();
            var firmwareInfo = mapperObj.Map<DataEntity.FirmwareInventory, Response.Redfish.FirmwareInfo>(objFirmwareInventory);

            // Populate common property for response
            ProcessResponse.PopulateCommonProperty(cmdletRecord, firmwareInfo);

            return firmwareInfo;
        }

        #endregion

        /// <summary>
        /// End processing Cmdlet for each iLO connection.
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Reset Security Protocol to Default Security Protocol type
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }

    #endregion
}
