/*
 * Defines a PowerShell cmdlet that reads the result of applying a server profile on an iLO and
 * turns the RIBCL XML reply into a ProfileApplyResult object. The constructor builds one
 * AutoMapper configuration, and every later conversion reuses it. BeginCommand creates a
 * SecurityProtocolManager and calls SetSecurityProctocol on it, and EndCommand calls
 * ResetSecurityProtocol on that same instance, so the two calls bracket the pipeline. For each
 * record, ProcessOutput reads the record's Connection and, when its type is RIBCL, passes the raw
 * reply to ConvertRIBCLResponse, which deserializes, maps and fills in the common properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Management;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    #region GetHPEiLOProfileApplyResult Cmdlet

    /// <summary>
    /// Get the status on the Server Profile being applied and any messages generated from the applying of the server settings.  This command can be used to monitor the status of Server Profile
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOProfileApplyResult", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] {"Connection"})]
    [Product(Device = "iLO", Company = "DRARORO")]
    public class GetHPEiLOProfileApplyResult : CmdletBase, IProcessRIBCL<ProfileApplyResult>
    {
        #region Input Parameters

        /// <summary>
        /// Connection Array Object
        /// </summary>
        [ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0, Mandatory = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }
        // Backing field for Connection; the CmdletCustom attribute names "Connection" as the
        // target identifier, so each record carries one of these connections.
        private Connection[] m_Connection;

        /// <summary>
        /// OutputType.Often used to enable inclusion/exclusion of certain properties in a customized Response such as RawRequest/RawResponse in response output
        /// </summary>
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true) ]
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
        // Defaults to "Object" when -OutputType is omitted; the ValidateSet above accepts only
        // Object, RawRequest or RawResponse, in any letter case.
        private string m_OutputType = "Object";
        
        #endregion

        #region Private Members
         // Built once per cmdlet instance in the constructor; each ConvertRIBCLResponse call
         // creates a new mapper from it.
         private MapperConfiguration mapperConfigRIBCL;
         // Assigned in BeginCommand and used again in EndCommand, so EndCommand expects
         // BeginCommand to have run first on the same instance.
         private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region Constructor
        public GetHPEiLOProfileApplyResult()
        {
            // The first map copies results into Result. The second map lets AutoMapper convert any
            // RIBCL Item it meets into a response Item, renaming file, return and message to File,
            // Return and Message.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // PROFILE_APPLY_GET_RESULTS to ProfileApplyResult
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.PROFILE_APPLY_GET_RESULTS, DRARORO.iLO.Response.RIBCL.ProfileApplyResult>()

                .ForMember(dest => dest.Result, opt => opt.MapFrom(src => src.results));

                // Item to Item
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.Item, DRARORO.iLO.Response.RIBCL.Item>()
                .ForMember(dest => dest.File, opt => opt.MapFrom(src => src.file))
                .ForMember(dest => dest.Return, opt => opt.MapFrom(src => src.@return))
                .ForMember(dest => dest.Message, opt => opt.MapFrom(src => src.message));
            });
        }
        #endregion

        #region Local Method(s)

            /// <summary>
            /// This method gets called once for each cmdlet in the pipeline when the pipeline starts executing
            /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is created here so that EndCommand resets the protocol through the
            // same object that set it.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Process the RIBCL Response to PowerShell objects
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // functionName holds this method's own name, found by reflection, and labels the Begin
            // and End log entries.
            string message, functionName = MethodBase.GetCurrentMethod().Name;
            // The record stores its connection under the enum name of
            // CommonInputParameter.Connection, and "as" casts it back to a single Connection.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, functionName, "Begin", Logger.Level.INFO, cmdletRecord, false);
                object returnResult = null;

                // Only RIBCL is handled. For any other ConnectionType, returnResult stays null,
                // "End" is still logged, and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, functionName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        returnResult = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, functionName, "End", Logger.Level.INFO, cmdletRecord, false);
                return returnResult;
            }
            catch (Exception ex)
            {
                // The message puts the exception text, the inner exception and the stack trace on
                // separate lines, each with a label.
                message = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);
                // The rethrown exception carries only ex.Message; the inner exception and stack
                // trace go only to the log entry written above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        #endregion

        #region IProcess Members

        // Deserializes the raw XML into PROFILE_APPLY_GET_RESULTS, maps it to ProfileApplyResult
        // with the configuration built in the constructor, then adds the properties that all
        // responses share.
        public  ProfileApplyResult ConvertRIBCLResponse(CmdletRecord cmdletRecord,  string rawRIBCLResponse)
        {
            var iLOProfileToMapper = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.PROFILE_APPLY_GET_RESULTS>(rawRIBCLResponse);
            IMapper iLOProfileMapper = this.mapperConfigRIBCL.CreateMapper();
            ProfileApplyResult profileApplyResult = iLOProfileMapper.Map<DRARORO.iLO.Communication.RIBCL.PROFILE_APPLY_GET_RESULTS, DRARORO.iLO.Response.RIBCL.ProfileApplyResult>(iLOProfileToMapper);

            // The common properties come from cmdletRecord, not from the XML, so this step runs
            // after mapping.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, profileApplyResult);
            return profileApplyResult;
        }

        /// <summary>
        /// This method gets called once for each cmdlet in the pipeline when the pipeline stops executing
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the SetSecurityProctocol call made in BeginCommand, using the manager created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
    #endregion
}
