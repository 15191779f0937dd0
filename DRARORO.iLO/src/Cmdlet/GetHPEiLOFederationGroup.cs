/*
 * Reads federation group settings from an iLO over either RIBCL (XML) or Redfish (JSON) and turns
 * them into PowerShell response objects. BeginCommand sets the process security protocols through
 * SecurityProtocolManager, and EndCommand restores them, so the two calls bracket all per-record
 * work. For each record, ProcessOutput takes the Connection from the record's parameters and
 * switches on its protocol. It hands RIBCL output to ConvertRIBCLResponse as raw text, while
 * ConvertRedfishResponse reads its JSON from the record's custom data. Both converters return a
 * single-group shape when a GroupName parameter is present and a list shape otherwise, map with
 * AutoMapper configurations built once in the constructor, and finish with PopulateCommonProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication;
using DRARORO.Framework.Logging;
using AutoMapper;
using DRARORO.iLO.Communication.RIBCL;
using RIBCLDataEntity = DRARORO.iLO.Communication.RIBCL.DataEntity;
using RedfishDataEntity = DRARORO.iLO.Communication.Redfish.DataEntity;
using System.Management.Automation;

using DRARORO.iLO.Response.RIBCL;
using Newtonsoft.Json;
using DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOFederationGroup", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    public class GetHPEiLOFederationGroup : CmdletBase, IProcessRIBCL<object>, IProcessRedfish<object>
    {
        #region Constants

        // When a single group is requested, these wrapper tags are stripped from the raw RIBCL so
        // the remaining XML can be deserialized directly as a FEDERATION_GROUP root element.
        private const string FederationStartTag = "<GET_FEDERATION_GROUP>";
        private const string FederationEndTag = "</GET_FEDERATION_GROUP>";
        private const string ModifiedCmdletName = "Get-FederationGroupAll";

        #endregion

        #region Interface Parameters

        // Each Connection's ConnectionType later decides whether ProcessOutput takes the RIBCL or
        // the Redfish conversion path.
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Response.Connection[] m_Connection = null;


        // ValidateLength applies to every element, so PowerShell rejects a 32-character name
        // before the cmdlet body runs. The presence of this key in a record's parameters switches
        // both converters to single-group output.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 31)]
        public string[] GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }
        private string[] m_GroupName = null;

        #endregion
        #region PowerShell Parameters

        //Used to Display the Sample output as Object of DataModel or Raw Output from iLO
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        private string m_OutputType = "Object"; //By Default OutputType is Object

        #endregion Cmdlet Parameters

        #region Member Variables

        // Built once in the constructor; each conversion creates a fresh IMapper from it, so the
        // configuration itself is never changed after construction.
        private MapperConfiguration mapperConfigRIBCL;
        private MapperConfiguration mapperConfigRedfish;

        // Assigned only in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr; // Keeps track of initial security protocols and allows any modifications

        #endregion

        #region Constructor

        public GetHPEiLOFederationGroup()
        {
            // Each RIBCL attribute arrives as a wrapper object, so every member reads its .VALUE.
            // The RIBCL names differ from the output names: for example, ADMIN_PRIV becomes
            // UserConfigPrivilege and RESET_SERVER_PRIV becomes VirtualPowerAndResetPrivilege.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // AutoMapper converts each element of the FEDERATION_GROUP collection with the
                // FEDERATION_GROUP to FederationGroup map registered next.
                cfg.CreateMap<RIBCLDataEntity.GET_FEDERATION_ALL_GROUPS_INFO, Response.RIBCL.FederationGroupList>()
                    .ForMember(dest => dest.FederationGroup, opt => opt.MapFrom(src => src.FEDERATION_GROUP));

                cfg.CreateMap<RIBCLDataEntity.FEDERATION_GROUP, Response.RIBCL.FederationGroup>()
                    .ForMember(dest => dest.GroupName, opt => opt.MapFrom(src => src.GROUP_NAME.VALUE))
                    .ForMember(dest => dest.UserConfigPrivilege, opt => opt.MapFrom(src => src.ADMIN_PRIV.VALUE))
                    .ForMember(dest => dest.iLOConfigPrivilege, opt => opt.MapFrom(src => src.CONFIG_ILO_PRIV.VALUE))
                    .ForMember(dest => dest.RemoteConsolePrivilege, opt => opt.MapFrom(src => src.REMOTE_CONS_PRIV.VALUE))
                    .ForMember(dest => dest.LoginPrivilege, opt => opt.MapFrom(src => src.LOGIN_PRIV.VALUE))
                    .ForMember(dest => dest.VirtualMediaPrivilege, opt => opt.MapFrom(src => src.VIRTUAL_MEDIA_PRIV.VALUE))
                    .ForMember(dest => dest.VirtualPowerAndResetPrivilege, opt => opt.MapFrom(src => src.RESET_SERVER_PRIV.VALUE));

                // Uses the same field mapping as the list element map, but targets
                // FederationGroupName, the type ConvertRIBCLResponse returns when GroupName was
                // given.
                cfg.CreateMap<RIBCLDataEntity.FEDERATION_GROUP, Response.RIBCL.FederationGroupName>()
                    .ForMember(dest => dest.GroupName, opt => opt.MapFrom(src => src.GROUP_NAME.VALUE))
                    .ForMember(dest => dest.UserConfigPrivilege, opt => opt.MapFrom(src => src.ADMIN_PRIV.VALUE))
                    .ForMember(dest => dest.iLOConfigPrivilege, opt => opt.MapFrom(src => src.CONFIG_ILO_PRIV.VALUE))
                    .ForMember(dest => dest.RemoteConsolePrivilege, opt => opt.MapFrom(src => src.REMOTE_CONS_PRIV.VALUE))
                    .ForMember(dest => dest.LoginPrivilege, opt => opt.MapFrom(src => src.LOGIN_PRIV.VALUE))
                    .ForMember(dest => dest.VirtualMediaPrivilege, opt => opt.MapFrom(src => src.VIRTUAL_MEDIA_PRIV.VALUE))
                    .ForMember(dest => dest.VirtualPowerAndResetPrivilege, opt => opt.MapFrom(src => src.RESET_SERVER_PRIV.VALUE)); ;

                // With null collections allowed, a response that has no FEDERATION_GROUP entries
                // maps to a null FederationGroup instead of an empty collection.
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Group, Response.Redfish.FederationGroupList>();


                // The list's FederationGroup comes from GroupDetail, and each entry is converted
                // with the FederationGroup map registered below.
                cfg.CreateMap<Group, Response.Redfish.FederationGroupList>()
                    .ForMember(dest => dest.FederationGroup, opt => opt.MapFrom(src => src.GroupDetail));

                // Only GroupDetail[0] is read, so if several entries come back only the first is
                // returned. ConvertRedfishResponse uses this map only after checking that
                // GroupDetail is non-null and non-empty, which keeps the index valid. The map also
                // carries Redfish-only privileges, such as the Host*Config and
                // SystemRecoveryConfig ones, that the RIBCL maps do not have.
                cfg.CreateMap<Group, Response.Redfish.FederationGroupName>()

                    .ForMember(dest => dest.GroupName, opt => opt.MapFrom(src =>
                   src.GroupDetail[0].Name))

                .ForMember(dest => dest.UserConfigPrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.UserConfigPrivilege))

                .ForMember(dest => dest.VirtualPowerAndResetPrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.VirtualPowerAndResetPrivilege))

                 .ForMember(dest => dest.VirtualMediaPrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.VirtualMediaPrivilege))

                 .ForMember(dest => dest.SystemRecoveryConfigPrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.SystemRecoveryConfigPrivilege))

                 .ForMember(dest => dest.RemoteConsolePrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.RemoteConsolePrivilege))

                 .ForMember(dest => dest.LoginPrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.LoginPrivilege))

                 .ForMember(dest => dest.iLOConfigPrivilege, opt => opt.MapFrom(src =>
                src.GroupDetail[0].Privileges.iLOConfigPrivilege))

                 .ForMember(dest => dest.HostStorageConfigPrivilege, opt => opt.MapFrom(src =>
                 src.GroupDetail[0].Privileges.HostStorageConfigPrivilege))

                  .ForMember(dest => dest.HostNICConfigPrivilege, opt => opt.MapFrom(src =>
                  src.GroupDetail[0].Privileges.HostNICConfigPrivilege))

                  .ForMember(dest => dest.HostBIOSConfigPrivilege, opt => opt.MapFrom(src =>
                  src.GroupDetail[0].Privileges.HostBIOSConfigPrivilege));

                // Per-entry map for the list output: Name becomes GroupName, and each privilege is
                // lifted out of the nested Privileges object.
                cfg.CreateMap<RedfishDataEntity.FederationGroup, Response.Redfish.FederationGroup>()
                .ForMember(dest => dest.GroupName, opt => opt.MapFrom(src => src.Name))

                .ForMember(dest => dest.HostBIOSConfigPrivilege, opt => opt.MapFrom(src => src.Privileges.HostBIOSConfigPrivilege))
                .ForMember(dest => dest.HostNICConfigPrivilege, opt => opt.MapFrom(src => src.Privileges.HostNICConfigPrivilege))
                .ForMember(dest => dest.HostStorageConfigPrivilege, opt => opt.MapFrom(src => src.Privileges.HostStorageConfigPrivilege))
                .ForMember(dest => dest.iLOConfigPrivilege, opt => opt.MapFrom(src => src.Privileges.iLOConfigPrivilege))
                .ForMember(dest => dest.LoginPrivilege, opt => opt.MapFrom(src => src.Privileges.LoginPrivilege))
                .ForMember(dest => dest.RemoteConsolePrivilege, opt => opt.MapFrom(src => src.Privileges.RemoteConsolePrivilege))
                .ForMember(dest => dest.SystemRecoveryConfigPrivilege, opt => opt.MapFrom(src => src.Privileges.SystemRecoveryConfigPrivilege))
                .ForMember(dest => dest.VirtualMediaPrivilege, opt => opt.MapFrom(src => src.Privileges.VirtualMediaPrivilege))
                .ForMember(dest => dest.VirtualPowerAndResetPrivilege, opt => opt.MapFrom(src => src.Privileges.VirtualPowerAndResetPrivilege))
                .ForMember(dest => dest.UserConfigPrivilege, opt => opt.MapFrom(src => src.Privileges.UserConfigPrivilege));

                // As in the RIBCL configuration, a missing GroupDetail collection yields a null
                // FederationGroup on the list output.
                cfg.AllowNullCollections = true;
            });
        }

        #endregion

        #region CmdletBase Overrides

        // Sets the security protocols before any record is processed; EndCommand puts back the
        // settings that were saved here.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        //Process the given hash table cmdlet turn recoreds.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            #region Initialization
            string MethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            // The Connection is looked up by the common parameter name with an "as" cast, and it
            // is used for logging both in the try block and in the catch block.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object returnObject = null;

            #endregion Initialization

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, cmdletRecord, false);

                #region Process

                // A ConnectionType other than RIBCL or Redfish matches no case, so returnObject
                // stays null and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                            // For RIBCL the raw XML comes from output.ToString(); the Redfish
                            // branch ignores output and reads its JSON from the record's custom
                            // data instead.
                            returnObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        }
                        break;
                    case CommunicationProtocolType.Redfish:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                            returnObject = ConvertRedfishResponse(cmdletRecord);
                        }
                        break;
                }

                #endregion Process

                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "End", Logger.Level.INFO, cmdletRecord, false);

                return returnObject;
            }
            catch (Exception ex)
            {
                //Resolving the Exception Message
                string strExceptionMsg = string.Format(
                                        "{0}ExceptionMessage:{1}." +
                                        "{0}InnerException:{2}." +
                                         "{0}StackTrace:{3}", Environment.NewLine,
                                                                ex.Message,
                                                                ex.InnerException,
                                                                ex.StackTrace);
                // The full detail (message, inner exception and stack trace) goes only to the
                // ERROR log. The exception rethrown below is rebuilt from ex.Message alone, so
                // callers do not see the original stack trace.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, strExceptionMsg);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }


        }

        #endregion

        #region Convert Response

        // Converts raw RIBCL XML into either a FederationGroupName or a FederationGroupList. The
        // branch depends only on whether the GroupName key exists in the record's parameters, not
        // on its value.
        public object ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper;
            object returnObject = null;

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.Federation.GroupName.ToString()))
            {
                // remove tags from RIBCL
                rawRIBCLResponse = rawRIBCLResponse.Replace(FederationStartTag, string.Empty);
                // After both wrapper tags are removed, the text starts at the group element
                // itself, which is what deserializing as FEDERATION_GROUP needs.
                rawRIBCLResponse = rawRIBCLResponse.Replace(FederationEndTag, string.Empty);

                RIBCLDataEntity.FEDERATION_GROUP fedGroupFromJson =  XMLSerializer.Deserialize<RIBCLDataEntity.FEDERATION_GROUP>(rawRIBCLResponse);

                mapper = mapperConfigRIBCL.CreateMapper();
                returnObject = mapper.Map<RIBCLDataEntity.FEDERATION_GROUP, Response.RIBCL.FederationGroupName>(fedGroupFromJson);
            }
            else
            {
                // Without GroupName the wrapper tags are kept, and the whole response is
                // deserialized as the all-groups document.
                RIBCLDataEntity.GET_FEDERATION_ALL_GROUPS_INFO fedGroupFromJson = XMLSerializer.Deserialize<RIBCLDataEntity.GET_FEDERATION_ALL_GROUPS_INFO>(rawRIBCLResponse);

                mapper = mapperConfigRIBCL.CreateMapper();
                returnObject = mapper.Map<RIBCLDataEntity.GET_FEDERATION_ALL_GROUPS_INFO, Response.RIBCL.FederationGroupList>(fedGroupFromJson);
            }

            // Common properties are filled in on whichever shape was produced above.
            ProcessResponse.PopulateCommonProperty(cmdletRecord,returnObject);

            return returnObject;
        }

        // Converts the Redfish JSON saved in the record's custom data into a FederationGroupName,
        // a FederationGroupList, or a ReturnStatus error object.
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;

            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            // holds response object to be returned
            object returnObject = null;

            // The JSON is taken from custom data under the SingleJSONResponseTypeMapper key rather
            // than from a method argument.
            object jsonResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            mapper = mapperConfigRedfish.CreateMapper();
            // When GroupName is present but GroupDetail is null or empty, no mapping is done.
            // Instead, the record's Status custom data is set to ERROR and a ReturnStatus is
            // returned that carries the connection's IP and hostname and a "value not found"
            // message naming GroupName.
            Group fedGroupFromJson = JsonConvert.DeserializeObject<Group>(jsonResponse.ToString());

            // if has group name parameter and parameter is filled
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.Federation.GroupName.ToString()))
            {              
                // check for group data in response
                if (fedGroupFromJson.GroupDetail == null || fedGroupFromJson.GroupDetail.Length == 0)
                {
                    // set error message
                    StatusInfo redfishError = new StatusInfo(
                        StatusCategory.General,
                        string.Format(ResourceStringHandler.GetString("MSG_ERROR_VALUE_NOT_FOUND"), CmdletParameter.Federation.GroupName.ToString()),
                        null);

                    // error return status
                    cmdletRecord.CustomData[CustomData.Status.ToString()] = StatusType.ERROR;

                    // return error object
                    returnObject = new ReturnStatus(connection.IP, connection.Hostname, redfishError, StatusType.ERROR);

                }
                else
                {
                        // map group data to response object
                    returnObject = mapper.Map<Group, Response.Redfish.FederationGroupName>(fedGroupFromJson);

                }
            }
            else // if no group name parameter or parameter is not filled, return all
            {
                // The list map copies every GroupDetail entry; a null GroupDetail gives a null
                // FederationGroup because null collections are allowed.
                returnObject = mapper.Map<Group, Response.Redfish.FederationGroupList>(fedGroupFromJson);
            }            

            // This runs for the error ReturnStatus as well as for mapped group objects.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, returnObject);

            return returnObject;
        }

        #endregion

        // Restores the security protocols saved by the SecurityProtocolManager created in
        // BeginCommand.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Revert Security Protocol to initial protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }
        
    }
}
