/*
 * Reads the power cap value from a raw RIBCL GET_POWER_CAP reply and returns it as a PowerCapInfo
 * object. An AutoMapper configuration built in the constructor copies POWER_CAP into PowerCap.
 * ConvertRIBCLResponse deserializes the XML, maps it, strips double quotes from PowerCap and then
 * fills the common fields. ProcessOutput sends only RIBCL connections to that conversion and
 * rethrows failures through ErrorHandler. The SecurityProtocolManager applied in BeginCommand is
 * reset by EndCommand.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This Cmdlet Gets current Power Cap value and Power Limitation Information 
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPowerCapSetting")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPowerCapSetting : CmdletBase, IProcessRIBCL<PowerCapInfo>
    {
        #region ..................... Data Members .....................

        // Backing field for Connection; ProcessOutput uses each record's own Connection entry
        // rather than this array.
        Connection[] m_Connection;
        // Defaults to "Object"; assigned values are limited by the ValidateSet to Object,
        // RawRequest or RawResponse, in any letter case.
        string m_OutputType = "Object";

        // Readonly, set once in the constructor and shared by every conversion on this instance.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Assigned only in BeginCommand; EndCommand calls through it, so it needs BeginCommand to
        // have run first.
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

        public GetHPEiLOPowerCapSetting()
        {
            // Built at construction so the mapping is ready before any reply is converted.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // PowerCap is the one explicit mapping; other members of PowerCapInfo are left to
                // AutoMapper's matching by name.
                cfg.CreateMap<GET_POWER_CAP, PowerCapInfo>()
                .ForMember(dest => dest.PowerCap, opt => opt.MapFrom(src => src.POWER_CAP));
                // Null source collections stay null rather than becoming empty.
                cfg.AllowNullCollections = true;
            });

        }

        /// <summary>
        /// Initializes the Module
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager per run, whose SetSecurityProctocol call is paired with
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
            // The as cast gives null for a missing or differently typed entry instead of throwing.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            #endregion

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("Begin"), Logger.Level.INFO, cmdletRecord, false, string.Empty);

                // Only RIBCL has a case; for any other connection type response stays null and
                // null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("Converting RIBCL response to its respective output object."), Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            // The output's ToString text is treated as the RIBCL XML; a null
                            // output throws here and is handled by the catch.
                            response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }

                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("End"), Logger.Level.INFO, cmdletRecord, false, string.Empty);
                
                return response;
               
            }
            catch (Exception e)
            {
                // Each part starts on a new line: message, inner exception (empty when absent),
                // then the stack trace.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // The thrown exception is built from ConnectedVia and the message only, so full
                // detail lives in the ERROR entry logged above.
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        //<GET_POWER_CAP>
        //   <POWER_CAP="0" />
        //</GET_POWER_CAP>
        // or
        //<GET_POWER_CAP>
        //   <POWER_CAP="520" />
        //</GET_POWER_CAP>
        /// <summary>
        /// Converts RIBCL response to its respective Output object
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public PowerCapInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The reply text is deserialized into GET_POWER_CAP, the element shown in the samples
            // above.
            GET_POWER_CAP powerCapInfo = XMLSerializer.Deserialize<GET_POWER_CAP>(rawRIBCLResponse);

            // A mapper per call, created from the shared readonly configuration.
            var mapper = this.mapperConfigRIBCL.CreateMapper();
            PowerCapInfo powerCapInfoObj = mapper.Map<GET_POWER_CAP, PowerCapInfo>(powerCapInfo);
            // Replace is called directly on PowerCap, so it must be a non-null string here; every
            // double quote is removed, e.g. a mapped value of 520 wrapped in quotes becomes 520,
            // and a quoted 0 becomes 0.
            powerCapInfoObj.PowerCap = powerCapInfoObj.PowerCap.Replace("\"", string.Empty);

            // Common fields are filled only after the quote cleanup, and mapping cannot overwrite
            // them since it already ran.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, powerCapInfoObj);

            return powerCapInfoObj;
        }

        /// <summary>
        /// Cleanup operation and release the allocated resources.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Pairs with SetSecurityProctocol in BeginCommand, using the manager created there.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
