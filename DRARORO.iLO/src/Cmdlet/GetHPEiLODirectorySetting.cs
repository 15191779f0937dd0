/*
 * Turns the raw RIBCL XML reply to a directory-configuration query into a DirectorySettingInfo
 * object for PowerShell output. The constructor builds one AutoMapper configuration that each
 * conversion reuses. BeginCommand sets the security protocol before any record is processed, and
 * EndCommand resets it afterwards, so the two must bracket the per-record work. For each record,
 * ProcessOutput reads the record's connection and, for RIBCL connections, calls
 * ConvertRIBCLResponse. That method renames numbered user-context tags, deserializes into
 * GET_DIR_CONFIG, maps the result and adds the record's common properties.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet to get iLO directory setting.
    /// </summary>
    [Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet("Get", "HPEiLODirectorySetting")]
    public class GetHPEiLODirectorySetting : Framework.Core.CmdletBase, IProcessRIBCL<DirectorySettingInfo>
    {
        #region Private Variable
        // Matches an opening tag name with its numeric suffix, so "<DIR_USER_CONTEXT_3" is
        // rewritten to "<DIR_USER_CONTEXT" and every context element shares one name.
        private const string RegexIndexStartTag = @"<DIR_USER_CONTEXT_\d+";
        private const string IndexStartTag = "<DIR_USER_CONTEXT";
        #endregion

        #region Public Parameter
        /// <summary>
        /// Defines the iLO session
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection { get; set; }

        /// <summary>
        /// Defines raw output
        /// </summary> 
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
        // Used when the caller omits OutputType.
        private string m_OutputType = "Object";
        #endregion

        #region Private Variable
        // Built once in the constructor and turned into a fresh mapper on each
        // ConvertRIBCLResponse call.
        private MapperConfiguration mapperConfigRIBCL;
        // Assigned in BeginCommand and dereferenced in EndCommand, so EndCommand relies on
        // BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Get-HPEiLODirectorySetting constructor
        /// </summary>
        public GetHPEiLODirectorySetting()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Element map that lets user-context entries be mapped to UserContextInfo by
                // matching member names.
                cfg.CreateMap<USER_CONTEXT, UserContextInfo>();
                // Authentication mode comes from two flags: an enabled flag of "N" gives
                // "Disabled"; otherwise a group-account flag of "N" gives "ExtendedSchema", and
                // any other value gives "DirectoryDefaultSchema". For example, enabled "Y" with
                // group "N" gives ExtendedSchema. The string comparison is case-sensitive.
                cfg.CreateMap<GET_DIR_CONFIG, DirectorySettingInfo>()
                .ForMember(dest => dest.LDAPDirectoryAuthentication, opt => opt.MapFrom(src => src.DIR_AUTHENTICATION_ENABLED.VALUE.Equals("N") ? "Disabled" : (src.DIR_ENABLE_GRP_ACCT.VALUE.Equals("N") ? "ExtendedSchema" : "DirectoryDefaultSchema")))
                .ForMember(dest => dest.DirectoryServerAddress, opt => opt.MapFrom(src => src.DIR_SERVER_ADDRESS.VALUE))
                .ForMember(dest => dest.DirectoryServerPort, opt => opt.MapFrom(src => src.DIR_SERVER_PORT.VALUE))
                .ForMember(dest => dest.LOMObjectDN, opt => opt.MapFrom(src => src.DIR_OBJECT_DN.VALUE))
                .ForMember(dest => dest.LocalUserAccountEnabled, opt => opt.MapFrom(src => src.DIR_LOCAL_USER_ACCT.VALUE))
                .ForMember(dest => dest.GenericLDAPEnabled, opt => opt.MapFrom(src => src.DIR_GENERIC_LDAP_ENABLED.VALUE))
                .AfterMap((src, dest) =>
                {
                    // Numbers the mapped user contexts from 1 in list order; the pre-increment
                    // gives the first entry 1 and the third entry 3.
                    int userContextIndex = 0;
                    foreach (UserContextInfo userContextInfo in dest.UserContextInfo)
                    {
                        userContextInfo.UserContextIndex = ++userContextIndex;
                    }
                });
            });
        }
        #endregion

        #region Command code

        /// <summary>
        /// To perform the operation before start processing Cmdlet on specified target iLO.
        /// </summary>
        /// <param name="lstCmdletRecord">List of Cmdlet Record to be passed for set <see cref="Process"/></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {            
            //Set Security Proctocol Type
            securityProtocolMgr = new SecurityProtocolManager();
            // Applied once for the whole run, before any connection is processed.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// The method to process each Cmdlet Records which are having separate iLO connection info object.
        /// </summary>
        /// <param name="cmdletRecord">A Cmdlet Record</param>
        /// <param name="output">Output from RIBCL Response</param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // Reflected method name used as the source tag in the log entries below.
            string methodName = MethodBase.GetCurrentMethod().Name;

            // Each record carries its own connection under the parameter name; the as-cast yields
            // null if the stored value is not a Connection.
            Response.Connection iLOConnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                object returnValue = null;
                // Only RIBCL connections are converted; any other connection type leaves
                // returnValue null, and that null is returned.
                switch (iLOConnection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        // The raw output is handed over as text, since conversion works on the XML
                        // string.
                        returnValue = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                return returnValue;
            }
            catch (Exception ex)
            {
                StringBuilder sbException = new StringBuilder();
                sbException.Append("{0}ExceptionMessage:{1}.");
                sbException.Append("{0}InnerException:{2}.");
                sbException.Append("{0}StackTrace:{3}");
                // Placeholder 0 puts a newline before each part, 1 is the message, 2 the inner
                // exception's text (empty when there is none) and 3 the stack trace.
                var strException = string.Format(sbException.ToString(), System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strException);
                // The full details go only to the log; the rethrown exception carries just the
                // message and the connection's address.
                throw ErrorHandler.GetException(iLOConnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Method to convert RIBCL Resonse
        /// </summary>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public DirectorySettingInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            //As Powershell does not support tag name starting with number we remove number sequence at end of tag name
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexIndexStartTag, IndexStartTag);

            // Deserialization runs after tag renaming so that the numbered context elements bind
            // to a single element type.
            GET_DIR_CONFIG get_dir_config = DRARORO.iLO.Common.XMLSerializer.Deserialize<GET_DIR_CONFIG>(rawRIBCLResponse);
            // A new mapper is created from the shared configuration on every call.
            IMapper get_dir_config_mapper = mapperConfigRIBCL.CreateMapper();
            DirectorySettingInfo directorySettingInfo = get_dir_config_mapper.Map<GET_DIR_CONFIG, DirectorySettingInfo>(get_dir_config);

            // Adds the properties shared by all outputs, taken from this record.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, directorySettingInfo);

            return directorySettingInfo;
        }

        /// <summary>
        /// The method to process after processing Cmdlet on all target iLO
        /// </summary>
        /// <param name="lstCmdletRecord">A list of Cmdlet Record</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Reset Security Proctocol Type
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
