/*
 * Reads the asset tag from iLO connections and returns it as an AssetTagInfo object. BeginCommand
 * switches the security protocol and EndCommand restores it through the same
 * SecurityProtocolManager, so BeginCommand has to run first. ProcessOutput handles each record:
 * for RIBCL connections it deserializes the response XML into GET_ASSET_TAG, maps ASSET_TAG.VALUE
 * onto AssetTag, and adds common properties. Failures are logged with full details and rethrown
 * through ErrorHandler.
 */
using System;
using System.Collections.Generic;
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
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet 
{
    [Product(Company = "DRARORO", Device = "iLO"), CmdletCustom(TargetIdentifier=new string[]{"Connection"}, MultiThreadSupport = true), Cmdlet(VerbsCommon.Get, "HPEiLOAssetTag", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsTransactions = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None)]
    public class GetHPEiLOAssetTag : CmdletBase, IProcessRIBCL<AssetTagInfo>
    {
	    #region Parameters
        // OutputType defaults to "Object" unless the caller passes another allowed value.
        private string m_OutputType = "Object";
        // This parameter is mandatory and sits at position 0; it accepts Connection objects from
        // the pipeline directly or by property name.
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)] [ValidateNotNullOrEmpty][ValueExtensibilityType(ExtensibilityType.None)][Parameter(Mandatory=true,ValueFromPipelineByPropertyName=true,ValueFromPipeline=true,Position=0,ValueFromRemainingArguments=false)]
	    public Connection[] Connection 
	    {
	        get;
            set;
	    }
	    // OutputType accepts only Object, RawRequest or RawResponse and ignores case.
	    [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)] [ValidateNotNullOrEmpty][ValueExtensibilityType(ExtensibilityType.None)][Parameter(Mandatory=false,ValueFromPipelineByPropertyName=false,ValueFromPipeline=false,ValueFromRemainingArguments=false)] [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase=true)]
	    public string OutputType
	    {
	        get { return this.m_OutputType; }
	        set { this.m_OutputType = value; }
	    }
	    #endregion

	    #region Variable Definition
        // Holds the single GET_ASSET_TAG to AssetTagInfo map; it is read-only after the
        // constructor.
        readonly MapperConfiguration mapperConfigRIBCL;
        private SecurityProtocolManager securityProtocolMgr;
	    #endregion

	    #region Constructors
	    public GetHPEiLOAssetTag()
		    : base()
	    {
		    mapperConfigRIBCL = new MapperConfiguration(config =>
		    {
			    // There is one member map: the asset tag string comes from the VALUE of the
			    // ASSET_TAG element.
			    config.CreateMap<GET_ASSET_TAG, AssetTagInfo>()
                .ForMember(dest => dest.AssetTag, opt => opt.MapFrom(src => src.ASSET_TAG.VALUE));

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
	        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
	        // The cast uses as, so an entry that is not a Connection gives null.
	        Connection currConnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
	        try{
		        //Starting the command
			    ErrorHandler.LogMessage(currConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

			    // Transforming Output
	            object finalOutput = null;

			    // Connection types other than RIBCL fall through, and the method then returns
			    // null.
			    switch(currConnection.ConnectionType)
			    {
			        case CommunicationProtocolType.RIBCL:
					    ErrorHandler.LogMessage(currConnection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
					    finalOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());	
			        break;
			    }
			
			    //Ending the command 	
				ErrorHandler.LogMessage(currConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);

		        return finalOutput; 
            }
            catch(Exception e)
            {
		        // The error log entry spans several lines (message, inner exception, stack trace),
		        // while the rethrown exception keeps just the message.
		        string errorDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
	            ErrorHandler.LogMessage(currConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errorDetails);
			    throw ErrorHandler.GetException(currConnection.ConnectedVia, e.Message);
            }
	    }

        public AssetTagInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
           
	        GET_ASSET_TAG rawRIBCLObj = XMLSerializer.Deserialize<GET_ASSET_TAG>(rawRIBCLResponse);
            // A new IMapper is created from the shared configuration on every call.
            IMapper mapper = mapperConfigRIBCL.CreateMapper();

            AssetTagInfo outputObjectRIBCL = mapper.Map<GET_ASSET_TAG, AssetTagInfo>(rawRIBCLObj);

            // Populate all common properties
            ProcessResponse.PopulateCommonProperty(cmdletRecord, outputObjectRIBCL);
	
            return outputObjectRIBCL;
        }

	    protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
	    {
	        // Restores the protocol that BeginCommand changed; securityProtocolMgr is null if
	        // BeginCommand never ran.
	        this.securityProtocolMgr.ResetSecurityProtocol();
	    }
	    #endregion 

    }
}
