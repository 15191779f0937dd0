/*
 * Reads the login security banner of an iLO over a RIBCL connection and returns it as a
 * LoginSecurityBanner object. The constructor builds one AutoMapper configuration per cmdlet
 * instance. BeginCommand sets the process security protocol and EndCommand resets it through the
 * same manager, so the two must run in that order. For each record, ProcessOutput takes that
 * record's single Connection and, for RIBCL, passes the raw XML reply to ConvertRIBCLResponse,
 * which deserializes it, maps it and fills the properties shared by all output types.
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
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOLoginSecurityBanner", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
   
    public class GetHPEiLOLoginSecurityBanner : CmdletBase, IProcessRIBCL<LoginSecurityBanner>
    {
        #region Private Fields

        // Holds the bound array of connections; each record seen by ProcessOutput carries just one
        // of them.
        private Response.Connection[] m_Connection;

        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get
            {
                return this.m_Connection;
            }
            set
            {
                this.m_Connection = value;
            }
        }

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        public string OutputType
        {
            get
            {
                return this.m_OutputType;
            }
            set
            {
                this.m_OutputType = value;
            }
        }
        // Field initializers run before the constructor wherever they are placed, so OutputType is
        // Object unless the caller sets it to one of the ValidateSet values.
        private string m_OutputType = "Object";

        // Created once in the constructor; ConvertRIBCLResponse builds a new IMapper from it for
        // each record.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Null until BeginCommand runs; EndCommand uses the same instance to reset the protocol.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion Private Fields

        #region Constructor

        public GetHPEiLOLoginSecurityBanner()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // SecurityMessageEnabled takes the VALUE of SECURITY_MSG, while
                // SecurityMessageText is mapped from the SECURITY_MSG_TEXT member itself rather
                // than from a VALUE field.
                cfg.CreateMap<GET_SECURITY_MSG, LoginSecurityBanner>()
                .ForMember(dest => dest.SecurityMessageEnabled, opt => opt.MapFrom(src => src.SECURITY_MSG.VALUE))
                .ForMember(dest => dest.SecurityMessageText, opt => opt.MapFrom(src => src.SECURITY_MSG_TEXT));
                cfg.AllowNullCollections = true;
            });
        }

        #endregion Constructor

        #region Cmdlet Life Cycle Methods

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            string cmdletName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The cast gives the one Connection assigned to this record; its ConnectedVia and
            // ConnectionType drive the logging and the switch below.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            try
            {
                Object response = null;
                ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // Only RIBCL connections are converted; other types fall through, and null is
                // returned.
                switch (connection.ConnectionType)
                {
                    #region RIBCL

                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            // The raw XML reply arrives as output and is converted through its
                            // string form.
                            response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }

                    #endregion RIBCL
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                return response;
            }
            catch (Exception ex)
            {
                // The log entry gets the message, inner exception and stack trace, each on its own
                // line; the exception thrown afterwards carries only ex.Message.
                string errMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errMsg);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        #region IProcessRIBCL<T1> Members

        public LoginSecurityBanner ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The reply must deserialize to GET_SECURITY_MSG; nothing is masked or altered after
            // mapping, so the banner text is returned as received.
            GET_SECURITY_MSG rawRIBCLResponseAsObject = XMLSerializer.Deserialize<GET_SECURITY_MSG>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            LoginSecurityBanner loginSecurityBanner = mapper.Map<GET_SECURITY_MSG, LoginSecurityBanner>(rawRIBCLResponseAsObject);
            // Common To both OutputTypes
            ProcessResponse.PopulateCommonProperty(cmdletRecord, loginSecurityBanner);
            return loginSecurityBanner;
        }

        #endregion IProcessRIBCL<T1> Members

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol change made in BeginCommand after every record has been
            // processed.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Cmdlet Life Cycle Methods
    }
}
