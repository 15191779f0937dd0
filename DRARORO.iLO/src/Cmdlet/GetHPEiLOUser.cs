/*
 * A PowerShell cmdlet that reads user accounts through one or more Connection objects and turns
 * each reply into a typed result. BeginCommand changes the process security protocol setting and
 * EndCommand resets it, so the per-record work runs between them. For each record, ProcessOutput
 * picks a converter based on the connection type. RIBCL replies are XML text deserialized from the
 * output argument, while Redfish replies are JSON read from the record's CustomData. In both
 * converters, whether the LoginName parameter is present decides between a single-user result and
 * an all-users result, mapped through AutoMapper configurations built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using AutoMapper;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;
using XMLSerializer = DRARORO.iLO.Common.XMLSerializer;

namespace DRARORO.iLO.Cmdlet
{
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOUser", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOUser : CmdletBase, IProcessRIBCL<object>, IProcessRedfish<object>
    {
        #region Parameter

        // Backing field for Connection; each element is one target the command runs against.
        private Connection[] m_Connection;

        // Mandatory, and accepts Connection objects piped in directly or by property name. Its
        // Replicate array handler and the TargetIdentifier in the class attribute are read by the
        // base class, which works out how the array is split into CmdletRecords.
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to "Object". ValidateSet limits it to the three listed values, compared without
        // regard to case.
        private string m_OutputType = "Object";

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        private string[] m_LoginName;

        // PowerShell runs ValidateLength on every element of the array, so each login name must be
        // 1 to 39 characters long. The name can also be bound from a piped object's LoginName
        // property or given as GetUserLogin.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 39)]
        [Alias("GetUserLogin")]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginName
        {
            get { return m_LoginName; }
            set { m_LoginName = value; }
        }
        #endregion

        #region Member Variables

        // Built once per cmdlet instance. A fresh IMapper is created from it on every conversion.
        private MapperConfiguration mapperConfigRIBCL;

        private MapperConfiguration mapperConfigRedfish;

        // Created in BeginCommand and used again in EndCommand, so EndCommand relies on
        // BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion


        public GetHPEiLOUser()
        {
            // The RIBCL maps declare no member rules, so they copy only properties whose names
            // match between the deserialized XML types and the result types.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GetAllUserInfo, DRARORO.iLO.Response.RIBCL.User>();
                cfg.CreateMap<GET_USER, DRARORO.iLO.Response.RIBCL.UserDetail>();
                cfg.CreateMap<GET_USER, DRARORO.iLO.Response.RIBCL.UserInfo>();
                // With AllowNullCollections, a null source collection maps to null instead of an
                // empty collection.
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Account, DRARORO.iLO.Response.Redfish.User>();
                // UserInformation is filled from the whole UserDetail array. Each element is
                // converted with the map the configuration holds for the element type.
                cfg.CreateMap<Account, DRARORO.iLO.Response.Redfish.User>()
                    .ForMember(dest => dest.UserInformation, opt => opt.MapFrom(src => src.UserDetail));

                // Flattens a single account into UserInfo from the first element only,
                // UserDetail[0]. ConvertRedfishResponse uses this map only after it has checked
                // that UserDetail is non-null and non-empty.
                cfg.CreateMap<Account, DRARORO.iLO.Response.Redfish.UserInfo>()
                    .ForMember(dest => dest.HostBIOSConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.HostBIOSConfigPrivilege))
                    .ForMember(dest => dest.HostNICConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.HostNICConfigPrivilege))
                    .ForMember(dest => dest.HostStorageConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.HostStorageConfigPrivilege))
                    .ForMember(dest => dest.iLOConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.iLOConfigPrivilege))
                    .ForMember(dest => dest.LoginPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.LoginPrivilege))
                    .ForMember(dest => dest.RemoteConsolePrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.RemoteConsolePrivilege))
                    .ForMember(dest => dest.SystemRecoveryConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.SystemRecoveryConfigPrivilege))
                    .ForMember(dest => dest.VirtualMediaPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.VirtualMediaPrivilege))
                    .ForMember(dest => dest.VirtualPowerAndResetPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.VirtualPowerAndResetPrivilege))
                    .ForMember(dest => dest.UserConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.Privileges.UserConfigPrivilege))
                    .ForMember(dest => dest.UserName, opt => opt.MapFrom(src => src.UserDetail[0].UserName))
                    .ForMember(dest => dest.LoginName, opt => opt.MapFrom(src => src.UserDetail[0].Oem.Draroro.UserLogin))
                    .ForMember(dest => dest.ServiceAccount,
                        opt => opt.MapFrom(
                            src => src.UserDetail[0].Oem.Draroro.ServiceAccount));

                // Each ManagerAccount in the collection maps to one UserDetail, with the
                // privileges and login name lifted out of the Oem.Draroro block.
                cfg.CreateMap<ManagerAccount, DRARORO.iLO.Response.Redfish.UserDetail>()
                    .ForMember(dest => dest.LoginName, opt => opt.MapFrom(src => src.Oem.Draroro.UserLogin))
                    .ForMember(dest => dest.ServiceAccount, opt => opt.MapFrom(src => src.Oem.Draroro.ServiceAccount))
                    .ForMember(dest => dest.UserConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.UserConfigPrivilege))
                    .ForMember(dest => dest.VirtualPowerAndResetPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.VirtualPowerAndResetPrivilege))
                    .ForMember(dest => dest.VirtualMediaPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.VirtualMediaPrivilege))
                    .ForMember(dest => dest.SystemRecoveryConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.SystemRecoveryConfigPrivilege))
                    .ForMember(dest => dest.RemoteConsolePrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.RemoteConsolePrivilege))
                    .ForMember(dest => dest.LoginPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.LoginPrivilege))
                    .ForMember(dest => dest.iLOConfigPrivilege,
                        opt => opt.MapFrom(src => src.Oem.Draroro.Privileges.iLOConfigPrivilege))
                    .ForMember(dest => dest.HostStorageConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.HostStorageConfigPrivilege))
                    .ForMember(dest => dest.HostNICConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.HostNICConfigPrivilege))
                    .ForMember(dest => dest.HostBIOSConfigPrivilege,
                        opt => opt.MapFrom(
                            src => src.Oem.Draroro.Privileges.HostBIOSConfigPrivilege));

                // Same null-collection rule as the RIBCL configuration, so a missing user array
                // stays null in the output.
                cfg.AllowNullCollections = true;
            });
        }

        /// <summary>
        /// 本Cmdlet开始处理前执行的动作。
        /// </summary>
        /// <param name="lstCmdletRecord">出参，保存CmdletRecord.此处不需要对CmdletRecord进行修改变更，不需要通过出参返回。</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager object is kept in a field so EndCommand can undo the change made by the
            // next call.
            securityProtocolMgr = new SecurityProtocolManager();
            // 设置SecurityProtocol属性
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// 根据送入的对象进行相应的处理，并将处理完成的结果返回，由PowerShell输出。
        /// </summary>
        /// <param name="cmdletRecord">经过处理后的cmdletRecord。通过ProcessRecord方法中配对参数的Key，可以结果该参数相应的数值。</param>
        /// <param name="output">函数结果输出</param>
        /// <returns>返回Cmdlet结果对象。</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // Used only as the method label in log entries.
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection is looked up by the string form of CommonInputParameter.Connection,
            // the key under which the record stores its target.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

                dynamic returnValue = null;
                // Only RIBCL and Redfish are handled. Any other connection type leaves returnValue
                // null, and that null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:

                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                        // RIBCL works on the raw output text passed in here. The Redfish branch
                        // ignores output and reads its JSON from CustomData.
                        returnValue = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:

                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                        returnValue = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                return returnValue;
            }
            catch (Exception ex)
            {
                // Puts the message, inner exception and stack trace into one error log entry. The
                // exception that is then thrown is built from the connection and ex.Message only.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Whether a LoginName key exists in the record decides the result shape, not its value.
        // For example, a call with -LoginName gives a GET_USER mapped to UserInfo, and a call
        // without it gives GetAllUserInfo mapped to User.
        public object ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper;
            object response = null;

            // A new mapper per call, built from the configuration created in the constructor.
            mapper = mapperConfigRIBCL.CreateMapper();

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.GetUser.LoginName.ToString()))
            {
                GET_USER tempResponse = XMLSerializer.Deserialize<GET_USER>(rawRIBCLResponse);
                response = mapper.Map<GET_USER, DRARORO.iLO.Response.RIBCL.UserInfo>(tempResponse);
            }
            else
            {
                GetAllUserInfo getAllUserResponse = XMLSerializer.Deserialize<GetAllUserInfo>(rawRIBCLResponse);
                response = mapper.Map<GetAllUserInfo, DRARORO.iLO.Response.RIBCL.User>(getAllUserResponse);
            }

            // Adds the shared properties to whichever result type was built.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        // Handles both the single-user and the all-users request by deserializing into Account.
        // Only the mapping target and the empty check differ between them.
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            object response = null;

            // Earlier processing has stored the JSON reply under the SingleJSONResponseTypeMapper
            // key. The method converts it to text before deserializing.
            object rawResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            mapper = mapperConfigRedfish.CreateMapper();
            Account getAllUserResponse = JsonConvert.DeserializeObject<Account>(rawResponse.ToString());

            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.GetUser.LoginName.ToString()))
            {
                // A null or empty UserDetail means no account matched the requested login name. In
                // that case the result is a status object instead of user data.
                if (getAllUserResponse.UserDetail == null || getAllUserResponse.UserDetail.Length == 0)
                {
                    StatusInfo statusInfo = new StatusInfo(StatusCategory.General,
                            string.Format(ResourceStringHandler.GetString("MSG_ERROR_VALUE_NOT_FOUND"),
                                CmdletParameter.GetUser.LoginName.ToString()),
                            null);

                    // Marks the record as failed in CustomData so later processing can tell this
                    // result from a successful one.
                    cmdletRecord.CustomData[CustomData.Status.ToString()] = StatusType.ERROR;
                    // The status result carries the connection's IP and Hostname so the caller can
                    // tell which target had no match.
                    response = new ReturnStatus(connection.IP, connection.Hostname, statusInfo,
                        StatusType.ERROR);
                }
                else
                {
                    // Safe to index UserDetail[0] here because of the check above. For example, a
                    // reply with two detail entries yields UserInfo from the first one only.
                    response = mapper.Map<Account, DRARORO.iLO.Response.Redfish.UserInfo>(getAllUserResponse);
                }            
            }
            else
            {
                // The all-users path has no empty check. A null UserDetail maps to a null
                // UserInformation because AllowNullCollections is set.
                response = mapper.Map<Account, DRARORO.iLO.Response.Redfish.User>(getAllUserResponse);
            }

            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the security protocol change made in BeginCommand once all records are
            // processed.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        // Internal enum with a single member, GET_ALL_USER_INFO.
        internal enum UserRootTag
        {            
            GET_ALL_USER_INFO
        }
    }
}
