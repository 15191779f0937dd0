using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using AutoMapper;
using Newtonsoft.Json;



namespace DRARORO.iLO.Cmdlet
{
	#region Get-HPEiLOSNMPAlertDestination 

	/// <summary>

	///  Use the Get-HPEiLOSNMPAlertDestination cmdlet to view the information on SNMP alert destination from the iLO. /// </summary>



	/// <remarks>

	/// This cmdlet is supported on the following parameter Sets

	/// (iLO5) (iLO4).

	/// </remarks>



	/// <example>	/// 

	/// Example 1: To get upto 3 SNMP v3 influencer systems and thier settings on an iLO using iLO IP and credentials	/// 

	/// Get-HPEiLOSNMPAlertDestination	/// 

	/// </example>



	/// <example>	/// 

	/// Example 2: To get upto 3 SNMP v3 influencer systems and thier settings on an iLO using a iLO Connection	/// 

	/// $conn = Connect-HPEilO -Address 10.10.10.2 -Username "ADMIN" -Password "ADMIN"

	/// Get-HPEiLOSNMPAlertDestination -Connection $conn



	/// </example>



	/// <example>	/// 

	/// Example 3: To get upto 3 SNMP v3 influencer systems and thier settings on an iLO running CMDLET in a group with one or more iLO connections	/// 

	/// Get-HPEiLOGroup -GroupName "ESXi-Prod" | Get-HPEiLOSNMPAlertDestination	/// 

	/// </example>



	/// <example>	/// 

	/// Example 4: To get upto 3 SNMP v3 influencer systems and thier settings on an iLO while running CMDLET in multi-thread mode with one or more iLO connections in a text file	///		/// Get-Content "C:\Scripts\BulkOps.txt" | Get-HPEiLOSNMPAlertDestination -Multithread -ThrottleLimit 5	/// 

	/// </example>	



	/// <inputs>

	///	<inputType> 

	///		<type>DRARORO.iLO.Response.Connection</type>

	///		<description>This cmdlet is accepting common iLO connection object via pipeline or while passing it as parameter.</description>

	///	</inputType>

	/// </inputs>



	/// <outputs>

	///	<outputType>	

	///		<type>DRARORO.iLO.Response.RIBCL.iLO4.SNMPAlertDestinationInfo</type>

	///		<description> This cmdlet returns a custom SNMPAlertDestinationInfo PowerShell object.</description>		

	///	</outputType>	



	///	</outputs>

	/// <link>

	/// <relationship>

	/// <type>Related Links</type>

	/// <uri></uri>		

	/// <linkText></linkText>

	/// </relationship>			

	/// </link>

	[Product(Company = "DRARORO", Device = "iLO")]

	[Cmdlet(VerbsCommon.Get, "HPEiLOSNMPAlertDestination", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]	

	[CmdletCustom(MultiThreadSupport= true,TargetIdentifier = new string[] { "Connection" })]

	public class GetHPEiLOSNMPAlertDestination	: CmdletBase, IProcessRIBCL<Response.RIBCL.iLO4.SNMPAlertDestinationInfo>, IProcessRedfish<Response.Redfish.SNMPAlertDestinationInfo>

	{

		// Holds the connection array bound from the pipeline or the parameter. The framework
		// replicates it, one connection per record.
		Response.Connection[] m_Connection;

        // Only the JSON path uses AutoMapper. The XML path fills its object by hand in
        // ConvertRIBCLResponse.
        MapperConfiguration mapperConfigRedfish;

		

		// Set in BeginCommand and reset in EndCommand on this same instance.
		private SecurityProtocolManager securityProtocolMgr;

		#region Parameter Definitions

		/// <summary>

		/// Brief Description: Common iLO connection object
		/// Detail Description:  To connect to the iLO, get an iLO connection object with Connect-HPEiLO or Connect-HPEiLOGroup cmdlet and use this parameter to pass it
		/// Value Extensibility: None
		/// </summary>	

		[ValidateNotNullOrEmpty()]	

		[ValueExtensibilityType(ExtensibilityType.None)]

		[Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)] 

		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]	

		public DRARORO.iLO.Response.Connection[] Connection 		

		{

			get { return m_Connection; }

			set { m_Connection = value; }

		}





		/// <summary>

		/// Brief Description: Specifies how output should be returned from cmdlet after executing successfully
		/// Detail Description:  Value Object will return an object. 'RawRequest' will return web request body and 'RawResponse' will return raw response from iLO
		/// Value Extensibility: None
		/// </summary>



