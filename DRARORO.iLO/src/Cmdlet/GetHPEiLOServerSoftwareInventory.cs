/*
 * Retrieves the server's software inventory over Redfish and turns the device's firmware inventory
 * JSON into ServerSoftwareInventory objects. The constructor builds one AutoMapper configuration,
 * which ConvertRedfishResponse then reuses for every record. BeginCommand creates the security
 * protocol manager and EndCommand resets it, so BeginCommand must run first. For each Redfish
 * connection, ValidateCmdletRecord first calls CheckAMSData, which reads the ComputerSystem
 * resource and can reject the record with an error status. ProcessOutput then deserializes the
 * JSON held in the record's CustomData and maps it into the output object.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Net;

using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.Data.iLOConnector;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;

using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Get-HPEiLOServerSoftwareInventory
    /// </summary>
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletAttribute(VerbsCommon.Get,
        "HPEiLOServerSoftwareInventory",
        ConfirmImpact = ConfirmImpact.None,
        RemotingCapability = RemotingCapability.None,
        SupportsPaging = false,
        SupportsShouldProcess = false,
        SupportsTransactions = false
        )]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { nameof(CmdletParameter.TargetSetIdentifier.Connection) })]
    public class GetHPEiLOServerSoftwareInventory : CmdletBase, IProcessRedfish<ServerSoftwareInventory>
    {
        /// <summary>
        /// The target Connection
        /// </summary>
        private Connection[] m_Connection = null;
        /// <summary>
        /// Mapping configuration for the Redfish response.
        /// </summary>
        private readonly MapperConfiguration mapperConfigRedfish;
        /// <summary>
        /// Security protocol manager.
        /// </summary>
        private SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        /// Gets or sets the Connection.
        /// </summary>
        /// <value>
        /// The Connection.
        /// </value>
        [Parameter(
            Mandatory = true,
            ValueFromPipeline = true,
            Position = 0,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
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
        /// <summary>
        /// OutputType to be specify *
        /// </summary>
        private string m_OutputType = CmdletOutputType.Object;
        /// <summary>
        /// Gets or sets the output type.
        /// </summary>
        /// <value>
        /// The output type.
        /// </value>
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(CmdletOutputType.Object, CmdletOutputType.RawRequest, CmdletOutputType.RawResponse, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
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

        // Resource type name passed to Utility.GetODataIdFromResourceDirectory in CheckAMSData to
        // find the resource whose Oem health data is read.
        private string ODataType = "ComputerSystem";

        /// <summary>
        /// Initializes a new instance of the <see cref="GetHPEiLOServerSoftwareInventory"/> class.
        /// </summary>
        public GetHPEiLOServerSoftwareInventory()
        {
            // The mapping is configured once per cmdlet instance and kept in mapperConfigRedfish,
            // so per-record conversion only creates a mapper from it.
            MapperConfigurationExpression cfg = new MapperConfigurationExpression();
            // The top-level map turns the FirmwareInformation collection into ServerSoftwareInfo;
            // each element is converted by the FirmwareInformation map declared next.
            cfg.CreateMap<FirmwareInventory, ServerSoftwareInventory>()
               .ForMember(dest => dest.ServerSoftwareInfo, opt =>
         {
             opt.MapFrom(src => src.FirmwareInformation);
         })
                     ;

            // Name and Version are renamed copies of FirmwareName and FirmwareVersion, while the
            // four device fields are read from the nested Oem.Draroro object of each element.
            cfg.CreateMap<Communication.Redfish.DataEntity.FirmwareInformation, ServerSoftwareInfo>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.FirmwareName))
                .ForMember(dest => dest.Version, opt => opt.MapFrom(src => src.FirmwareVersion))
                .ForMember(dest => dest.DeviceContext, opt =>
                 {
                     opt.MapFrom(src => src.Oem.Draroro.Location);
                 })
                .ForMember(dest => dest.DeviceClass, opt =>
                {
                    opt.MapFrom(src => src.Oem.Draroro.DeviceClass);
                })
                .ForMember(dest => dest.DeviceInstance, opt =>
                {
                    opt.MapFrom(src => src.Oem.Draroro.DeviceInstance);
                })
                .ForMember(dest => dest.Targets, opt =>
                {
                    opt.MapFrom(src => src.Oem.Draroro.Targets);
                })
                ;

            // With this setting, a null source collection maps to null instead of an empty
            // collection, so a FirmwareInformation missing from the JSON leaves ServerSoftwareInfo
            // null.
            cfg.AllowNullCollections = true;

            // Readonly after construction; every ConvertRedfishResponse call shares this
            // configuration.
            mapperConfigRedfish = new MapperConfiguration(cfg);
        }

        /// <summary>
        /// Begins the command.
        /// </summary>
        /// <param name="lstCmdletRecord">The LST cmdlet record.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This instance is stored so EndCommand can reset the protocol set here; EndCommand
            // depends on BeginCommand having run.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Validates the cmdlet record.
        /// </summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The connection is looked up in the record's parameters by the
            // TargetSetIdentifier.Connection key.
            Connection con = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;

            bool result = true;
            object validResponseObject = null;

            try
            {
                ErrorHandler.LogMessage(con.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                CommunicationProtocolType connectionType = con.ConnectionType;

                // Only Redfish connections get the AMS check; any other type passes validation
                // with (true, null).
                switch (connectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        // Check if AMS is installed on the server.
                        Tuple<bool, object> valRes = CheckAMSData(cmdletRecord);
                        // A false result marks the record invalid, and Item2 carries the
                        // ReturnStatus error built in CheckAMSData.
                        result = valRes.Item1;
                        validResponseObject = valRes.Item2;
                        break;

                    default:
                        break;
                }

                ErrorHandler.LogMessage(con.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return new Tuple<bool, object>(result, validResponseObject);

            }
            catch (Exception ex)
            {
                // The log gets the message, inner exception and stack trace at ERROR level, but
                // the exception rethrown through ErrorHandler carries only the message.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(con.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);

                throw ErrorHandler.GetException(con.ConnectedVia, ex.Message);

            }
        }

        // Returns (false, error ReturnStatus) only when the GET succeeds with 200 and the AMS
        // health value equals "Unavailable", ignoring case; a missing value, any other value or a
        // non-OK status gives (true, null). A missing resource id throws instead.
        private Tuple<bool, object> CheckAMSData(CmdletRecord cmdletRecord)
        {
            //Check AMS Data
            //Check Enabled/Disabled

            //Return 
            //false => If AMS Not Installed/Enabled
            // TRUE => If AMS if Installed/Enabled: True

            bool result = true;
            // Stays null on every passing path; it is only set when the record is rejected.
            ReturnStatus response = null;

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection con = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            ErrorHandler.LogMessage(con.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

            // ValidateCmdletRecord calls this only for Redfish connections, and its Session is
            // used for the request below.
            RedfishConnection tempCon = con as RedfishConnection;
            //send request
            List<RISRequest> requests = new List<RISRequest>();

            // This connector is used only for the resource directory lookup; the GET goes through
            // a second connector below.
            RISConnector conn = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());

            ErrorHandler.LogMessage(con.ConnectedVia, methodName, "Getting AMS setting.", Logger.Level.INFO, cmdletRecord, false, "");
            string odataId = Utility.GetODataIdFromResourceDirectory(conn, tempCon, ODataType, string.Empty, null);
            // A missing id throws; because ValidateCmdletRecord calls this inside its try, the
            // error is logged there and rethrown.
            if (string.IsNullOrEmpty(odataId))
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }

            // Only one request is queued, so responses[0] is its response.
            requests.Add(new RISRequest(tempCon.Session, odataId, HttpMethodType.GET, TargetURLType.ODataId));

            RISConnector risConnector = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());
            List<RISResponse> responses = risConnector.SendRequest(requests, ExecutionContext.ZeroOutBizLogic);

            // Any non-OK status skips the health check and leaves result true, so validation
            // passes.
            if (responses[0].HttpStatusCode == HttpStatusCode.OK)
            {
                ErrorHandler.LogMessage(con.ConnectedVia, methodName, "Retrieved AMS setting.", Logger.Level.INFO, cmdletRecord, false, "");
                string responseContent = responses[0].ResponseData;

                // SelectToken returns null when any path segment is absent. For example,
                // {"Oem":{"Draroro":{"AggregateHealthStatus":{"AgentlessManagementService":"Unavailable"}}}}
                // yields the string token "Unavailable", which leads to rejection below.
                JToken Oem = JObject.Parse(responseContent).SelectToken("['Oem'].['Draroro'].['AggregateHealthStatus'].['AgentlessManagementService']");

                //'Health' : 'Unavailable'
                if (Oem != null && Oem.ToString().Equals("Unavailable", StringComparison.InvariantCultureIgnoreCase))
                {
                    //Generate the Error
                    StatusInfo statusinfo = new StatusInfo(StatusCategory.General,
                                                           ResourceStringHandler.GetString("MSG_AMS_UNAVAILABLE"),
                                                           null);
                    // The error status is tied to the connection's IP and hostname, and its
                    // message comes from the MSG_AMS_UNAVAILABLE resource string.
                    response = new ReturnStatus(con.IP, con.Hostname,
                                              statusinfo,
                                              StatusType.ERROR);

                    result = false;
                }
            }
            ErrorHandler.LogMessage(con.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");

            return new Tuple<bool, object>(result, response);
        }
        /// <summary>
        /// Processes the output.
        /// </summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection con = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(con.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                object response = null;

                CommunicationProtocolType connectionType = con.ConnectionType;

                // Non-Redfish connections fall through with response still null, so null is
                // returned.
                switch (connectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(con.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // Conversion reads the JSON stored in the record's CustomData, not the
                        // output argument.
                        response = ConvertRedfishResponse(cmdletRecord);
                        break;
                    default:
                        break;
                }

                ErrorHandler.LogMessage(con.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return response;
            }
            catch (Exception ex)
            {
                // As in ValidateCmdletRecord, full details go to the log and only the message is
                // rethrown.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(con.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);

                throw ErrorHandler.GetException(con.ConnectedVia, ex.Message);

            }
        }

        /// <summary>
        /// Converts the redfish response.
        /// </summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        /// <returns></returns>
        public ServerSoftwareInventory ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            //Collect Output from CustomData
            string srcJSONResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            // The JSON stored under SingleJSONResponseTypeMapper is deserialized into
            // FirmwareInventory. A mapper is then created from the shared configuration and maps
            // it to ServerSoftwareInventory. PopulateCommonProperty then fills in the properties
            // shared by all outputs from the record.
            FirmwareInventory fwInventory = JsonConvert.DeserializeObject<FirmwareInventory>(srcJSONResponse);

            //This will prepare the Mapping configuration
            IMapper iMapper = mapperConfigRedfish.CreateMapper();

            // Perform conversion
            ServerSoftwareInventory targetobj = iMapper.Map<FirmwareInventory, ServerSoftwareInventory>(fwInventory);

            // This will populate common Property.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, targetobj);
            return targetobj;

        }

        /// <summary>
        /// Ends the command.
        /// </summary>
        /// <param name="lstCmdletRecord">The LST cmdlet record.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol applied in BeginCommand through the same manager instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
