using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using Newtonsoft.Json;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <p class="Summary">Use the <C>Get-HPEiLOOneTimeBootOption</C> cmdlet to get the one time boot option.</p>
    /// <para class="Description">Use the <C>Get-HPEiLOOneTimeBootOption</C> cmdlet to get the one time boot option.</para>
    /// <para class="Description">To use this cmdlet, PowerShellac (Advanced Console) is required. To launch PowerShellac, navigate to the folder where DRARORO iLOCmdlets are installed and run Start-Process "Powershellac (Advanced Console).psm1".</para>
    /// <example>
    /// <c>PS C:\ >Get-HPEiLOOneTimeBootOption -Connection $ilo_Connection </c>
    /// <para>This command gets the one time boot option.</para>
    /// </example>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOOneTimeBootOption", SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOOneTimeBootOption : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.OneTimeBootOption>, IProcessRedfish<DRARORO.iLO.Response.Redfish.OneTimeBootOption>
    {
        // Holds the connections passed in; each element becomes its own record because the
        // parameter uses the Replicate array handler.
        Response.Connection[] m_Connection;
        /// <summary>
        /// <para type="description">Specifies a <c>Response.Connection</c> object generated from the Connect-HPEiLO cmdlet where zero or more <c>Response.Connection</c> objects can be passed in comma(,) separated.</para>
        /// <para type="description">For more information on the <c>Response.Connection</c> object, refer to the description section in Connect-HPEiLO cmdlet help.</para>
        /// <para type="description">For multiple connections, refer to the examples section of the cmdlet.</para>
        /// <para type="description">For PowerShellac, see Cmdlet-Guide.html in the Documents folder for more details about creating and maintaining connections.</para>
        /// <example>
        /// <code>PS C:\>$ilo_Connection = cd CN0011234CN+Administrator+Password1 | Connect-HPEiLO 
        /// PS C:\>Get-HPEiLOOneTimeBootOption -Connection $ilo_Connection</code>
        /// <para>In command mode this example gets the one time boot option. </para>
        /// </example>
        /// <example>
        /// <code>PS C:\>Get-HPEiLOOneTimeBootOption -Server 172.29.220.78 -Username Administrator -Password Password1 </code>
        /// <para>In mapping mode this example gets the one time boot option. </para>
        /// </example>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to Object, so the mapped boot option is returned unless a raw form is asked
        // for.
        string m_OutputType = "Object";
        /// <summary>
        /// <para type="description">Specifies the type of output: Object, RawRequest or RawResponse.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Two separate maps are needed because RIBCL and Redfish replies have different shapes and
        // different result types.
        private readonly MapperConfiguration mapperConfigRIBCL, mapperConfigRedfish;
        SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        ///Constructor for GetHPEiLOOneTimeBootOption
        /// </summary>
        public GetHPEiLOOneTimeBootOption()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // The RIBCL target comes from the nested BOOT_TYPE value; a null BOOT_TYPE is left
                // for AutoMapper's null handling of the member chain.
                cfg.CreateMap<ONE_TIME_BOOT, DRARORO.iLO.Response.RIBCL.OneTimeBootOption>()
                     .ForMember(dest => dest.BootSourceOverrideTarget, opt => opt.MapFrom(src => src.BOOT_TYPE.VALUE));
                cfg.AllowNullCollections = true;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // The Redfish reply nests every field under Boot, so each destination member is
                // mapped from Boot by hand. Note that BootSourceOverrideEnabled maps to
                // BootSourceOverrideEnable.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.OneTimeBootOption, DRARORO.iLO.Response.Redfish.OneTimeBootOption>()
                    .ForMember(dest => dest.BootSourceOverrideEnable, opt => opt.MapFrom(src => src.Boot.BootSourceOverrideEnabled))
                    .ForMember(dest => dest.BootSourceOverrideMode, opt => opt.MapFrom(src => src.Boot.BootSourceOverrideMode))
                    .ForMember(dest => dest.BootSourceOverrideTarget, opt => opt.MapFrom(src => src.Boot.BootSourceOverrideTarget))
                    .ForMember(dest => dest.BootSourceOverrideTargetSupportedValues, opt => opt.MapFrom(src => src.Boot.BootSourceOverrideTargetSupportedValues))
                    .ForMember(dest => dest.UEFITargetBootSourceOverride, opt => opt.MapFrom(src => src.Boot.UEFITargetBootSourceOverride))
                    .ForMember(dest => dest.UEFITargetBootSourceOverrideSupportedValues, opt => opt.MapFrom(src => src.Boot.UEFITargetBootSourceOverrideSupportedValues));
            });
        }

        /// <summary>
        /// Override the begin command method
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Set once per command run, and reset in EndCommand.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Override the ProcessOutput method
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string MethodName = MethodBase.GetCurrentMethod().Name;
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                // Output the log messages
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                //process the output
                object returnData = null;
                // RIBCL uses the raw output text, but Redfish reads its JSON from the record's
                // custom data and ignores output.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        returnData = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        returnData = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return returnData;
            }
            catch (Exception ex)
            {
                // Output the errors(Exception)
                string messageDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, messageDetails);
                // The caller receives a new exception carrying only the message, while the full
                // details go to the log.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This API is used for generating user object
        /// </summary>
        /// <param name="rawRIBCLResponse">raw response string of RIBCL operation</param>
        /// <param name="cmdletRecord">Reference to cmdletRecord object</param>
        /// <returns>OneTimeBootOption object</returns>
        public DRARORO.iLO.Response.RIBCL.OneTimeBootOption ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The RIBCL reply is XML that maps to ONE_TIME_BOOT.
            ONE_TIME_BOOT infoRIBCL = XMLSerializer.Deserialize<ONE_TIME_BOOT>(rawRIBCLResponse);

            IMapper mapperRIBCL = mapperConfigRIBCL.CreateMapper();
            var infoJSON = mapperRIBCL.Map<ONE_TIME_BOOT , DRARORO.iLO.Response.RIBCL.OneTimeBootOption>(infoRIBCL);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, infoJSON);

            return infoJSON;
        }

        /// <summary>
        /// This API is used for generating user object
        /// </summary>
        /// <param name="cmdletRecord">Reference to cmdletRecord object</param>
        /// <returns>OneTimeBootOption object</returns>
        public DRARORO.iLO.Response.Redfish.OneTimeBootOption ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // deserialize json response from iLO
            object jsonInfoObject = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];

            // A fresh mapper is created per record from the shared configuration.
            IMapper mapper = mapperConfigRedfish.CreateMapper();

            // These targets are given in all capitals in the output, for example Pxe becomes PXE
            // and UefiHttp becomes UEFIHTTP.
            string[] boottargetsupportedvalues = new[] { "Pxe", "Usb", "Cd", "Hdd", "UefiHttp" };
            // The JSON text is stored in the record's custom data under the single-response key
            // and is deserialized here; a missing Boot section makes the lookups below throw.
            DRARORO.iLO.Communication.Redfish.DataEntity.OneTimeBootOption onetimebootDM = JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.OneTimeBootOption>(jsonInfoObject.ToString());


            // Matching is exact and case-sensitive, and only the first occurrence of each name is
            // replaced, because IndexOf returns the first match.
            foreach (string bootvaluename in boottargetsupportedvalues)
            {
                if (onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues.Contains(bootvaluename))
                {
                    onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues[Array.IndexOf(onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues, bootvaluename)] = bootvaluename.ToUpper();
                }
            }

            // These three names are not fully capitalized; only their leading word is rewritten,
            // for example BiosSetup becomes BIOSSetup.
            if (onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues.Contains("UefiShell"))
            {
                onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues[Array.IndexOf(onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues, "UefiShell")] = "UEFIShell";
            }
            if (onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues.Contains("UefiTarget"))
            {
                onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues[Array.IndexOf(onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues, "UefiTarget")] = "UEFITarget";
            }
            if (onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues.Contains("BiosSetup"))
            {
                onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues[Array.IndexOf(onetimebootDM.Boot.BootSourceOverrideTargetSupportedValues, "BiosSetup")] = "BIOSSetup";
            }
            // Mapping runs after the names are rewritten, so the result holds the adjusted list;
            // the array is changed in place.
            var returnDataObject = mapper.Map<DRARORO.iLO.Communication.Redfish.DataEntity.OneTimeBootOption, DRARORO.iLO.Response.Redfish.OneTimeBootOption>(onetimebootDM);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, returnDataObject);

            return returnDataObject;
        }

        /// <summary>
        /// Override the EndCommand method
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the setting made in BeginCommand.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
