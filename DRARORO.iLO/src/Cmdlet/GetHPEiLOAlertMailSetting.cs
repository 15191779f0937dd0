/*
 * Retrieves alert-mail settings from iLO connections and returns them as PowerShell output
 * objects. BeginCommand changes the process security protocol through a SecurityProtocolManager,
 * and EndCommand resets it with that same instance, so BeginCommand must run first. ProcessOutput
 * handles each record and logs begin and end. For RIBCL connections it passes the raw response
 * text to ConvertRIBCLResponse, which deserializes the XML into GET_GLOBAL_SETTINGS, maps five
 * fields into AlertMailSettingInfo using the configuration built in the constructor, and adds
 * common properties. Any exception is logged with full details and rethrown through ErrorHandler.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Management.Automation;
using System.Web;
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.Framework.Logging;
using AutoMapper;
using DRARORO.Framework.Core; 
using DRARORO.iLO.Response.RIBCL.iLO4;

namespace DRARORO.iLO.Cmdlet 
{
    [Product(Company = "DRARORO", Device = "iLO"), CmdletCustom(TargetIdentifier=new string[]{"Connection"}, MultiThreadSupport = true), Cmdlet(VerbsCommon.Get, "HPEiLOAlertMailSetting", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsTransactions = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None)]
    public class GetHPEiLOAlertMailSetting : CmdletBase, IProcessRIBCL<AlertMailSettingInfo>
    {
	    #region Parameters
        // Backing field for OutputType; it holds "Object" when the caller does not pass the
        // parameter.
        private string m_OutputType = "Object";
        // This parameter is mandatory and bound at position 0; connections can come straight down
        // the pipeline or from an input object's Connection property.
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
	    [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
	    [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0, ValueFromRemainingArguments = false)]
	    public Connection[] Connection 
	    {
	        get;
            set;
	    }
	    // ValidateSet limits OutputType to Object, RawRequest or RawResponse and ignores case, so
	    // "rawresponse" is accepted.
	    [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
	    [ValidateNotNullOrEmpty]
	    [ValueExtensibilityType(ExtensibilityType.None)]
	    [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
	    [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
	    public string OutputType
	    {
	        get { return this.m_OutputType; }
	        set { this.m_OutputType = value; }
	    }
	    #endregion

	    #region Variable Definition
        // Built once per cmdlet instance in the constructor; each conversion creates a fresh
        // mapper from it.
        readonly MapperConfiguration mapperConfigRIBCL;
        // Created in BeginCommand and reused by EndCommand to undo the protocol change.
        private SecurityProtocolManager securityProtocolMgr;
	    #endregion

	    #region Constructors
	    public GetHPEiLOAlertMailSetting()
		    : base()
	    {
		    mapperConfigRIBCL = new MapperConfiguration(config =>
		    {
			    // Each destination property takes the VALUE of the matching child element; for
			    // example, ALERTMAIL_SMTP_PORT.VALUE becomes AlertMailSMTPPort.
			    config.CreateMap<GET_GLOBAL_SETTINGS, AlertMailSettingInfo>()
                .ForMember(dest => dest.AlertMailEmail, opt => opt.MapFrom(src => src.ALERTMAIL_EMAIL_ADDRESS.VALUE))
                .ForMember(dest => dest.AlertMailEnabled, opt => opt.MapFrom(src => src.ALERTMAIL_ENABLE.VALUE))
                .ForMember(dest => dest.AlertMailSenderDomain, opt => opt.MapFrom(src => src.ALERTMAIL_SENDER_DOMAIN.VALUE))
                .ForMember(dest => dest.AlertMailSMTPPort, opt => opt.MapFrom(src => src.ALERTMAIL_SMTP_PORT.VALUE))
                .ForMember(dest => dest.AlertMailSMTPServer, opt => opt.MapFrom(src => src.ALERTMAIL_SMTP_SERVER.VALUE));

                // Makes null collections in the source map to null rather than to empty
                // collections.
                config.AllowNullCollections = true;
		    });
	    }
	    #endregion 

	    #region Overridden Methods
	    protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
	    {
	        this.securityProtocolMgr = new SecurityProtocolManager();
	        this.securityProtocolMgr.SetSecurityProctocol();
	    }

	    protected override object ProcessOutput(CmdletRecord cmdletRecord, Object output)
	    {
	        string methodName = MethodBase.GetCurrentMethod().Name;
	        // The record stores the connection under the common Connection parameter name; the
	        // as-cast yields null for any other type.
	        Connection currConnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
	        try{
		        //Starting the command
			    ErrorHandler.LogMessage(currConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

			    // Transforming Output
	            object finalOutput = null;

			    // Only RIBCL is handled, so for any other connection type finalOutput stays null
			    // and null is returned.
			    switch(currConnection.ConnectionType)
			    {
			        case CommunicationProtocolType.RIBCL:
					    ErrorHandler.LogMessage(currConnection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
					    // The raw output is read as text through ToString and treated as RIBCL
					    // XML.
					    finalOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());	
			        break;
			    }
			
			    //Ending the command 	
				ErrorHandler.LogMessage(currConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);

		        return finalOutput; 
            }
            catch(Exception e)
            {
		        // Puts the message, inner exception and stack trace each on its own line for the
		        // error log, while the thrown exception carries only the message.
		        string errorDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
	            ErrorHandler.LogMessage(currConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errorDetails);
			    throw ErrorHandler.GetException(currConnection.ConnectedVia, e.Message);
            }
	    }

        // Converts one RIBCL XML response into AlertMailSettingInfo: the deserialized
        // GET_GLOBAL_SETTINGS is mapped field by field and then filled with the record's common
        // properties.
        public AlertMailSettingInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
           
	        GET_GLOBAL_SETTINGS rawRIBCLObj = XMLSerializer.Deserialize<GET_GLOBAL_SETTINGS>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCL.CreateMapper();

            AlertMailSettingInfo outputObjectRIBCL = mapper.Map<GET_GLOBAL_SETTINGS, AlertMailSettingInfo>(rawRIBCLObj);

            // Populate all common properties
            ProcessResponse.PopulateCommonProperty(cmdletRecord, outputObjectRIBCL);
	
            return outputObjectRIBCL;
        }

	    protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
	    {
	        // Undoes the protocol change made in BeginCommand and depends on securityProtocolMgr
	        // having been set there.
	        this.securityProtocolMgr.ResetSecurityProtocol();
	    }
	    #endregion 

    }
}
