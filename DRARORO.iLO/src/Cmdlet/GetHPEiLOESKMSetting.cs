/*
 * Implements a PowerShell cmdlet that reads ESKM settings from one or more iLO connections and
 * returns them as ESKMSetting objects. BeginCommand creates a SecurityProtocolManager and sets the
 * security protocol, and EndCommand resets it through the same field, so BeginCommand must run
 * first. ProcessOutput runs once per cmdlet record and finds that record's Connection. For RIBCL
 * connections, it passes the raw response text to ConvertRIBCLResponse, which deserializes the XML
 * and maps it with the AutoMapper configuration built in the constructor. Failures are logged and
 * then rethrown through ErrorHandler.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOESKMSetting")]
    public class GetHPEiLOESKMSetting : CmdletBase, IProcessRIBCL<ESKMSetting>
    {
        // Built once in the constructor and shared by every record, while a new mapper is created
        // from it on each conversion.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Assigned in BeginCommand and used again in EndCommand to undo the same protocol change.
        private SecurityProtocolManager securityProtocolMgr;

        #region Parameters

        // Mandatory and accepted from the pipeline or at position 0; ValidateNotNullOrEmpty
        // rejects a null or empty array.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true,
                    ValueFromPipeline = true,
                    ValueFromPipelineByPropertyName = true,
                   ValueFromRemainingArguments = false,
                   Position = 0
                   )]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Connection[] m_Connection;

        // Accepts only Object, RawRequest or RawResponse in any letter case, and defaults to
        // Object when it is not given.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false,
                   ValueFromPipeline = false,
                   ValueFromPipelineByPropertyName = false,
                   ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        private string m_OutputType = "Object";


        #endregion

        public GetHPEiLOESKMSetting()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Each ESKMSetting property is taken from the VALUE of its matching RIBCL element,
                // so the two types are never matched by name.
                cfg.CreateMap<GET_ENCRYPT_SETTINGS, ESKMSetting>()
                    .ForMember(dest => dest.AccountGroup, opt => opt.MapFrom(src => src.ESKM_GRP_NAME.VALUE))
                    .ForMember(dest => dest.AccountName, opt => opt.MapFrom(src => src.ESKM_ACC_NAME.VALUE))
                    .ForMember(dest => dest.EnableRedundancy, opt => opt.MapFrom(src => src.ENABLE_REDUNDANCY.VALUE))
                    .ForMember(dest => dest.ESKMLocalCACertificateName, opt => opt.MapFrom(src => src.ESKM_CERT_NAME.VALUE))
                    .ForMember(dest => dest.ImportedCertificateIssuer, opt => opt.MapFrom(src => src.ESKM_CERT_ISSUER.VALUE))
                    .ForMember(dest => dest.ImportedCertificateSubject, opt => opt.MapFrom(src => src.ESKM_CERT_SUB.VALUE))
                    .ForMember(dest => dest.PrimaryKeyServerAddress, opt => opt.MapFrom(src => src.ESKM_PRIMARY_SERVER_ADDRESS.VALUE))
                    .ForMember(dest => dest.PrimaryKeyServerPort, opt => opt.MapFrom(src => src.ESKM_PRIMARY_SERVER_PORT.VALUE))
                    .ForMember(dest => dest.SecondaryKeyServerAddress, opt => opt.MapFrom(src => src.ESKM_SECONDARY_SERVER_ADDRESS.VALUE))
                    .ForMember(dest => dest.SecondaryKeyServerPort, opt => opt.MapFrom(src => src.ESKM_SECONDARY_SERVER_PORT.VALUE));
                // Lets null collections on the source map to null rather than to empty
                // collections.
                cfg.AllowNullCollections = true;
            });
        }

        #region Protected Override Method

        /// <summary>
        /// Method is used to invoke prior to processing of cmdlet
        /// </summary>
        /// <param name="lstCmdletRecord">Cmdlet records</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        ///  deserializes the response
        /// </summary>
        /// <param name="output">response in post process</param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Each record carries its own Connection under the name of
            // CommonInputParameter.Connection, which is how several connections can be handled in
            // one call.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            object objResponse = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);
                CommunicationProtocolType connectionType = connection.ConnectionType;
                // Only RIBCL responses are converted; any other connection type skips this branch,
                // so the method returns null.
                if (connectionType == CommunicationProtocolType.RIBCL)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                    objResponse = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
            }
            catch (Exception ex)
            {
                // Puts each part on its own line; for example, a message "Bad XML" with no inner
                // exception yields a line "ExceptionMessage:Bad XML." followed by an empty
                // InnerException line and the stack trace.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // The caller gets a new exception built from the message only, so the inner
                // exception and stack trace survive just in the log written above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
            return objResponse;
        }

        /// <summary>
        /// Method is used to invoke after the commandlet completed sucessfully
        /// </summary>
        /// <param name="lstCmdletRecord">Cmdlet records</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol state changed in BeginCommand once all records are done.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

        // Deserializes the raw RIBCL XML into GET_ENCRYPT_SETTINGS, maps it to ESKMSetting with a
        // mapper from the shared configuration, and then hands the result and the record to
        // ProcessResponse.PopulateCommonProperty before returning it.
        public ESKMSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper;
            GET_ENCRYPT_SETTINGS rIBCLResponseObj = XMLSerializer.Deserialize<GET_ENCRYPT_SETTINGS>(rawRIBCLResponse);
            mapper = this.mapperConfigRIBCL.CreateMapper();
            ESKMSetting objectResponse = mapper.Map<GET_ENCRYPT_SETTINGS, ESKMSetting>(rIBCLResponseObj);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, objectResponse);
            return objectResponse;
        }
    }
}
