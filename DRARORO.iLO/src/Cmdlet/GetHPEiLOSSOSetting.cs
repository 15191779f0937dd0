/*
 * Retrieves single sign-on settings for each connection and converts each raw reply into a typed
 * output object, with the conversion chosen by the connection's protocol. BeginCommand changes the
 * process security protocol through SecurityProtocolManager before any record is handled, and
 * EndCommand resets it through the same instance, so the two calls form a pair. ProcessOutput runs
 * once per record. RIBCL replies arrive as the output text and are XML-deserialized, while Redfish
 * replies are read as JSON from the record's CustomData. Both paths go through an AutoMapper
 * configuration held by the cmdlet instance, then have their common properties filled from the
 * record.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Response.RIBCL;
using System;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Collections.Generic;
using AutoMapper;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{

    /// <summary>
    /// This cmdlet is to Get SSO Settings details
    /// </summary>
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" },
        MultiThreadSupport = true)]
    [Cmdlet(VerbsCommon.Get, "HPEiLOSSOSetting", ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOSSOSetting : CmdletBase, IProcessRIBCL<Response.RIBCL.SSOSetting>, IProcessRedfish<Response.Redfish.SSOSetting>
    {
        #region Parameters

        #region Common

        /// <summary>
        /// Parameter class for Connection object
        /// </summary>
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public Connection[] Connection { get; set; }

        #endregion Common

        #region OutputType

        /// <summary>
        /// The variable to hold the output type flag
        /// </summary>
        private string m_OutputType = "Object";

        /// <summary>
        /// Parameter class for OutputType flag
        /// </summary>
        [ValidateSet("Object",
            "RawRequest",
            "RawResponse",
            IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        #endregion Parameters

        #region Members

        // Mapping rules for the RIBCL path. Members not listed with ForMember are matched by name
        // under AutoMapper's default conventions.
        private readonly MapperConfiguration mapperConfigRIBCL = new MapperConfiguration(cfg =>
        {
            // Collapses an array of partial privilege entries into one object by taking, for each
            // privilege, the first entry where it is non-null. For example, if entry 0 sets only
            // LoginPrivilege and entry 1 sets only RemoteConsolePrivilege, both values end up in
            // the same Privilige, and a privilege absent from every entry stays null.
            cfg.CreateMap<Privilege[], Response.RIBCL.Privilige>()
                .ForMember(dest => dest.LoginPrivilege, opt => opt.MapFrom(y => y.Where(z => z.LoginPrivilege != null).Select(z => z.LoginPrivilege).FirstOrDefault()))
                .ForMember(dest => dest.RemoteConsolePrivilege, opt => opt.MapFrom(y => y.Where(z => z.RemoteConsolePrivilege != null).Select(z => z.RemoteConsolePrivilege).FirstOrDefault()))
                .ForMember(dest => dest.UserConfigPrivilege, opt => opt.MapFrom(y => y.Where(z => z.UserConfigPrivilege != null).Select(z => z.UserConfigPrivilege).FirstOrDefault()))
                .ForMember(dest => dest.VirtualMediaPrivilege, opt => opt.MapFrom(y => y.Where(z => z.VirtualMediaPrivilege != null).Select(z => z.VirtualMediaPrivilege).FirstOrDefault()))
                .ForMember(dest => dest.VirtualPowerAndResetPrivilege, opt => opt.MapFrom(y => y.Where(z => z.VirtualPowerAndResetPrivilege != null).Select(z => z.VirtualPowerAndResetPrivilege).FirstOrDefault()))
                .ForMember(dest => dest.iLOConfigPrivilege, opt => opt.MapFrom(y => y.Where(z => z.iLOConfigPrivilege != null).Select(z => z.iLOConfigPrivilege).FirstOrDefault()));

            // TrustMode in the deserialized data is a nested element, so only its VALUE is copied
            // into the flat string on the output object.
            cfg.CreateMap<GET_SSO_SETTINGS, Response.RIBCL.SSOSetting>()
                .ForMember(dest => dest.TrustMode, opt => opt.MapFrom(src => src.TrustMode.VALUE));

            // The server's certificate text is held in the element's Value, which is renamed to
            // Certificate on output.
            cfg.CreateMap<SSO_SERVER, Response.RIBCL.SSOServer>()
                .ForMember(dest => dest.Certificate, opt => opt.MapFrom(src => src.Value));

            // With this set, a null source collection maps to null instead of an empty collection,
            // so callers may see null server or privilege lists.
            cfg.AllowNullCollections = true;
        });

        // Mapping rules for the Redfish path. Role and trust values are lifted out of the nested
        // SSOsettings object, and the trusted-certificate list becomes the SSOServer list.
        private readonly MapperConfiguration mapperConfigRedfish = new MapperConfiguration(cfg =>
        {
            cfg.CreateMap<Communication.Redfish.DataEntity.SSOSetting, Response.Redfish.SSOSetting>()
                .ForMember(dest => dest.TrustMode, opt => opt.MapFrom(src => src.SSOsettings.SSOTrustMode))
                .ForMember(dest => dest.AdministratorRole, opt => opt.MapFrom(src => src.SSOsettings.AdminPrivilege))
                .ForMember(dest => dest.UserRole, opt => opt.MapFrom(src => src.SSOsettings.UserPrivilege))
                .ForMember(dest => dest.OperatorRole, opt => opt.MapFrom(src => src.SSOsettings.OperatorPrivilege))
                .ForMember(dest => dest.SSOServer, opt => opt.MapFrom(src => src.ManagerTrustedCertificates));

            // Maps by matching member names only, so renaming a property on either side silently
            // leaves it unmapped.
            cfg.CreateMap<Communication.Redfish.DataEntity.Privileges, Response.Redfish.Privilige>();

            // Flattens each certificate's nested CertificateDetails into issuer, subject and
            // validity-window fields.
            cfg.CreateMap<Managertrustedcertificate, Response.Redfish.SSOServer>()
                .ForMember(dest => dest.IssuedBy, opt => opt.MapFrom(src => src.CertificateDetails.Issuer))
                .ForMember(dest => dest.IssuedTo, opt => opt.MapFrom(src => src.CertificateDetails.Subject))
                .ForMember(dest => dest.ValidFrom, opt => opt.MapFrom(src => src.CertificateDetails.ValidNotBefore))
                .ForMember(dest => dest.ValidUntil, opt => opt.MapFrom(src => src.CertificateDetails.ValidNotAfter));

            cfg.AllowNullCollections = true;
        });

        // Created in BeginCommand and used in EndCommand to reset the protocol that BeginCommand
        // set.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Constructor

        public GetHPEiLOSSOSetting()
        {
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// BeginCommand override class. Sets the security protocol.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Set once for the whole run, before any record's request is sent, so that every
            // connection uses the chosen protocol.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Method which will be override by concrete command class to Process the Output object
        /// </summary>
        /// <param name="cmdletRecord">Cmdlet Record object</param>
        /// <param name="output">object to be Processed</param>
        /// <returns>Processed Output object</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The method name tags each log entry from this method.
            string strMethodName = MethodBase.GetCurrentMethod().Name;
            // Each record carries a single Connection under this parameter key. Its ConnectedVia
            // and ConnectionType drive logging and the choice of parser.
            Connection conn = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            object objOutput;

            try
            {
                ErrorHandler.LogMessage(conn.ConnectedVia, strMethodName, "Begin", Logger.Level.INFO, cmdletRecord);

                // Stays null if ConnectionType is neither RIBCL nor Redfish, so that case returns
                // null with no error.
                objOutput = null;

                switch (conn.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(conn.ConnectedVia, strMethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // For RIBCL, the raw XML reply is the output object's string form.
                        objOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(conn.ConnectedVia, strMethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The Redfish path ignores the output argument and reads the JSON stored
                        // in the record's CustomData instead.
                        objOutput = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(conn.ConnectedVia, strMethodName, "End", Logger.Level.INFO, cmdletRecord);

                return objOutput;
            }
            catch (Exception ex)
            {
                // Puts the message, inner exception and stack trace on separate lines so the error
                // log keeps the full detail.
                string strMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                        Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);

                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, strMessage);

                // The rethrown exception carries only the message text; the inner exception and
                // stack trace are kept only in the log entry above.
                throw ErrorHandler.GetException(conn.ConnectedVia, ex.Message);
            }
        }

        public Response.RIBCL.SSOSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Parses the reply into the GET_SSO_SETTINGS data entity. Parse errors propagate to
            // the catch block in ProcessOutput.
            var GET_SSO_SETTINGS_Data = XMLSerializer.Deserialize<GET_SSO_SETTINGS>(rawRIBCLResponse);

            // A new mapper is built from the instance's configuration on each call.
            var mapper = mapperConfigRIBCL.CreateMapper();
            var response = mapper.Map<GET_SSO_SETTINGS, Response.RIBCL.SSOSetting>(GET_SSO_SETTINGS_Data);

            // Adds the shared properties derived from the record to the result before it is
            // returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        public Response.Redfish.SSOSetting ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The Redfish reply is stored under the SingleJSONResponseTypeMapper key and converted
            // to text before being deserialized.
            string json = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            var getSsoSettings = JsonConvert.DeserializeObject<Communication.Redfish.DataEntity.SSOSetting>(json);

            var mapper = mapperConfigRedfish.CreateMapper();
            var response = mapper.Map<Communication.Redfish.DataEntity.SSOSetting, Response.Redfish.SSOSetting>(getSsoSettings);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        /// <summary>
        /// EndCommand override class.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol change made in BeginCommand, using the same manager instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

    }
}
