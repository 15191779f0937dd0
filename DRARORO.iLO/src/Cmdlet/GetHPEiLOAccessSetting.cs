/*
 * A PowerShell cmdlet that reads access settings from one or more iLO connections and turns each
 * RIBCL XML reply into a typed object for iLO3 or iLO4. The constructor builds two AutoMapper
 * configurations once, and every record reuses them. BeginCommand sets the process security
 * protocol and EndCommand resets it, so these two calls bracket all per-record work. For each
 * record, ProcessOutput takes the connection from the record's parameters, logs, and hands RIBCL
 * replies to ConvertRIBCLResponse. That method wraps the reply in an ACCESS_SETTING root,
 * deserializes it, maps it by iLO generation and fills the common properties.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL.iLO3;
using DRARORO.iLO.Response.RIBCL.iLO4;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Connection is named as the target identifier, and the cmdlet is marked as supporting
    /// multiple threads; the Cmdlet attribute exposes it as Get-HPEiLOAccessSetting.
    /// </summary>
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO",Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOAccessSetting")]
    public class GetHPEiLOAccessSetting : CmdletBase, IProcessRIBCL<object>
    {
        #region Constant
        // Format string that ConvertRIBCLResponse uses to wrap the raw reply in one root element,
        // so the deserializer sees a single document; for example "<A/><B/>" becomes
        // "<ACCESS_SETTING><A/><B/></ACCESS_SETTING>".
        const string AccessSettingTag = "<ACCESS_SETTING>{0}</ACCESS_SETTING>";

        #endregion Constant

        #region Private member
        private Connection[] m_Connection;
        // Defaults to "Object" when the parameter is not given.
        private string m_OutputType = "Object";
        // Built once in the constructor and read-only afterwards; ConvertRIBCLResponse creates a
        // fresh IMapper from it for each iLO3 record.
        readonly MapperConfiguration mapperConfigRIBCLiLO3;
        // Same as the iLO3 configuration, but targets the iLO4 output class.
        readonly MapperConfiguration mapperConfigRIBCLiLO4;
        // Created in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run first.
        SecurityProtocolManager securityProtocolMgr;
        #endregion Private member

        #region parameter

        // Mandatory and at position 0, and it binds from the pipeline by value or by property
        // name; validation rejects a null or empty array before any record is processed.
        [ParameterCustom(
           ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Optional and named only; the ValidateSet ignores case, so "rawresponse" is accepted as
        // "RawResponse".
        [ParameterCustom(
            ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        #endregion parameter
        // Both mapping configurations are built here rather than per record, since their setup is
        // the same for every call.
        public GetHPEiLOAccessSetting()
        {
            #region  Mapper for iLO4
            // In the iLO4 map, each destination property takes the VALUE of a nested source
            // element. Most come from GET_GLOBAL_SETTINGS, XMLReplyEnabled comes from the CIM
            // security mask under GET_SNMP_IM_SETTINGS, and the server name and FQDN come from
            // top-level elements.
            mapperConfigRIBCLiLO4 = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<ACCESS_SETTING, Response.RIBCL.iLO4.AccessSettingInfo>()
                     .ForMember(dest => dest.XMLReplyEnabled, opt => opt.MapFrom(src => src.GET_SNMP_IM_SETTINGS.CIM_SECURITY_MASK.VALUE))
                     .ForMember(dest => dest.ServerFQDN, opt => opt.MapFrom(src => src.SERVER_FQDN.VALUE))
                     .ForMember(dest => dest.ServerName, opt => opt.MapFrom(src => src.SERVER_NAME.VALUE))
                     .ForMember(dest => dest.SerialOverLANLoggingEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.VSP_LOG_ENABLE.VALUE))
                     .ForMember(dest => dest.VirtualMediaPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.VIRTUAL_MEDIA_PORT.VALUE))
                     .ForMember(dest => dest.SSHProtocolEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SSH_STATUS.VALUE))
                     .ForMember(dest => dest.SSHPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SSH_PORT.VALUE))
                     .ForMember(dest => dest.SNMPProtocolEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SNMP_ACCESS_ENABLED.VALUE))
                     .ForMember(dest => dest.SNMPPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SNMP_PORT.VALUE))
                     .ForMember(dest => dest.SNMPTrapPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SNMP_TRAP_PORT.VALUE))
                     .ForMember(dest => dest.SessionTimeoutMinutes, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SESSION_TIMEOUT.VALUE))
                     .ForMember(dest => dest.SerialCLIStatus, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SERIAL_CLI_STATUS.VALUE))
                     .ForMember(dest => dest.SerialCLISpeed, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SERIAL_CLI_SPEED.VALUE))
                     .ForMember(dest => dest.RequiredLoginForiLORBSU, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.F8_LOGIN_REQUIRED.VALUE))
                     .ForMember(dest => dest.RemoteConsolePort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.REMOTE_CONSOLE_PORT.VALUE))
                     .ForMember(dest => dest.RBSUPostIP, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.RBSU_POST_IP.VALUE))
                     .ForMember(dest => dest.PropagateTimeToHost, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.PROPAGATE_TIME_TO_HOST.VALUE))
                     .ForMember(dest => dest.MinimumPasswordLength, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.MIN_PASSWORD.VALUE))
                     .ForMember(dest => dest.LockConfiguration, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.LOCK_CONFIGURATION.VALUE))
                     .ForMember(dest => dest.iLOFunctionalityEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.ILO_FUNCT_ENABLED.VALUE))
                     .ForMember(dest => dest.iLORBSUEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.F8_PROMPT_ENABLED.VALUE))
                     .ForMember(dest => dest.IPMIPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.IPMI_DCMI_OVER_LAN_PORT.VALUE))
                     .ForMember(dest => dest.IPMIProtocolEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.IPMI_DCMI_OVER_LAN_ENABLED.VALUE))
                     .ForMember(dest => dest.HTTPSPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.HTTPS_PORT.VALUE))
                     .ForMember(dest => dest.HTTPPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.HTTP_PORT.VALUE))
                     .ForMember(dest => dest.EnforceAES3DESEncryption, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.ENFORCE_AES.VALUE))
                     .ForMember(dest => dest.AuthenticationFailuresBeforeDelay, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.AUTHENTICATION_FAILURES_BEFORE_DELAY.VALUE))
                     .ForMember(dest => dest.AuthenticationFailureLoggingThreshold, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.AUTHENTICATION_FAILURE_LOGGING.VALUE))
                     .ForMember(dest => dest.AuthenticationFailureDelayTimeSeconds, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.AUTHENTICATION_FAILURE_DELAY_SECS.VALUE));
                // With this setting, a null source collection maps to null instead of to an empty
                // collection.
                cfg.AllowNullCollections = true;

            });
            #endregion  Mapper for iLO4


            #region  Mapper for iLO3
            // The iLO3 map is a smaller set using the same source paths. It has no XML reply,
            // serial-over-LAN logging, SNMP, IPMI port, lock configuration, functionality flag or
            // authentication-delay members.
            mapperConfigRIBCLiLO3 = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<ACCESS_SETTING, Response.RIBCL.iLO3.AccessSettingInfo>()
                     .ForMember(dest => dest.ServerFQDN, opt => opt.MapFrom(src => src.SERVER_FQDN.VALUE))
                     .ForMember(dest => dest.ServerName, opt => opt.MapFrom(src => src.SERVER_NAME.VALUE))
                     .ForMember(dest => dest.VirtualMediaPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.VIRTUAL_MEDIA_PORT.VALUE))
                     .ForMember(dest => dest.SSHProtocolEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SSH_STATUS.VALUE))
                     .ForMember(dest => dest.SSHPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SSH_PORT.VALUE))
                     .ForMember(dest => dest.SessionTimeoutMinutes, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SESSION_TIMEOUT.VALUE))
                     .ForMember(dest => dest.SerialCLIStatus, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SERIAL_CLI_STATUS.VALUE))
                     .ForMember(dest => dest.SerialCLISpeed, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.SERIAL_CLI_SPEED.VALUE))
                     .ForMember(dest => dest.RequiredLoginForiLORBSU, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.F8_LOGIN_REQUIRED.VALUE))
                     .ForMember(dest => dest.RemoteConsolePort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.REMOTE_CONSOLE_PORT.VALUE))
                     .ForMember(dest => dest.RBSUPostIP, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.RBSU_POST_IP.VALUE))
                     .ForMember(dest => dest.PropagateTimeToHost, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.PROPAGATE_TIME_TO_HOST.VALUE))
                     .ForMember(dest => dest.MinimumPasswordLength, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.MIN_PASSWORD.VALUE))
                     .ForMember(dest => dest.iLORBSUEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.F8_PROMPT_ENABLED.VALUE))
                     .ForMember(dest => dest.IPMIProtocolEnabled, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.IPMI_DCMI_OVER_LAN_ENABLED.VALUE))
                     .ForMember(dest => dest.HTTPSPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.HTTPS_PORT.VALUE))
                     .ForMember(dest => dest.HTTPPort, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.HTTP_PORT.VALUE))
                     .ForMember(dest => dest.EnforceAES3DESEncryption, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.ENFORCE_AES.VALUE))
                     .ForMember(dest => dest.AuthenticationFailureLoggingThreshold, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.AUTHENTICATION_FAILURE_LOGGING.VALUE));
                cfg.AllowNullCollections = true;
            });
            #endregion  Mapper for iLO3
        }

        #region Cmdlet Overrides

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created once per invocation, before any record is processed.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The connection is read before the try block, so the catch block can still use its
            // ConnectedVia value for logging and for the rethrown error.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                #region Variable Definition

                // The current method name is used as the context label in each log entry below.
                string currentMethod = MethodInfo.GetCurrentMethod().Name;
                object operationOutput = null;
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

                #endregion Variable Definition
                // Only RIBCL connections produce output; Redfish and any other type leave
                // operationOutput null, and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The raw output is passed on as text; ConvertRIBCLResponse does the
                        // wrapping, deserialization and mapping.
                        operationOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord);
                return operationOutput;
            }
            catch (Exception ex)
            {
                #region Handle Error

                // Builds one detail string with the message, the inner exception and the stack
                // trace, each on its own line, for the error log.
                string exceptionDetail = string.Concat(Environment.NewLine, "ExceptionMessage:", ex.Message, ".",
                Environment.NewLine, "InnerException:", ex.InnerException, ".",
                Environment.NewLine,
                "StackTrace:", ex.StackTrace
                );
                // The full detail goes only to the log; the exception thrown next carries just the
                // message.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionDetail);

                // Throws a new exception built by ErrorHandler from the connection address and the
                // message, so callers do not see the original stack trace.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);

                #endregion Handle Error
            }
        }

        /// <summary>
        /// Convert the RIBCL Response and map with respective output class
        /// </summary>
        public object ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Wrapping is needed because the reply can hold several sibling elements, and
            // ACCESS_SETTING is the root type that the deserializer expects.
            rawRIBCLResponse = string.Format(AccessSettingTag, rawRIBCLResponse);
            //Implement using XMLSerializer
            ACCESS_SETTING serializedObject = XMLSerializer.Deserialize<ACCESS_SETTING>(rawRIBCLResponse);
            //Based on the iLO generation, it will be map with respective output class
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object deserializedObject = null;
            // Any generation other than iLO3 or iLO4 leaves deserializedObject null, so the common
            // properties are skipped and null is returned.
            switch (connection.iLOGeneration)
            {
                case iLOGenerationNumber.iLO3:
                    // A new IMapper is created for each call from the shared configuration; the
                    // mapping itself is the one set up in the constructor.
                    IMapper mapperForIlo3 = mapperConfigRIBCLiLO3.CreateMapper();
                    deserializedObject = mapperForIlo3.Map<ACCESS_SETTING, Response.RIBCL.iLO3.AccessSettingInfo>(serializedObject);
                    break;
                case iLOGenerationNumber.iLO4:
                    IMapper mapperForIlo4 = mapperConfigRIBCLiLO4.CreateMapper();
                    // Source members without an explicit ForMember rule map by AutoMapper's
                    // matching-name convention.
                    deserializedObject = mapperForIlo4.Map<ACCESS_SETTING, Response.RIBCL.iLO4.AccessSettingInfo>(serializedObject);
                    break;
            }

            //Common Property
            if (deserializedObject != null)
                ProcessResponse.PopulateCommonProperty(cmdletRecord, deserializedObject);
            // Returns the generation-specific AccessSettingInfo with its common properties filled,
            // or null when the generation was not matched.
            return deserializedObject;
        }
        // Runs after all records are done and restores the security protocol that BeginCommand
        // set.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion Cmdlet Overrides

    }
}
