using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using System.Collections.Generic;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Common;
using AutoMapper;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response.Redfish;
using IMLInfo = DRARORO.iLO.Communication.Redfish.DataEntity.IMLInfo;
using DRARORO.iLO.Response;
using System.Reflection;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Get, "HPEiLOEventLog", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = System.Management.Automation.RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    public class GetHPEiLOEventLog : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.EventLogInfo>, IProcessRedfish<object>
    {

        private Response.Connection[] m_Connection;

        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
        {
            set { m_Connection = value; }
            get { return m_Connection; }
        }

        /// <summary>
        /// OutputType parameter.
        /// Valid values:
        ///     Object:
        ///     RawRequest:
        ///     RawResponse:
        /// </summary>
        string m_OutputType = "Object";

        /// <summary>
        /// OutputType parameter.
        /// Valid values:
        ///     Object:
        ///     RawRequest:
        ///     RawResponse:
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return this.m_OutputType; }
            set { this.m_OutputType = value; }
        }

        private readonly MapperConfiguration mapperConfigRIBCL;
        MapperConfiguration mapperConfigRedfish;
        private SecurityProtocolManager securityProtocolMgr;
        // Both mapper configurations are built once per cmdlet instance here and reused for every
        // record. In the RIBCL map, EventCode arrives as hexadecimal text and is parsed with base
        // 16, so "1A" becomes 26. Non-hex text throws a FormatException, and a value wider than 32
        // bits throws an OverflowException. Both end up in the catch block of ProcessOutput.
        public GetHPEiLOEventLog()
            : base()
        {

            // Initialize mapper configuration.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {

                // Create map for EventLogInfo.
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.EventLogInfo, DRARORO.iLO.Response.RIBCL.EventLogInfo>();

                // Create map for Event type.                
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.Event, DRARORO.iLO.Response.RIBCL.LogEntry>()
                    .ForMember(dest => dest.Count, opt => opt.MapFrom(src => src.Count))
                    .ForMember(dest => dest.EventCode, opt => opt.MapFrom(src => Convert.ToInt32(src.EventCode, 16)));

                // Allow null values for collection type properties. 
                // By default, AutoMapper uses empty collections for null values. This can be used to set all null collections to null.
                cfg.AllowNullCollections = true;

            });

            // In the Redfish map, MapFrom expressions are null-propagated by AutoMapper, so a
            // missing Oem or Draroro object yields a default value. ResolveUsing lambdas run as
            // written, so Count, LearnMoreLink, Identifier and SubmitStatus throw if Oem or
            // Draroro is null. With AllowNullCollections, a null IML list stays null in EventLog
            // instead of becoming an empty list.
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {

                // Create map for IMLInfo.
                cfg.CreateMap<IMLInfo, DRARORO.iLO.Response.Redfish.EventLogInfo>()
                    .ForMember(dest => dest.Description, opt => opt.ResolveUsing(src => src.Description))
                    .ForMember(dest => dest.EventLog, opt => opt.MapFrom(src => src.IML));

                // Create map for IML type.
                cfg.CreateMap<Communication.Redfish.DataEntity.IML, DRARORO.iLO.Response.Redfish.LogEntry>()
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

                // Allow null values for collection type properties. 
                // By default, AutoMapper uses empty collections for null values. This can be used to set all null collections to null.
                cfg.AllowNullCollections = true;


            });



        }
        /// <summary>
        /// <para type="description"> This method is called once for each cmdlet in the pipeline when the pipeline starts executing.
        /// </para>
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is set once when the pipeline starts, before any record is
            // sent. EndCommand resets it, so the two calls must stay paired.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }


        // This runs once per connection record. The record's ConnectionType decides how the reply
        // is parsed.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodInfo.GetCurrentMethod().Name;

            // Retrieve the connection related information.
            var connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            // Declare an object to hold the final output to be returned.
            object returnValue = null;
            try
            {

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                // There is no default branch, so a connection type other than RIBCL or Redfish
                // returns null without an error.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:

                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For RIBCL the reply is the raw XML text passed in as output. It must
                        // deserialize into the RIBCL EventLogInfo entity.
                        returnValue = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:

                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // The Redfish path ignores the output argument. It reads the JSON from the
                        // record's custom data instead.
                        returnValue = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return returnValue;

            }
            catch (Exception exception)
            {

                // This joins the message, inner exception and stack trace on separate lines for
                // the error log. Only the message goes into the rethrown exception.
                string errorMessage = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}" + "InnerException:{2}." + "{0}" + "StackTrace:{3}"
                   , Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errorMessage);
                // The original exception is replaced by one built from its message and the
                // connection, so its type and stack trace are not rethrown.
                throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
            }


        }


        /// <summary>
        /// <para type="description"> This method convert RIBCL response to its respective output object. </para>
        /// <para type="description"> This method prepares the output object and populates the related properties with required common properties. </para>
        /// </summary>
        /// <param name="cmdletRecord"> CmdletRecord object.</param>
        /// <param name="rawRIBCLResponse"> Raw response received after sending RIBCL command. </param>
        /// <returns> Output object with populated properties. </returns>
        public DRARORO.iLO.Response.RIBCL.EventLogInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {

            // Malformed XML fails here, before any mapping takes place.
            DRARORO.iLO.Communication.RIBCL.DataEntity.EventLogInfo ribclEventLogInfo = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.EventLogInfo>(rawRIBCLResponse);

            IMapper mapperRIBCL;
            // A mapper is created from the shared configuration on each call. The configuration
            // itself is not rebuilt.
            mapperRIBCL = mapperConfigRIBCL.CreateMapper();

            var eventLogInfo = mapperRIBCL.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.EventLogInfo, DRARORO.iLO.Response.RIBCL.EventLogInfo>(ribclEventLogInfo);
            // Common properties are filled in after mapping, so mapped values cannot overwrite
            // them.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, eventLogInfo);

            return eventLogInfo;
        }

        /// <summary>
        /// <para type="description"> This method convert Redfish response to its respective output object. </para>
        /// <para type="description"> This method prepares the output object and populates the related properties with required common properties. </para>
        /// </summary>
        /// <param name="cmdletRecord"> CmdletRecord object.</param>
        /// <returns> Output object with populated properties. </returns>
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            object output = null;
            IMapper mapperRedfish;


            // The JSON reply is stored under the SingleJSONResponseTypeMapper key. The indexer
            // throws if that entry is missing for this record.
            var customTypeMapper = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            mapperRedfish = mapperConfigRedfish.CreateMapper();

            // The stored value's ToString() must produce JSON shaped like IMLInfo. A null result
            // from deserialization is passed on to the mapper.
            var imlInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<IMLInfo>(customTypeMapper.ToString());
            output = mapperRedfish.Map<IMLInfo, DRARORO.iLO.Response.Redfish.EventLogInfo>(imlInfo);

            // This is called after mapping for the same reason as on the RIBCL path.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, output);

            return output;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This undoes the protocol change made in BeginCommand. It relies on BeginCommand
            // having created securityProtocolMgr.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
