/*
 * Defines a PowerShell cmdlet that reads rack and enclosure details from an iLO: rack name,
 * enclosure name, serial number, type and UUID, and bay number. It returns them as a RackSetting
 * object. Before a record is processed, ValidateCmdletRecord checks the connection's ServerModel.
 * Only models whose name contains "bl" get the flag true; any other model gets false, together
 * with an informational ReturnStatus. ProcessOutput sends RIBCL replies to ConvertRIBCLResponse,
 * which deserializes the XML and maps it with the AutoMapper configuration built in the
 * constructor. BeginCommand sets the security protocol through a SecurityProtocolManager, and
 * EndCommand resets it through the same instance.
 */
using System;
using System.Collections.Generic;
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
    #region GetHPEiLORackSetting Cmdlet

    /// <summary>
    /// This cmdlet gets the BL Server Enclosure Name, Serial Number and Slot Name/number. This is extracted from the server iLO.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLORackSetting", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [Product(Device = "iLO", Company = "DRARORO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] {"Connection"})]
    public class GetHPEiLORackSetting : CmdletBase, IProcessRIBCL<RackSetting>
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
            // Backing field for Connection; "Connection" is the target identifier named in
            // CmdletCustom, so each record holds one of these.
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
            // Defaults to "Object" when -OutputType is not given; the ValidateSet allows only
            // Object, RawRequest or RawResponse, matched without regard to case.
            private string m_OutputType = "Object";
        #endregion

        #region Private Members
         // Created once in the constructor and shared by every ConvertRIBCLResponse call made on
         // this instance.
         private MapperConfiguration mapperConfigRIBCL;
         // Set in BeginCommand and read in EndCommand, so the reset in EndCommand depends on
         // BeginCommand having run first.
         private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region Constructor
        public GetHPEiLORackSetting()
        {
           // Each RackSetting property is taken from the VALUE member of the matching
           // GET_RACK_SETTINGS element. For example, BayNumber comes from BAY.VALUE and
           // EnclosureSN comes from ENCLOSURE_SN.VALUE.
           mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // GET_RACK_SETTINGS to RackSetting
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_RACK_SETTINGS, DRARORO.iLO.Response.RIBCL.RackSetting>()
                .ForMember(dest => dest.RackName, opt => opt.MapFrom(src => src.RACK_NAME.VALUE))
                .ForMember(dest => dest.EnclosureName, opt => opt.MapFrom(src => src.ENCLOSURE_NAME.VALUE))
                .ForMember(dest => dest.EnclosureSN, opt => opt.MapFrom(src => src.ENCLOSURE_SN.VALUE))
                .ForMember(dest => dest.EnclosureType, opt => opt.MapFrom(src => src.ENCLOSURE_TYPE.VALUE))
                .ForMember(dest => dest.EnclosureUUID, opt => opt.MapFrom(src => src.ENCLOSURE_UUID.VALUE))
                .ForMember(dest => dest.BayNumber, opt => opt.MapFrom(src => src.BAY.VALUE));
            });
        }
        #endregion

        #region Local Method(s)

        /// <summary>
        /// This method gets called once for each cmdlet in the pipeline when the pipeline starts executing
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is kept in a field so that EndCommand can reset the protocol through the
            // same object.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Validates a CMDLet record parameters and returns validation status in a tuple.
        /// This generally contains variable skipExecution and customContinueResultObject
        /// </summary>
        /// <param name="cmdletrecord">CmdletRecord object</param>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            // The record's Connection is looked up by the enum name of
            // CommonInputParameter.Connection and cast to a single Connection.
            Connection connection = cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            // The test lowercases the model and looks for "bl" anywhere in it. For example,
            // "ProLiant BL460c" becomes "proliant bl460c", which matches, so this block is
            // skipped. "ProLiant DL380" has no "bl" and enters the block.
            if (!connection.ServerModel.ToLower().Contains("bl"))
            {
                // The status is built from the connection's IP and hostname, with category
                // FeatureSupportability, a message loaded from the resource key, and type
                // INFORMATION.
                ReturnStatus returnResult = new ReturnStatus(connection.IP, connection.Hostname, new StatusInfo(StatusCategory.FeatureSupportability, ResourceStringHandler.GetString("MSG_RACKSETTING_BLSERVER_SUPPORTED"), null), StatusType.INFORMATION);
                // A non-matching model returns false, paired with the status object.
                return new Tuple<bool, object>(false, returnResult);
            }
            // A matching model returns true with no status object.
            return new Tuple<bool, object>(true, null);
        }

        /// <summary>
        /// Process the RIBCL Response to PowerShell objects
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // functionName is this method's name, found by reflection, and labels the log entries.
            string message, functionName = MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, functionName, "Begin", Logger.Level.INFO, cmdletRecord, false);
                object returnResult = null;

                // RIBCL is the only case. Any other ConnectionType leaves returnResult null, and
                // this method returns null after logging "End".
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
                // The exception message, the inner exception and the stack trace are placed on
                // separate labelled lines for the error log.
                message = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);
                // Only ex.Message goes into the rethrown exception; the full details are kept in
                // the log entry above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        #endregion

        #region IProcess Members
        // Deserializes the raw XML into GET_RACK_SETTINGS, creates a mapper from the shared
        // configuration, maps to RackSetting, then fills in the common properties.
        public RackSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            var rackSettingToMapper = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_RACK_SETTINGS>(rawRIBCLResponse);
            
            IMapper rackSettingMapper = this.mapperConfigRIBCL.CreateMapper();
            RackSetting rackSetting = rackSettingMapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_RACK_SETTINGS, RackSetting>(rackSettingToMapper);

            // The common properties come from the cmdlet record rather than from the XML reply.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, rackSetting);
            return rackSetting;
        }

        /// <summary>
        /// This method gets called once for each cmdlet in the pipeline when the pipeline stops executing
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Reverses the SetSecurityProctocol call made in BeginCommand, using the same manager
            // instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
    #endregion
}
