/*
 * Runs the Get-HPEiLOSpatial PowerShell cmdlet, which turns each connection's raw RIBCL XML reply
 * into a Spatial result object. BeginCommand creates a SecurityProtocolManager and sets the
 * security protocol, and EndCommand resets it through that same instance. For each cmdlet record,
 * ProcessOutput reads the record's Connection and converts the output only when the connection
 * type is RIBCL. The conversion deserializes the XML into the SPATIAL entity, maps it with the
 * AutoMapper configuration built in the constructor, and then fills in common properties. Failures
 * are logged with full exception details and rethrown as the exception that ErrorHandler builds.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using AutoMapper;
using CommRIBCL_iLO4 = DRARORO.iLO.Communication.RIBCL.DataEntity;
using ResponseRIBCL_iLO4 = DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    #region CmdLets
    /// <summary>
    /// GetHPEiLOSpatial
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOSpatial", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOSpatial : CmdletBase, DRARORO.iLO.Communication.IProcessRIBCL<ResponseRIBCL_iLO4.Spatial>
    {
        #region Variables
        // Defaults to "Object". ValidateSet limits any bound value to "Object", "RawRequest" or
        // "RawResponse", compared without regard to case.
        private string m_OutputType = "Object";
        // Backs the mandatory Connection parameter, which can be bound by position 0 or from the
        // pipeline. ValidateNotNullOrEmpty rejects a null or empty array at binding time.
        private Response.Connection[] m_Connection = null;
        // Built once per cmdlet instance in the constructor and never reassigned.
        // ConvertRIBCLResponse creates a fresh mapper from it on each call.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Stays null until BeginCommand runs. EndCommand dereferences it, so BeginCommand must run
        // before EndCommand.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion
        #region Cmdlet Parameters

        /// <summary>
        /// <para type="description">Connection object</para>
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// <para type="description">Output Type</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GetHPEiLOSpatial" /> class.
        /// </summary>
        public GetHPEiLOSpatial()
        {
            // Maps each SPATIAL property explicitly to its differently named Spatial property. For
            // example, RACK_UHEIGHT feeds RackUHeight and ENCLOSURE_cUUID feeds EnclosureCUUID.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                var opts = cfg.CreateMap<CommRIBCL_iLO4.SPATIAL, ResponseRIBCL_iLO4.Spatial>();
                opts.ForMember(dest => dest.Bay, opt => opt.MapFrom(src => src.BAY));
                opts.ForMember(dest => dest.CUUID, opt => opt.MapFrom(src => src.cUUID));
                opts.ForMember(dest => dest.DeviceUPosition, opt => opt.MapFrom(src => src.DEVICE_UPOSITION));
                opts.ForMember(dest => dest.DiscoveryData, opt => opt.MapFrom(src => src.DISCOVERY_DATA));
                opts.ForMember(dest => dest.DiscoveryRack, opt => opt.MapFrom(src => src.DISCOVERY_RACK));
                opts.ForMember(dest => dest.EnclosureCUUID, opt => opt.MapFrom(src => src.ENCLOSURE_cUUID));
                opts.ForMember(dest => dest.EnclosureSN, opt => opt.MapFrom(src => src.ENCLOSURE_SN));
                opts.ForMember(dest => dest.Platform, opt => opt.MapFrom(src => src.PLATFORM));
                opts.ForMember(dest => dest.RackCUUID, opt => opt.MapFrom(src => src.RACK_cUUID));
                opts.ForMember(dest => dest.RackDescription, opt => opt.MapFrom(src => src.RACK_DESCRIPTION));
                opts.ForMember(dest => dest.RackUHeight, opt => opt.MapFrom(src => src.RACK_UHEIGHT));
                opts.ForMember(dest => dest.RackID, opt => opt.MapFrom(src => src.RACK_ID));
                opts.ForMember(dest => dest.RackIDPN, opt => opt.MapFrom(src => src.RACK_ID_PN));
                opts.ForMember(dest => dest.TagVersion, opt => opt.MapFrom(src => src.TAG_VERSION));
                opts.ForMember(dest => dest.UHeight, opt => opt.MapFrom(src => src.UHEIGHT));
                opts.ForMember(dest => dest.ULocation, opt => opt.MapFrom(src => src.ULOCATION));
                opts.ForMember(dest => dest.UOffset, opt => opt.MapFrom(src => src.UOFFSET));
                opts.ForMember(dest => dest.UPosition, opt => opt.MapFrom(src => src.UPOSITION));

                // Allow unmapped null collection
                cfg.AllowNullCollections = true;
            });
        }

        #endregion
        #region Cmdlet Overrides

        /// <summary>
        /// BeginCommand Method
        /// </summary>
        /// <param name="lstCmdletRecord">List of CmdletRecord</param>
        /// <returns>none</returns>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Created fresh for each run of the command, so the ResetSecurityProtocol call in
            // EndCommand acts on the same manager that set the protocol here.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Override ProcessOutput method.
        /// </summary>
        /// <param name="cmdletRecord">commandletRecord</param>
        /// <param name="output">output generated by ProcessRequest method of oreder class</param>
        /// <returns>Returns output object</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;

            // The record must hold a Response.Connection under the key named by
            // CommonInputParameter.Connection. The logging calls below, including the one in the
            // catch block, read its ConnectedVia.
            Response.Connection connection = cmdletRecord.Parameters[ CommonInputParameter.Connection.ToString()] as Response.Connection;
            object breakdown;
            string errorMessage = string.Empty;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, isSubCommandExists: false);
                // Starts as null, so any connection type other than RIBCL ends with a null return.
                breakdown = null;

                CommunicationProtocolType caller = connection.ConnectionType;
                // RIBCL is the only protocol this cmdlet converts. Any other ConnectionType skips
                // conversion and still logs "End".
                if (caller == CommunicationProtocolType.RIBCL)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, isSubCommandExists: true);
                    // Expects output to be the raw RIBCL XML. Its ToString() text is passed
                    // straight to the deserializer, and any exception it raises lands in the catch
                    // below.
                    breakdown = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, isSubCommandExists: false);
                return breakdown;

            }

            catch (Exception exp)
            {
                // Puts each detail on its own line after a leading newline. For a message "x", the
                // text becomes a newline, "ExceptionMessage:x.", a newline, "InnerException:...",
                // and so on.
                errorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exp.Message, exp.InnerException, exp.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, isSubCommandExists: false, errorMessage: errorMessage);
                // Only the original message goes into the new exception. The inner exception and
                // stack trace survive only in the ERROR log entry written above.
                throw ErrorHandler.GetException(connection.ConnectedVia, exp.Message);
            }

        }

        /// <summary>
        /// ConvertRIBCLResponse
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord object associated with execution</param>
        /// <param name="rawRIBCLResponse">Raw RIBCL response to convert.</param>
        /// <returns>CmdLet Object</returns>
        public Response.RIBCL.iLO4.Spatial ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Deserializes the raw XML into the SPATIAL data entity before any mapping takes
            // place.
            CommRIBCL_iLO4.SPATIAL finalresponse = DRARORO.iLO.Common.XMLSerializer.Deserialize<CommRIBCL_iLO4.SPATIAL>(rawRIBCLResponse);
            // Uses the shared configuration but creates a new IMapper instance for each
            // conversion.
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            // Copies every SPATIAL field into the output object according to the ForMember rules
            // set up in the constructor.
            ResponseRIBCL_iLO4.Spatial breakdown = mapper.Map<CommRIBCL_iLO4.SPATIAL, ResponseRIBCL_iLO4.Spatial>(finalresponse);

            // Adds the properties common to all results, taken from the cmdlet record, before the
            // object is returned to ProcessOutput.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, breakdown);
            return breakdown;
        }
        /// <summary>
        /// EndCommand Method
        /// </summary>
        /// <param name="lstCmdletRecord">List of CmdletRecord</param>
        /// <returns>none</returns>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol setting made in BeginCommand by calling the manager created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
    #endregion
}
