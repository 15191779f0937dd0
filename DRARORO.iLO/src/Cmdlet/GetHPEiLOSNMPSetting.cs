/*
 * Reads SNMP settings from iLO connections and turns each raw reply into a typed output object.
 * The constructor builds two mapper configurations, one for RIBCL XML and one for Redfish JSON.
 * BeginCommand changes the process security protocol before any record is handled, and EndCommand
 * resets it afterwards. For each record, ProcessOutput picks a converter from the connection type.
 * The RIBCL path deserializes the XML string passed in as output, while the Redfish path merges
 * several JSON bodies stored in the record's custom data into one object. Both paths finish with
 * PopulateCommonProperty.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using AutoMapper;
using DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using Newtonsoft.Json;
using System.Reflection;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Cmdlet
{
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletAttribute(VerbsCommon.Get, "HPEiLOSNMPSetting")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class GetHPEiLOSNMPSetting : CmdletBase, IProcessRIBCL<Response.RIBCL.iLO4.SNMPSetting>, IProcessRedfish<Response.Redfish.SNMPSetting>
    {
        #region Fields

        // Backing field for the Connection parameter; ProcessOutput does not read it and instead
        // takes each record's connection from cmdletRecord.Parameters.
        Response.Connection[] m_Connection;
        /// <summary>
        /// Auto mapper configuration for model SNMPSetting
        /// </summary>
        MapperConfiguration mapperConfigRIBCL = null;

        /// <summary>
        /// Auto mapper configuration for model SNMPSetting
        /// </summary>
        MapperConfiguration mapperConfigRedfish = null;

        /// <summary>
        /// Object of SecurityProtocolManager class
        /// </summary>
        SecurityProtocolManager securityProtocolMgr = null;

        #endregion

        #region Parameter properties

        // Mandatory and positional, and it can be bound from the pipeline either by value or by
        // property name; ValidateNotNullOrEmpty rejects a null or empty array before processing.
        [Parameter(ValueFromPipeline = true, Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to "Object". ValidateSet accepts only "Object", "RawRequest" or "RawResponse"
        // in any letter case; this class never reads the value itself.
        String m_OutputType = "Object";
        [Parameter(ValueFromPipeline = false, Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to initialize MapperConfigurationExpression object
        /// </summary>
        public GetHPEiLOSNMPSetting()
        {
            // Each destination property comes from the VALUE of one XML element, for example
            // SNMPConnectedVia from AGENTLESS_MANAGEMENT_ENABLE and SNMPEnabled from SNMP_ACCESS.
            mapperConfigRIBCL = new MapperConfiguration(
               cfg => {
                   cfg.CreateMap<GET_SNMP_IM_SETTINGS, Response.RIBCL.iLO4.SNMPSetting>()
                   .ForMember(dest => dest.ReadCommunity1, opt => opt.MapFrom(src => src.SNMP_ADDRESS_1_ROCOMMUNITY.VALUE))
                   .ForMember(dest => dest.ReadCommunity2, opt => opt.MapFrom(src => src.SNMP_ADDRESS_2_ROCOMMUNITY.VALUE))
                   .ForMember(dest => dest.ReadCommunity3, opt => opt.MapFrom(src => src.SNMP_ADDRESS_3_ROCOMMUNITY.VALUE))
                   .ForMember(dest => dest.SystemContact, opt => opt.MapFrom(src => src.SNMP_SYS_CONTACT.VALUE))
                   .ForMember(dest => dest.SystemLocation, opt => opt.MapFrom(src => src.SNMP_SYS_LOCATION.VALUE))
                   .ForMember(dest => dest.SystemRole, opt => opt.MapFrom(src => src.SNMP_SYSTEM_ROLE.VALUE))
                   .ForMember(dest => dest.SystemRoleDetail, opt => opt.MapFrom(src => src.SNMP_SYSTEM_ROLE_DETAIL.VALUE))
                   .ForMember(dest => dest.SNMPConnectedVia, opt => opt.MapFrom(src => src.AGENTLESS_MANAGEMENT_ENABLE.VALUE))
                   .ForMember(dest => dest.SNMPPort, opt => opt.MapFrom(src => src.SNMP_PORT.VALUE))
                   .ForMember(dest => dest.SNMPTrapPort, opt => opt.MapFrom(src => src.SNMP_TRAP_PORT.VALUE))
                   .ForMember(dest => dest.SNMPEnabled, opt => opt.MapFrom(src => src.SNMP_ACCESS.VALUE));
               });

            // Both maps here target the same Response.Redfish.SNMPSetting, and each fills only
            // part of it. ConvertRedfishResponse runs whichever maps match the JSON bodies it
            // receives and merges the results.
            mapperConfigRedfish = new MapperConfiguration(
                cfg =>
                {
                    cfg.CreateMap<Communication.Redfish.DataEntity.SNMPSetting, Response.Redfish.SNMPSetting>()
                    .ForMember(dest => dest.ReadCommunity1, opt => opt.MapFrom(src => src.ReadCommunities[0]))
                    .ForMember(dest => dest.ReadCommunity2, opt => opt.MapFrom(src => src.ReadCommunities[1]))
                    .ForMember(dest => dest.ReadCommunity3, opt => opt.MapFrom(src => src.ReadCommunities[2]))
                    .ForMember(dest => dest.SystemRole, opt => opt.MapFrom(src => src.Role))
                    .ForMember(dest => dest.SystemLocation, opt => opt.MapFrom(src => src.Location))
                    .ForMember(dest => dest.SystemContact, opt => opt.MapFrom(src => src.Contact))
                    .ForMember(dest => dest.SystemRoleDetail, opt => opt.MapFrom(src => src.RoleDetail));

                    // The port-info body supplies only the enabled flag and the SNMP port, which
                    // the first map does not set.
                    cfg.CreateMap<Communication.Redfish.DataEntity.SNMPPortInfo, Response.Redfish.SNMPSetting>()
                    .ForMember(dest => dest.SNMPEnabled, opt => opt.MapFrom(src => src.SNMPProtocolEnabled))
                    .ForMember(dest => dest.SNMPPort, opt => opt.MapFrom(src => src.SNMPPort));
                });
        }

        #endregion 

        #region Overridden Methods

        /// <summary>
        /// This method is used to do pre-processing before parameters are validated
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is kept in a field because EndCommand must call ResetSecurityProtocol on
            // this same instance, so EndCommand depends on BeginCommand having run first.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Method is used to process the response before sending output to cmdlet
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            String strMethodName = MethodBase.GetCurrentMethod().Name;

            // The connection is looked up per record by the Connection key, so each record can
            // point at a different iLO.
            Response.Connection connectionObj = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            try
            {
                ErrorHandler.LogMessage(connectionObj.ConnectedVia, strMethodName, "Begin",
                                                       Logger.Level.INFO, cmdletRecord, false, string.Empty);

                object respObj = null;

                // A connection type other than RIBCL or Redfish matches no case, so respObj stays
                // null and null is returned.
                switch (connectionObj.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connectionObj.ConnectedVia, strMethodName, "Converting RIBCL response to its respective output object.",
                                                                  Logger.Level.INFO, cmdletRecord, true, string.Empty);
                        // For RIBCL the output object's string form is the raw XML reply.
                        respObj = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connectionObj.ConnectedVia, strMethodName, "Converting JSON response to its respective output object.",
                                                              Logger.Level.INFO, cmdletRecord, true, string.Empty);
                        // The Redfish path ignores output and reads the JSON bodies from the
                        // record's custom data instead.
                        respObj = ConvertRedfishResponse(cmdletRecord);
                        break;

                }

                ErrorHandler.LogMessage(connectionObj.ConnectedVia, strMethodName, "End",
                                                        Logger.Level.INFO, cmdletRecord, false, string.Empty);

                return respObj;
            }
            catch (Exception ex)
            {
                // The log entry gets the message, the inner exception and the stack trace. The
                // rethrown exception built by ErrorHandler.GetException carries only ex.Message.
                string message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connectionObj.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);

                throw ErrorHandler.GetException(connectionObj.ConnectedVia, ex.Message);
            }
        }

        public Response.RIBCL.iLO4.SNMPSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper;

            // The XML reply is deserialized into the GET_SNMP_IM_SETTINGS entity whose element
            // VALUEs the RIBCL map reads.
            GET_SNMP_IM_SETTINGS deserilaizedSNMPResponse = XMLSerializer.Deserialize<GET_SNMP_IM_SETTINGS>(rawRIBCLResponse);

            // A new mapper is created on each call from the configuration built once in the
            // constructor.
            mapper = this.mapperConfigRIBCL.CreateMapper();

            //Auto mapping of source and destination model with reflection
            Response.RIBCL.iLO4.SNMPSetting response = mapper.Map<GET_SNMP_IM_SETTINGS, Response.RIBCL.iLO4.SNMPSetting>(deserilaizedSNMPResponse);

            //set different from and to value
            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            // The returned object has its mapped fields plus the common properties set by
            // PopulateCommonProperty.
            return response;
        }

        public Response.Redfish.SNMPSetting ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            Response.Redfish.SNMPSetting response = new Response.Redfish.SNMPSetting();

            // Each key is a type name that Type.GetType resolves, and each value is the JSON body
            // to deserialize as that type.
            var SNMPProtocolResponse = cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;
            mapper = this.mapperConfigRedfish.CreateMapper();

            object obj1 = null, obj2 = null;
            Type type;

            foreach (string key in SNMPProtocolResponse.Keys)
            {
                // The key's type decides both the deserialization target and which of the two
                // Redfish maps is applied.
                type = Type.GetType(key);

                try
                {
                    obj1 = JsonConvert.DeserializeObject(SNMPProtocolResponse[key], type);
                }
                catch
                {
                    // A body that fails to deserialize is skipped without error, so the output
                    // holds only the fields mapped from the other bodies.
                    continue;
                }

                // Each body is mapped into a fresh SNMPSetting rather than straight into response,
                // so one body's result cannot overwrite the merged object directly.
                obj2 = mapper.Map(obj1, type, response.GetType());

                //Assign Non null value from Object(obj2) to response object 
                foreach (PropertyInfo props in obj2.GetType().GetProperties())
                {
                    // Only non-null values are copied. A property left null by one body's map
                    // therefore keeps whatever an earlier body set; for example, a null SNMPPort
                    // from the settings body does not overwrite a port already set from the
                    // port-info body. When two bodies both give a non-null value, the body reached
                    // later in key order wins.
                    if (props.GetValue(obj2) != null)
                    {
                        // The property is found by name on response, which has the same type as
                        // obj2, so every name resolves.
                        response.GetType().GetProperty(props.Name).SetValue(response, props.GetValue(obj2));
                    }
                }
            }

            //set different from and to value
            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            // This result is the merge of every body that deserialized, with the common properties
            // then added by PopulateCommonProperty.
            return response;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol that BeginCommand changed, using the manager instance
            // it created.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
