/*
 * Turns an iLO health response into a PowerShell health-summary object for each connection piped
 * to the cmdlet. ProcessOutput reads the record's Connection and branches on its protocol. RIBCL
 * replies are XML: they are patched, deserialized and mapped through a per-generation AutoMapper
 * configuration. Redfish replies are JSON read from the record's custom data and mapped from the
 * aggregate health node. BeginCommand creates the security-protocol manager that EndCommand later
 * resets, so the two must run as a pair around all records. Mapper configurations are built once
 * in the constructor and shared by every record this instance handles.
 */
namespace DRARORO.iLO.Cmdlet
{
    #region Namespaces

    using AutoMapper;
    using Communication;
    using Communication.RIBCL.DataEntity;
    using Communication.Redfish.DataEntity;
    using Common;
    using System;
    using Framework.Core;
    using Framework.Logging;
    using Newtonsoft.Json;
    using System.Management.Automation;
    using System.Text.RegularExpressions;
    using Response;
    using Response.Redfish;

    #endregion

    /// <summary>
    /// <para type="synopsis">Shows the following summary information for the server's health: [AgentlessManagementService],[BatteryStatus], [BIOSHardwareStatus], [FanRedundancy], [FanStatus], [MemoryStatus], [NetworkStatus], [PowerSuppliesRedundancy], [PowerStatus], [ProcessorStatus], [StorageStatus], [TemperatureStatus].</para>
    /// <para type="description">Shows the following summary information for the server's health: [AgentlessManagementService],[BatteryStatus], [BIOSHardwareStatus], [FanRedundancy], [FanStatus], [MemoryStatus], [NetworkStatus], [PowerSuppliesRedundancy], [PowerStatus], [ProcessorStatus], [StorageStatus], [TemperatureStatus].</para>
    /// </summary>
    /// <example>
    ///     <code>C:\PS>$ilo = Connect-HPEiLO &lt;host&gt; -Username &lt;username&gt; -Password &lt;password&gt;</code>
    ///     <para>This first command establishes the connection to the target iLO and store it in a variable named $ilo.</para>
    ///     <code>C:\PS>Get-HPEiLOHealthSummary -Connection $ilo</code>
    ///     <para>Shows health summary information of powerstatus, processor status, etc for the target iLO.</para>
    /// </example>
    /// <para type="link">Connect-HPEiLO</para>
    [Cmdlet(VerbsCommon.Get, "HPEiLOHealthSummary", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsTransactions = false, SupportsShouldProcess = false)]

    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class GetHPEiLOHealthSummary : CmdletBase, IProcessRIBCL<object>, IProcessRedfish<HealthSummary>
    {
        #region Block for Private member/functions

        // Each pattern matches the end of one self-closing element followed directly by a sibling
        // carrying a REDUNDANCY attribute. Replacing the match with the bare attribute name folds
        // both into one element, so the deserializer sees STATUS and REDUNDANCY together.
        private const string RegexPowerSupplyTag = "/><POWER_SUPPLIES REDUNDANCY";
        private const string RegexFanTag = "/><FANS REDUNDANCY";
        private const string Redundancy = "REDUNDANCY";

        /// <summary>
        /// Connection object containing information
        /// of the target iLO to connect.
        /// </summary>
        private Connection[] m_Connection;
        /// <summary>
        ///  ByValue Connection Parameter passed. 
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(
          Mandatory = true,
          Position = 0,
          ValueFromPipeline = true,
          ValueFromPipelineByPropertyName = true,
          ValueFromRemainingArguments = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to "Object" when the caller omits the parameter. ValidateSet limits it to three
        // values, matched case-insensitively. The CmdletGlobal handler applies one value to every
        // connection rather than pairing values per connection.
        private string m_OutputType = "Object";
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // These are built once per cmdlet instance, and each conversion calls CreateMapper on the
        // configuration for its protocol or generation. None of them are rebuilt per record.
        private readonly MapperConfiguration mapperConfigRIBCLiLO3;
        private readonly MapperConfiguration mapperConfigRIBCLiLO4;
        private readonly MapperConfiguration mapperConfigRedfish;

        // Created in BeginCommand and used again in EndCommand, so it is null until BeginCommand
        // has run.
        private Common.SecurityProtocolManager securityProtocolMgr;

        // Declares all three member mappings explicitly because source and destination names
        // differ. For example, FanStatus is read from HEALTH_AT_A_GLANCE.FANS.STATUS for RIBCL and
        // from Fans.Status.Health for Redfish.
        public GetHPEiLOHealthSummary()
        {
            // Initializing Mapper configuration for RIBCL iLO4
            mapperConfigRIBCLiLO4 = new MapperConfiguration(cfg => { cfg.CreateMap<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.iLO4.HealthSummary>()
                .ForMember(dest => dest.BatteryStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.BATTERY.STATUS))
                .ForMember(dest => dest.BIOSHardwareStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.BIOS_HARDWARE.STATUS))
                .ForMember(dest => dest.FanRedundancy, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.FANS.REDUNDANCY))
                .ForMember(dest => dest.FanStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.FANS.STATUS))
                .ForMember(dest => dest.MemoryStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.MEMORY.STATUS))
                .ForMember(dest => dest.NetworkStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.NETWORK.STATUS))
                .ForMember(dest => dest.PowerSuppliesRedundancy, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.POWER_SUPPLIES.REDUNDANCY))
                .ForMember(dest => dest.PowerSuppliesStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.POWER_SUPPLIES.STATUS))
                .ForMember(dest => dest.ProcessorStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.PROCESSOR.STATUS))
                .ForMember(dest => dest.StorageStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.STORAGE.STATUS))
                .ForMember(dest => dest.TemperatureStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.TEMPERATURE.STATUS));
                // With null collections allowed, a collection that is null in the source stays
                // null in the output instead of becoming an empty collection.
                cfg.AllowNullCollections = true;
            });

            // Initializing Mapper configuration for RIBCL iLO3

            mapperConfigRIBCLiLO3 = new MapperConfiguration(cfg =>
            {
                // The iLO3 summary maps only four members: drive, fan, temperature and VRM status.
                // It therefore exposes none of the memory, network, power or redundancy fields
                // that the iLO4 map provides.
                cfg.CreateMap<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.iLO3.HealthSummary>()
                .ForMember(dest => dest.DriveStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.DRIVE.STATUS))
                .ForMember(dest => dest.FanStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.FANS.STATUS))
                .ForMember(dest => dest.TemperatureStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.TEMPERATURE.STATUS))
                .ForMember(dest => dest.VRMStatus, opt => opt.MapFrom(src => src.HEALTH_AT_A_GLANCE.VRM.STATUS));
                cfg.AllowNullCollections = true;
            });


            // Initializing Mapper configuration for Redfish
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Most statuses come from each component's Status.Health.
                // AgentlessManagementService, FanRedundancy and PowerSupplyRedundancy are copied
                // directly from the aggregate node. PowerSuppliesMismatch is read from the
                // PowerSupplies node itself.
                cfg.CreateMap<Aggregatehealthstatus, HealthSummary>()
                .ForMember(dest => dest.AgentlessManagementService, opt => opt.MapFrom(src => src.AgentlessManagementService))
                .ForMember(dest => dest.BatteryStatus, opt => opt.MapFrom(src => src.SmartStorageBattery.Status.Health))
                .ForMember(dest => dest.BIOSHardwareStatus, opt => opt.MapFrom(src => src.BiosOrHardwareHealth.Status.Health))
                .ForMember(dest => dest.FanRedundancy, opt => opt.MapFrom(src => src.FanRedundancy))
                .ForMember(dest => dest.FanStatus, opt => opt.MapFrom(src => src.Fans.Status.Health))
                .ForMember(dest => dest.MemoryStatus, opt => opt.MapFrom(src => src.Memory.Status.Health))
                .ForMember(dest => dest.NetworkStatus, opt => opt.MapFrom(src => src.Network.Status.Health))
                .ForMember(dest => dest.PowerSuppliesRedundancy, opt => opt.MapFrom(src => src.PowerSupplyRedundancy))
                .ForMember(dest => dest.PowerSuppliesStatus, opt => opt.MapFrom(src => src.PowerSupplies.Status.Health))
                .ForMember(dest => dest.ProcessorStatus, opt => opt.MapFrom(src => src.Processors.Status.Health))
                .ForMember(dest => dest.StorageStatus, opt => opt.MapFrom(src => src.Storage.Status.Health))
                .ForMember(dest => dest.TemperatureStatus, opt => opt.MapFrom(src => src.Temperatures.Status.Health))
                .ForMember(dest => dest.PowerSuppliesMismatch, opt => opt.MapFrom(src => src.PowerSupplies.PowerSuppliesMismatch));
                cfg.AllowNullCollections = true;
            });
        }

        #endregion

        #region Overrided Methods 

        /// <summary>
        /// To intialize the variables of Cmdlets
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol is set once before any record is processed, and ResetSecurityProtocol
            // in EndCommand is its counterpart.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Retrieve the Response from target iLO and Process it to meaningful manner
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override Object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The method name is taken by reflection so the Begin and End log entries are tagged
            // "ProcessOutput".
            string _functionName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            // The connection is looked up in the record's parameter dictionary, using the enum
            // value's string name as the key.
            Connection connection = cmdletRecord.Parameters[((CommonInputParameter)(CommonInputParameter.Connection)).ToString()] as Connection;
            object responseOutput = null;
            var stackTrace = string.Empty;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, _functionName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                responseOutput = null;
                // Only RIBCL and Redfish produce an object. Any other connection type leaves
                // responseOutput null, and the cmdlet returns null for that record.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, _functionName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // The raw RIBCL XML arrives through the output argument. A null output
                        // throws here, and the catch block below converts that into a cmdlet
                        // error.
                        responseOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, _functionName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // The Redfish path ignores the output argument, because its JSON is read
                        // from the record's custom data instead.
                        responseOutput = ConvertRedfishResponse(cmdletRecord);
                        break;
                    default:
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, _functionName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return responseOutput;
            }
            catch (Exception ex)
            {
                // The message, inner exception and stack trace are joined on separate lines. This
                // full detail goes to the error log only.
                stackTrace = System.Environment.NewLine + "ExceptionMessage:" + ex.Message + "."
                    + System.Environment.NewLine + "InnerException:" + ex.InnerException + "."
                    + System.Environment.NewLine + "StackTrace:" + ex.StackTrace;
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, stackTrace);
                // The caller receives an exception built from ex.Message alone, so the stack trace
                // and inner exception stay in the log.
                throw (ErrorHandler.GetException(connection.ConnectedVia, ex.Message));
            }
        }
        /// <summary>
        /// Coverts RIBCL response to respected Response object.
        /// </summary>
        /// <param name="rawRIBCLResponse"></param>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        public object ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Worked example: a FANS element with STATUS followed by `/><FANS
            // REDUNDANCY="Redundant"` becomes a single FANS element holding both attributes. This
            // must happen before deserialization, or the redundancy value would sit on a separate
            // element.
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexPowerSupplyTag, Redundancy);
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexFanTag, Redundancy);
            IMapper mapper;
            // The whole patched reply is deserialized as GET_EMBEDDED_HEALTH_DATA, and both
            // generation mappings read from its HEALTH_AT_A_GLANCE section.
            GET_EMBEDDED_HEALTH_DATA outputResponse = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);
            Connection connection = cmdletRecord.Parameters[((CommonInputParameter)(CommonInputParameter.Connection)).ToString()] as Connection;
            object iLOResponse = null;
            // Only iLO3 and iLO4 are handled here. For any other generation no mapper is chosen,
            // and iLOResponse stays null when it is passed on and returned.
            switch (connection.iLOGeneration)
            {
                case iLOGenerationNumber.iLO3:
                    mapper = mapperConfigRIBCLiLO3.CreateMapper();
                    iLOResponse = mapper.Map<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.iLO3.HealthSummary>(outputResponse);
                    break;
                case iLOGenerationNumber.iLO4:
                    mapper = mapperConfigRIBCLiLO4.CreateMapper();
                    iLOResponse = mapper.Map<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.iLO4.HealthSummary>(outputResponse);
                    break;
            }
            // Common properties are filled from the record after mapping, on whichever summary
            // type was produced.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, iLOResponse);
            return iLOResponse;
        }

        public HealthSummary ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            // The Redfish JSON is taken from CustomData under the SingleJSONResponseTypeMapper key
            // name. It is then deserialized as a ComputerSystem.
            string jsonResponse = cmdletRecord.CustomData[((CustomData)(CustomData.SingleJSONResponseTypeMapper)).ToString()].ToString();
            ComputerSystem outputResponse = JsonConvert.DeserializeObject<ComputerSystem>(jsonResponse);
            mapper = mapperConfigRedfish.CreateMapper();
            // Mapping starts at Oem.Draroro.AggregateHealthStatus; if the JSON lacks any of Oem,
            // Draroro or that node, this dereference throws and ProcessOutput rethrows it as a
            // cmdlet error.
            var iLOResponse = mapper.Map<Aggregatehealthstatus, HealthSummary>(outputResponse.Oem.Draroro.AggregateHealthStatus);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, iLOResponse);
            return iLOResponse;
        }

        /// <summary>
        /// clean up after Cmdlet execution
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            // Uses the manager created in BeginCommand, so this must not run unless BeginCommand
            // has run first.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
