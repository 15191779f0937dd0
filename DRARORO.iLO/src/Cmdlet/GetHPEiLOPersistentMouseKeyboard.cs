/*
 * Reads an iLO's persistent mouse and keyboard setting from a raw RIBCL reply and returns it as a
 * PersistentMouseKeyboard object. The constructor builds one AutoMapper configuration that maps
 * the nested PERSMOUSE_ENABLED VALUE attribute onto PersistenceEnabled. ConvertRIBCLResponse
 * deserializes the XML, maps it through a mapper from that configuration and fills the common
 * fields. ProcessOutput sends only RIBCL connections to that conversion and rethrows failures
 * through ErrorHandler. BeginCommand applies a SecurityProtocolManager that EndCommand resets
 * afterwards.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This Cmdlet gets Persistent Mouse and Keyboard setting
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPersistentMouseKeyboard")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPersistentMouseKeyboard : CmdletBase, IProcessRIBCL<Response.RIBCL.PersistentMouseKeyboard>
    {
        #region ..................... Data Members .....................

        // Holds the Connection parameter; per-record work reads the Connection placed in each
        // record's Parameters instead.
        Connection[] m_Connection;
        // Defaults to "Object"; OutputType carries only the ValidateSet of Object, RawRequest and
        // RawResponse, matched ignoring case.
        string m_OutputType = "Object";

        // Readonly and built once in the constructor, so every conversion on this instance shares
        // the same mapping rules; each call creates its own mapper from it.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Null until BeginCommand runs; EndCommand depends on the instance created there.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region ..................... Properties ......................

        /// <summary>
        /// Overrides Connection property of CmdletBase to add ValidateNotNullOrEmpty attribute and custom Parameter Array Handling
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType((int)ExtensibilityType.None)]
        [Parameter(
            Mandatory = true,
            Position = 0,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Output format of the cmdlet. It could be a custom object,in case of raw RIBCL/RIS communication.        
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
            )]
        [ValueExtensibilityType((int)ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion       

        public GetHPEiLOPersistentMouseKeyboard()
        {
            // Built at construction so the map exists before ConvertRIBCLResponse can be called.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Only PersistenceEnabled is mapped explicitly, from the VALUE attribute two
                // levels down, e.g. Y in the sample reply above ConvertRIBCLResponse; other
                // destination members fall back to AutoMapper's matching by name.
                cfg.CreateMap<GET_PERS_MOUSE_KEYBOARD_ENABLED, Response.RIBCL.PersistentMouseKeyboard>()
                .ForMember(dest => dest.PersistenceEnabled, opt => opt.MapFrom(src => src.PERSMOUSE_ENABLED.VALUE));

                // Lets null source collections map to null instead of being replaced by empty
                // ones.
                cfg.AllowNullCollections = true;
            });
        }

        /// <summary>
        /// Initializes the Module
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A fresh manager per run; its SetSecurityProctocol call is paired with
            // ResetSecurityProtocol in EndCommand.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Overrides the base method.
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            #region Local Variables declaration

            object response = null;
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Each record carries its own Connection; a missing or differently typed entry comes
            // back null from the as cast.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            #endregion

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("Begin"), Logger.Level.INFO, cmdletRecord, false, string.Empty);

                // A non-RIBCL connection matches no case and leaves response null, which is
                // returned as is after the End entry.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("Converting RIBCL response to its respective output object."), Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            // The text of output is passed on as the XML reply; a null output
                            // throws here and lands in the catch.
                            response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }

                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("End"), Logger.Level.INFO, cmdletRecord, false, string.Empty);
                
                return response;
               
            }
            catch (Exception e)
            {
                // Joins message, inner exception and stack trace, each starting on a new line; a
                // null InnerException prints as an empty value.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // Only ConnectedVia and the message go into the thrown exception; the inner
                // exception and stack trace are kept in the ERROR log entry.
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        //  <GET_PERS_MOUSE_KEYBOARD_ENABLED>
        //      <PERSMOUSE_ENABLED VALUE="Y" />
        //  </GET_PERS_MOUSE_KEYBOARD_ENABLED>
        /// <summary>
        /// Converts RIBCL response to its respective Output object
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public Response.RIBCL.PersistentMouseKeyboard ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Deserializes the whole GET_PERS_MOUSE_KEYBOARD_ENABLED element shaped like the
            // sample above.
            GET_PERS_MOUSE_KEYBOARD_ENABLED persistantMouseKeyboard = XMLSerializer.Deserialize<GET_PERS_MOUSE_KEYBOARD_ENABLED>(rawRIBCLResponse);

            // A mapper is created per call; the shared configuration is only read here.
            var mapper = this.mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.PersistentMouseKeyboard persistentMouseKeyboardObj = mapper.Map<GET_PERS_MOUSE_KEYBOARD_ENABLED, Response.RIBCL.PersistentMouseKeyboard>(persistantMouseKeyboard);

            // Runs after mapping, so the common fields it sets are not touched by the mapper.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, persistentMouseKeyboardObj);

            return persistentMouseKeyboardObj;
        }

        /// <summary>
        /// Cleanup operation and release the allocated resources.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Pairs with the SetSecurityProctocol call in BeginCommand, through the same manager.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
