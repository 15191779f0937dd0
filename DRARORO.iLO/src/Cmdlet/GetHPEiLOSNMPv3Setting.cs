/*
 * Gets the SNMPv3 settings of connected devices by turning each record's raw RIBCL XML response
 * into an SNMPv3Setting object. The constructor builds one AutoMapper configuration, which each
 * conversion reuses. BeginCommand creates a SecurityProtocolManager and sets the security
 * protocol. EndCommand resets the protocol through that same instance, so it relies on
 * BeginCommand having run first. ProcessOutput sends RIBCL connections to ConvertRIBCLResponse. It
 * logs any failure with the exception details and rethrows it as a connection-specific exception.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using AutoMapper;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response.RIBCL.iLO4;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet gets the SNMPv3 settings of the device
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOSNMPv3Setting", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOSNMPv3Setting : DRARORO.Framework.Core.CmdletBase, IProcessRIBCL<SNMPv3Setting>
    {
        #region Parameter
        
        /// <summary>
        /// Connection object(s) of the target device(s)
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Response.Connection[] m_Connection;

        /// <summary>
        /// Type of output to return
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        private String m_OutputType = "Object";
        #endregion

        private MapperConfiguration mapperConfigRIBCL;
        private SecurityProtocolManager securityProtocolMgr;
        public GetHPEiLOSNMPv3Setting()
        {
            // Setup AutoMapper
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {

                // Only the engine ID is mapped explicitly, flattened from the nested VALUE of
                // SNMP_V3_ENGINE_ID. Other SNMPv3Setting members are left to AutoMapper's
                // name-matching convention.
                cfg.CreateMap<GET_SNMP_IM_SETTINGS, SNMPv3Setting>()

                .ForMember(dest => dest.SNMPv3EngineID, opt => opt.MapFrom(src => src.SNMP_V3_ENGINE_ID.VALUE));

            });
        }

        

        // The manager is kept in a field so EndCommand can reset the protocol that is set here.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The Replicate array handler on the Connection parameter gives each record a single
            // Connection, not the whole array, so it is read by the common parameter name and
            // cast.
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                var convertedObject = default(object);

                CommunicationProtocolType protocolType = connection.ConnectionType;
                // Only RIBCL is converted. For any other connection type, convertedObject stays
                // null, and null is returned after the End log entry.
                switch (protocolType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Converting RIBCL response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        // The response arrives as an object, and its string form is treated as the
                        // raw RIBCL XML.
                        convertedObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                }

                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return convertedObject;
            }
            catch (Exception ex)
            {
                // The message puts the exception message, inner exception and stack trace each on
                // its own line, so the full detail is kept in the log.
                string msg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, msg);
                // The thrown exception is built from the connection and the message alone, so the
                // stack trace and inner exception survive only in the log entry above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Deserializes, maps, then stamps the common properties. Because it is public,
        // ProcessOutput is not its only caller.
        public SNMPv3Setting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            GET_SNMP_IM_SETTINGS obj = XMLSerializer.Deserialize<GET_SNMP_IM_SETTINGS>(rawRIBCLResponse);
            //Map to new object
            // Instantiate the mapper tool
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
           SNMPv3Setting jsonResponse =  mapper.Map<GET_SNMP_IM_SETTINGS, SNMPv3Setting>(obj);
            //Populate common property
            ProcessResponse.PopulateCommonProperty(cmdletRecord, jsonResponse);
            //Return object
            return jsonResponse;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol changed in BeginCommand, using the manager instance created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
