/*
 * Retrieves an iLO Integrated Management Log and turns each connection's reply into a PowerShell
 * output object. BeginCommand sets the security protocol through a SecurityProtocolManager, and
 * EndCommand resets it through the same instance, so BeginCommand must run first. For each record,
 * ProcessOutput switches on the connection type. RIBCL replies arrive as an XML string in the
 * output argument, while Redfish replies are read as JSON from the record's CustomData. Both paths
 * map the parsed data with an AutoMapper configuration built once in the constructor, and then
 * fill in the common connection properties.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// PowerShell exposes this class as Get-HPEiLOIML. It implements the RIBCL and Redfish
    /// processing interfaces through ConvertRIBCLResponse and ConvertRedfishResponse.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOIML")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOIML : CmdletBase, IProcessRIBCL<Response.RIBCL.IMLInfo>, IProcessRedfish<Response.Redfish.IMLInfo>
    {
        Response.Connection[] m_Connection;
        // Built once per cmdlet instance in the constructor; each conversion creates a mapper from
        // it.
        private MapperConfiguration mapperConfigRIBCL;
        private MapperConfiguration mapperConfigRedfish;
        // Assigned only in BeginCommand and used again in EndCommand to undo the change.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        ///     iLO connection info
        ///     <remarks>ValueFromPipeline=$true, ValidateNotNullOrEmpty, OverrideForce=$false, ParameterArrayHandler=Replicate</remarks>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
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

        // Defaults to Object; ValidateSet accepts the three names in any letter case, so
        // "rawresponse" passes validation.
        string m_OutputType = "Object";
        /// <summary>
        ///     Specify the type to be outputted as: Object, RawRequest or RawResponse.
        ///     <remarks>ValidateNotNullOrEmpty, ValidateSet, OverrideForce=$false, ParameterArrayHandler=CmdletGlobal</remarks>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType {
            get {
                return m_OutputType;
            }
            set {
                m_OutputType = value;
            }
        }

        public GetHPEiLOIML()
        {
            // RIBCL mapping: IMLList copies to IMLInfo by matching member names, and each IMLEvent
            // becomes an IMLLogEntry.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Communication.RIBCL.DataEntity.IMLList, Response.RIBCL.IMLInfo>();
                // Class and EventCode arrive as hexadecimal text and are parsed in base 16, for
                // example "1F" gives 31 and "0x1F" also gives 31. A null string gives 0, and text
                // that is not hex throws while mapping, which reaches the catch in ProcessOutput.
                cfg.CreateMap<Communication.RIBCL.DataEntity.IMLEvent, Response.RIBCL.IMLLogEntry>()
                            .ForMember(dest => dest.Class, opt => opt.MapFrom(src => Convert.ToInt32(src.Class, 16)))
                            .ForMember(dest => dest.EventCode, opt => opt.MapFrom(src => Convert.ToInt32(src.EventCode, 16)));
                // With this set, a null source collection maps to null rather than to an empty
                // collection.
                cfg.AllowNullCollections = true;
            });
            mapperConfigRedfish = new MapperConfiguration(cfg => {
                // The source's IML collection feeds IMLLog, because the names differ and would not
                // match by convention.
                cfg.CreateMap<Communication.Redfish.DataEntity.IMLInfo, Response.Redfish.IMLInfo>()
                    .ForMember(dest => dest.Description, opt => opt.ResolveUsing(src => src.Description))
                    .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                    .ForMember(dest => dest.IMLLog, opt => opt.MapFrom(src => src.IML));

                // Each JSON log entry is flattened into one LogEntry. The vendor fields nested
                // under Oem.Draroro are lifted to the top level next to the standard fields.
                cfg.CreateMap<Communication.Redfish.DataEntity.IML, Response.Redfish.LogEntry>()
                    .ForMember(dest => dest.Id, opt => opt.ResolveUsing(src => src.Id))
                    .ForMember(dest => dest.Categories, opt => opt.MapFrom(src => src.Oem.Draroro.Categories))
                    .ForMember(dest => dest.Class, opt => opt.MapFrom(src => src.Oem.Draroro.Class))
                    .ForMember(dest => dest.Count, opt => opt.ResolveUsing(src => src.Oem.Draroro.Count))
                    .ForMember(dest => dest.Created, opt => opt.MapFrom(src => src.Created))
                    .ForMember(dest => dest.Destination, opt => opt.MapFrom(src => src.Oem.Draroro.Destination))
                    .ForMember(dest => dest.EntryType, opt => opt.ResolveUsing(src => src.EntryType))
                    .ForMember(dest => dest.EventCode, opt => opt.MapFrom(src => src.Oem.Draroro.Code))
                    .ForMember(dest => dest.EventNumber, opt => opt.MapFrom(src => src.Oem.Draroro.EventNumber))
                    .ForMember(dest => dest.LearnMoreLink, opt => opt.ResolveUsing(src => src.Oem.Draroro.LearnMoreLink))
                    .ForMember(dest => dest.Message, opt => opt.MapFrom(src => src.Message))
                    .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                    .ForMember(dest => dest.OemRecordFormat, opt => opt.ResolveUsing(src => src.OemRecordFormat))
                    .ForMember(dest => dest.RecommendedAction, opt => opt.MapFrom(src => src.Oem.Draroro.RecommendedAction))
                    .ForMember(dest => dest.Repaired, opt => opt.MapFrom(src => src.Oem.Draroro.Repaired))
                    .ForMember(dest => dest.Severity, opt => opt.ResolveUsing(src => src.Severity))
                    .ForMember(dest => dest.Identifier, opt => opt.ResolveUsing(src => src.Oem.Draroro.Identifier))
                    .ForMember(dest => dest.SubmitStatus, opt => opt.ResolveUsing(src => src.Oem.Draroro.SubmitStatus))
                    .ForMember(dest => dest.Updated, opt => opt.MapFrom(src => src.Oem.Draroro.Updated));
                // As in the RIBCL configuration, a missing log array stays null in the output.
                cfg.AllowNullCollections = true;
            });
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // The process-wide protocol setting changes here for the whole batch of records,
            // before any record is processed.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // Resolves to "ProcessOutput" and is used only as the tag in the log messages.
            string functionName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The connection for this record is looked up by the parameter name Connection, and
            // its ConnectionType selects the conversion path below.
            Response.Connection currConnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object result = null;

            try
            {
                ErrorHandler.LogMessage(currConnection.ConnectedVia, functionName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord);
                // A connection type other than RIBCL or Redfish skips both cases, leaving result
                // null, so the cmdlet returns null for that record.
                switch (currConnection.ConnectionType)
                {
                    case Communication.CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(currConnection.ConnectedVia, functionName, "Converting RIBCL response to its respective output object.", Framework.Logging.Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                        // For RIBCL the raw XML reply is the output object itself, so it is passed
                        // on as a string.
                        result = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case Communication.CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(currConnection.ConnectedVia, functionName, "Converting JSON response to its respective output object.", Framework.Logging.Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                        // The Redfish path ignores the output argument and reads the reply from
                        // the record's custom data instead.
                        result = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(currConnection.ConnectedVia, functionName, "End", Framework.Logging.Logger.Level.INFO, cmdletRecord);
                return result;

            }
            catch (Exception ex)
            {
                // Collects the message, inner exception and stack trace, each on its own line, so
                // the log keeps details that the rethrown exception loses.
                string logMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);

                ErrorHandler.LogMessage(currConnection.ConnectedVia, String.Empty, String.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, errorMessage: logMsg);
                // The caller receives a new exception built from the connection and the message
                // only, and the original stack trace is kept only in the log entry above.
                throw ErrorHandler.GetException(currConnection.ConnectedVia, ex.Message);
            }
        }

        public Response.RIBCL.IMLInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The XML text is deserialized straight into the IMLList entity, whose event codes are
            // still hex strings at this point.
            Communication.RIBCL.DataEntity.IMLList outObj = XMLSerializer.Deserialize<Communication.RIBCL.DataEntity.IMLList>(rawRIBCLResponse);

            //Converting RIBCLResponse to Cmdlet Output Object using Automapper
            IMapper mapperRIBCL = mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.IMLInfo cmdletOuputObj = mapperRIBCL.Map<Communication.RIBCL.DataEntity.IMLList, Response.RIBCL.IMLInfo>(outObj);

            //Calling common operation of Setting Connected to and ConnectedPort property in all cmdlets output object
            ProcessResponse.PopulateCommonProperty(cmdletRecord, cmdletOuputObj);
            // Returns the mapped log with the connection details filled in.
            return cmdletOuputObj;
        }

        public Response.Redfish.IMLInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The JSON for this record is stored under the SingleJSONResponseTypeMapper key, and
            // ToString below yields the JSON text that Json.NET parses.
            object singleresponseJSON = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            //Converting JSON Response to Cmdlet Output Object using Automapper
            IMapper mapperRedfish = mapperConfigRedfish.CreateMapper();
            // Json.NET builds the entity from that text, with the vendor fields still nested under
            // Oem.Draroro until the mapping flattens them.
            var RawResponse = JsonConvert.DeserializeObject<Communication.Redfish.DataEntity.IMLInfo>((singleresponseJSON).ToString());
            Response.Redfish.IMLInfo cmdletOuput = mapperRedfish.Map<Communication.Redfish.DataEntity.IMLInfo, Response.Redfish.IMLInfo>(RawResponse);

            //Calling common operation of Setting Connected to and ConnectedPort property in all cmdlets output obj
            ProcessResponse.PopulateCommonProperty(cmdletRecord, cmdletOuput);
            // Returns the flattened Redfish log with the connection details filled in.
            return cmdletOuput;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol setting changed in BeginCommand, using the manager created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
