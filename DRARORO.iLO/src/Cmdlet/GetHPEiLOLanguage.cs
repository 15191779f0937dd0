/*
 * Reads an iLO's current language and its list of available languages, turning the RIBCL reply
 * into a LanguageInfo object. BeginCommand sets the security protocol and EndCommand resets it
 * through the same SecurityProtocolManager, so they work as a pair around all records. For each
 * record, ProcessOutput converts the output only when the connection uses RIBCL and returns null
 * otherwise. ConvertRIBCLResponse wraps the raw reply in a LANGUAGE_INFO element so it can be read
 * as one object holding both GET_LANGUAGE and GET_ALL_LANGUAGES. It then maps that object with the
 * AutoMapper configuration built in the constructor.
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

namespace DRARORO.iLO.Cmdlet
{
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOLanguage", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    public class GetHPEiLOLanguage : CmdletBase, IProcessRIBCL<LanguageInfo>
    {
        #region Parameters

        // Mandatory first positional parameter, bound from the pipeline as a value or by property
        // name; each record later carries a single Connection in its Parameters.
        [Parameter(ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Mandatory = true, Position = 0)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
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
        private Connection[] m_Connection;

        // Accepts Object, RawRequest or RawResponse in any case.
        [Parameter(ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get
            {
                return m_OutputType;
            }
            set
            {
                m_OutputType = value;
            }
        }
        // Left at Object unless the caller passes OutputType.
        private string m_OutputType = "Object";
        #endregion

        #region Private Variables
        // Format template with one slot for the raw reply: a reply such as "<GET_LANGUAGE
        // .../><GET_ALL_LANGUAGES>...</GET_ALL_LANGUAGES>" becomes "<LANGUAGE_INFO><GET_LANGUAGE
        // .../>...</LANGUAGE_INFO >", giving the deserializer a single root.
        private const String LanguageTag = "<LANGUAGE_INFO>{0}</LANGUAGE_INFO >";
        // Built once in the constructor and reused to create a mapper for every conversion.
        private AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Assigned in BeginCommand and used again in EndCommand.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Constructor
        public GetHPEiLOLanguage()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // DefaultLanguage takes the Language member of GET_LANGUAGE, and Languages is
                // filled from GET_ALL_LANGUAGES through the LANGUAGE_SELECTION map below.
                cfg.CreateMap<LANGUAGE_INFO, LanguageInfo>()
                    .ForMember(dest => dest.DefaultLanguage, opt => opt.MapFrom(src => src.GET_LANGUAGE.Language))
                    .ForMember(dest => dest.Languages, opt => opt.MapFrom(src => src.GET_ALL_LANGUAGES));

                //mapping for LANGUAGE_SELECTION in GET_ALL_LANGUAGES
                cfg.CreateMap<GET_LANGUAGE, LanguageDetail>();
                // This map and the GET_LANGUAGE one above copy members by matching names, with no
                // per-member rules.
                cfg.CreateMap<LANGUAGE_SELECTION, LanguageDetail>();
                // With this set, a reply without a language list leaves Languages null instead of
                // an empty collection.
                cfg.AllowNullCollections = true;

            });

        }

        #endregion

        #region Protected Methods

        ///<summary>
        /// BeginCommand
        ///</summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Applied before any record is processed, so all requests in the run share the
            // setting.
            securityProtocolMgr.SetSecurityProctocol();
        }

        ///<summary>
        /// ProcessOutput
        ///</summary>             
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            String currentMethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            object response = null;

            // Yields null rather than throwing if the stored parameter is not a
            // Response.Connection.
            DRARORO.iLO.Response.Connection connection = (cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection);

            try
            {
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                response = null;
                DRARORO.iLO.Communication.CommunicationProtocolType connType = connection.ConnectionType;

                // Only RIBCL replies are converted; for other protocols response remains null and
                // null is returned.
                if (connType == DRARORO.iLO.Communication.CommunicationProtocolType.RIBCL)
                {
                    DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting RIBCL response to its respective output object.",
                            Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                    response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                }

                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                return response;

            }
            catch (Exception ex)
            {
                // Joins the message, inner exception and stack trace on separate lines for the
                // error log; a null inner exception prints as empty.
                String exceptionMessage = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}" + "InnerException:{2}." + "{0}" + "StackTrace:{3}"
                    , Environment.NewLine
                    , ex.Message
                    , ex.InnerException
                    , ex.StackTrace);
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // Throws a new exception built from the message alone; the fuller detail is kept
                // only in the log.
                throw DRARORO.iLO.Common.ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        public LanguageInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, String rawRIBCLResponse)
        {
            // The raw reply is passed as a format argument, not as the template, so braces inside
            // the reply do not disturb formatting.
            rawRIBCLResponse = string.Format(LanguageTag, rawRIBCLResponse);
            IMapper mapper;
            LANGUAGE_INFO tempResponse = XMLSerializer.Deserialize<LANGUAGE_INFO>(rawRIBCLResponse);

            mapper = mapperConfigRIBCL.CreateMapper();
            LanguageInfo response = mapper.Map<LANGUAGE_INFO, LanguageInfo>(tempResponse);

            // Copies the properties shared by all outputs from the record onto the result.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        ///<summary>
        /// EndCommand
        ///</summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol set in BeginCommand, using the instance created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
