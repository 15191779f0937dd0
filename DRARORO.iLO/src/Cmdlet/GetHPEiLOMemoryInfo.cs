/*
 * Turns memory health data read from a device into PowerShell output objects, one per connection,
 * for either of two protocols. ProcessOutput reads the connection's protocol from the cmdlet
 * record and routes the data. For RIBCL it passes the raw XML to ConvertRIBCLResponse, which
 * rewrites the per-CPU tags into one uniform CPU element, deserializes it and picks one of two
 * AutoMapper configurations by the shape of the data. For Redfish, ConvertRedfishResponse
 * deserializes JSON held in the record's custom data and maps it with a third configuration. The
 * constructor builds all three configurations once, and every call reuses them. BeginCommand
 * creates the security protocol manager that EndCommand later resets, so EndCommand depends on
 * BeginCommand having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Text.RegularExpressions;

using AutoMapper;

using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;

using Newtonsoft.Json;

using JSONDataEntity = DRARORO.iLO.Communication.Redfish.DataEntity;
using RIBCLDataEntity = DRARORO.iLO.Communication.RIBCL.DataEntity;
using RIBCLResponse = DRARORO.iLO.Response.RIBCL;
using RedfishResponse = DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet is used to get detailed memory info for supported DRARORO iLO device(s).
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Get, "HPEiLOMemoryInfo", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOMemoryInfo : CmdletBase, IProcessRIBCL<Object>, IProcessRedfish<RedfishResponse.MemoryInfo>
    {
        #region Cmdlet Parameters

        /// <summary>
        /// Defines the array of iLO Connection Objects.
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        // Backing field for the mandatory Connection parameter, which is validated as not null or
        // empty before use.
        private Response.Connection[] m_Connection = null;

        /// <summary>
        /// Defines the Output Type to be put to the console.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Used when the parameter is not given; the ValidateSet above limits any supplied value to
        // the three listed names, ignoring case.
        private String m_OutputType = "Object";

        #endregion

        #region Private Variables

        // Matches numbered closing tags such as </CPU_2>, which ConvertRIBCLResponse rewrites to
        // the plain CPUTag so every CPU element closes with the same name.
        private const string RegexCPUTag = @"</CPU_\d+>";
        private const string CPUTag = "</CPU>";
        // ConvertRIBCLResponse splits the raw XML on this text, so every piece after the first
        // starts with a CPU number and '>', e.g. "1>...".
        private const string SplitString = "<CPU_";

        #endregion

        #region Constructor

        // Builds the three mapper configurations once per cmdlet instance: two for the RIBCL data
        // layouts and one for Redfish JSON.
        public GetHPEiLOMemoryInfo()
        {
            mapperConfigRIBCLiLO4 = new MapperConfiguration(cfg =>
                {
                    // Used when the health data has no MEMORY_COMPONENTS; all three output members
                    // come from the MEMORY element.
                    cfg.CreateMap<RIBCLDataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCLResponse.MemoryInfo>()
                        .ForMember(dest => dest.AdvancedMemoryProtection, opt => opt.MapFrom(src => src.MEMORY.AdvancedMemoryProtection))
                        .ForMember(dest => dest.MemoryDetailsSummary, opt => opt.MapFrom(src => src.MEMORY.MEMORY_DETAILS_SUMMARY))
                        .ForMember(dest => dest.MemoryDetails, opt => opt.MapFrom(src => src.MEMORY.MEMORY_DETAILS));

                    // The available modes arrive as one comma-separated value and are split
                    // without trimming, so "A,B" gives ["A","B"] but "A, B" gives ["A"," B"].
                    cfg.CreateMap<RIBCLDataEntity.ADVANCED_MEMORY_PROTECTION, RIBCLResponse.AdvancedMemoryProtection>()
                        .ForMember(dest => dest.AmpModeActive, opt => opt.MapFrom(src => src.CONFIGURED_AMP_MODE.VALUE))
                        .ForMember(dest => dest.AmpModeStatus, opt => opt.MapFrom(src => src.AMP_MODE_STATUS.VALUE))
                        .ForMember(dest => dest.AmpModeSupported, opt => opt.MapFrom(src => src.AVAILABLE_AMP_MODES.VALUE.Split(new char[] { ',' })));

                    // Each measured value keeps only its number when it contains the unit's enum
                    // name, e.g. "2400MHz" becomes "2400" before ToNullableInt32. Contains is
                    // case-sensitive, so a value lacking the exact unit text maps to null and is
                    // not parsed.
                    cfg.CreateMap<RIBCLDataEntity.MEMORY_DETAILS_SUMMARY, RIBCLResponse.MemoryDetailsSummary>()
                        .ForMember(dest => dest.CPUNumber, opt => opt.MapFrom(src => src.Number))
                        .ForMember(dest => dest.NumberOfSlots, opt => opt.MapFrom(src => src.NUMBER_OF_SOCKETS.VALUE))
                        .ForMember(dest => dest.TotalMemorySizeGB, opt => opt.MapFrom(src => src.TOTAL_MEMORY_SIZE.VALUE.Contains(UOM.GB.ToString()) ? src.TOTAL_MEMORY_SIZE.VALUE.Replace(UOM.GB.ToString(), String.Empty).ToNullableInt32() : null))
                        .ForMember(dest => dest.OperatingFrequencyMHz, opt => opt.MapFrom(src => src.OPERATING_FREQUENCY.VALUE.Contains(UOM.MHz.ToString()) ? src.OPERATING_FREQUENCY.VALUE.Replace(UOM.MHz.ToString(), String.Empty).ToNullableInt32() : null))
                        .ForMember(dest => dest.OperatingVoltage, opt => opt.MapFrom(src => src.OPERATING_VOLTAGE.VALUE.Contains(UOM.v.ToString()) ? src.OPERATING_VOLTAGE.VALUE.Replace(UOM.v.ToString(), String.Empty).ToNullableDecimal() : null));

                    // Replaces element-by-element mapping: modules are sorted by CPUNumber and
                    // grouped, so each output entry is one CPU holding its modules. OrderBy is
                    // stable, so modules keep their input order within a CPU. For example, CPU
                    // numbers 2,1,2 give two entries: CPU 1 with one module, then CPU 2 with two.
                    cfg.CreateMap<RIBCLDataEntity.MEMORYDETAILS[], RIBCLResponse.MemoryDetails[]>().ConstructUsing((RIBCLDataEntity.MEMORYDETAILS[] memDetailsArray, ResolutionContext context) =>
                    {
                        RIBCLResponse.MemoryDetails[] memoryDetails =
                            memDetailsArray.OrderBy(cpu => cpu.CPUNumber).GroupBy(cpu => cpu.CPUNumber).Select(memDetails => new RIBCLResponse.MemoryDetails
                            {
                                CPUNumber = memDetails.Key,
                                MemoryData = memDetails.Select(memData =>
                                {
                                    // Both Socket fields take the group key (the CPU number),
                                    // while Slot comes from the SOCKET element. Size, speed and
                                    // voltage strip their units the same way as the summary map
                                    // and become null when the unit text is absent.
                                    RIBCLResponse.MemoryData memoryData = new RIBCLResponse.MemoryData()
                                    {
                                        MemoryLocation = new RIBCLResponse.MemoryLocation
                                        {
                                            Socket = memDetails.Key
                                        },
                                        Slot = memData.SOCKET.VALUE.ToNullableInt32(),
                                        Socket = memDetails.Key,
                                        DIMMStatus = memData.STATUS.VALUE,
                                        HPSmartMemory = memData.HP_SMART_MEMORY.VALUE,
                                        PartNumber = memData.PART.NUMBER,
                                        MemoryDeviceType = memData.TYPE.VALUE,
                                        CapacityMiB = memData.SIZE.VALUE.Contains(UOM.MB.ToString()) ? memData.SIZE.VALUE.Replace(UOM.MB.ToString(), String.Empty).ToNullableInt32() : null,
                                        OperatingSpeedMHz = memData.FREQUENCY.VALUE.Contains(UOM.MHz.ToString()) ? memData.FREQUENCY.VALUE.Replace(UOM.MHz.ToString(), String.Empty).ToNullableInt32() : null,
                                        MinimumVoltageVolts = memData.MINIMUM_VOLTAGE.VALUE.Contains(UOM.v.ToString()) ? memData.MINIMUM_VOLTAGE.VALUE.Replace(UOM.v.ToString(), String.Empty).ToNullableDecimal() : null,
                                        RankCount = memData.RANKS.VALUE,
                                        BaseModuleType = memData.TECHNOLOGY.VALUE
                                    };
                                    return memoryData;
                                }).ToArray()
                            }).ToArray();

                        return memoryDetails;
                    });

                    // Lets null source collections map to null instead of an empty collection.
                    cfg.AllowNullCollections = true;
                });

            // Used when the health data contains MEMORY_COMPONENTS. Unlike the other RIBCL
            // configuration, size and speed stay strings: the unit text is removed when present. A
            // value without the unit passes through unchanged instead of becoming null.
            mapperConfigRIBCLiLO3 = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<RIBCLDataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCLResponse.MemoryComponentInfo>()
                    .ForMember(dest => dest.MemoryComponent, opt => opt.MapFrom(src => src.MEMORY.MEMORY_COMPONENTS));

                cfg.CreateMap<RIBCLDataEntity.MEMORY_COMPONENT, RIBCLResponse.MemoryComponent>()
                    .ForMember(dest => dest.MemoryLocation, opt => opt.MapFrom(src => src.MEMORY_LOCATION.VALUE))
                    .ForMember(dest => dest.MemorySizeMB, opt => opt.MapFrom(src => src.MEMORY_SIZE.VALUE.Contains(UOM.MB.ToString()) ? src.MEMORY_SIZE.VALUE.Replace(UOM.MB.ToString(), String.Empty) : src.MEMORY_SIZE.VALUE))
                    .ForMember(dest => dest.MemorySpeedMHz, opt => opt.MapFrom(src => src.MEMORY_SPEED.VALUE.Contains(UOM.MHz.ToString()) ? src.MEMORY_SPEED.VALUE.Replace(UOM.MHz.ToString(), String.Empty) : src.MEMORY_SPEED.VALUE));

                // Null source collections stay null here as well.
                cfg.AllowNullCollections = true;
            });

            // AdvancedMemoryProtection is built from the whole vendor Oem object, through the
            // convention map declared below. The summary comes from that object's MemoryList and
            // the per-module details from Members.
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {

                cfg.CreateMap<JSONDataEntity.Memory, RedfishResponse.MemoryInfo>()
                .ForMember(dest => dest.AdvancedMemoryProtection, opt => opt.MapFrom(src => src.Oem.Draroro))
                .ForMember(dest => dest.MemoryDetailsSummary, opt => opt.MapFrom(src => src.Oem.Draroro.MemoryList))
                .ForMember(dest => dest.MemoryDetails, opt => opt.MapFrom(src => src.Members));

                // Convention maps: same-named properties are copied with no custom rules.
                cfg.CreateMap<JSONDataEntity.Memorylist, RedfishResponse.MemoryDetailsSummary>();

                cfg.CreateMap<JSONDataEntity.DraroroAdvancedMemoryProtection, RedfishResponse.AdvancedMemoryProtection>();

                // Element map for single modules; the array map below builds its own elements, so
                // it does not use this one when converting Members.
                cfg.CreateMap<JSONDataEntity.MemoryData, RedfishResponse.MemoryData>();

                // Produces one MemoryDetails per socket in ascending socket order, e.g. sockets
                // 2,1,1 give socket 1 with two modules, then socket 2 with one.
                // MinimumVoltageVoltsX10 holds tenths of a volt, and the decimal division turns 12
                // into 1.2. A missing Status still yields a Status object, with all three fields
                // null.
                cfg.CreateMap<JSONDataEntity.MemoryData[], RedfishResponse.MemoryDetails[]>().ConstructUsing((JSONDataEntity.MemoryData[] memDetailsArray, ResolutionContext context) =>
                {
                    // Groups the modules by the socket in their location. The null checks below do
                    // not cover this step, so every module reaching it needs a MemoryLocation. The
                    // Oem.Draroro parts used further down are also read without a null check.
                    RedfishResponse.MemoryDetails[] memoryDetails =
                        memDetailsArray.OrderBy(cpu => cpu.MemoryLocation.Socket).GroupBy(cpu => cpu.MemoryLocation.Socket).Select(memDetails => new RedfishResponse.MemoryDetails
                        {
                            CPUNumber = memDetails.Key,
                            MemoryData = memDetails.Select(memData => new RedfishResponse.MemoryData()
                            {
                                MemoryLocation = new RedfishResponse.MemoryLocation()
                                {
                                    Socket = memData.MemoryLocation == null ? null : memData.MemoryLocation.Socket,
                                    Slot = memData.MemoryLocation == null ? null : memData.MemoryLocation.Slot,
                                    Channel = memData.MemoryLocation == null ? null : memData.MemoryLocation.Channel,
                                    MemoryController = memData.MemoryLocation == null ? null : memData.MemoryLocation.MemoryController
                                },
                                Socket = memData.MemoryLocation == null ? null : memData.MemoryLocation.Socket,
                                Slot = memData.MemoryLocation == null ? null : memData.MemoryLocation.Slot,
                                DIMMStatus = memData.Oem.Draroro.DIMMStatus,
                                PartNumber = memData.PartNumber,
                                MemoryDeviceType = memData.MemoryDeviceType,
                                CapacityMiB = memData.CapacityMiB,
                                OperatingSpeedMHz = memData.OperatingSpeedMHz,
                                BusWidthBits = memData.BusWidthBits,
                                DataWidthBits = memData.DataWidthBits,
                                DeviceLocator = memData.DeviceLocator,
                                ErrorCorrection = memData.ErrorCorrection,
                                DeviceID = memData.DeviceID,
                                MemoryMedia = memData.MemoryMedia,
                                MemoryType = memData.MemoryType,
                                Name = memData.Name,
                                OperatingMemoryModes = memData.OperatingMemoryModes,
                                PersistentRegionSizeLimitMiB = memData.PersistentRegionSizeLimitMiB,
                                SerialNumber = memData.SerialNumber,
                                SubsystemDeviceID = memData.SubsystemDeviceID,
                                SubsystemVendorID = memData.SubsystemVendorID,
                                VolatileRegionSizeLimitMiB = memData.VolatileRegionSizeLimitMiB,
                                Armed = memData.Oem.Draroro.Armed,
                                PredictedMediaLifeLeftPercent = memData.Oem.Draroro.PredictedMediaLifeLeftPercent,
                                ProductName = memData.Oem.Draroro.ProductName,
                                SPDBytes = memData.Oem.Draroro.SPDBytes,
                                RelatedPhysicalDIMMs = memData.Oem.Draroro.RelatedPhysicalDIMMs,
                                RelatedBackupStores = memData.Oem.Draroro.RelatedBackupStores,
                                RelatedPowerBackupUnitBays = memData.Oem.Draroro.RelatedPowerBackupUnitBays,
                                MinimumVoltageVolts = memData.Oem.Draroro.MinimumVoltageVoltsX10 / 10m,
                                RankCount = memData.RankCount,
                                BaseModuleType = memData.BaseModuleType,
                                VendorID = memData.VendorID,
                                Status = new RedfishResponse.Status()
                                {
                                    State = memData.Status == null ? null : memData.Status.State,
                                    Health = memData.Status == null ? null : memData.Status.Health,
                                    HealthRollUp = memData.Status == null ? null : memData.Status.HealthRollUp
                                }
                            }).ToArray()
                        }).ToArray();

                    return memoryDetails;
                });

                // Null source collections, such as missing Members, map to null instead of an
                // empty array.
                cfg.AllowNullCollections = true;
            });

        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// This method will get called at start of cmdlet execution.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is stored in a field so that EndCommand can reset the same instance
            // after all records are processed.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method is used to add logic to handle the process output of a cmdlet.
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            // Name of this method, used as the source in the Begin and End log entries.
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection stored for this record decides which conversion path runs and
            // supplies ConnectedVia for logging and errors.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                Object memoryInfo = null;
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                // A connection type other than these two leaves memoryInfo null, and null is
                // returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // Only RIBCL uses the output argument; the Redfish path reads its JSON
                        // from the record's CustomData instead.
                        memoryInfo = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // Redfish conversion gets only the record, because it reads the JSON from
                        // the record itself.
                        memoryInfo = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return memoryInfo;
            }
            catch (Exception exception)
            {
                // Builds one multi-line log text with the message, inner exception and stack
                // trace, each on its own line.
                string message = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, message);
                // After logging, the caller receives the exception built by ErrorHandler from the
                // connection and the original message, not the original exception object.
                throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
            }
        }

        /// <summary>
        /// This method is used to Convert RIBCL response to its respective Response object.
        /// </summary>
        public Object ConvertRIBCLResponse(CmdletRecord cmdletRecord, String rawRIBCLResponse)
        {
            Object rawData = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()];
            // Holds either a MemoryComponentInfo or a MemoryInfo, depending on which RIBCL layout
            // the data has, so the method returns Object.
            Object ribclResponseInstance = null;

            ///Due to the wrong xml value coming from the iLO we are manipulating the Response
            if (rawRIBCLResponse.Contains("<MEMORY_DETAILS_SUMMARY><System_Board>", StringComparison.InvariantCultureIgnoreCase))
            {
                // Turns the system board block into a CPU element whose Number is "System Board",
                // so it deserializes like a CPU summary entry.
                rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "<System_Board>", "<CPU Number=\"System Board\">");
                rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "</System_Board>", CPUTag);
            }
            if (rawRIBCLResponse.Contains("Memory_Board_"))
            {
                // Renames numbered board tags such as <Memory_Board_1> to <CPU_1>, so they go
                // through the same numeric-suffix handling as CPU tags below.
                rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "Memory_Board", "CPU");
                rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "</Memory_Board>", CPUTag);
            }
            // E.g. </CPU_3> becomes </CPU>; the opening tags are renumbered next.
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexCPUTag, CPUTag);
            // Piece 0 is the text before the first "<CPU_" and is never changed; each later piece
            // starts just after a removed "<CPU_".
            List<String> CPUsplitList = rawRIBCLResponse.Split(new string[] { SplitString }, System.StringSplitOptions.None).ToList();
            for (int i = 1; i < CPUsplitList.Count; i++)
            {
                // Pieces without a digits-then-'>' pattern are left as they are. E.g. "2><SOCKET
                // .../>...</CPU>" yields CPUNumber "2", loses "2>", and becomes "<CPU Number =
                // \"2\"><SOCKET .../>...</CPU>".
                if (Regex.IsMatch(CPUsplitList[i], @"\d+>"))
                {
                    String CPUNumber = Regex.Match(CPUsplitList[i], @"\d+").Value;
                    CPUsplitList[i] = Regex.Replace(CPUsplitList[i], @"\d+>", String.Empty);
                    CPUsplitList[i] = "<CPU Number = \"" + CPUNumber + "\">" + CPUsplitList[i];
                }

            }
            // The "<CPU_" separators removed by Split are not put back, because each renumbered
            // piece now carries its own opening tag. The joining line breaks are only whitespace
            // between XML elements.
            rawRIBCLResponse = String.Join("\r\n", CPUsplitList.ToArray());

            // The rewritten XML must now have CPU elements with a Number attribute for both
            // summary and detail entries to bind.
            RIBCLDataEntity.GET_EMBEDDED_HEALTH_DATA embeddedHealthData = XMLSerializer.Deserialize<RIBCLDataEntity.GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);
            // MEMORY_COMPONENTS being present selects the component-based mapping; otherwise the
            // summary-and-details mapping is used.
            if (embeddedHealthData.MEMORY.MEMORY_COMPONENTS != null) //check if its ilo3
            {
                // A mapper is created per call from the configuration shared by every call.
                IMapper mapper = mapperConfigRIBCLiLO3.CreateMapper();
                ribclResponseInstance = mapper.Map<RIBCLDataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCLResponse.MemoryComponentInfo>(embeddedHealthData);
            }
            else
            {
                IMapper mapper = mapperConfigRIBCLiLO4.CreateMapper();
                ribclResponseInstance = mapper.Map<RIBCLDataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCLResponse.MemoryInfo>(embeddedHealthData);
            }

            // Fills the common output properties for this record on whichever object type was
            // produced.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, ribclResponseInstance);

            return ribclResponseInstance;
        }

        /// <summary>
        /// This method is used to Convert Json response to its respective Response object.
        /// </summary>
        public RedfishResponse.MemoryInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The JSON stored in the record's CustomData under SingleJSONResponseTypeMapper is
            // deserialized as a Memory entity.
            String rawJSONResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();

            JSONDataEntity.Memory memory = JsonConvert.DeserializeObject<JSONDataEntity.Memory>(rawJSONResponse);

            IMapper mapper = mapperConfigRedfish.CreateMapper();
            // Maps the entity with the Redfish configuration built in the constructor, including
            // the per-socket grouping of Members.
            RedfishResponse.MemoryInfo memoryInfo = mapper.Map<JSONDataEntity.Memory, RedfishResponse.MemoryInfo>(memory);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, memoryInfo);

            return memoryInfo;
        }

        /// <summary>
        /// This method will get called at end of cmdlet execution.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol setting changed in BeginCommand, using the manager created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

        #region Private Variables
        // Set once in the constructor and only read afterwards, when mappers are created.
        private readonly MapperConfiguration mapperConfigRIBCLiLO3;
        private readonly MapperConfiguration mapperConfigRIBCLiLO4;
        private readonly MapperConfiguration mapperConfigRedfish;
        // Created in BeginCommand and used again in EndCommand.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion
    }

}
