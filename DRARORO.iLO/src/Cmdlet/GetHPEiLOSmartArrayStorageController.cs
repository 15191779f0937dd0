/*
 * Implements a PowerShell cmdlet that returns Smart Array storage controller information for each
 * iLO connection, choosing a conversion path by the connection's protocol. RIBCL connections to
 * iLO 4 with firmware 2.40 or later, and Redfish connections, are handled by collector objects
 * built from the cmdlet record. Older RIBCL connections have their raw XML output deserialized
 * into embedded-health data and mapped through an AutoMapper configuration built in the
 * constructor. That mapping turns text fields such as sizes, encryption states, RAID levels, drive
 * configuration and discovery status into typed values through the private conversion helpers and
 * the two private enums, whose keyword attributes are matched in declaration order. ProcessOutput
 * wraps each path in begin/end logging and rethrows failures through ErrorHandler, while
 * BeginCommand sets the security protocol through SecurityProtocolManager.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Management.Automation;
using System.Text.RegularExpressions;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using LOGICAL_DRIVE = DRARORO.iLO.Communication.RIBCL.DataEntity.LOGICAL_DRIVE;
using CONTROLLER = DRARORO.iLO.Communication.RIBCL.DataEntity.CONTROLLER;
using DRIVE_ENCLOSURE = DRARORO.iLO.Communication.RIBCL.DataEntity.DRIVE_ENCLOSURE;
using Controller = DRARORO.iLO.Response.RIBCL.Controller;
using StorageEnclosure = DRARORO.iLO.Response.RIBCL.StorageEnclosure;
using LogicalDrive = DRARORO.iLO.Response.RIBCL.LogicalDrive;
using DiskDrive = DRARORO.iLO.Response.RIBCL.DiskDrive;
namespace DRARORO.iLO.Cmdlet
{
    [CmdletAttribute(VerbsCommon.Get, "HPEiLOSmartArrayStorageController")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOSmartArrayStorageController : CmdletBase, IProcessRIBCL<iLO.Response.RIBCL.SmartArrayStorageController>, IProcessRedfish<iLO.Response.Redfish.SmartArrayStorageController>
    {
        // Mandatory connection list, accepted by position 0 or from the pipeline, either by value
        // or by property name; the validation attribute rejects a null or empty array.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [ValidateNotNullOrEmpty]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Response.Connection[] m_Connection;

        // Defaults to "Object"; the ValidateSet on OutputType limits callers to "Object",
        // "RawRequest" or "RawResponse", compared case-insensitively.
        private string m_OutputType = "Object";

        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        // Built once per cmdlet instance in the constructor and only used by the RIBCL XML path;
        // each ConvertRIBCLResponse call creates its own mapper from it.
        MapperConfiguration mapperConfigRIBCL;

        // Created and applied in BeginCommand; it stays null until that method runs.
        SecurityProtocolManager securityProtocolMgr;
        public GetHPEiLOSmartArrayStorageController()
        {

            // The nested type maps let AutoMapper convert the CONTROLLER, DRIVE_ENCLOSURE,
            // LOGICAL_DRIVE and PHYSICAL_DRIVE collections when it maps the members that hold
            // them. Text-to-type conversions go through the private helpers, which return null for
            // blank input, so missing values stay null rather than zero or false.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Root map: controllers come from STORAGE.CONTROLLER, and the discovery status
                // text is turned into a SmartArrayDiscoveryStatus name, with Initial used when the
                // text is blank or matches no keyword.
                cfg.CreateMap<GET_EMBEDDED_HEALTH_DATA, iLO.Response.RIBCL.SmartArrayStorageController>()
                .ForMember(dest => dest.Controllers, opt => opt.MapFrom(src => src.STORAGE.CONTROLLER))
                .ForMember(dest => dest.SmartArrayDiscoveryStatus, opt=> opt.ResolveUsing(src=> MapRIBCLDiscoveryStatus(src.ComplexGet(s=>s.STORAGE.DISCOVERY_STATUS.STATUS.VALUE))));
               
                // EncryptionEnabled needs the whole status to equal "Enabled", while
                // EncryptionStandaloneModeEnabled is true whenever the same status contains
                // "Local" anywhere. The CSP and self-test flags need an exact "OK". Cache memory
                // arrives in KB and is converted to MiB.
                cfg.CreateMap<CONTROLLER, Controller>()                    
                    .ForMember(dest => dest.LogicalDrives, opt => opt.MapFrom(src => src.LOGICAL_DRIVE))
                    .ForMember(dest => dest.StorageEnclosures, opt => opt.MapFrom(src => src.DRIVE_ENCLOSURE))
                    .ForMember(dest => dest.Description, opt =>opt.MapFrom(src => src.LABEL.VALUE))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE))
                    .ForMember(dest => dest.ControllerBoardStatus, opt => opt.MapFrom(src => src.CONTROLLER_STATUS.VALUE))
                    .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
                    .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.MODEL.VALUE))
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FW_VERSION.VALUE))
                    .ForMember(dest => dest.CacheModuleStatus, opt => opt.MapFrom(src => src.CACHE_MODULE_STATUS.VALUE))
                    .ForMember(dest => dest.CacheModuleSerialNumber, opt => opt.MapFrom(src => src.ComplexGet(s=> s.CACHE_MODULE_SERIAL_NUM.VALUE)))
                    .ForMember(dest => dest.CacheMemorySizeMiB, opt => opt.ResolveUsing(src=> ConvertKBToMib(src.ComplexGet(s=> s.CACHE_MODULE_MEMORY.VALUE))))
                    .ForMember(dest => dest.EncryptionEnabled, opt => opt.ResolveUsing(src=> convertStringToBool(src.ComplexGet(s=>s.ENCRYPTION_STATUS.VALUE),"Enabled")))
                    .ForMember(dest => dest.EncryptionStandaloneModeEnabled, opt => opt.ResolveUsing(src => convertStringToBool(src.ComplexGet(s => s.ENCRYPTION_STATUS.VALUE), "Local",true,true)))
                    .ForMember(dest => dest.EncryptionCSPTestPassed, opt => opt.ResolveUsing(src => convertStringToBool(src.ComplexGet(s => s.ENCRYPTION_CSP_STATUS.VALUE), "OK")))
                    .ForMember(dest => dest.EncryptionSelfTestPassed, opt => opt.ResolveUsing(src => convertStringToBool(src.ComplexGet(s => s.ENCRYPTION_SELF_TEST_STATUS.VALUE), "OK")));


                // Enclosure location comes from the label and the bay count from DRIVE_BAY.
                cfg.CreateMap<DRIVE_ENCLOSURE, StorageEnclosure>()                    
                    .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.LABEL.VALUE))
                    .ForMember(dest => dest.DriveBayCount, opt => opt.MapFrom(src => src.ComplexGet(s=> s.DRIVE_BAY.VALUE)))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE));


                // Raid is upper-cased, has "RAID" removed and all whitespace stripped, so "RAID
                // 1+0" becomes "1+0" and "raid 5" becomes "5". Capacity text with a unit suffix
                // becomes MiB, and encryption is true only for an exact "Encrypted".
                cfg.CreateMap<LOGICAL_DRIVE, LogicalDrive>()
                    .ForMember(dest => dest.DataDrives, opt => opt.MapFrom(src => src.PHYSICAL_DRIVE))
                    .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.LABEL.VALUE))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE))
                    .ForMember(dest => dest.CapacityMiB, opt => opt.ResolveUsing(src => ConvertUnitValueToMib(src.ComplexGet(s=> s.CAPACITY.VALUE))))
                    .ForMember(dest => dest.Raid, opt => opt.MapFrom(src => src.ComplexGet(s => s.FAULT_TOLERANCE.VALUE) != null ? Regex.Replace(src.FAULT_TOLERANCE.VALUE.ToUpper().Replace("RAID", string.Empty), @"\s+", "") : null))
                    .ForMember(dest => dest.LogicalDriveType, opt => opt.MapFrom(src => src.LOGICAL_DRIVE_TYPE.VALUE))
                    .ForMember(dest => dest.LogicalDriveEncryption, opt => opt.ResolveUsing(src => convertStringToBool(src.ComplexGet(s => s.ENCRYPTION_STATUS.VALUE), "Encrypted")));
                   


                // CapacityMiB is derived from the unit-suffixed CAPACITY text, whereas CapacityGB
                // takes MARKETING_CAPACITY with "GB" stripped, so "600 GB" maps to 600 if the
                // remainder parses. DiskDriveUse is a name taken from the DiskDriveUse enum.
                cfg.CreateMap<PHYSICAL_DRIVE,DiskDrive>()
                    .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.LABEL.VALUE))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE))
                    .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SERIAL_NUMBER.VALUE))
                    .ForMember(dest => dest.Model, opt => opt.MapFrom(src => src.MODEL.VALUE))
                    .ForMember(dest => dest.CapacityMiB, opt => opt.ResolveUsing(src => ConvertUnitValueToMib(src.ComplexGet(s => s.CAPACITY.VALUE))))
                    .ForMember(dest => dest.CapacityGB, opt => opt.ResolveUsing(src => ConvertStringtoUInt16(src.ComplexGet(s=> s.MARKETING_CAPACITY.VALUE),"GB")))
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => src.FW_VERSION.VALUE))
                    .ForMember(dest => dest.DiskDriveUse, opt => opt.ResolveUsing(src=> MapRIBCLDriveConfiguration(src.ComplexGet(s => s.DRIVE_CONFIGURATION.VALUE))))
                    .ForMember(dest => dest.EncryptedDrive, opt => opt.ResolveUsing(src => convertStringToBool(src.ComplexGet(s => s.ENCRYPTION_STATUS.VALUE), "Encrypted")))
                    .ForMember(dest => dest.MediaType, opt => opt.MapFrom(src=> src.MEDIA_TYPE.VALUE));

                // With AutoMapper, this makes a null source collection map to a null destination
                // collection instead of an empty one.
                cfg.AllowNullCollections = true;
            });

        }



        #region Process Record
        // Creates a SecurityProtocolManager, keeps it in securityProtocolMgr and applies its
        // protocol setting.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Initialize Security Protocol
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// Used to intercept the Record Processor due to output exception
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            // The connection is read from the record's parameters with "as", so any other value
            // gives null here.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            string message;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false);

                object collectionInformation = null;
                // Each branch stores its result in collectionInformation; a connection type with
                // no case leaves it null, and null is returned after the End log entry.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        // The firmware version is compared as a number, so 2.40 or 2.50 on iLO 4
                        // takes the REST path and 2.30 takes the XML path. The REST branch never
                        // reads the output argument.
                        if (connection.iLOGeneration == iLOGenerationNumber.iLO4 && connection.iLOFirmwareVersion >= 2.40)
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Processing REST JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);

                            collectionInformation = ConvertRESTResponse(cmdletRecord);
                        }
                        else
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);

                            // The RIBCL output is passed on as raw XML text through its ToString
                            // result.
                            collectionInformation = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        }

                        break;
                    case CommunicationProtocolType.Redfish:

                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Processing Redfish JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);


                        collectionInformation = ConvertRedfishResponse(cmdletRecord);

                        break;
                    default:
                        break;
                } 
                
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false);

                return collectionInformation;
            }
            catch (Exception ex)
            {
                // Joins the exception message, inner exception and stack trace, each starting on a
                // new line, for the error log. The thrown exception is a new one made from
                // ex.Message only.
                message = string.Format("{0}ExceptionMessage:{1}." +
                        "{0}InnerException:{2}." +
                        "{0}StackTrace:{3}", Environment.NewLine, ex.Message
                            , ex.InnerException, ex.StackTrace);

                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);

                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);

            }


        }


        public Response.RIBCL.SmartArrayStorageController ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Deserializes the raw RIBCL reply into GET_EMBEDDED_HEALTH_DATA, the source type of
            // the root map configured in the constructor.
            GET_EMBEDDED_HEALTH_DATA embeddedHealthData = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);
         
            // A mapper is created per call from the shared configuration.
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            var smartarray = mapper.Map<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.SmartArrayStorageController>(embeddedHealthData);
            
            //Populate common property
            ProcessResponse.PopulateCommonProperty(cmdletRecord, smartarray);

            return smartarray;

        }

        // Collection is done by RESTSmartArray, which takes the whole cmdlet record rather than
        // any raw output text.
        public Response.REST.SmartArrayStorageController ConvertRESTResponse(CmdletRecord cmdletRecord)
        {
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            RESTSmartArray smartArray = new RESTSmartArray(cmdletRecord);

            var collectionInformation = smartArray.CollectSmartArrayInformation();

            return collectionInformation;
        }

        // Collection is done by RedfishSmartArray, built from the cmdlet record in the same way as
        // the REST path.
        public Response.Redfish.SmartArrayStorageController ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            RedfishSmartArray smartArray = new RedfishSmartArray(cmdletRecord);

            var collectionInformation = smartArray.CollectSmartArrayInformation();

            return collectionInformation;
        }
       
        #endregion

        #region Convert Data type 
        // Returns null for null, blank, or text that is only "KB". Upper-casing first means "kb",
        // "Kb" and "KB" are all stripped.
        private uint? ConvertKBToMib(string KBSize)
        {
            if (string.IsNullOrWhiteSpace(KBSize))
                return null;

            KBSize = KBSize.ToUpper().Replace("KB", string.Empty);

            if (string.IsNullOrWhiteSpace(KBSize))
                return null;

            // Kilobytes (10^3) are converted to mebibytes (2^20) with 1000 / 1048576 =
            // 0.000953674. For example, 1048576 KB gives about 1000 MiB. The product is cut to
            // an unsigned value.
            return (uint?)(KBSize.ToNullableInt32() * 0.000953674);
        }

        // Picks a factor from the first unit found, checked as GB, MB, GIB, then MIB on the
        // upper-cased text, so lower-case units are matched too. GB uses 10^9/2^20 = 953.674, so
        // "300 GB" gives 300 * 953.674 = 286102.2, cut to 286102. MB uses 0.953674, GIB 1024 and
        // MIB 1. When no unit matches, the factor stays 0 and nothing is stripped.
        private uint? ConvertUnitValueToMib(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            double multiFactor = 0d;
            string replaceStr = string.Empty;

            if(value.ToUpper().Contains("GB"))
            {
                multiFactor = 953.674;
                replaceStr = "GB";
            }
            else if (value.ToUpper().Contains("MB"))
            {
                multiFactor = 0.953674;
                replaceStr = "MB";
            }
            else if(value.ToUpper().Contains("GIB"))
            {
                multiFactor = 1024;
                replaceStr = "GIB";
            }
            else if (value.ToUpper().Contains("MIB"))
            {
                multiFactor = 1;
                replaceStr = "MIB";
            }
               
          
            if (string.IsNullOrWhiteSpace(value))
                return null;

            // The unit is removed from the upper-cased copy so that only the number is left to
            // parse.
            if (replaceStr.Length > 0)
                value = value.ToUpper().Replace(replaceStr, string.Empty);

            // A nullable int times a double stays null when the parse gives null; otherwise the
            // product is cut to an unsigned value.
            return (uint?)(value.ToNullableInt32() * multiFactor);

        }

        // The value is upper-cased before replaceStr is removed, so the strip only works when
        // replaceStr is given in upper case, as with "GB". Blank input, or input that is only the
        // suffix, returns null.
        private uint? ConvertStringtoUInt16(string value, string replaceStr)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            value = value.ToUpper().Replace(replaceStr, string.Empty);

            if (string.IsNullOrWhiteSpace(value))
                return null;

            return value.ToNullableUInt32();

            
        }
        // Null or blank input gives null, meaning unknown. containsCheck picks a case-insensitive
        // substring test over whole-string equality, and trueCondition false inverts the result.
        // For example, "Local Key Mode" with ("Local", true, true) gives true, while with the
        // defaults only a value equal to "Local" would.
        private bool? convertStringToBool(string value, string testConstant, bool trueCondition = true, bool containsCheck = false)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            
            if(containsCheck == true)
            {
                if (trueCondition == true)
                {
                    if (value.Contains(testConstant, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (value.Contains(testConstant, StringComparison.InvariantCultureIgnoreCase))
                        return false;
                    else
                        return true;
                }
              
            }
            else
            {
                if (trueCondition == true)
                {
                    if (string.Equals(value, testConstant, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (string.Equals(value, testConstant, StringComparison.InvariantCultureIgnoreCase))
                        return false;
                    else
                        return true;
                }
            }
            
        }
        #endregion




        /// <summary>
        /// Method for converting iLO specific values to automapper values
        /// </summary>
        private string MapRIBCLDiscoveryStatus(string value)
        {
            // A blank status counts as Initial, the same result as an unmatched one.
            if (string.IsNullOrWhiteSpace(value))
                return SmartArrayDiscoveryStatus.Initial.ToString();

            // Whitespace is removed from the reported text only, so "Pending Software RAID"
            // becomes "PendingSoftwareRAID" and can match the keyword of the same name.
            value = Regex.Replace(value, @"\s+", "");

            // Returns the first enum member whose keyword is contained in the text. Because
            // "PendingSoftwareRAID" contains "Pending", PendingSoftwareRAID must be declared
            // before Initial or it could never be chosen.
            foreach (SmartArrayDiscoveryStatus val in Enum.GetValues(typeof(SmartArrayDiscoveryStatus)))
            {
                string iLOAttribute = val.GetAttribute<ValueMapperAttribute>().RIBCLKeyword;
                if (value.Contains(iLOAttribute,StringComparison.InvariantCultureIgnoreCase))
                    return val.ToString();
            }

            return SmartArrayDiscoveryStatus.Initial.ToString();
        }

        /// <summary>
        /// Method for converting iLO specific values to automapper values
        /// </summary>
        private string MapRIBCLDriveConfiguration(string value)
        {
            // Blank text gives Unknown.
            if (string.IsNullOrWhiteSpace(value))
                return DiskDriveUse.Unknown.ToString();

            // Substring match in enum declaration order, and the first keyword found wins.
            // Raw must stay ahead of Data, because "UnConfigured" contains "Configured".
            foreach (DiskDriveUse val in Enum.GetValues(typeof(DiskDriveUse)))
            {
                string iLOAttribute = val.GetAttribute<ValueMapperAttribute>().RIBCLKeyword;
                // Members with a null keyword are skipped, so Unknown comes only from the blank
                // and no-match fallbacks, and UnConfigured is never returned by this loop.
                if (iLOAttribute != null && value.Contains(iLOAttribute, StringComparison.InvariantCultureIgnoreCase))
                    return val.ToString();
            }

            return DiskDriveUse.Unknown.ToString();
        }

        /// <summary>
        /// Disk Drive Type
        /// </summary>
        private enum DiskDriveUse
        {
            /// <summary>
            /// Unkonwn 
            /// </summary>
            [ValueMapper(RIBCLKeyword = null)]
            Unknown,
            /// <summary>
            /// Spare
            /// </summary>
            [ValueMapper(RIBCLKeyword = "Spare")]
            Spare,
            /// <summary>
            /// UnConfigured
            /// </summary>
            [ValueMapper(RIBCLKeyword = "UnConfigured")]
            Raw,
            /// <summary>
            /// Configured
            /// </summary>
            [ValueMapper(RIBCLKeyword = "Configured")]
            Data,
            /// <summary>
            /// UnConfigured
            /// </summary>
            [ValueMapper(RIBCLKeyword = null)]
            UnConfigured
        }

        // Declaration order matters, because MapRIBCLDiscoveryStatus returns the first member
        // whose RIBCLKeyword is a substring of the whitespace-free status text.
        private enum SmartArrayDiscoveryStatus
        {
            [ValueMapper(RIBCLKeyword = "PendingSoftwareRAID")]
            PendingSoftwareRAID,
            /// <summary>
            /// The keyword "Pending" maps to Initial, not to a member named Pending, so any pending
            /// status other than the software RAID one reports Initial.
            /// </summary>
            [ValueMapper(RIBCLKeyword = "Pending")]
            Initial,
            /// <summary>
            /// A status containing "Started" is reported as Busy.
            /// </summary>
            [ValueMapper(RIBCLKeyword = "Started")]
            Busy,
            [ValueMapper(RIBCLKeyword = "Complete")]
            Complete,
            [ValueMapper(RIBCLKeyword = "Cached")]
            Cached
        }

    }
}
