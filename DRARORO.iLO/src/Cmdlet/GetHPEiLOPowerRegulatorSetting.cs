/*
 * A PowerShell cmdlet that turns the iLO's RIBCL XML reply about host power saving into a
 * PowerRegulatorSetting object for each connection. BeginCommand sets the .NET security protocol
 * and EndCommand resets it through the same shared manager, so the two must run as a pair in that
 * order. For each record, ProcessOutput takes that record's connection and logs begin and end
 * traces. It then passes the raw reply to ConvertRIBCLResponse, which deserializes the XML and
 * maps it using the AutoMapper configuration built once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///     Retrieve POWER REGULATOR MODE setting value configured on iLO
    /// </summary>
    /// <remarks>
    ///     Implementing HPEiLODocument "Get-HPEiLOPowerRegulatorSetting" cmdlet
    /// </remarks>
    /// <seealso cref="DRARORO.Framework.Core.CmdletBase"/>	
    /// <seealso cref="DRARORO.iLO.Communication.IProcessRIBCL{T}"/>	
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletAttribute(VerbsCommon.Get, "HPEiLOPowerRegulatorSetting")]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    public class GetHPEiLOPowerRegulatorSetting : DRARORO.Framework.Core.CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.PowerRegulatorSetting>
    {

        #region Parameter
        /// <summary>
        ///     parameter for -Connection
        /// </summary>
        [ValueExtensibilityTypeAttribute(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private DRARORO.iLO.Response.Connection[] m_Connection;

        /// <summary>
        ///     parameter for -OutputType
        /// </summary>
        [ValueExtensibilityTypeAttribute(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Defaults to the Object output type; ValidateSet allows only Object, RawRequest or
        // RawResponse, compared case-insensitively.
        private string m_OutputType = CmdletOutputType.Object;

        #endregion

        #region Custom
        // Built once per cmdlet instance and kept readonly; ConvertRIBCLResponse creates a mapper
        // from it on every call.
        private readonly AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Assigned in BeginCommand and used again in EndCommand, so it stays null until
        // BeginCommand has run.
        private SecurityProtocolManager securityProtocolMgr;

        public GetHPEiLOPowerRegulatorSetting()
        {
            // Only Mode is mapped explicitly, from HOST_POWER_SAVER; any other members are left to
            // AutoMapper's same-name convention.
            mapperConfigRIBCL = new AutoMapper.MapperConfiguration(cfg =>
            {
                // Mapping RIBCL response data element to Output entity 
                cfg.CreateMap<GET_HOST_POWER_SAVER, DRARORO.iLO.Response.RIBCL.PowerRegulatorSetting >()
                    .ForMember(dest => dest.Mode, opt => opt.MapFrom(src => src.HOST_POWER_SAVER ));
                // Lets null source collections map to null instead of being replaced with empty
                // collections.
                cfg.AllowNullCollections = true;
            });
        }
        #endregion /Custom
        #region Override
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Set supported SecurityProtocol for .NET
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol(); 
        }

        protected override object ProcessOutput(DRARORO.Framework.Core.CmdletRecord cmdletRecord, object output)
        {
            string _MethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Each record carries a single connection under the Connection parameter name, so one
            // reply is processed per connection.
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            try
            {
                // Trace
                ErrorHandler.LogMessage(connection.ConnectedVia, _MethodName, "Begin", Logger.Level.INFO, cmdletRecord, false);

                object outputObject = null;
                // RIBCL is the only handled case; for any other connection type outputObject stays
                // null and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, _MethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The raw reply arrives as an object, and ToString yields the XML text to
                        // deserialize.
                        outputObject = ConvertRIBCLResponse(cmdletRecord, output.ToString() );
                        break;
                }
                // Trace
                ErrorHandler.LogMessage(connection.ConnectedVia, _MethodName, "End", Logger.Level.INFO, cmdletRecord, false);
                return outputObject;
            }
            catch (Exception ex)
            {
                // Puts the message, inner exception and stack trace on separate lines, each
                // preceded by a newline, for the error log.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // Throws a new exception built from the message alone, so the full stack trace
                // survives only in the log entry written above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        ///     Convert RIBCL raw response to Output object
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public DRARORO.iLO.Response.RIBCL.PowerRegulatorSetting ConvertRIBCLResponse(DRARORO.Framework.Core.CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Deserialize XML data into Communication Entity.
            var ribclEntity = XMLSerializer.Deserialize<GET_HOST_POWER_SAVER>(rawRIBCLResponse);
            // A fresh mapper is created from the shared configuration on each call rather than
            // being cached.
            var mapper = this.mapperConfigRIBCL.CreateMapper();
            DRARORO.iLO.Response.RIBCL.PowerRegulatorSetting powerRegulatorSetting = mapper.Map<GET_HOST_POWER_SAVER, DRARORO.iLO.Response.RIBCL.PowerRegulatorSetting>(ribclEntity);
            // Copies the common properties of the record onto the result after the mapping step.
            DRARORO.iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, powerRegulatorSetting);
            return powerRegulatorSetting;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol that was changed in BeginCommand, using the same
            // manager instance.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion /Override
    }
}