		[ValueExtensibilityType(ExtensibilityType.None)]

		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]

		[ValidateNotNullOrEmpty()]

		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]		

		[ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]

		public string OutputType 		

		{

			get { return m_OutputType; }

			set { m_OutputType = value; }

		}

		// Defaults to "Object", so a converted object is returned when OutputType is not given.
		private string m_OutputType = "Object";

		#endregion

		


		/// <summary>

        /// Constructor - used for configuring mapper classes
        /// </summary>

        public GetHPEiLOSNMPAlertDestination()

        {

             // The statement lambda registers two maps. The outer map sends Members through the
             // inner SNMPAlert map, so each member becomes one SNMPv3Alert.
             mapperConfigRedfish = new MapperConfiguration(cfg => 		

             {

                // Nothing caps the number of destinations here. The output carries as many entries
                // as Members holds, unlike the fixed three on the XML path.
                cfg.CreateMap<SNMPAlertDestination, Response.Redfish.SNMPAlertDestinationInfo>()

				.ForMember(dest => dest.SNMPAlertDestination, opt => opt.MapFrom(src => src.Members));



				// SNMPAlertProtocol is renamed to AlertProtocol, Id to ID and SecurityName to
				// SNMPv3User, so the output names match the XML path's object where they overlap.
				cfg.CreateMap<SNMPAlert, Response.Redfish.SNMPv3Alert>()

				.ForMember(dest => dest.AlertDestination, opt => opt.MapFrom(src => src.AlertDestination))		

				.ForMember(dest => dest.AlertProtocol, opt => opt.MapFrom(src => src.SNMPAlertProtocol))

				.ForMember(dest => dest.ID, opt => opt.MapFrom(src => src.Id))

				.ForMember(dest => dest.TrapCommunity, opt => opt.MapFrom(src => src.TrapCommunity))

				.ForMember(dest => dest.SNMPv3User, opt => opt.MapFrom(src => src.SecurityName));

             });

        }



		/// <summary>

        /// Begin command processing which will execute in the beginning

        /// </summary>

		/// <param name="lstCmdletRecord">Shared CmdletRecord data</param>

		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)

		{

			//Disable SSL

			securityProtocolMgr = new SecurityProtocolManager();

			// Must run before any request is sent. EndCommand undoes it once all records are done.
			securityProtocolMgr.SetSecurityProctocol();

		}



		/// <summary>

        /// Processes output

        /// </summary>

		/// <param name="cmdletRecord">Shared CmdletRecord data</param>

		/// <param name="output">Output or response from iLO</param>

        /// <returns>Converted object or any object. As for now it is passed as it was recieved.</returns>

		protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)

		{	

			//Get current method name - for logging	

            String currentMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;	

			// Read outside the try block, so a missing connection fails without the error logging
			// below.
			Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;	



			try

			{

				ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO, cmdletRecord,false, "");

			

				// Stays null for any connection type other than the two handled below.
				Object objReturn = null;



				switch(connection.ConnectionType)

				{

					case CommunicationProtocolType.RIBCL:						

						ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord,true, "");

						// The XML path converts the output argument itself.
						objReturn = ConvertRIBCLResponse(cmdletRecord,output.ToString());

						break;



					case CommunicationProtocolType.Redfish:

						ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord,true, "");

						// The JSON path ignores the output argument and reads its body from the
						// record's custom data instead.
						objReturn = ConvertRedfishResponse(cmdletRecord);

						break;

				}

	

				ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Logger.Level.INFO, cmdletRecord,false, "");

				return objReturn; 

			}

			catch(Exception e)

			{

				// Message, inner exception and stack trace go to the log. Only the message is
				// rethrown.
				string logMessageException = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine,e.Message,e.InnerException,e.StackTrace);

				ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logMessageException);

				throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);

			}

		}



		/// <summary>

		/// Convert RIBCL response raw XML to respective PowerShell object.

		/// </summary>	

		/// <param name="cmdletRecord">Shared CmdletRecord data</param>

		/// <param name="rawRIBCLResponse">RIBCL response in raw XML format</param>

		/// <returns>PowerShell output object</returns>

		public Response.RIBCL.iLO4.SNMPAlertDestinationInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)

		{			

			// The reply must deserialize to the settings element with all three address and trap
			// community children present. If any child is absent, reading its VALUE below throws.
			GET_SNMP_IM_SETTINGS snmpIMSettings = XMLSerializer.Deserialize<GET_SNMP_IM_SETTINGS>(rawRIBCLResponse);



			Response.RIBCL.iLO4.SNMPAlertDestinationInfo objectiLOResponse = new Response.RIBCL.iLO4.SNMPAlertDestinationInfo();

			// Always three slots, one per fixed address pair in the reply, whether or not an
			// address is set. Empty addresses still produce an entry.
			objectiLOResponse.SNMPAlertDestination = new Response.RIBCL.iLO4.SNMPv3Alert[3];                       



            objectiLOResponse.SNMPAlertDestination[Constants.Zero] = new Response.RIBCL.iLO4.SNMPv3Alert();

            // IDs are 1-based while slots are 0-based, so slot Zero gets ID One and slot Two gets
            // ID Three.
            objectiLOResponse.SNMPAlertDestination[Constants.Zero].ID = Constants.One;

            objectiLOResponse.SNMPAlertDestination[Constants.Zero].AlertDestination = snmpIMSettings.SNMP_ADDRESS_1.VALUE;

            objectiLOResponse.SNMPAlertDestination[Constants.Zero].TrapCommunity = snmpIMSettings.SNMP_ADDRESS_1_TRAPCOMMUNITY.VALUE;

            // The VERSION attribute of the trap community is kept alongside its value.
            // AlertProtocol and SNMPv3User are not filled on this path.
            objectiLOResponse.SNMPAlertDestination[Constants.Zero].TrapCommunityVersion = snmpIMSettings.SNMP_ADDRESS_1_TRAPCOMMUNITY.VERSION;



            objectiLOResponse.SNMPAlertDestination[Constants.One] = new Response.RIBCL.iLO4.SNMPv3Alert();

            objectiLOResponse.SNMPAlertDestination[Constants.One].ID = Constants.Two;

            objectiLOResponse.SNMPAlertDestination[Constants.One].AlertDestination = snmpIMSettings.SNMP_ADDRESS_2.VALUE;

            objectiLOResponse.SNMPAlertDestination[Constants.One].TrapCommunity = snmpIMSettings.SNMP_ADDRESS_2_TRAPCOMMUNITY.VALUE;

            objectiLOResponse.SNMPAlertDestination[Constants.One].TrapCommunityVersion = snmpIMSettings.SNMP_ADDRESS_2_TRAPCOMMUNITY.VERSION;



            objectiLOResponse.SNMPAlertDestination[Constants.Two] = new Response.RIBCL.iLO4.SNMPv3Alert();

            objectiLOResponse.SNMPAlertDestination[Constants.Two].ID = Constants.Three;

            objectiLOResponse.SNMPAlertDestination[Constants.Two].AlertDestination = snmpIMSettings.SNMP_ADDRESS_3.VALUE;

            objectiLOResponse.SNMPAlertDestination[Constants.Two].TrapCommunity = snmpIMSettings.SNMP_ADDRESS_3_TRAPCOMMUNITY.VALUE;

            objectiLOResponse.SNMPAlertDestination[Constants.Two].TrapCommunityVersion = snmpIMSettings.SNMP_ADDRESS_3_TRAPCOMMUNITY.VERSION;





			// Runs after all three entries are filled, so the common properties sit on the
			// finished object.
			ProcessResponse.PopulateCommonProperty(cmdletRecord,objectiLOResponse);



			return objectiLOResponse;

		}



		/// <summary>

		/// Convert Redfish response raw JSON to respective PowerShell object.

		/// </summary>	

		/// <param name="cmdletRecord">Shared CmdletRecord data</param>	

		/// <returns>PowerShell output</returns>

		public Response.Redfish.SNMPAlertDestinationInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)

		{

			// The key must be present in CustomData. A missing key or a null value throws here,
			// and the error reaches the caller through the catch in ProcessOutput.
			string rawRedfishResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();  //For iLO5		



			// The JSON must match the collection shape with a Members array. A JSON null produces
			// a null object, which the mapper passes on.
			SNMPAlertDestination objectRedfishResponse = JsonConvert.DeserializeObject<SNMPAlertDestination>(rawRedfishResponse);	



			// A new mapper is created from the shared configuration on each call.
			IMapper mapper = mapperConfigRedfish.CreateMapper();

			Response.Redfish.SNMPAlertDestinationInfo objectiLOResponse = mapper.Map<SNMPAlertDestination,Response.Redfish.SNMPAlertDestinationInfo>(objectRedfishResponse);



			ProcessResponse.PopulateCommonProperty(cmdletRecord,objectiLOResponse);



			return objectiLOResponse;

		}



		/// <summary>

        /// End Cmdlet execution once command was completed

        /// </summary>

		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)

		{		

			//Reset SSL

			securityProtocolMgr.ResetSecurityProtocol();

		}

	}

	#endregion

}
