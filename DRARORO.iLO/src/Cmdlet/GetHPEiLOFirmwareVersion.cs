using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication;
using System.Reflection;
using System.Collections.Generic;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using AutoMapper;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This Cmdlet gets current firmware version for ILO on the DRARORO servers.
    /// </summary> 
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Get, "HPEiLOFirmwareVersion")]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOFirmwareVersion : CmdletBase, IProcessRIBCL<FirmwareVersionInfo>
    {
        private Response.Connection[] m_Connection;

        #region Parameter

        #region Connection
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        #endregion

        #region OutputType
        /// <summary>
        /// This parameter indicates the content of output of the cmdlet.
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";

        #endregion

        private readonly MapperConfiguration mapperConfigRIBCL;
        private SecurityProtocolManager securityProtocolMgr;
        #endregion Parameter

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public GetHPEiLOFirmwareVersion()
        {            
            // Only GET_FW_VERSION to FirmwareVersionInfo is mapped. Members are matched by name,
            // so renaming one on either side leaves it unset without any error.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_FW_VERSION, FirmwareVersionInfo>();
            });
        }

        /// <summary>
        /// This method performs the actions before processing of request to the target component.
        /// e.g.:Validations of data,set TLS of connection,validation of  mandatory fields of data model, global variable. 
        /// </summary> 
        /// <param name="lstCmdletRecord">Inputs to cmdlet.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol is set once for the whole pipeline here, not once per connection.
            // EndCommand must restore it, so the same manager instance is kept in a field.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();


        }
        /// <summary>
        /// This method converts RIBCL response to Object/JSON.
        /// </summary>
        /// <param name="cmdletRecord">Inputs to cmdlet.</param>
        /// <param name="output">Output of IloConnector.</param>
        /// <returns>Actual target output.</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodNm = MethodBase.GetCurrentMethod().Name;
            // The parameter is read by the connection enum's name. If it is missing or not a
            // Response.Connection, conn is null and the log call in the try block throws. The
            // catch block then reaches conn.ConnectedVia again and throws a NullReferenceException
            // of its own.
            Response.Connection conn = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            object actualOutput = null;

            try
            {

                ErrorHandler.LogMessage(conn.ConnectedVia, methodNm, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                CommunicationProtocolType protocol = conn.ConnectionType;
                switch (protocol)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(conn.ConnectedVia, methodNm, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            actualOutput = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        }
                        break;
                    // Connection types other than RIBCL are not converted. In that case the method
                    // returns null, not the raw output.
                    default:
                        break;
                }
                ErrorHandler.LogMessage(conn.ConnectedVia, methodNm, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                return actualOutput;
            }
            catch (Exception ex)
            {
                // The inner exception and stack trace go only to the error log. The exception that
                // is rethrown carries just the message.
                string errmsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errmsg);
                // Any failure is logged and then rethrown as the handler's exception tied to this
                // connection, so the caller never sees the raw exception type.
                throw ErrorHandler.GetException(conn.ConnectedVia, ex.Message);
            }
        }

        #region IProcessRIBCL Specific

        /// <summary>
        /// This method converts only RIBCL response to Object.
        /// </summary>   
        /// <param name="rawRIBCLResponse">RIBCL response as string.</param>       
        public FirmwareVersionInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {

            IMapper mapper;
            // The raw reply is expected to be a GET_FW_VERSION XML document. A reply of any other
            // shape fails here and ends up in ProcessOutput's catch block.
            DRARORO.iLO.Communication.RIBCL.DataEntity.GET_FW_VERSION fwVersionRIBCL = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_FW_VERSION>(rawRIBCLResponse);
            // A mapper is built from the shared configuration on each call. The configuration
            // itself is built once in the constructor.
            mapper = mapperConfigRIBCL.CreateMapper();
            FirmwareVersionInfo fwVersionInfo = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_FW_VERSION, FirmwareVersionInfo>(fwVersionRIBCL);
            // Common connection details are added after mapping. Doing it the other way round
            // would risk the mapped values overwriting them.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, fwVersionInfo);

            return fwVersionInfo;
        }

        #endregion

        /// <summary>
        /// This method performs the actions after processing of request to the target iLO component.
        /// e.g.: After processing of request to target iLO Component execution of error handling.  
        /// </summary>  
        /// <param name="lstCmdletRecord">Inputs to cmdlet.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol saved in BeginCommand. It assumes BeginCommand ran
            // first; if it did not, securityProtocolMgr is null and this call throws.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
