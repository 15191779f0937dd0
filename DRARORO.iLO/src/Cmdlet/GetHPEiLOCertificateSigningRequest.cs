/*
 * Turns a device's RIBCL reply about a certificate signing request into a
 * CertificateSigningRequestInfo object. BeginCommand creates a SecurityProtocolManager and sets
 * the protocol, ProcessOutput handles each record, and EndCommand resets the protocol through that
 * same manager, so BeginCommand must run before EndCommand. For RIBCL connections, ProcessOutput
 * wraps the raw reply in a CSR element, deserializes it, maps it with the AutoMapper configuration
 * built in the constructor, and adds the common properties taken from the record. Failures are
 * logged with message, inner exception and stack trace, then rethrown as the exception
 * ErrorHandler builds.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

using AutoMapper;
using Newtonsoft.Json;

using DRARORO.iLO.Common; 
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;


namespace DRARORO.iLO.Cmdlet {


    /// ---------------------------------------------------------------------------------------------------------
    /// CmdletName           Get-HPEiLOCertificateSigningRequest                          
    /// ---------------------------------------------------------------------------------------------------------

    /// <summary>    
    /// Retrieves the certificate signing request details.    
    /// </summary>    
    
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOCertificateSigningRequest")]
    public class GetHPEiLOCertificateSigningRequest : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.CertificateSigningRequestInfo>
    {
        /// <summary>
        /// Specifies an object containing the details for the specified connection.
        /// Use Connect-HPEiLO to create connection object to manage DRARORO iLO and DRARORO Compute devices.
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection 
        {
            get{ return m_Connection; }
            set{ m_Connection = value;}        
        }
    
        private Connection[] m_Connection;




        // Unlike Connection, this parameter is optional and is not bound from the pipeline, so one
        // value is used for the whole command; when it is omitted, the backing field keeps
        // "Object".
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]        
        public string OutputType
        {
            get {  return m_OutputType;  }
            set  {  m_OutputType= value; }
        }

        private string m_OutputType = "Object";


        /// <summary>
        /// Object Mapping required for RIBCL to cmdlet ouput object
        /// </summary>
        private readonly AutoMapper.MapperConfiguration mapperConfigRIBCL ;

        // Assigned in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run on the same instance.
        private SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Cmdlet Constructor
        /// </summary>
        public GetHPEiLOCertificateSigningRequest() 
        {
            // Built once for each cmdlet instance. With no ForMember rules, CSR members are copied
            // to CertificateSigningRequestInfo members that have the same names.
            // AllowNullCollections keeps a null source collection null instead of turning it into
            // an empty one.
            mapperConfigRIBCL = new AutoMapper.MapperConfiguration(cfg=>{
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.CSR,DRARORO.iLO.Response.RIBCL.CertificateSigningRequestInfo >();
                cfg.AllowNullCollections = true;
            });
        }

     
        /// <summary>
        /// Sets the security protocol before the records are processed
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {          
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }


        /// <summary>
        /// Process the Response object
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord,object output)
        {
            // Reflection gives "ProcessOutput" here, which tags the Begin and End log entries.
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The record holds one Connection under the Connection parameter name. The as cast
            // yields null for any other value, and conn is then read before the try block is
            // entered.
            Connection conn= cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            CommunicationProtocolType communicationProtocol = conn.ConnectionType;

            object outputObj = null;

            try
            {
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                // Only RIBCL connections are converted. For any other protocol, outputObj stays
                // null, and null is returned after the End entry is logged.
                if (communicationProtocol == CommunicationProtocolType.RIBCL)
                {
                    ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);

                    // The output argument carries the raw RIBCL text. Because this call is inside
                    // the try, any failure in conversion reaches the catch below.
                    outputObj = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                }
                
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "End",Logger.Level.INFO, cmdletRecord);
                
                return outputObj;
            }
            catch (Exception e)
            {
                // Puts each part after a newline, e.g. with no inner exception: newline,
                // "ExceptionMessage:Timeout.", newline, "InnerException:.", newline, "StackTrace:"
                // and the trace.
                string logMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logMessage);
                // GetException receives only ConnectedVia and the message, not the exception
                // object. The inner exception and stack trace are recorded only in the log entry
                // written just before.
                throw ErrorHandler.GetException(conn.ConnectedVia, e.Message);
            }
        }


        /// <summary>
        /// Convert RIBCL output To powershell and c# output object
        /// </summary>
        public DRARORO.iLO.Response.RIBCL.CertificateSigningRequestInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
			// Wrap the raw response in a CSR root element
            rawRIBCLResponse = "<CSR>" + rawRIBCLResponse + "</CSR>";

            DRARORO.iLO.Response.RIBCL.CertificateSigningRequestInfo rsp = new DRARORO.iLO.Response.RIBCL.CertificateSigningRequestInfo();
            // After wrapping, a reply such as "<A/><B/>" becomes "<CSR><A/><B/></CSR>", which has
            // a single root named to match the CSR entity being deserialized.
            DRARORO.iLO.Communication.RIBCL.DataEntity.CSR rsp_ribcl = iLO.Common.XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.CSR >(rawRIBCLResponse);

            // A new mapper is created from the shared configuration on each call.
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            rsp = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.CSR,DRARORO.iLO.Response.RIBCL.CertificateSigningRequestInfo>(rsp_ribcl);
            // Works on the object returned by Map, which is the instance handed back, and fills in
            // the properties that come from the record rather than from the XML.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, rsp);

            return rsp;

        }


        /// <summary>    
        /// Restores the security protocol after the records are processed    
        /// </summary>    

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets the protocol through the manager created in BeginCommand. If BeginCommand has
            // not run, this field is null and the call throws.
            securityProtocolMgr.ResetSecurityProtocol();
        }
      
    }
}
