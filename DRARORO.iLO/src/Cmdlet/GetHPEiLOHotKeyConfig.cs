/*
 * Turns a raw hotkey-configuration response from an iLO connection into an output object, choosing
 * the path by the connection's protocol. The constructor builds two AutoMapper configurations up
 * front: one lifts the VALUE of each CTRL_T to CTRL_Y element from RIBCL XML, the other joins each
 * Redfish HotKeys entry's key sequence with commas. BeginCommand sets a security protocol through
 * a manager that EndCommand later resets, so the end step relies on the begin step having run.
 * Between them, ProcessOutput handles a record by logging, dispatching to ConvertRIBCLResponse or
 * ConvertRedfishResponse, and returning the mapped result.
 */
namespace DRARORO.iLO.Cmdlet
{
    using AutoMapper;
    using DRARORO.Framework.Core;
    using DRARORO.iLO.Common;
    using DRARORO.iLO.Communication;
    using DRARORO.iLO.Communication.Redfish.DataEntity;
    using DRARORO.iLO.Communication.RIBCL.DataEntity;
    using DRARORO.iLO.Response;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using System.Web;

    /// <summary>
    /// This cmdlet gets the hotkey configuration information.
    /// </summary>
    /// <remarks> Cmdlet use iLO RIBCL and REdfish interface</remarks>
    [Cmdlet(VerbsCommon.Get, "HPEiLOHotKeyConfig")]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOHotKeyConfig : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.HotKeyConfig>, IProcessRedfish<DRARORO.iLO.Response.Redfish.HotKeyConfig>
    {
        #region Parameter

        // Required target connections, taken from the pipeline by value or by property name;
        // ProcessOutput later reads one Connection back from each record's Parameters under the
        // Connection key and uses its ConnectionType to pick the conversion.
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return this.m_Connection; }
            set { this.m_Connection = value; }
        }

        /// <summary>
        /// Gets or sets the OutputType
        /// </summary>            
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return this.m_OutputType; }
            set { this.m_OutputType = value; }
        }
        // Defaults to "Object" when the caller omits the parameter; ValidateSet accepts only the
        // three listed values, compared case-insensitively.
        private string m_OutputType = "Object";
        #endregion

        #region members

        private Response.Connection[] m_Connection;
        // Both configurations are built once per cmdlet instance in the constructor; each
        // conversion call creates a fresh mapper from them.
        private MapperConfiguration mapperConfigRIBCL;
        private MapperConfiguration mapperConfigRedfish;
        // Null until BeginCommand assigns it; EndCommand calls ResetSecurityProtocol on this same
        // instance.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion
        #region constructor

        /// <summary>
        /// Initializes a new instance of the GetHPEiLOHotKeyConfig class.
        /// </summary>
        public GetHPEiLOHotKeyConfig()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Each Ctrl property takes the VALUE of the matching RIBCL element, so
                // CTRL_T.VALUE becomes CtrlT and so on through CTRL_Y.
                cfg.CreateMap<GET_HOTKEY_CONFIG, DRARORO.iLO.Response.RIBCL.HotKeyConfig>()
                .ForMember(dest => dest.CtrlT, opt => opt.MapFrom(src => src.CTRL_T.VALUE))
                .ForMember(dest => dest.CtrlU, opt => opt.MapFrom(src => src.CTRL_U.VALUE))
                .ForMember(dest => dest.CtrlV, opt => opt.MapFrom(src => src.CTRL_V.VALUE))
                .ForMember(dest => dest.CtrlW, opt => opt.MapFrom(src => src.CTRL_W.VALUE))
                .ForMember(dest => dest.CtrlX, opt => opt.MapFrom(src => src.CTRL_X.VALUE))
                .ForMember(dest => dest.CtrlY, opt => opt.MapFrom(src => src.CTRL_Y.VALUE))
                ;
            });

            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // HotKeys is read by position in reverse: index 5 feeds CtrlT and index 0 feeds
                // CtrlY, so the array must hold at least six entries in that order. Each
                // KeySequence is cast to string[] and joined with commas, so a sequence of "A" and
                // "B" becomes "A,B".
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.HotKeyConfig, DRARORO.iLO.Response.Redfish.HotKeyConfig>()
                    .ForMember(dest => dest.CtrlT, opt => opt.MapFrom(src => String.Join(",", src.HotKeys[5].KeySequence as string[])))
                    .ForMember(dest => dest.CtrlU, opt => opt.MapFrom(src => String.Join(",", src.HotKeys[4].KeySequence as string[])))
                    .ForMember(dest => dest.CtrlV, opt => opt.MapFrom(src => String.Join(",", src.HotKeys[3].KeySequence as string[])))
                    .ForMember(dest => dest.CtrlW, opt => opt.MapFrom(src => String.Join(",", src.HotKeys[2].KeySequence as string[])))
                    .ForMember(dest => dest.CtrlX, opt => opt.MapFrom(src => String.Join(",", src.HotKeys[1].KeySequence as string[])))
                    .ForMember(dest => dest.CtrlY, opt => opt.MapFrom(src => String.Join(",", src.HotKeys[0].KeySequence as string[])))
                    ;
                // With this set, AutoMapper maps a null source collection to null instead of
                // substituting an empty collection.
                cfg.AllowNullCollections = true;
            });
        }
        #endregion

        #region Command Overrides

        /// <summary>
        /// The BeginProcessing method is called once for each CmdLet in the command pipeline.
        /// Use this to do some initial command processing.
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Created and applied before any record is processed, and kept in a field so
            // EndCommand can undo the change.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Output objects will be returned from this method(s) only
        /// </summary>
        /// <param name="cmdletRecord"></param>        
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The current method's name is used as the source label in the Begin, step and End log
            // messages.
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The connection comes from the record's parameters through an "as" cast, so a missing
            // or differently typed entry yields null here.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object objOutput = null;
            string strError;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                // A ConnectionType matching neither case leaves objOutput null, and that null is
                // returned after the End log.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Converting RIBCL response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        // Only the RIBCL path uses the output argument, as XML text; the Redfish
                        // path ignores it and reads its JSON from the record's CustomData.
                        objOutput = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Converting JSON response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        objOutput = this.ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return objOutput;
            }
            catch (System.Exception ex)
            {
                // Message, inner exception and stack trace are each placed on a new line so the
                // logged error keeps them apart.
                strError = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strError);
                // The caller receives an exception built from the connection and the message
                // alone; the inner exception and stack trace go only to the log.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        public DRARORO.iLO.Response.RIBCL.HotKeyConfig ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The raw XML is deserialized into GET_HOTKEY_CONFIG, whose CTRL_ elements the RIBCL
            // map reads.
            GET_HOTKEY_CONFIG deserializedObject = XMLSerializer.Deserialize<GET_HOTKEY_CONFIG>(rawRIBCLResponse);
            // A new mapper is created per call from the configuration shared by the instance.
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            //// Map response
            DRARORO.iLO.Response.RIBCL.HotKeyConfig hotKeyConfig = mapper.Map<GET_HOTKEY_CONFIG, DRARORO.iLO.Response.RIBCL.HotKeyConfig>(deserializedObject);
            // As in the Redfish path, the record and mapped result are passed to
            // PopulateCommonProperty before the result is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, hotKeyConfig);
            return hotKeyConfig;
        }

        public DRARORO.iLO.Response.Redfish.HotKeyConfig ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            object objresult;
            // The Redfish JSON is expected in CustomData under the SingleJSONResponseTypeMapper
            // key; its ToString output is parsed as JSON below.
            objresult = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            IMapper mapper;
            mapper = mapperConfigRedfish.CreateMapper();
            // Map response
            DRARORO.iLO.Communication.Redfish.DataEntity.HotKeyConfig deserializedObject = JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.HotKeyConfig>(objresult.ToString());
            // The Redfish map reads HotKeys entries by fixed index, so the parsed object needs at
            // least six of them for every Ctrl property to map.
            DRARORO.iLO.Response.Redfish.HotKeyConfig hotKeyConfig = mapper.Map<DRARORO.iLO.Communication.Redfish.DataEntity.HotKeyConfig, DRARORO.iLO.Response.Redfish.HotKeyConfig>(deserializedObject);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, hotKeyConfig);
            return hotKeyConfig;
        }

        /// <summary>
        /// The EndCommand method is called once for each CmdLet in the command pipeline.
        /// Use this to do some final command processing.
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol changed in BeginCommand, so this step depends on BeginCommand
            // having run first to create the manager.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
