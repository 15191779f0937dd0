/*
 * Reads an iLO's remote syslog settings by deserializing, for each connection record, a RIBCL XML
 * response into GET_GLOBAL_SETTINGS and mapping it with AutoMapper onto a RemoteSyslog object that
 * carries the enabled flag, port and server address. The mapping configuration is built once in
 * the constructor, and each conversion creates a mapper from it. BeginCommand creates a
 * SecurityProtocolManager and applies its protocol setting, and EndCommand resets it through that
 * same instance, so EndCommand relies on BeginCommand having run first. Redfish connections get no
 * conversion and produce null output.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL.iLO4;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Get, "HPEiLORemoteSyslog", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLORemoteSyslog : CmdletBase, IProcessRIBCL<RemoteSyslog>
    {
        // Backing store for the Connection parameter; ProcessOutput does not read it but takes the
        // connection for each record from cmdletRecord.Parameters instead.
        private Connection[] m_Connection;
        // Assigned only in the constructor and never replaced; ConvertRIBCLResponse creates a
        // fresh mapper from it on every call.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Created in BeginCommand and used again in EndCommand, so it is null until BeginCommand
        // has run.
        private SecurityProtocolManager securityProtocolMgr;

        // Mandatory, bound at position 0 or from the pipeline by value or property name; a null or
        // empty array is rejected by validation.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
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

       
        // Matched case-insensitively against Object, RawRequest and RawResponse, and set to Object
        // when the caller omits it.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";

        public GetHPEiLORemoteSyslog()
        {
            // Each MapFrom unwraps the VALUE of one RIBCL element; MapFrom takes expressions,
            // which AutoMapper guards against a null element, so a missing setting leaves its
            // field at its default instead of throwing.
            this.mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_GLOBAL_SETTINGS, RemoteSyslog>()
                .ForMember(dest => dest.RemoteSyslogEnabled, opt => opt.MapFrom(src => src.REMOTE_SYSLOG_ENABLE.VALUE))
                .ForMember(dest => dest.RemoteSyslogPort, opt => opt.MapFrom(src => src.REMOTE_SYSLOG_PORT.VALUE))
                .ForMember(dest => dest.RemoteSyslogServer, opt => opt.MapFrom(src => src.REMOTE_SYSLOG_SERVER_ADDRESS.VALUE));
                // With null collections allowed, a null source collection maps to null rather than
                // to an empty collection.
                cfg.AllowNullCollections = true;
            });
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol change is made here once for the command, not per record, and is undone
            // in EndCommand.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The record's parameters hold one Connection under the
            // CommonInputParameter.Connection key, and its ConnectedVia and ConnectionType steer
            // the logging and the conversion below.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, String.Empty);
                // Stays null unless the RIBCL branch runs, so a Redfish connection or any other
                // connection type returns null.
                var parsedOutput = (object)null;               
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                        parsedOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        //Redfish object conversion is not supported
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, String.Empty);
                return parsedOutput;
            }
            catch (Exception ex)
            {
                // The full detail, including the inner exception and the stack trace, goes only to
                // the log; the exception rethrown below is built from the message alone.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // The XML text comes in as a parameter, which ProcessOutput supplies as the string form of
        // its output argument; a malformed document fails in the deserializer and is reported
        // through ProcessOutput's catch block.
        public RemoteSyslog ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper;
            var ribclResponseObject = XMLSerializer.Deserialize<GET_GLOBAL_SETTINGS>(rawRIBCLResponse);
            mapper = mapperConfigRIBCL.CreateMapper();
            var parsedObject = mapper.Map<RemoteSyslog>(ribclResponseObject);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, parsedObject);
            return parsedObject;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Uses the manager that BeginCommand created; without that earlier call this field is
            // null.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
