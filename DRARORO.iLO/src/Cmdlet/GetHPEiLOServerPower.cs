/*
 * Implements the Get-HPEiLOServerPower cmdlet, which turns an iLO RIBCL host-power reply into a
 * ServerPowerInfo object for each connection record. The constructor builds one AutoMapper
 * configuration that maps the GET_HOST_POWER entity's HOST_POWER field onto Power.
 * ConvertRIBCLResponse deserializes the raw XML into that entity, maps it and fills in the common
 * properties. ProcessOutput picks the conversion by the record's connection type and logs begin
 * and end around it. BeginCommand creates the SecurityProtocolManager and sets the protocol, and
 * EndCommand resets it through the same instance.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// GetHPEiLOServerPower Command with
    /// paramerters Connection
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOServerPower")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]

    public class GetHPEiLOServerPower : CmdletBase, IProcessRIBCL<ServerPowerInfo>
    {
        #region Command Parameters

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value><see cref="Response.Connection"/>.</value>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to Object; ValidateSet limits the value to Object, RawRequest or RawResponse,
        // compared case-insensitively.
        private string m_OutputType = "Object";
        /// <summary>
        /// Gets or sets the type of the output.
        /// </summary>
        /// <value>The type of the output.</value>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        private Response.Connection[] m_Connection;
        // Built once per cmdlet instance in the constructor and read-only afterwards;
        // ConvertRIBCLResponse creates a fresh mapper from it on each call.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Created in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run on the same instance.
        private SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetHPEiLOServerPower"/> class.
        /// </summary>
        public GetHPEiLOServerPower()
        {
            #region DataMaping between Response.RIBCL and Communication.RIBCL Using AutoMapper

            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // GET_HOST_POWER
                cfg.CreateMap<GET_HOST_POWER, Response.RIBCL.ServerPowerInfo>()
                .ForMember(dest => dest.Power, opt =>
                {
                    opt.MapFrom(src => src.HOST_POWER);
                });

                // With this set, a null collection in the source maps to null instead of to an
                // empty collection.
                cfg.AllowNullCollections = true;
            });

            #endregion
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The record's parameters are keyed by parameter name, here "Connection"; the as cast
            // yields null if the stored value is not a Connection.
            Response.Connection connectionInfo = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            try
            {
                ErrorHandler.LogMessage(connectionInfo.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                object returnVal = null;

                // Only RIBCL has a case; for any other connection type returnVal stays null and
                // that null is what gets returned.
                switch (connectionInfo.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connectionInfo.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        returnVal = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }

                ErrorHandler.LogMessage(connectionInfo.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);

                return returnVal;
            }
            catch (Exception ex)
            {
                // The logged text puts the message, inner exception and stack trace on separate
                // lines, while the thrown exception is built from ex.Message alone.
                string errorString = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connectionInfo.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, errorMessage: errorString);

                throw ErrorHandler.GetException(connectionInfo.ConnectedVia, ex.Message);
            }
        }

        #region RIBCL Specific Methods

        public ServerPowerInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The raw RIBCL text must deserialize as a GET_HOST_POWER element; the mapper then
            // copies its HOST_POWER value into Power.
            GET_HOST_POWER rawData = XMLSerializer.Deserialize<GET_HOST_POWER>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.ServerPowerInfo responseObj = mapper.Map<GET_HOST_POWER, Response.RIBCL.ServerPowerInfo>(rawData);

            // Fills the common properties from the cmdlet record onto the mapped object before it
            // is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, responseObj);
            return responseObj;
        }

        #endregion

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol setting made in BeginCommand, using the same manager instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
