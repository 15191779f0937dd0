/*
 * Defines a PowerShell cmdlet that reads host data log entries from iLO connections and turns each
 * RIBCL XML response into a HostDataInfo object. BeginCommand sets the security protocol and
 * EndCommand resets it through the same securityProtocolMgr field, so EndCommand depends on
 * BeginCommand having run first. For each record, ProcessOutput takes the record's connection and
 * logs. For a RIBCL connection it calls ConvertRIBCLResponse, which deserializes the XML, maps it
 * through the AutoMapper configuration built in the constructor, and adds the common properties.
 * Errors are logged in full and then rethrown through ErrorHandler.
 */
using AutoMapper;
using System;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Display host data log entries stored in the iLO.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletAttribute("Get", "HPEiLOHostData")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    public class GetHPEiLOHostData : CmdletBase, IProcessRIBCL<HostDataInfo>
    {
        // Built once per cmdlet instance and shared by every ConvertRIBCLResponse call. It holds
        // maps for HostData and for the nested SMBIOS_RECORD and FIELD types, so their collections
        // are converted element by element.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Assigned in BeginCommand and used again in EndCommand to undo the protocol change.
        private SecurityProtocolManager securityProtocolMgr;
        public GetHPEiLOHostData()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<HostData, HostDataInfo>();
                cfg.CreateMap<SMBIOS_RECORD, SMBIOSRecord>();
                cfg.CreateMap<FIELD, Field>();
                // Keeps a null source collection null in the output instead of AutoMapper's
                // default of an empty collection, so a host with no records or fields shows null.
                cfg.AllowNullCollections = true;
            });
        }
        #region "structure".

        private Response.Connection[] m_Connection;
        /// <summary>
        /// Specifies a single or array of DRARORO iLO connection established in a prior DRARORO iLO Open-Connection cmdlet.
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to Object. ValidateSet accepts only the three listed values, in any letter
        // case.
        private string m_OutputType = "Object";
        /// <summary>
        /// Specifies the media type of the output you want to be shown, Could be one from Object, RawRequest, RawResponse.
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        #endregion "structure".

        #region Instance Method 
        /// <summary>
        /// Pre-process
        /// </summary>
        /// <param name="lstCmdletRecord"> The CmdletRecord List</param>
        protected override void BeginCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Process the output object.
        /// </summary>
        /// <param name="cmdletRecord"> The CmdletRecord</param>
        /// <param name="output"> The output returned from the response</param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            var ent = MethodBase.GetCurrentMethod().Name;
            // Each record carries a single connection under the name of
            // CommonInputParameter.Connection. The as cast yields null if the stored value is not
            // a Response.Connection.
            var iloconnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object result = null;
            try
            {
                ErrorHandler.LogMessage(iloconnection.ConnectedVia, ent, "Begin", Logger.Level.INFO, cmdletRecord, false);
                var conntype = iloconnection.ConnectionType;
                // Only RIBCL is handled here. Any other connection type leaves result null, so the
                // method returns null for that record.
                switch (conntype)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(iloconnection.ConnectedVia, ent, "Converting RIBCL response to its respective output object.",
                            Logger.Level.INFO, cmdletRecord, true);
                        // ToString gives the raw RIBCL XML text that is deserialized.
                        result = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }
                ErrorHandler.LogMessage(iloconnection.ConnectedVia, ent, "End", Logger.Level.INFO, cmdletRecord, false);
                return result;
            }
            catch (Exception ex)
            {
                // Each part starts on a new line, for example a newline, then
                // ExceptionMessage:Timeout., then a newline, then InnerException:., and so on.
                var message = string.Format(@"{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(iloconnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);
                // The rethrown exception carries only ex.Message; the inner exception and stack
                // trace reach the log alone.
                throw ErrorHandler.GetException(iloconnection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Responsible for converting the output string to its respective HostDataInfo.
        /// </summary>
        /// <param name="cmdletRecord"> CmdletRecord</param>
        /// <param name="rawRIBCLResponse"> The string RIBCL Response.</param>
        public HostDataInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            var response = XMLSerializer.Deserialize<HostData>(rawRIBCLResponse);
            // A new mapper is created from the shared configuration on every conversion, so calls
            // do not share mapper state.
            var mapper = mapperConfigRIBCL.CreateMapper();
            var output = mapper.Map<HostData, HostDataInfo>(response);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, output);
            return output;
        }

        /// <summary>
        /// Post-process
        /// </summary>
        /// <param name="lstCmdletRecord"> The CmdletRecord List</param>
        protected override void EndCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol setting made in BeginCommand after all records are handled.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion Instance Method
    }
}
