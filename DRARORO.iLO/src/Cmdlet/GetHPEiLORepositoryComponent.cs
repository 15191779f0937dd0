/*
 * Lists the components held in an iLO's repository by reading, for each connection record, a
 * Redfish JSON response stored in the record's custom data. The JSON is deserialized into
 * DraroroComponentCollection, and AutoMapper turns it into a RepositoryComponent with the
 * component count, the total and free sizes, and one RepositoryComponentInformation per member.
 * The mapping configuration is built once in the constructor and a mapper is created from it for
 * each conversion. BeginCommand creates a SecurityProtocolManager and applies its protocol
 * setting, and EndCommand resets it through that instance. RIBCL connections get no conversion and
 * yield null.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using AutoMapper;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Get, "HPEiLORepositoryComponent", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLORepositoryComponent : CmdletBase, IProcessRedfish<RepositoryComponent>
    {
        // Backing store for the Connection parameter; ProcessOutput takes each record's connection
        // from cmdletRecord.Parameters rather than from this field.
        private Connection[] m_Connection;
        // Assigned in the constructor only; ConvertRedfishResponse creates a mapper from it on
        // every call.
        private MapperConfiguration mapperConfigRedfish;
        // Null until BeginCommand runs, and EndCommand depends on it being set by then.
        private SecurityProtocolManager securityProtocolMgr;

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

        // Case-insensitive choice among Object, RawRequest and RawResponse, defaulting to Object;
        // an explicit empty value is rejected by the NotNullOrEmpty check.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        public string OutputType { get; set; } = "Object";

        public GetHPEiLORepositoryComponent()
        {
            this.mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Count, total and free space come from the Oem.Draroro block and the component
                // list from Members; ResolveUsing runs these lambdas directly, so a missing Oem or
                // Draroro block throws instead of leaving the fields empty.
                cfg.CreateMap<DraroroComponentCollection, RepositoryComponent>()
                .ForMember(dest => dest.ComponentCount, opt => opt.ResolveUsing(src => src.Oem.Draroro.ComponentCount))
                .ForMember(dest => dest.RepositoryComponentInformation, opt => opt.ResolveUsing(src => src.Members))
                .ForMember(dest => dest.TotalSizeBytes, opt => opt.ResolveUsing(src => src.Oem.Draroro.TotalSizeBytes))
                .ForMember(dest => dest.FreeSizeBytes, opt => opt.ResolveUsing(src => src.Oem.Draroro.FreeSizeBytes));
                
                // Other members copy across by matching names, and Name lands in TaskName; for
                // example, a Members list with two entries becomes two
                // RepositoryComponentInformation items, each with its Name as TaskName.
                cfg.CreateMap<RepositoryComponentInfoMember, RepositoryComponentInformation>()
                .ForMember(dest => dest.TaskName, opt => opt.ResolveUsing(src => src.Name));
                
                // A null Members list therefore stays null instead of becoming an empty list.
                cfg.AllowNullCollections = true;
            });
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, String.Empty);
                // Only the Redfish branch assigns this, so a RIBCL connection returns null.
                var parsedOutput = (object)null;
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        //No support for RIBCL
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, String.Empty);
                        // This path ignores the output argument and reads the JSON that was saved
                        // in the record's custom data.
                        parsedOutput = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, String.Empty);
                return parsedOutput;
            }
            catch (Exception ex)
            {
                // Only the message reaches the rethrown exception; the inner exception and the
                // stack trace are kept in the log entry alone.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Takes the JSON text from CustomData under the SingleJSONResponseTypeMapper key, converts
        // it with ToString, deserializes it with Newtonsoft and maps the result onto
        // RepositoryComponent.
        public RepositoryComponent ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper;
            var jsonResponseString = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            mapper = mapperConfigRedfish.CreateMapper();
            // Malformed JSON throws here, and ProcessOutput logs the failure and rethrows it as
            // its own exception.
            var ribclResponseObject = JsonConvert.DeserializeObject<DraroroComponentCollection>(jsonResponseString.ToString());
            var parsedObject = mapper.Map<RepositoryComponent>(ribclResponseObject);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, parsedObject);
            return parsedObject;
        }
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol setting that BeginCommand applied, using the same manager
            // instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
