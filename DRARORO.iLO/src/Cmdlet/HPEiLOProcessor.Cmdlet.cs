/*
 * Turns an iLO processor inventory response into PowerShell output objects for each connection,
 * choosing the parsing path from the connection's protocol. BeginCommand sets the process security
 * protocol once, ProcessOutput runs once per CmdletRecord, and EndCommand resets the protocol, so
 * BeginCommand must run before EndCommand. RIBCL responses arrive as XML text and are split apart
 * by hand into processors with three fixed cache entries. Redfish responses are read as JSON from
 * the record's custom data and mapped with AutoMapper, using a configuration the constructor
 * builds once and every Redfish conversion reuses.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Management.Automation;
using RIBCL = DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet returns detailed information about an DRARORO server processor, including cache details.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO"), Cmdlet(VerbsCommon.Get, "HPEiLOProcessor",
        ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false,
        SupportsShouldProcess = false, SupportsTransactions = false), CmdletCustom(MultiThreadSupport = true,
        TargetIdentifier = new[] { "Connection" })]
    public class GetHPEiLOProcessor : CmdletBase, IProcessRIBCL<RIBCL.ProcessorInfo>, IProcessRedfish<ProcessorInfo>
    {
        #region Fields

        // Used as the Location of every cache entry built from RIBCL data, and Cache is the suffix
        // of each cache Name.
        const string Internal = "Internal";
        const string Cache = "Cache";

        // Starts as Object, and ValidateSet limits assigned values to Object, RawRequest or
        // RawResponse, ignoring case.
        private string m_OutputType = "Object";

        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Cmdlet Parameter

        /// <summary>
        /// <para type="description">The connection object to communicate with DRARORO server.</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty(), ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        public Connection[] Connection { get; set; }

        /// <summary> 
        /// <para type="description">Applicable values are Object, RawRequest and RawResponse.</para>
        /// <para type="description">If OutputType is Object, output contains response. It's default.</para>
        /// <para type="description">If OutputType is RawRequest, output contains url, path, resource and request content in json format.</para>
        /// <para type="description">If OutputType is RawResponse, output contains url, path, resource and response in json format.</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false), ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        #region Constructor
        // Built once in the constructor; ConvertRedfishResponse creates a fresh mapper from it on
        // each call instead of rebuilding the maps.
        readonly MapperConfiguration mapperConfigRedfish;      // AutoMapper's mapper configuration instance for Redfish protocol.                

        public GetHPEiLOProcessor()
        {
            // Configure Mapper.
            // Mapper for Redfish.        
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Every nested type reached from Processors needs its own map here, or AutoMapper
                // cannot map that member.
                cfg.CreateMap<Communication.Redfish.DataEntity.Processors, Response.Redfish.ProcessorInfo>();
                cfg.CreateMap<Communication.Redfish.DataEntity.ProcessorID, Response.Redfish.ProcessorID>();
                cfg.CreateMap<Communication.Redfish.DataEntity.ConfigStatus, Response.Redfish.ConfigStatus>();
                cfg.CreateMap<Communication.Redfish.DataEntity.Cache, Response.Redfish.Cache>();
                cfg.CreateMap<Communication.Redfish.DataEntity.MicrocodePatch, Response.Redfish.MicrocodePatch>();
                cfg.CreateMap<Communication.Redfish.DataEntity.Status, Response.Redfish.Status>();
                // Most processor fields come from the Oem.Draroro block. If a processor has no
                // Oem or Draroro data, these MapFrom paths depend on AutoMapper's null handling
                // for member chains.
                cfg.CreateMap<Communication.Redfish.DataEntity.Processor, Response.Redfish.Processor>()
                    .ForMember(dest => dest.ConfigStatus, opt => opt.MapFrom(src => src.Oem.Draroro.ConfigStatus))
                    .ForMember(dest => dest.CoresEnabled, opt => opt.MapFrom(src => src.Oem.Draroro.CoresEnabled))
                    .ForMember(dest => dest.PartNumber, opt => opt.MapFrom(src => src.Oem.Draroro.PartNumber))
                    .ForMember(dest => dest.RatedSpeedMHz, opt => opt.MapFrom(src => src.Oem.Draroro.RatedSpeedMHz))
                    .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.Oem.Draroro.SerialNumber))
                    .ForMember(dest => dest.AssetTag, opt => opt.MapFrom(src => src.Oem.Draroro.AssetTag))
                    .ForMember(dest => dest.VoltageVoltsX10, opt => opt.MapFrom(src => src.Oem.Draroro.VoltageVoltsX10))
                    .ForMember(dest => dest.Characteristics, opt => opt.MapFrom(src => src.Oem.Draroro.Characteristics))
                    .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status))
                    .ForMember(dest => dest.ExternalClockMHz, opt => opt.MapFrom(src => src.Oem.Draroro.ExternalClockMHz))
                    .ForMember(dest => dest.MicrocodePatches, opt => opt.MapFrom(src => src.Oem.Draroro.MicrocodePatches))
                    .ForMember(dest => dest.ProcessorID, opt => opt.MapFrom(src => src.ProcessorID))
                    .ForMember(dest => dest.Cache, opt => opt.MapFrom(src => src.Oem.Draroro.Cache));

                // With this set, a null source collection maps to null rather than to an empty
                // collection.
                cfg.AllowNullCollections = true;
            }
            );
        }

        #endregion Constructor

        #region Cmdlet Overrides
        protected override void BeginCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            // Created here and kept in a field so that EndCommand can undo the protocol change;
            // EndCommand will throw if this has not run.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The method name is taken by reflection only for log messages.
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Each record carries its own Connection, so a single invocation can mix RIBCL and
            // Redfish targets.
            Connection currentConnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(currentConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

                object cmdletOutput = null;

                // An unknown protocol type falls to the default branch, and null is returned with
                // no error.
                switch (currentConnection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(currentConnection.ConnectedVia, currentMethod, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The RIBCL path parses the output argument as XML, while the Redfish path
                        // ignores output and reads its JSON from the record instead.
                        cmdletOutput = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(currentConnection.ConnectedVia, currentMethod, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        cmdletOutput = this.ConvertRedfishResponse(cmdletRecord);
                        break;
                    default:
                        break;
                }

                ErrorHandler.LogMessage(currentConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

                return cmdletOutput;
            }
            catch (Exception ex)
            {
                // Message, inner exception and stack trace are each put on a new line so the error
                // log keeps the full context.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(currentConnection.ConnectedVia, "", "", Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // The original exception is logged, then replaced by one from ErrorHandler tied to
                // the connection, with only ex.Message passed on.
                throw ErrorHandler.GetException(currentConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Converts the raw RIBCL response into custom cmdlet response.
        /// </summary>
        /// <param name="cmdletRecord">An instance of CmdletRecord.</param>
        /// <param name="rawRIBCLResponse">Raw RIBCL response from iLO instance</param>
        /// <returns></returns>
        public RIBCL.ProcessorInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Parse errors in this method and in the string splitting below are not caught here;
            // they reach the catch block in ProcessOutput.
            var rawProcessor = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);

            var processorInfo = new RIBCL.ProcessorInfo();
            var lstProcessor = new System.Collections.Generic.List<RIBCL.Processor>();
            foreach (var processor in rawProcessor.PROCESSORS.ToList())
            {
                var processorToBeAdded = new RIBCL.Processor();
                // Takes the second space-separated token of the label, so a label like "Proc 1"
                // gives ID "1"; a label with no space throws IndexOutOfRangeException.
                processorToBeAdded.ID = processor.LABEL.VALUE.Split(' ')[1];
                //PRODUCT NAME
                if (processor.NAME != null && processor.STATUS != null)
                {
                    // For a name "A B C D", ManufacturerName is "A", ProcessorType is "C" and
                    // Model keeps the whole string; fewer than three tokens throws.
                    processorToBeAdded.ManufacturerName = processor.NAME.VALUE.Split(' ')[0];
                    processorToBeAdded.ProcessorType = processor.NAME.VALUE.Split(' ')[2];
                    processorToBeAdded.Model = processor.NAME.VALUE;
                    processorToBeAdded.ProcessorStatus = processor.STATUS.VALUE;
                }
                // Three cache entries are always created in L1, L2, L3 order, even though the
                // cache elements are not null-checked as NAME and STATUS are.
                processorToBeAdded.Cache = new RIBCL.Cache[3];

                processorToBeAdded.Cache[0] = new RIBCL.Cache();
                processorToBeAdded.Cache[1] = new RIBCL.Cache();
                processorToBeAdded.Cache[2] = new RIBCL.Cache();
                //INTERNAL_L1_CACHE
                processorToBeAdded.Cache[0].InstalledSizeKB = processor.INTERNAL_L1_CACHE.VALUE.Split(' ')[0].ToNullableInt32();
                processorToBeAdded.Cache[0].Location = Internal;
                // The name is the second underscore-separated piece of the element's ToString plus
                // "-Cache"; a string such as "X_L1_Y" yields "L1-Cache".
                processorToBeAdded.Cache[0].Name = processor.INTERNAL_L1_CACHE.ToString().Split('_')[1] + '-' + Cache;
                //INTERNAL_L2_CACHE
                processorToBeAdded.Cache[1].InstalledSizeKB = processor.INTERNAL_L2_CACHE.VALUE.Split(' ')[0].ToNullableInt32();
                processorToBeAdded.Cache[1].Location = Internal;
                processorToBeAdded.Cache[1].Name = processor.INTERNAL_L2_CACHE.ToString().Split('_')[1] + '-' + Cache;
                //INTERNAL_L3_CACHE
                processorToBeAdded.Cache[2].InstalledSizeKB = processor.INTERNAL_L3_CACHE.VALUE.Split(' ')[0].ToNullableInt32();
                processorToBeAdded.Cache[2].Location = Internal;
                processorToBeAdded.Cache[2].Name = processor.INTERNAL_L3_CACHE.ToString().Split('_')[1] + '-' + Cache;

                // For "8/8 cores; 16 threads", the text before the slash gives CoresEnabled 8.
                processorToBeAdded.CoresEnabled = processor.EXECUTION_TECHNOLOGY.VALUE.Split('/')[0].ToNullableInt32();
                // Speed keeps the leading number only, so "2400 MHz" gives 2400.
                processorToBeAdded.RatedSpeedMHz = processor.SPEED.VALUE.Split(' ')[0].ToNullableInt32();
                processorToBeAdded.Socket = processor.LABEL.VALUE;
                // With the same "8/8 cores; 16 threads", the text after the slash is "8 cores; 16
                // threads", whose first token gives TotalCores 8.
                processorToBeAdded.TotalCores = processor.EXECUTION_TECHNOLOGY.VALUE.Split('/')[1].Split(' ')[0].ToNullableInt32();
                // Splitting the whole string on spaces gives "8/8", "cores;", "16", so the third
                // token gives TotalThreads 16; a differently shaped string shifts or breaks this.
                processorToBeAdded.TotalThreads = processor.EXECUTION_TECHNOLOGY.VALUE.Split(' ')[2].ToNullableInt32();
                processorToBeAdded.Characteristics = new string[1];
                // Only the first word of the memory technology text is kept, as the single
                // Characteristics entry.
                processorToBeAdded.Characteristics[0] = processor.MEMORY_TECHNOLOGY.VALUE.Split(' ')[0];

                lstProcessor.Add(processorToBeAdded);
            }

            // Processors stay in the order the XML listed them.
            processorInfo.Processor = lstProcessor.ToArray();

            ProcessResponse.PopulateCommonProperty(cmdletRecord, processorInfo);

            return processorInfo;
        }

        /// <summary>
        /// Converts the raw Redfish JSON response into custom cmdlet response.
        /// </summary>
        /// <param name="cmdletRecord">An instance of CmdletRecord.</param>
        /// <returns></returns>
        public Response.Redfish.ProcessorInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            // The raw JSON for this record is stored in CustomData under the
            // SingleJSONResponseTypeMapper key; the value is converted with ToString before
            // deserializing.
            string rawSingleResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            Communication.Redfish.DataEntity.Processors rawProcessors = JsonConvert.DeserializeObject<Communication.Redfish.DataEntity.Processors>(rawSingleResponse);
            mapper = this.mapperConfigRedfish.CreateMapper();
            // Nested members are filled through the maps registered in the constructor, including
            // the Oem-based processor fields.
            Response.Redfish.ProcessorInfo processorInfo = mapper.Map<Communication.Redfish.DataEntity.Processors, Response.Redfish.ProcessorInfo>(rawProcessors);
            // As on the RIBCL path, the common properties are filled only after the
            // protocol-specific fields are mapped.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, processorInfo);

            return processorInfo;
        }

        // Runs once after all records to restore the security protocol that BeginCommand changed.
        protected override void EndCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
