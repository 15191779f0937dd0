using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using Newtonsoft.Json;
using System.Reflection;
using System.Collections.Generic;
using System.Management;
using System.Web;
using DRARORO.Framework.Logging;
using AutoMapper;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>GetHPEiLOSessionInfo Cmdlet definition</summary>
    /// <remarks>This cmdlet can be used to get sessioninfo on iLO (Redfish).
    /// The cmdlet supports the pipeline option for Connection objects. 
    ///  [Categories] : Session_Administration </remarks>
    /// Modification History
    /// 02/15/2016 - First Version
    /// <example>
    /// ----------  Example 1: get sessioninfo based on pipe input (Redfish) ---------- 
    /// $connection | Get-HPEiLOSessionInfo
    /// </example>

    [Cmdlet(VerbsCommon.Get, "HPEiLOSessionInfo")]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    public class GetHPEiLOSessionInfo: CmdletBase
    {
        // This holds the pipeline or positional input. ValidateNotNullOrEmpty rejects a null or
        // empty array before processing starts.
        private Connection[] m_Connection;

        //Standard input parameters 
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection []Connection
        {
            get
            {
                return m_Connection;
            }
            set
            {
                m_Connection = value;
            }
        }

        // Output parameters
        [Parameter(Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType { get; set; } = "Object";
        // The manager is shared between BeginCommand and EndCommand so that the protocol set at
        // the start is the one that gets reset at the end.
        private SecurityProtocolManager securityProtocolMgr;

        private MapperConfiguration mapperConfigRedfish;
        // The mapper configuration is built once per cmdlet instance and reused for every record.
        // Each call to ConvertRedfishResponse only creates a mapper from it.
        public GetHPEiLOSessionInfo()
        {
            // Handle csdl user type mapping for single Redfish response
            mapperConfigRedfish = new MapperConfiguration(cfg => 
            {               
                cfg.CreateMap<SessionSetting, DRARORO.iLO.Response.Redfish.SessionInfo>()
                    .ForMember(dest => dest.Session, opt => opt.ResolveUsing(src => src.Members));

                // Every Draroro-specific field is read through src.Oem.Draroro, so a session
                // whose Oem or Draroro block is absent depends on how AutoMapper's ResolveUsing
                // treats the null along that path.
                cfg.CreateMap<SessionMetaData, Response.Redfish.Session>()
                    .ForMember(dest => dest.UserName, opt => opt.ResolveUsing(src => src.UserName))
                    .ForMember(dest => dest.Id, opt => opt.ResolveUsing(src => src.Id))
                    .ForMember(dest => dest.UserExpires, opt => opt.ResolveUsing(src => src.Oem.Draroro.UserExpires))
                    .ForMember(dest => dest.UserIP, opt => opt.ResolveUsing(src => src.Oem.Draroro.UserIP))
                    .ForMember(dest => dest.UserTag, opt => opt.ResolveUsing(src => src.Oem.Draroro.UserTag))
                    .ForMember(dest => dest.UserType, opt => opt.ResolveUsing(src => src.Oem.Draroro.UserType))
                    .ForMember(dest => dest.LoginTime, opt => opt.ResolveUsing(src => src.Oem.Draroro.LoginTime))
                    .ForMember(dest => dest.AccessTime, opt => opt.ResolveUsing(src => src.Oem.Draroro.AccessTime))
                    .ForMember(dest => dest.MySession, opt => opt.ResolveUsing(src => src.Oem.Draroro.MySession))
                    .ForMember(dest => dest.UserPrivileges, opt => opt.ResolveUsing(src => src.Oem.Draroro.Privileges));

                // This map is what converts the Privileges object nested under Oem.Draroro into
                // the cmdlet's Privileges type for UserPrivileges. Without it that member has no
                // map to use.
                cfg.CreateMap<DRAROROPrivileges, Response.Redfish.Privileges>()
                    .ForMember(dest => dest.HostBIOSConfigPriv, opt => opt.ResolveUsing(src => src.HostBIOSConfigPriv))
                    .ForMember(dest => dest.HostNICConfigPriv, opt => opt.ResolveUsing(src => src.HostNICConfigPriv))
                    .ForMember(dest => dest.HostStorageConfigPriv, opt => opt.ResolveUsing(src => src.HostStorageConfigPriv))
                    .ForMember(dest => dest.iLOConfigPriv, opt => opt.ResolveUsing(src => src.iLOConfigPriv))
                    .ForMember(dest => dest.LoginPriv, opt => opt.ResolveUsing(src => src.LoginPriv))
                    .ForMember(dest => dest.RemoteConsolePriv, opt => opt.ResolveUsing(src => src.RemoteConsolePriv))
                    .ForMember(dest => dest.SystemRecoveryConfigPriv, opt => opt.ResolveUsing(src => src.SystemRecoveryConfigPriv))
                    .ForMember(dest => dest.UserConfigPriv, opt => opt.ResolveUsing(src => src.UserConfigPriv))
                    .ForMember(dest => dest.VirtualMediaPriv, opt => opt.ResolveUsing(src => src.VirtualMediaPriv))
                    .ForMember(dest => dest.VirtualPowerAndResetPriv, opt => opt.ResolveUsing(src => src.VirtualPowerAndResetPriv));

                // This lets a null Members collection map to a null Session instead of an empty
                // collection, so a response with no member list keeps Session null.
                cfg.AllowNullCollections = true;
            });
        }
        /// <summary>
        /// Initialize the begin command do any global section tasks
        /// </summary>
        /// <remarks>The function is used to set the security protocol for the command</remarks>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol manager is created in BeginCommand, and EndCommand resets through this
            // same instance. EndCommand therefore depends on BeginCommand having run first.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>Process output from cmdlet record</summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        /// <param name="output">The output.</param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection is read as the record's own parameter, since the Replicate handler
            // produces one record per element of the Connection array. A missing or non-Connection
            // value gives null here, and the next use throws.
            DRARORO.iLO.Response.Connection connection = (cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()]) as DRARORO.iLO.Response.Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                // Generate cmdlet specific standard output
                object responseObject = null;
                // Only Redfish connections are converted. Any other connection type leaves
                // responseObject null, and null is returned with no error.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        responseObject = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                // Log message for debug
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return responseObject;

            }
            catch (Exception ex)
            {
                // The message places the text, inner exception and stack trace on separate lines
                // so the log entry keeps all three. For example, it begins with a newline followed
                // by "ExceptionMessage:<message>.".
                string exceptionMessage = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}" + "InnerException:{2}." + "{0}" + "StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // The caller sees only ex.Message wrapped for this connection. The full detail
                // goes to the log alone.
                var exceptionRecord = ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
                throw exceptionRecord;
            }
        }

        // Turns the raw Redfish JSON held in the record's custom data into a SessionInfo. Any
        // deserialisation or mapping failure propagates to the caller, where ProcessOutput logs it
        // and rethrows it as an error record.
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            object responseObject = null;
            // Parse Redfish response
            var _mapperJsonRedfish = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            // Map the csdl request type to cmdlet staging type
            var HPQiLORedfish2CmdletResponse = mapperConfigRedfish.CreateMapper();

            // The JSON is parsed into the SessionSetting shape first so that AutoMapper can
            // flatten the Oem.Draroro fields. If the stored value is null, ToString throws before
            // any parsing happens.
            SessionSetting _jsonMapperRedfish = JsonConvert.DeserializeObject<SessionSetting>(_mapperJsonRedfish.ToString());
            // Members becomes SessionInfo.Session, and each member is mapped through the
            // SessionMetaData to Session map declared in the constructor.
            responseObject = HPQiLORedfish2CmdletResponse.Map<SessionSetting, DRARORO.iLO.Response.Redfish.SessionInfo>(_jsonMapperRedfish);
            // Common properties are added after mapping, so the Map call cannot overwrite them.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, responseObject);
            return responseObject;
        }
        /// <summary>
        /// Complete the command final section where we can set default security protocol and perform finaly
        /// operation
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        { 
            // Set default security protcol
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
