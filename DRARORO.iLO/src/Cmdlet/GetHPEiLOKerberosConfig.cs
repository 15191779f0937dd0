/*
 * Reads the Kerberos directory settings of an iLO and turns the RIBCL XML reply into a
 * KerberosConfig object. BeginCommand creates a SecurityProtocolManager and sets the security
 * protocol, and EndCommand resets it through the same instance, so the two calls must run as a
 * pair. For each record, ProcessOutput takes the record's connection and, only when it uses RIBCL,
 * hands the raw output to ConvertRIBCLResponse. ConvertRIBCLResponse deserializes the reply into
 * GET_DIR_KERBEROS and maps it with the AutoMapper configuration built in the constructor. For any
 * other connection type the record's result is null.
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
    [Cmdlet(VerbsCommon.Get, "HPEiLOKerberosConfig", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    public class GetHPEiLOKerberosConfig : CmdletBase, IProcessRIBCL<KerberosConfig>
    {
        #region Parameters

        // Mandatory first positional parameter, bound from the pipeline either as a value or by
        // property name; ProcessOutput later reads one Connection per record back out of the
        // record's Parameters.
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

        // Only Object, RawRequest and RawResponse pass validation, matched without regard to case.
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
        // Left at Object when the caller does not pass OutputType.
        private string m_OutputType = "Object";

        #endregion

        #region Private Variables


        // Built once per cmdlet instance in the constructor; each conversion creates a fresh
        // IMapper from it.
        private AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Null until BeginCommand assigns it, and EndCommand needs that instance to restore the
        // protocol.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Constructor
        public GetHPEiLOKerberosConfig()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Each of the four output properties takes the VALUE of its matching RIBCL
                // element, e.g. KDCPort comes from DIR_KERBEROS_KDC_PORT.VALUE.
                cfg.CreateMap<GET_DIR_KERBEROS, KerberosConfig>()
                    .ForMember(dest => dest.KerberosEnabled, opt => opt.MapFrom(src => src.DIR_KERBEROS_ENABLED.VALUE))
                    .ForMember(dest => dest.Realm, opt => opt.MapFrom(src => src.DIR_KERBEROS_REALM.VALUE))
                    .ForMember(dest => dest.KDCAddress, opt => opt.MapFrom(src => src.DIR_KERBEROS_KDC_ADDRESS.VALUE))
                    .ForMember(dest => dest.KDCPort, opt => opt.MapFrom(src => src.DIR_KERBEROS_KDC_PORT.VALUE));
            }
             );
        }

        #endregion

        #region Protected Methods

        ///<summary>
        /// BeginCommand
        ///</summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Set before any record is processed, so every request in this run uses the same
            // protocol setting.
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        ///<summary>
        /// ProcessOutput
        ///</summary>             
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            String currentMethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            object response = null;

            // The `as` cast yields null rather than throwing when the stored parameter is not a
            // Response.Connection.
            DRARORO.iLO.Response.Connection connection = (cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection);

            try
            {
                response = null;

                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                DRARORO.iLO.Communication.CommunicationProtocolType connType = connection.ConnectionType;

                // Only RIBCL replies are converted; response stays null for any other protocol.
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
                // Builds a multi-line log text: a newline, then ExceptionMessage, InnerException
                // and StackTrace, each on its own line; a null inner exception prints as empty.
                String exceptionMessage = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}" + "InnerException:{2}." + "{0}" + "StackTrace:{3}"
                    , Environment.NewLine
                    , ex.Message
                    , ex.InnerException
                    , ex.StackTrace);
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // The thrown exception carries only the message, so the inner exception and stack
                // trace survive only in the log entry above.
                throw DRARORO.iLO.Common.ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        public KerberosConfig ConvertRIBCLResponse(CmdletRecord cmdletRecord, String rawRIBCLResponse)
        {
            IMapper mapper;
            // The raw text is deserialized as is; unlike the language cmdlet, no wrapping element
            // is added first.
            GET_DIR_KERBEROS tempResponse = XMLSerializer.Deserialize<GET_DIR_KERBEROS>(rawRIBCLResponse);

            mapper = mapperConfigRIBCL.CreateMapper();
            KerberosConfig response = mapper.Map<GET_DIR_KERBEROS, KerberosConfig>(tempResponse);

            // Fills the properties shared by all outputs from the record before the object is
            // returned.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        ///<summary>
        /// EndCommand
        ///</summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol changed in BeginCommand, using the instance created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
