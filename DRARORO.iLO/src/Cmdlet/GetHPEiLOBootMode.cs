using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using AutoMapper;
using Newtonsoft.Json;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet that reads current, pending and supported boot mode and returns a RIBCL or Redfish
    /// BootModeInfo, depending on how the connection was made. It is marked multi-thread capable,
    /// so per-record work must not rely on shared mutable state beyond the mapper configs, which
    /// are only read.
    /// </summary>
    [CmdletCustom(TargetIdentifier = new string[] { nameof(CommonInputParameter.Connection) }, MultiThreadSupport = true),
     Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get,"HPEiLOBootMode",ConfirmImpact = ConfirmImpact.None,RemotingCapability = RemotingCapability.None,SupportsPaging = false,SupportsShouldProcess = false,SupportsTransactions = false)]
    public class GetHPEiLOBootMode : CmdletBase, IProcessRIBCL<BootModeInfo>, IProcessRedfish<Response.Redfish.BootModeInfo>
    {
        #region Constants&Variables
        // Wrapper giving the raw RIBCL reply a single root element, because the reply holds
        // several sibling elements and the XML serializer needs one root; {0} takes the raw reply
        // text.
        private const string BootModeTag = "<Boot_Mode>{0}</Boot_Mode>";
        #endregion

        #region InputParameter
        // Mandatory and pipeline-bound; with the Replicate handler each connection in the array
        // becomes its own cmdlet record, so ProcessOutput sees one connection at a time.
        private DRARORO.iLO.Response.Connection[] m_Connection;   [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0,ValueFromPipeline=true,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)]
        [ParameterCustom(ParameterArrayHandler=ParameterArrayHandler.Replicate,OverrideForce=false)]
        [ValidateNotNullOrEmpty]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get
            { return m_Connection; }
            set
            { m_Connection = value; }
        }

        // Defaults to "Object"; the validate set limits it to Object, RawRequest or RawResponse,
        // matched case-insensitively.
        private string m_OutputType = "Object";
        [ValueExtensibilityType( ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom( ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false )]
        [ValidateSet( "Object","RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get
            { return this.m_OutputType; }
            set
            { this.m_OutputType = value; }
        }
  

        
        #endregion

        #region MapperConfig
        /// <summary>
        /// RIBCL AutoMapper config.
        /// </summary>
        private readonly MapperConfiguration mapperConfigRIBCL = new MapperConfiguration(cfg =>
        {
            //AutoMap is used to the propertiesnames which match the source name will be automapped. Remaining properties for which the names are different will be mapped using ForMember.
            cfg.CreateMap<Boot_Mode, BootModeInfo>()
            .ForMember(dest => dest.CurrentBootMode, opt => opt.MapFrom(src => src.GET_CURRENT_BOOT_MODE.BOOT_MODE.VALUE))
            .ForMember(dest => dest.SupportedBootMode, opt => opt.MapFrom(src => src.GET_SUPPORTED_BOOT_MODE.SUPPORTED_BOOT_MODE.VALUE.Split('_').Where(x => !x.Equals("ONLY")).ToArray()))
            .ForMember(dest => dest.PendingBootMode, opt => opt.MapFrom(src => src.GET_PENDING_BOOT_MODE.BOOT_MODE.VALUE));
            // Lets collections stay null when the source has none, rather than being replaced by
            // empty ones.
            cfg.AllowNullCollections = true;
        });
        /// <summary>
        /// Redfish Automapper Config
        /// </summary>
        private readonly MapperConfiguration mapperConfigRedfish = new MapperConfiguration(cfg =>
        {
            //AutoMap is used to the propertiesnames which match the source name will be automapped. Remaining properties for which the names are different will be mapped using ForMember.
            cfg.CreateMap<PendingBootMode, Response.Redfish.BootModeInfo>()
                .ForMember(dest => dest.PendingBootMode, opt => opt.MapFrom(src => src.Attributes.BootMode));
            // Each Redfish source type fills only its own destination property, so the three maps
            // must be applied separately and their results merged.
            cfg.CreateMap<CurrentBootMode, Response.Redfish.BootModeInfo>()
                .ForMember(dest => dest.CurrentBootMode, opt => opt.MapFrom(src => src.Attributes.BootMode));
            // The supported modes come from the allowed values of the boot source override mode,
            // not from a single current value.
            cfg.CreateMap<SupportedBootMode, Response.Redfish.BootModeInfo>()
                .ForMember(dest => dest.SupportedBootMode, opt => opt.MapFrom(src => src.properties.Boot.properties.BootSourceOverrideMode._enum));
            cfg.AllowNullCollections = true;
        });
        #endregion

        // Set in BeginCommand and used again in EndCommand, so the security protocol change covers
        // every record processed between them.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Runs once before any record is processed so that all requests use the protocol it
            // sets.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            #region Variables
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // ProcessOutput expects a single connection per record, not an array; without one, the
            // logging below fails on a null reference.
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;
            #endregion

            try
            {
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                dynamic response = null;

             
            #region Main()
                // Any other connection type matches no case, so null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        // Only the RIBCL branch reads the raw output text; the Redfish branch
                        // reads its replies from the record's custom data.
                        response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        response = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                #endregion         

                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return response;
            }
            catch (Exception ex)
            {
                // The full message, inner exception and stack trace are logged, but only
                // ex.Message is passed on to the exception that is rethrown.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw DRARORO.iLO.Common.ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        /// <summary>
        /// Method to convert RIBCL response into respective object.
        /// </summary>
        /// <param name="cmdletRecord">Cmdlet record containing environment data.</param>
        /// <param name="rawRIBCLResponse">Raw RIBCL response in string form.</param>
        /// <returns>Returns the custom object populated using the RIBCL raw response and other data based on the RIBCL command.</returns>
        public BootModeInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            /*The raw RIBCL response is not a single-rooted xml document, so the serializer cannot read it as it is.
              To comply with the format the xml serializer expects, the raw response is wrapped in the "BootModeTag" format.
             */
            rawRIBCLResponse = string.Format(BootModeTag, rawRIBCLResponse);

            // Deserializes into the Boot_Mode wrapper, whose child elements supply current,
            // pending and supported modes.
            var deserializedRIBCLResponse = DRARORO.iLO.Common.XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.Boot_Mode>(rawRIBCLResponse);

            // A new mapper is created on each call from a config built once per cmdlet instance.
            var mapper = mapperConfigRIBCL.CreateMapper();

            // Supported modes are split on '_' and any "ONLY" part is dropped, so a value such as
            // "LEGACY_UEFI_ONLY" becomes ["LEGACY", "UEFI"]. A missing GET_* element or a null
            // VALUE makes this mapping fail.
            BootModeInfo bootModeInfo = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.Boot_Mode, BootModeInfo>(deserializedRIBCLResponse);
            // Common properties are filled only after mapping, so the mapper cannot overwrite
            // them.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, bootModeInfo);
            return bootModeInfo;
        }

        /// <summary>
        /// Method to convert Redfish response into respective object.
        /// </summary>
        /// <param name="cmdletRecord">Cmdlet record containing environment data.</param>
        /// <returns>Returns the custom object populated using the raw REDFISH response and other data.</returns>
        public Response.Redfish.BootModeInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // Builds the result a piece at a time: each JSON reply adds one property to resObj.
            var mapper = mapperConfigRedfish.CreateMapper();
            Response.Redfish.BootModeInfo resObj = new Response.Redfish.BootModeInfo();
            dynamic tempResObj = null;
            dynamic JSONObj = null;
            // Get all Json responses along with respective type from custom Data.
            var JSONRespWithType = cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;
            // loop through all Json responses.
            foreach (var myType in JSONRespWithType.Keys)
            {
                // Keys are assembly-qualified type names; if a name cannot be resolved, type is
                // null and deserialization falls back to an untyped object.
                Type type = Type.GetType(myType);
                try
                {
                    //try to convert json to its respective class which needs to be mapped.
                    JSONObj = JsonConvert.DeserializeObject(JSONRespWithType[myType], type);
                }
                catch
                {//if the json is mismatched jump the current loop and go for next iteration to get right class to for given json.
                    // A reply that fails to deserialize is skipped without logging, and the
                    // property it would fill stays null.
                    continue;
                }

                //map the deserialised json response to Redfish output response(i.e., resObj).
                tempResObj = mapper.Map(JSONObj, type, resObj.GetType());
                //Looping through the next level(currentparent level) in json deserialized object.
                foreach (PropertyInfo prop in tempResObj.GetType().GetProperties())
                {
                    // there will be only one non null property in above level.
                    if (prop.GetValue(tempResObj) != null)
                    {
                        // Now after finding the not null class property we set its value to resObj.
                        resObj.GetType().GetProperty(prop.Name).SetValue(resObj, prop.GetValue(tempResObj));
                        // As we found the required property we break the loop.then it goes back and reassign mapper with another class to deserialise with another json value.
                        break;
                    }
                }
            }
            // Common properties are filled after all replies have been merged, so they see the
            // final object.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, resObj);
            return resObj;
        }
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol saved in BeginCommand; it relies on BeginCommand having run,
            // or securityProtocolMgr is null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
