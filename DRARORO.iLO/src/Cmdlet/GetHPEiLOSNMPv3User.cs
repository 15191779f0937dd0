using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using iLOConnector = DRARORO.iLO.Communication.RIBCL.DataEntity;
using iLO4 = DRARORO.iLO.Response.RIBCL.iLO4;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [CmdletAttribute(VerbsCommon.Get, "HPEiLOSNMPv3User", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, SupportsTransactions = false, RemotingCapability = RemotingCapability.None, SupportsPaging = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    ///<summary>
    ///The Get-HPEiLOSNMPv3User cmdlet fetches all the SNMPv3 users present on the server.
    ///</summary>
    ///<para type="synopsis">
    ///Gets the SNMPv3 Users of iLO firmware.
    ///</para>
    ///<para type="description">
    ///The Get-HPEiLOSNMPv3User cmdlet fetches all the SNMPv3 users present on the server.
    ///</para>
    ///<param name="Connection">
    ///iLOLib connection object created by Connect-HPEiLO cmdlet.
    ///</param>
    ///<example>
    ///Example 1: Get all SNMPv3 users of server.
    ///PS C:\> Get-HPEiLOSNMPv3User 
    ///This command gets all the SNMPv3 users of server.
    ///</example><br></br>
    ///<example>
    ///Example 2: Get SNMPv3 user of server using output property filteration.
    ///PS C:\> Get-HPEiLOSNMPv3User | Select-Object -Property ID, SecurityName, UserEngineID
    ///This command gets all the SNMPv3 users of server, which are bound with user information, SecurityName and ID.
    ///</example>
    ///<para type="link">Connect-HPEiLO</para>
    ///<para type="link">Disconnect-HPEiLO</para>
    public class GetHPEiLOSNMPv3User : CmdletBase, IProcessRIBCL<iLO4.SNMPv3UserInfo>, IProcessRedfish<Response.Redfish.SNMPv3UserInfo>
    {
        //mapper config object for RIBCL request processing
        MapperConfiguration mapperConfigRIBCL;
        //mapper config object for Redfish request processing
        MapperConfiguration mapperConfigRedfish;

        ///<summary>
        ///iLOLib connection object created by Connect-HPEiLO cmdlet.
        ///</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection { get; set; }

        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType { get; set; } = "Object";

        /// <summary>
        /// This  constructor is used to initialize the mapperconfig object. 
        /// </summary>
        public GetHPEiLOSNMPv3User()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg => {
            cfg.CreateMap<iLOConnector.GET_SNMP_IM_SETTINGS, iLO4.SNMPv3UserInfo>()
            .ForMember(dest => dest.SNMPv3User, opt =>
            {
                opt.MapFrom(src => src.SNMP_USER_PROFILE); });
            cfg.CreateMap<iLOConnector.SNMP_USER_PROFILE, iLO4.SNMPv3User>().ForMember(dest => dest.ID, opt =>
            {
                opt.MapFrom(src => src.INDEX);
            }).ForMember(dest => dest.SecurityName, opt =>
            {
                opt.MapFrom(src => src.SECURITY_NAME.VALUE);
            }).ForMember(dest => dest.PrivacyProtocol, opt => {
                opt.MapFrom(src => src.PRIVACY_PROTOCOL.VALUE);
            }).ForMember(dest => dest.AuthenticationProtocol, opt =>
            {
                opt.MapFrom(src => src.AUTHN_PROTOCOL.VALUE);
            });
            });

            mapperConfigRedfish = new MapperConfiguration(cfg => {
                cfg.CreateMap<Communication.Redfish.DataEntity.SNMPv3User, Response.Redfish.SNMPv3UserInfo>()
                    .ForMember(dest => dest.SNMPv3User, opt =>
                    {
                        opt.MapFrom(src => src.Members);
                    });

                cfg.CreateMap<Communication.Redfish.DataEntity.SNMPv3UserData, Response.Redfish.SNMPv3User>()
                    .ForMember(dest => dest.AuthenticationProtocol, opt =>
                {
                    opt.MapFrom(src => src.AuthProtocol);
                })
                .ForMember(dest => dest.PrivacyProtocol, opt =>
                {
                    opt.MapFrom(src => src.PrivacyProtocol);
                })
                .ForMember(dest => dest.ID, opt => {
                    opt.MapFrom(src => src.Id);
                })
                .ForMember(dest => dest.UserEngineID, opt => {
                    opt.MapFrom(src => src.UserEngineID);
                })
                .ForMember(dest => dest.SecurityName, opt => {
                    opt.MapFrom(src => src.SecurityName);
                });

            });
        }

        //security protocol manager
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// This method is called before calling ProcessRecord() method. This method sets the security protocol for current execution.
        /// </summary>
        /// <param name="lstCmdletRecord">CmdletRecords list.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method process the response based on communication protocol used.
        /// </summary>
        /// <param name="cmdletRecord">Cmdlet record.</param>
        /// <param name="output">Response from the device.</param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            DRARORO.iLO.Response.Connection connectionObj = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;
            try
            {
                ErrorHandler.LogMessage(connectionObj.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                object snmpV3UserRecords = null;

                switch (connectionObj.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connectionObj.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        snmpV3UserRecords = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connectionObj.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        snmpV3UserRecords = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connectionObj.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return snmpV3UserRecords;

            }
            catch (Exception ex)
            {
                string errMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connectionObj.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errMsg);
                throw ErrorHandler.GetException(connectionObj.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This method converts the output response to iLO4.SNMPv3UserInfo object response.
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord.</param>
        /// <param name="rawRIBCLResponse">Raw output response.</param>
        public iLO4.SNMPv3UserInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            iLOConnector.GET_SNMP_IM_SETTINGS dataEntityObj = XMLSerializer.Deserialize<iLOConnector.GET_SNMP_IM_SETTINGS>(rawRIBCLResponse);
            IMapper mapperObj = mapperConfigRIBCL.CreateMapper();

            //converting to SNMPv3UserInfo object
            var SNMPv3UserInfoObj = mapperObj.Map<iLOConnector.GET_SNMP_IM_SETTINGS, iLO4.SNMPv3UserInfo>(dataEntityObj);

            ////call cmdlet common output properties
            ProcessResponse.PopulateCommonProperty(cmdletRecord, SNMPv3UserInfoObj);

            return SNMPv3UserInfoObj;
        }

        /// <summary>
        /// This method converts the output response to Response.Redfish.SNMPv3UserInfo object output.
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord.</param>
        public Response.Redfish.SNMPv3UserInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            string rawJSONResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();

            var json = JsonConvert.DeserializeObject<Communication.Redfish.DataEntity.SNMPv3User>(rawJSONResponse);
            IMapper mapperObj = mapperConfigRedfish.CreateMapper();

            var objSNMPv3UserInfo = mapperObj.Map<Communication.Redfish.DataEntity.SNMPv3User, Response.Redfish.SNMPv3UserInfo>(json);

            ////call cmdlet common output properties
            ProcessResponse.PopulateCommonProperty(cmdletRecord, objSNMPv3UserInfo);

            return objSNMPv3UserInfo;
        }

        /// <summary>
        /// This method is called once single cmdlet parameter set is processed. This method resets the security protocol after current execution.
        /// </summary>
        /// <param name="lstCmdletRecord">CmdletRecords list.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
