/*
 * Implements a PowerShell cmdlet that reads TPM status from each connection and turns the device's
 * reply into a typed output object. The reply is either an XML (RIBCL) response or a JSON
 * (Redfish) response, depending on the connection. The constructor builds one AutoMapper
 * configuration for each protocol. BeginCommand switches the security protocol before any record
 * is handled, and EndCommand restores it afterwards. For each record, ProcessOutput picks a
 * converter by the connection's protocol and logs entry, exit and failures.
 */
namespace DRARORO.iLO.Cmdlet
{
    using System;
    using System.Reflection;
    using System.Management.Automation;
    using System.Collections.Generic;

    using Framework.Core;
    using Framework.Logging;

    using DRARORO.iLO.Communication;
    using DRARORO.iLO.Common;
    using DRARORO.iLO.Response;

    using AutoMapper;
    using Newtonsoft.Json;

    /// <summary>
    /// The custom attribute names Connection as the target parameter and marks the cmdlet as
    /// supporting multithreaded runs.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Cmdlet(VerbsCommon.Get, "HPEiLOTPMStatus", RemotingCapability = RemotingCapability.None, ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false)]
    public class GetHPEiLOTPMStatus : CmdletBase, Communication.IProcessRIBCL<DRARORO.iLO.Response.RIBCL.TPMStatus>, Communication.IProcessRedfish<DRARORO.iLO.Response.Redfish.TPMStatus>
    {
        #region Input
        // Connections can be bound from the pipeline directly or by property name, and validation
        // rejects a null or empty array.
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0),
        ValidateNotNullOrEmpty(),
        ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate),
        ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        Response.Connection[] m_Connection = null;

		// The value is limited to the three listed names, compared case-insensitively, and
		// defaults to "Object".
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false),
        ValueExtensibilityType(ExtensibilityType.None),
        ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true),
        ValidateNotNullOrEmpty(),
        ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        string m_OutputType = "Object";
        #endregion Input

        #region Variables
        // Both configurations are built once per cmdlet instance, and every conversion creates a
        // fresh mapper from the matching one.
        MapperConfiguration mapperConfigRIBCL;
        MapperConfiguration mapperConfigRedfish;
        // This is assigned in BeginCommand, so EndCommand relies on BeginCommand having run first.
        SecurityProtocolManager securityProtocolMgr;
        #endregion Variables

        #region Constructor
        public GetHPEiLOTPMStatus()
        {
            // Each output field takes the VALUE of the XML element with the matching name.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_TPM_STATUS, DRARORO.iLO.Response.RIBCL.TPMStatus>()
                .ForMember(dest => dest.TPMSupported, opt => opt.MapFrom(src => src.TPM_SUPPORTED.VALUE))
                .ForMember(dest => dest.TPMPresent, opt => opt.MapFrom(src => src.TPM_PRESENT.VALUE))
                .ForMember(dest => dest.TPMEnabled, opt => opt.MapFrom(src => src.TPM_ENABLED.VALUE))
                .ForMember(dest => dest.TrustedModuleType, opt => opt.MapFrom(src => src.TRUSTED_MODULE_TYPE.VALUE))
                .ForMember(dest => dest.TrustedModuleVersion, opt => opt.MapFrom(src => src.TRUSTED_MODULE_VERSION.VALUE));


                // With this setting, null source collections map to null instead of an empty
                // collection.
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // The nested Status map is needed so that TPMStatusInfo below can be filled from
                // the module's Status object.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();

                // TPMSupported is always "Yes". TPMPresent is "No" only for state "Absent", and
                // TPMEnabled is "Yes" only for "Enabled". For example, state "Disabled" gives
                // Present "Yes" and Enabled "No". Underscores in InterfaceType become dots, so
                // "TPM2_0" becomes "TPM2.0".
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Trustedmodule, DRARORO.iLO.Response.Redfish.TPMStatus>()
                .ForMember(dest => dest.Status, opt => opt.Ignore())
                .ForMember(dest => dest.TPMSupported, opt => opt.UseValue("Yes"))
                .ForMember(dest => dest.TPMPresent, opt => opt.ResolveUsing(src => { return src.Status.State == "Absent" ? "No" : "Yes"; }))
                .ForMember(dest => dest.TPMEnabled, opt => opt.ResolveUsing(src => { return src.Status.State == "Enabled" ? "Yes" : "No"; }))
                .ForMember(dest => dest.TrustedModuleType, opt => opt.MapFrom(src => src.InterfaceType.Replace('_', '.')))
                .ForMember(dest => dest.TrustedModuleVersion, opt => opt.MapFrom(src => src.FirmwareVersion))
                .ForMember(dest => dest.TPMStatusInfo, opt => opt.MapFrom(src => src.Status));

                cfg.AllowNullCollections = true;
            });
        }
        #endregion Constructor

        #region Override Method


        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol stays set for the whole pipeline run, not just for one record, and
            // EndCommand undoes it.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection is read from each record's own parameters, so records from different
            // connections can take different conversion paths.
            Response.Connection conn = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            try
            {
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, isSubCommandExists: false);

                object result = null;

                // For a connection type other than RIBCL or Redfish, result stays null and null is
                // returned.
                switch (conn.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The RIBCL path parses the output text as XML. The Redfish path ignores
                        // output and reads JSON from the record's custom data instead.
                        result = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        result = ConvertRedfishResponse(cmdletRecord);
                        break;
                    default:
                        break;
                }

                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, isSubCommandExists: false);

                return result;
            }
            catch (System.Exception ex)
            {
                // The full message, inner exception and stack trace are logged, but the rethrown
                // exception carries only the message.
                string errorResult = string.Format(@"{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, isSubCommandExists: false, errorMessage: errorResult);

                throw ErrorHandler.GetException(conn.ConnectedVia, ex.Message);
            }
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This restores the protocol that BeginCommand changed.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion Override Method

        #region Convert Interface Implentation

        public Response.RIBCL.TPMStatus ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The raw XML reply is deserialized straight into the GET_TPM_STATUS entity before
            // mapping.
            DRARORO.iLO.Communication.RIBCL.DataEntity.GET_TPM_STATUS rawDataObject = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_TPM_STATUS>(rawRIBCLResponse);

            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.TPMStatus newOutputObject = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_TPM_STATUS, Response.RIBCL.TPMStatus>(rawDataObject);

            // The mapped object is passed with its record to
            // ProcessResponse.PopulateCommonProperty before it is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, newOutputObject);

            return newOutputObject;
        }

        public Response.Redfish.TPMStatus ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The JSON text is stored in custom data under the SingleJSONResponseTypeMapper key
            // and is parsed as a whole computer-system document.
            object jsonResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            Communication.Redfish.DataEntity.ComputerSystem rawDataObject = JsonConvert.DeserializeObject<Communication.Redfish.DataEntity.ComputerSystem>(jsonResponse.ToString());

            IMapper mapper = mapperConfigRedfish.CreateMapper();
            // Only the first trusted module is mapped. An empty module collection makes this index
            // throw, and ProcessOutput then logs the error and rethrows it.
            Response.Redfish.TPMStatus newOutputObject = mapper.Map<Communication.Redfish.DataEntity.Trustedmodule, Response.Redfish.TPMStatus>(rawDataObject.TrustedModules[0]);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, newOutputObject);

            return newOutputObject;
        }

        #endregion Convert Interface Implentation
    }
}
