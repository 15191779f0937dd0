using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

using AutoMapper;
using Newtonsoft.Json;

using DRARORO.Framework;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;

using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Get-HPEiLOUserCertificateMapping command gets the User Certificate Mapping of the specified iLO in the Connection.
    /// </summary>
    /// <example>
    /// To get the User Certificate Mapping of the specified iLO.
    /// PS:> Get-HPEiLOUserCertificateMapping -Connection $conn
    /// </example>
    /// <example>
    /// To get the User Certificate Mapping of the specified iLO and save the output into a variable (output data object).
    /// PS:> $object = Get-HPEiLOUserCertificateMapping -Connection $conn
    /// PS:> $object
    /// </example>
    /// <example>
    /// To get the Raw request of the given iLO Address.
    /// PS:> Get-HPEiLOUserCertificateMapping -Connection $conn -OutputType RawRequest
    /// </example>
    /// <example>
    /// To get the response of Get-HPEiLOUserCertificateMapping cmdlet in JSON format.
    /// PS:> Get-HPEiLOUserCertificateMapping -Connection $conn -OutputType RawResponse
    /// </example>

    [CmdletAttribute(VerbsCommon.Get, "HPEiLOUserCertificateMapping")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOUserCertificateMapping : DRARORO.Framework.Core.CmdletBase
        , DRARORO.iLO.Communication.IProcessRedfish<DRARORO.iLO.Response.Redfish.UserCertificateMappingInfo>
    {
        #region Variable
        
        // Holds one or more connections; each element is processed as its own record.
        private Connection[] m_Connection;
        MapperConfiguration mapperConfigRedfish = null;
        // Defaults to producing output objects; the accepted values are checked case-insensitively
        // by the parameter's ValidateSet.
        private string m_OutputType = "Object";

        SecurityProtocolManager securityProtocolMgr = null;

        #endregion
        #region Parameter
       
        /// <value>Specify Connection object to connect the server using specified <c>Connection</c>.</value>
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate)]
        [ParameterAttribute(Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <value>Specify <c>OutputType</c>. Optional.</value>
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal)]
        [ParameterAttribute(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse",IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        
        #endregion
        #region Constructor
        public GetHPEiLOUserCertificateMapping()
        {
            // The mapping configuration is built once per command instance and shared by every
            // record this instance processes; only the mapper is created per conversion.
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                    cfg.CreateMap<Communication.Redfish.DataEntity.UserCertificateMappingInfo, Response.Redfish.UserCertificateMappingInfo>()
                    .ForMember(                       
                        dest => dest.UserCertificateMapping,
                        opt => opt.MapFrom(
                        src => src.UserCertificateMapping));

                    // The controller reports users and certificate fingerprints under its own
                    // names; these maps rename them to the output's LoginName,
                    // ThumbprintDigestAlgorithm and CertificateThumbprint. A destination member
                    // added later without a matching source name needs its own ForMember here.
                    cfg.CreateMap<Communication.Redfish.DataEntity.UserCertificateMapping, Response.Redfish.UserCertificateMapping>()
                    .ForMember(
                        dest => dest.LoginName,
                        opt => opt.MapFrom(src => src.UserName))
                    .ForMember(
                        dest => dest.ThumbprintDigestAlgorithm,
                        opt => opt.MapFrom(src => src.FingerprintDigestAlgorithm))
                    .ForMember(
                        dest => dest.CertificateThumbprint,
                        opt => opt.MapFrom(src => src.Fingerprint));

                    // Null source collections map to null rather than being replaced by empty
                    // lists, so callers must handle a missing UserCertificateMapping as null.
                    cfg.AllowNullCollections = true;
            });

           
        }
        #endregion

        #region PreEnd Process

        /// <summary>
        ///  Override the base function.
        /// </summary>
        /// <param name="lstCmdletRecord">lstCmdletRecord</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The process-wide security protocol is changed before any record is processed and
            // restored in EndCommand, so the two calls must stay paired.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        #endregion

        #region Processing Output Response

        /// <summary>
        /// This function is to process the output after executing the command.
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection is read from the record's parameters, so the per-connection
            // replication declared on the Connection parameter decides which controller each
            // record targets. If the entry is missing or not a Connection, the null dereference
            // happens before the try block and is not logged.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);
                object outObject = null;
                // Only Redfish connections produce an object; any other connection type falls
                // through and returns null after logging "End".
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord,true);                        
                        outObject = ConvertRedfishResponse(cmdletRecord); 
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
                return outObject;
            }
            catch (Exception exception)
            {
                // Message, inner exception and stack trace are written to the log in full, while
                // the exception rethrown to the caller carries only the message.
                string excepionMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);                
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, excepionMessage);
                                
                // The original exception is replaced, so its type and stack trace reach the caller
                // only through the log entry above.
                throw ErrorHandler.GetException(connection.ConnectedVia,exception.Message);
            }
        }

        #endregion

        #region Convert Response

        /// <summary>
        /// This function converts the Redfish JSON response to the output object.
        /// </summary>
        /// <returns></returns>
        public DRARORO.iLO.Response.Redfish.UserCertificateMappingInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper = null;
            
            // Expects the raw JSON reply to be stored under this key by the communication layer; a
            // missing key or null value fails at obj.ToString() and surfaces through the catch in
            // ProcessOutput.
            Object obj = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            mapper = mapperConfigRedfish.CreateMapper();

            // A reply of the literal JSON null deserializes to null, which is then passed on to
            // the mapper.
            DRARORO.iLO.Communication.Redfish.DataEntity.UserCertificateMappingInfo
                        getUserCertificateMappingInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.UserCertificateMappingInfo>(obj.ToString());

            DRARORO.iLO.Response.Redfish.UserCertificateMappingInfo responseObject = mapper.Map<Communication.Redfish.DataEntity.UserCertificateMappingInfo,
                        DRARORO.iLO.Response.Redfish.UserCertificateMappingInfo>(getUserCertificateMappingInfo);

            // Common properties are copied from the record onto the mapped object after mapping,
            // so they are not overwritten by the mapper.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, responseObject);

            return responseObject;
        }
        #endregion

        #region Post End Process

        /// <summary>
        /// Override the base function. Resets the security protocol.
        /// </summary>
        /// <param name="lstCmdletRecord">lstCmdletRecord</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on BeginCommand having run; if it did not, securityProtocolMgr is still null
            // here.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
