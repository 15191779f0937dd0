using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using AutoMapper;
using Newtonsoft.Json;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using RibclDataEntity= DRARORO.iLO.Communication.RIBCL.DataEntity;
using RedfishDataEntity = DRARORO.iLO.Communication.Redfish.DataEntity;
using RibclResponse = DRARORO.iLO.Response.RIBCL;
using RedfishResponse = DRARORO.iLO.Response.Redfish;
using System.Reflection;
using DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Retrieves virtual media information for the selected devices.
    /// </summary>
    #region cmdletAttribute
    [Cmdlet(VerbsCommon.Get, "HPEiLOVirtualMediaStatus")]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    #endregion
    public class GetHPEiLOVirtualMediaStatus : CmdletBase, IProcessRIBCL<object>, IProcessRedfish<object>
    {
        #region Constants

        // XML Tags for RIBCL response
        private const string VMTag = "<GET_ALL_VM_STATUS>{0}</GET_ALL_VM_STATUS>";
        private const string cmdletName = "Get-VirtualMediaDeviceStatus";
        #endregion

        #region Local Variables

        //Command line parameter
        private iLO.Response.Connection[] m_Connection;
        private string[] m_Device;
        private string m_OutputType = "Object";

        //RIBCL and Rediish AutoMapper
        MapperConfiguration mapperConfigRIBCL;
        MapperConfiguration mapperConfigRedfish;

        //SecurityProtocolManager
        SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region API

        #region Command line parameters

        /// <summary>
        /// Specifies the objects containing the connection details to iLO with which the powershell library communicates.
        /// The library uses various communcation protocols (RIBCL over XML, Redfish, etc.) to communicate with iLO through the connection object.
        /// Use Connect-HPEiLO or Connect-HPEiLOIA cmdlets to establish connection to the iLO and generate connection object.
        /// Mandatory:  True
        /// Position:   0
        /// Accepted values:    Connection object / Array of connection objects
        /// </summary>
        #region cmdletparameter
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        #endregion
        public iLO.Response.Connection[] Connection
        {
            set { m_Connection = value; }
            get { return m_Connection; }
        }

        /// <summary>
        /// Specifies the virtual media devices for which the status is required. Valid input values are
        ///     CD
        ///     Floppy
        ///     USBStick
        ///     DVD
        /// Mandatory:  False
        /// Position:   Named
        /// Accepted values:    CD / Floppy / USBStick / DVD
        /// </summary>
        #region cmdletparameter
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("CD", "Floppy", "USBStick", "DVD", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        #endregion
        public string[] Device
        {
            set { m_Device = value; }
            get { return m_Device; }
        }


        /// <summary>
        /// Specifies the type of response data. Use this parameter to override the type of response returned by the cmdlet. 
        /// Mandatory:  False
        /// Position:   Named
        /// Accepted values:    Object / RawRequest / RawResponse
        /// </summary>
        #region cmdletparameter
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        #endregion
        public string OutputType
        {
            set { m_OutputType = value; }
            get { return m_OutputType; }
        }

        #endregion Command line parameters
        #endregion API

        #region Constructor
        // Both mapper configurations are built once per cmdlet instance and reused for every
        // connection processed by this command; each conversion only creates a lightweight mapper
        // from them.
        public GetHPEiLOVirtualMediaStatus()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // The RIBCL entity carries a single device name, while the output types expose an
                // array, so the name is wrapped in a one-element array, e.g. "CD" becomes { "CD"
                // }.
                cfg.CreateMap<GET_VM_STATUS, RibclResponse.VirtualMediaDetail>()
                    .ForMember(dest => dest.Device, opt => opt.MapFrom(origin => new string[] { origin.Device }));
                cfg.CreateMap<GET_VM_STATUS, RibclResponse.VirtualMediaInfo>()
                    .ForMember(dest => dest.Device, opt => opt.MapFrom(origin => new string[] { origin.Device }));
                cfg.CreateMap<RibclDataEntity.VirtualMediaAllStatus, RibclResponse.VirtualMediaStatus>();

                // With null collections allowed, a missing list in the source stays null in the
                // output instead of being replaced by an empty collection.
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // The boot option is read through Oem.Draroro, so a response without that vendor
                // block makes this member mapping fail for the record.
                cfg.CreateMap<RedfishDataEntity.VirtualMedia, RedfishResponse.VirtualMediaInfo>()
                    .ForMember(dest => dest.VMBootOption, opt => opt.MapFrom(src => src.Oem.Draroro.BootOnNextServerReset));

                cfg.CreateMap<RedfishDataEntity.VirtualMedia, RedfishResponse.VirtualMediaDetail>()
                    .ForMember(dest => dest.VMBootOption, opt => opt.MapFrom(src => src.Oem.Draroro.BootOnNextServerReset));

                // The Redfish collection lists its devices under Members, and that list becomes
                // VirtualMediaInformation on the output.
                cfg.CreateMap<RedfishDataEntity.VirtualMediaAllStatus, RedfishResponse.VirtualMediaStatus>()
                    .ForMember(dest => dest.VirtualMediaInformation, opt => opt.MapFrom(src => src.Members));

                cfg.AllowNullCollections = true;
            });
        }
        #endregion Constructor

        #region Protected Methods

        // Runs once before any record is processed, so the transport protocol set here covers
        // every connection handled by this command.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //For secure HTTPS communication, need to set up secure sockets layer (SSL) or the transport layer security (TLS) protocols
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Dispatches on the protocol of the connection that produced the record; any other
        // connection type falls through and yields null output.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string currentMethodName = MethodBase.GetCurrentMethod().Name;

            iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as iLO.Response.Connection;

            try
            {
                // If the record holds no connection under the expected key, the cast gives null
                // and this first use throws, which the catch below cannot log either, since it
                // reads the same connection.
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                object cmdletOutput = null;

                switch (connection.ConnectionType)
                {
                    // Convert bits RIBCL response to corresponding output object for the respected component
                    case CommunicationProtocolType.RIBCL:

                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName,
                            "Converting RIBCL response to its respective output object.", Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        // The RIBCL path works from the raw response text passed in, while the
                        // Redfish path reads its JSON from the record's custom data instead.
                        cmdletOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;


                    // Convert the Redfish schema to corresponding output object for the respected component
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName,
                            "Converting JSON response to its respective output object.", Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        cmdletOutput = ConvertRedfishResponse(cmdletRecord);
                        break;

                }

                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                return cmdletOutput;
            }
            catch (Exception exp)
            {
                // The message, inner exception and stack trace are logged in full, but only the
                // message is carried into the exception rethrown to the caller.
                string eMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exp.Message, exp.InnerException, exp.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty
                                , Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, eMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, exp.Message);
            }

        }

        #endregion Protected Methods

        #region RIBCL Response Converter

        /// <summary>
        /// Converts RIBCL Response to corresponding output object for the respected component
        /// </summary>
        /// <param name="cmdletRecord">Command Cache record</param>
        /// <param name="rawRIBCLResponse">RIBCL response output data</param>
        /// <returns>RIBCL response converted to corresponsing output object</returns>
        public object ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            object output = null;

            //Single Value response if a device name is specified
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.VirtualMedia.Device.ToString()))
            {
                GET_VM_STATUS obj = XMLSerializer.Deserialize<GET_VM_STATUS>(rawRIBCLResponse);

                output = mapper.Map<GET_VM_STATUS, RibclResponse.VirtualMediaInfo>(obj);
            }
            else  //If no device is specified, return the status of all devices
            {
                //Format the response in the format specified by the corresponding tags in XMLSerialize
                rawRIBCLResponse = string.Format(VMTag, rawRIBCLResponse);

                //XML serialize the response bits
                RibclDataEntity.VirtualMediaAllStatus obj = XMLSerializer.Deserialize<RibclDataEntity.VirtualMediaAllStatus>(rawRIBCLResponse);

                output = mapper.Map<RibclDataEntity.VirtualMediaAllStatus, RibclResponse.VirtualMediaStatus>(obj);

            }
            // Both branches share this step, so the common properties are filled in whichever
            // output shape was produced.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, output);
            return output;
        }
        #endregion

        #region Redfish Response Converter

        /// <summary>
        /// Converts Redfish Response to corresponding output object for the respected component
        /// </summary>
        /// <param name="cmdletRecord">Command Cache record</param>        
        /// <returns>Redfish response converted to corresponsing output object</returns>
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            object output = null;

            // The JSON text is read from the record's custom data; a missing key throws here
            // before any mapping happens.
            object obj = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            IMapper mapper = mapperConfigRedfish.CreateMapper();
            RedfishDataEntity.VirtualMediaAllStatus virtualMediaStatusObj = JsonConvert.DeserializeObject<RedfishDataEntity.VirtualMediaAllStatus>(obj.ToString());

            // When a device is requested but the response has no members, execution falls to the
            // else branch and returns the all-devices shape instead of a single device.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.VirtualMedia.Device.ToString()) &&
                virtualMediaStatusObj != null &&
                virtualMediaStatusObj.Members != null)
            {
                //create dummy object
                output = new RedfishResponse.VirtualMediaInfo();

                foreach (iLO.Communication.Redfish.DataEntity.VirtualMedia vmMember in virtualMediaStatusObj.Members)
                {
                    // The match is a case-insensitive substring test against each entry in the
                    // member's device list, and later matches overwrite earlier ones, so the last
                    // matching member wins. A member whose Device list is null makes Any throw.
                    if (vmMember != null &&
                        vmMember.Device.Any(x => x.Contains(cmdletRecord.Parameters[CmdletParameter.VirtualMedia.Device.ToString()].ToString(), StringComparison.InvariantCultureIgnoreCase)))
                    {
                        output = mapper.Map<iLO.Communication.Redfish.DataEntity.VirtualMedia, RedfishResponse.VirtualMediaInfo>(vmMember);
                    }
                }
            }
            else
            {
                output = mapper.Map<RedfishDataEntity.VirtualMediaAllStatus, RedfishResponse.VirtualMediaStatus>(virtualMediaStatusObj);
            }

            ProcessResponse.PopulateCommonProperty(cmdletRecord, output);           
            return output;
        }
        #endregion

        // Restores the protocol setting changed in BeginCommand once all records for this command
        // are done.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Switch back to default security protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
