/*
 * Converts a RIBCL XML reply about stored profiles into a ProfileInfo object, and brackets the run
 * with a security protocol change. ProcessOutput takes each record's Connection from its
 * parameters and logs Begin. Only when the connection type is RIBCL does it pass the raw output to
 * ConvertRIBCLResponse. That method deserializes the XML, maps it through one AutoMapper
 * configuration built when the cmdlet is created, and adds common properties from the record. For
 * any other connection type, ProcessOutput returns null. BeginCommand and EndCommand set and reset
 * the protocol through a shared manager field, so EndCommand needs BeginCommand to have run first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using System.Reflection;
using System.Security;
using System.Web;

using Newtonsoft.Json;
using AutoMapper;
using log4net;


using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
namespace DRARORO.iLO.Cmdlet
{
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOProfile", SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None)]
    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class GetHPEiLOProfile : DRARORO.Framework.Core.CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.ProfileInfo>
    {
        #region ParameterDeclaration
        private DRARORO.iLO.Response.Connection[] m_Connection;
        [Parameter(Mandatory = true, Position = 0, ValueFromRemainingArguments = false, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection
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

        private string m_OutputType = "Object";
        [Parameter(Mandatory = false, ValueFromRemainingArguments = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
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

        #endregion

        #region Process Record
        #region RIBCL Response Conversion
        // The raw text must deserialize as a PROFILE_DESC_LIST document, or XMLSerializer fails
        // and ProcessOutput's catch logs and rethrows the error. Each call creates a new mapper
        // from the shared configuration. PopulateCommonProperty then copies record-level data onto
        // the result before it returns.
        public DRARORO.iLO.Response.RIBCL.ProfileInfo ConvertRIBCLResponse(DRARORO.Framework.Core.CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            IMapper mapper = null;
            DRARORO.iLO.Communication.RIBCL.DataEntity.PROFILE_DESC_LIST iloResponseRIBCL = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.PROFILE_DESC_LIST>(rawRIBCLResponse);

            mapper = mapperConfigRIBCL.CreateMapper();
            DRARORO.iLO.Response.RIBCL.ProfileInfo objResponse = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.PROFILE_DESC_LIST, DRARORO.iLO.Response.RIBCL.ProfileInfo>(iloResponseRIBCL);

            Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, objResponse);
            return objResponse;
        }
        // Built once per cmdlet instance as a field initializer and reused by every
        // ConvertRIBCLResponse call. The first map relies on AutoMapper's name matching. The
        // second map is the one AutoMapper uses for elements of any same-named collection member.
        private readonly MapperConfiguration mapperConfigRIBCL = new MapperConfiguration(cfg =>
        {
            cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.PROFILE_DESC_LIST, DRARORO.iLO.Response.RIBCL.ProfileInfo>();

            // Each source field is an object that holds its text in VALUE, so each destination
            // member is mapped explicitly to that inner value. BLOBNamespace feeds BLOBNameSpace,
            // whose casing differs.
            cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.PROFILE_DESC, DRARORO.iLO.Response.RIBCL.Profile>()
             .ForMember(dest => dest.ProfileDescriptionName, opt => opt.MapFrom(src => src.ProfileDescriptionName.VALUE))
             .ForMember(dest => dest.ProfileDescription, opt => opt.MapFrom(src => src.ProfileDescription.VALUE))
             .ForMember(dest => dest.ProfileName, opt => opt.MapFrom(src => src.ProfileName.VALUE))
             .ForMember(dest => dest.ProfileSchema, opt => opt.MapFrom(src => src.ProfileSchema.VALUE))
             .ForMember(dest => dest.BLOBNameSpace, opt => opt.MapFrom(src => src.BLOBNamespace.VALUE))
             .ForMember(dest => dest.BLOBName, opt => opt.MapFrom(src => src.BLOBName.VALUE));
            // With this setting, a null source collection stays null in the result instead of
            // becoming an empty collection. It applies to the whole configuration, not only the
            // map above it.
            cfg.AllowNullCollections = true;
        });

        #endregion
        // Called with each record's raw device output. It returns the converted object, or null
        // when the connection is not RIBCL.
        protected override object ProcessOutput(DRARORO.Framework.Core.CmdletRecord cmdletRecord, Object output)
        {
            // Resolves to "ProcessOutput" and is used only as the source name in the Begin,
            // convert and End log entries.
            string methodName = MethodBase.GetCurrentMethod().Name;
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            try
            {
                Object objResponse = null;

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false);
                                
                CommunicationProtocolType connectionType = connection.ConnectionType;

                // RIBCL is the only protocol converted here. For any other type, objResponse keeps
                // its null initial value and the End log still runs.
                if (CommunicationProtocolType.RIBCL == connectionType)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true);
                    // The raw output object's ToString() is taken as the XML reply text.
                    objResponse = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false);
                return objResponse;
            }
            catch (Exception ex)
            {
                // With message "Bad XML", the text is a newline, then "ExceptionMessage:Bad XML.",
                // a newline, "InnerException:" plus the inner exception (empty if none), and so
                // on. Each part sits on its own line.
                string SMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, SMsg);
                // The exception thrown carries only ex.Message. The inner exception and stack
                // trace survive only in the error log written just above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        #region Cmdlet command processing methods
        // The BeginCommand and EndCommand overrides share this field, and it stays null until
        // BeginCommand runs.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();

        }
        // This call dereferences the field that BeginCommand set. Without that earlier call, it
        // throws NullReferenceException.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();

        }
        #endregion

        #endregion
    }
}
