/*
 * Reads SNMP power alert threshold settings from iLO connections as a PowerShell Get cmdlet,
 * turning each RIBCL XML reply into an SNMPPowerAlertThreshold object. The constructor builds one
 * AutoMapper configuration that flattens the nested PWRALERT element into three flat properties.
 * BeginCommand creates the security protocol manager that EndCommand later resets, so EndCommand
 * needs BeginCommand to have run first on the same instance. ProcessOutput takes the connection
 * from each CmdletRecord, logs, and passes the raw reply text to ConvertRIBCLResponse, which
 * deserializes it, maps it and fills in the common properties.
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
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOSNMPPowerAlertThreshold", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOSNMPPowerAlertThreshold : CmdletBase, IProcessRIBCL<SNMPPowerAlertThreshold>
    {
        private Connection[] m_Connection;
        private readonly MapperConfiguration mapperConfigRIBCL;
        private SecurityProtocolManager securityProtocolMgr;

        // Connections can come from the pipeline either as whole objects or through a property
        // named Connection; ValidateNotNullOrEmpty rejects a null or empty array before the cmdlet
        // body runs.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return this.m_Connection; }
            set { this.m_Connection = value; }
        }

        string m_OutputType = "Object";
        // Only Object, RawRequest or RawResponse are accepted, in any letter case, and the field
        // keeps Object when the parameter is not given.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false,
                               ValueFromPipeline = false,
                               ValueFromPipelineByPropertyName = false,
                               ValueFromRemainingArguments = false
                   )
        ]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }

        public GetHPEiLOSNMPPowerAlertThreshold()
        {
            // The configuration is built once per cmdlet instance and shared by every
            // ConvertRIBCLResponse call.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_PWREG, SNMPPowerAlertThreshold>()
                .ForMember(dest => dest.PowerAlertType, opt => opt.MapFrom(src => src.PWRALERT.TYPE))
                .ForMember(dest => dest.PowerAlertThreshold, opt => opt.MapFrom(src => src.PWRALERT.THRESHOLD))
                .ForMember(dest => dest.PowerAlertDuration, opt => opt.MapFrom(src => src.PWRALERT.DURATION));
                // Null source collections map to null instead of being replaced with empty
                // collections.
                cfg.AllowNullCollections = true;
            });
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            var conn = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false);
                object response = null;
                // Only RIBCL connections are converted; any other ConnectionType leaves response
                // null, so null is returned after the End log entry.
                switch (conn.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // If output is null, ToString throws here and the exception is handled by
                        // the catch below.
                        response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false);
                return response;
            }
            catch (Exception exc)
            {
                // The log text puts the message, inner exception and stack trace on separate
                // lines, but only exc.Message is carried into the exception rethrown below.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exc.Message, exc.InnerException, exc.StackTrace);
                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(conn.ConnectedVia, exc.Message);
            }
        }

        public SNMPPowerAlertThreshold ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Parses the reply text into the GET_PWREG entity that the constructor's map reads
            // from.
            GET_PWREG serData = XMLSerializer.Deserialize<GET_PWREG>(rawRIBCLResponse);
            // Apply AutoMapper
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            // A new mapper is created from the shared configuration on each call; the three
            // PowerAlert properties come from PWRALERT's TYPE, THRESHOLD and DURATION.
            SNMPPowerAlertThreshold respData = mapper.Map<GET_PWREG, SNMPPowerAlertThreshold>(serData);

            // Assign or Populate Common Property.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, respData);
            return respData;
        }
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Uses the manager created in BeginCommand; if BeginCommand has not run, this field is
            // null and the call throws.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
