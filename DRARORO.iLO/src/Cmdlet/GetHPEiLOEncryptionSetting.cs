/*
 * A PowerShell cmdlet that reads an iLO's encryption setting and turns the device's reply into an
 * output object, picking the conversion by the connection's protocol. The constructor builds two
 * AutoMapper configurations: one maps the RIBCL FIPS status reply and the other maps the Redfish
 * security encryption resource. BeginCommand sets up the security protocol manager. ProcessOutput
 * then handles each cmdlet record: it reads the record's Connection parameter and passes either
 * the raw output text to ConvertRIBCLResponse or the record itself to ConvertRedfishResponse. Both
 * converters finish by filling common properties through ProcessResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using AutoMapper;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using RedfishType = DRARORO.iLO.Response.Redfish;
using RibclType = DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using Newtonsoft.Json;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet to get encryption setting of the iLO system via connection object
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Cmdlet(VerbsCommon.Get, "HPEiLOEncryptionSetting", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    public class GetHPEiLOEncryptionSetting : CmdletBase, IProcessRIBCL<RibclType.EncryptionSetting>, IProcessRedfish<RedfishType.EncryptionSetting>
    {
        /// <summary>
        /// Connection object
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// The type of output that the cmdlet should generate
        /// </summary>
        [Parameter(Mandatory = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public new String OutputType
        {
            //This property is overriden from CmdletBase to allow for new properties in its validation set attribute
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }



        private Response.Connection[] m_Connection;
        // Defaults to "Object" so a caller who omits -OutputType gets the converted object rather
        // than a raw request or response.
        private String m_OutputType = "Object";
        // Both mapper configurations are built once per cmdlet instance in the constructor; each
        // conversion only calls CreateMapper on them.
        MapperConfiguration mapperConfigRIBCL;
        MapperConfiguration mapperConfigRedfish;
        // Left null by the constructor and assigned in BeginCommand.
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Constructor
        /// </summary>
        public GetHPEiLOEncryptionSetting()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Only SecurityState is mapped explicitly, taken from the nested FIPS_MODE.VALUE;
                // any other destination members rely on AutoMapper's matching by name.
                cfg.CreateMap<GET_FIPS_STATUS, RibclType.EncryptionSetting>()
                    .ForMember(dest => dest.SecurityState, opt => opt.MapFrom(src => src.FIPS_MODE.VALUE));

                // With AllowNullCollections, a null source collection stays null on the output
                // object instead of becoming an empty collection.
                cfg.AllowNullCollections = true;
            });
            mapperConfigRedfish = new MapperConfiguration(cfg => {
                // The Redfish resource uses different names, so CurrentCipher and
                // SecurityStateAllowableValues are renamed to CurrentEncryptionCipher and
                // SupportedSecurityState.
                cfg.CreateMap<SecurityEncryption, RedfishType.EncryptionSetting>()
                    .ForMember(dest => dest.CurrentEncryptionCipher, opt => opt.MapFrom(src => src.CurrentCipher))
                    .ForMember(dest => dest.SecurityState, opt => opt.MapFrom(src => src.SecurityState))
                    .ForMember(dest => dest.SupportedSecurityState, opt => opt.MapFrom(src => src.SecurityStateAllowableValues));
                cfg.AllowNullCollections = true;
            });

        }


        /// <summary>
        /// before command
        /// </summary>
        /// <param name="lstCmdletRecord">null</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is created for each command run, and its protocol is set before
            // records reach ProcessOutput.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }


        /// <summary>
        /// override ProcessOutput method to convert the response to its respective output object
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, Object output)

        {
            // The method name is used only as the source label in the log entries below.
            string strMethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;

            // Each record carries one connection under the name of the Connection input parameter,
            // and its protocol decides the conversion path.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Begin", Logger.Level.INFO, cmdletRecord);

                Object theOutput = null;

                // A connection type other than RIBCL or Redfish matches no case, so theOutput
                // stays null and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The RIBCL path converts the output argument as XML text, while the
                        // Redfish path ignores it and reads JSON from the record's custom data.
                        theOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:

                        ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        theOutput = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "End", Logger.Level.INFO, cmdletRecord);

                return theOutput;
            }
            catch (Exception exp)
            {
                // Each part of the detail starts on a new line, so the log keeps the message,
                // inner exception and stack trace apart.
                string exceptionDetail = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exp.Message, exp.InnerException, exp.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionDetail);
                // The full detail is only logged; the thrown exception is built from the
                // connection and the message alone.
                throw ErrorHandler.GetException(connection.ConnectedVia, exp.Message);
            }
        }

        /// <summary>
        /// convert raw RIBCL response to the respective type
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public RibclType.EncryptionSetting ConvertRIBCLResponse(DRARORO.Framework.Core.CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {

            // The raw reply is turned into the GET_FIPS_STATUS entity before mapping, so the reply
            // must be XML that fits that type.
            GET_FIPS_STATUS ribclResponse = XMLSerializer.Deserialize<GET_FIPS_STATUS>(rawRIBCLResponse);


            // set the output object
            var mapper = mapperConfigRIBCL.CreateMapper();
            // The mapped object holds only device data until the next step adds the record's
            // common properties.
            RibclType.EncryptionSetting finalResponse = mapper.Map<GET_FIPS_STATUS, RibclType.EncryptionSetting>(ribclResponse);

            //Populate common properties of output objet
            ProcessResponse.PopulateCommonProperty(cmdletRecord, finalResponse);
            return finalResponse;


        }


        /// <summary>
        /// convert raw Redfish response to the respective type
        /// </summary>
        /// <param name="cmdletRecord"></param>
        public RedfishType.EncryptionSetting ConvertRedfishResponse(DRARORO.Framework.Core.CmdletRecord cmdletRecord)
        {
            // The Redfish JSON is not passed in as an argument but is stored in the record's
            // custom data under the SingleJSONResponseTypeMapper key.
            var rawRedfishResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            // set the output object
            var mapper = mapperConfigRedfish.CreateMapper();
            // The stored value is turned into text and then deserialized by Json.NET into
            // SecurityEncryption before mapping.
            SecurityEncryption converted = JsonConvert.DeserializeObject<SecurityEncryption>(rawRedfishResponse.ToString());
            RedfishType.EncryptionSetting finalResponse = mapper.Map<SecurityEncryption, RedfishType.EncryptionSetting>(converted);

            //Populate common properties of output objet
            ProcessResponse.PopulateCommonProperty(cmdletRecord, finalResponse);

            // The returned object carries both the mapped encryption fields and the common
            // properties set from the record.
            return finalResponse;

        }
    }
}
