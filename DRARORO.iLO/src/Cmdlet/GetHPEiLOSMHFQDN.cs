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
using AutoMapper;
using DRARORO.iLO.Communication.RIBCL.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
	#region Get-HPEiLOSMHFQDN 

	/// <summary>

	///  The Get-HPEiLOSMHFQDN cmdlet fetches information about the global SMH FQDN of the server reported by the Agentless Management Service.	/// </summary>



	/// <remarks>

	/// This cmdlet is supported on the following parameter Sets

	/// (iLO5) (iLO4).

	/// </remarks>



	/// <example>	/// 

	/// Example 1: To get global server FQDN	/// 

	/// Get-HPEiLOSMHFQDN -Connection $connection 	/// 

	/// </example>



	/// <example>	/// 

	/// Example 2: To get global server FQDN running CMDLET in a group with one or more iLO connections	/// 

	/// Get-HPEiLOGroup -GroupName "ESXi-Prod" | Get-HPEiLOSMHFQDN	/// 

	/// </example>



	/// <example>	/// 

	/// Example 3: To get global server FQDN while running CMDLET in multi-thread mode with one or more iLO connections in a text file	///		/// Get-Content "C:\Scripts\BulkOps.txt" | Get-HPEiLOSMHFQDN -Multithread -ThrottleLimit 5	/// 

	/// </example>	



	/// <inputs>

	///	<inputType> 

	///		<type>DRARORO.iLO.Response.Connection</type>

	///		<description>This cmdlet is accepting common ilo connection object via pipeline or while passing it as parameter.</description>

	///	</inputType>

	/// </inputs>



	/// <outputs>

	///	<outputType>	

	///		<type>DRARORO.iLO.Response.RIBCL.SMHFQDNInfo</type>

	///		<description> This cmdlet returns a custom SMHFQDNInfo PowerShell object.</description>		

	///	</outputType>

	/// </outputs>	



	/// <link>

	/// <relationship>

	/// <type>Related Links</type>

	/// <uri></uri>		

	/// <linkText></linkText>

	/// </relationship>			

	/// </link>

	[Product(Company = "DRARORO", Device = "iLO")]

	[Cmdlet(VerbsCommon.Get, "HPEiLOSMHFQDN", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]	

	[CmdletCustom(MultiThreadSupport= true,TargetIdentifier = new string[] { "Connection" })]

	public class GetHPEiLOSMHFQDN	: CmdletBase, IProcessRIBCL<SMHFQDNInfo>

	{

		// Holds the connection array bound from the pipeline or the parameter. The framework
		// replicates the array, so each record carries one connection.
		Response.Connection[] m_Connection;

        // Built once per cmdlet instance in the constructor. A new mapper is created from it on
        // every conversion.
        MapperConfiguration mapperConfigRIBCL;

		// Created in BeginCommand and used again in EndCommand, so the reset acts on the same
		// manager that set the protocol.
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

		// Defaults to "Object", so a converted object is returned when the caller gives no
		// OutputType.
		private string m_OutputType = "Object";

		#endregion

		


		/// <summary>

        /// Constructor - used for configuring mapper classes
        /// </summary>

        public GetHPEiLOSMHFQDN()

        {

             // The only mapping copies the VALUE attribute of the host name element into SMHFQDN.
             // Any other member of the output object is left to AutoMapper's defaults.
             mapperConfigRIBCL = new MapperConfiguration(cfg => 

                cfg.CreateMap<SMH_FQDN, SMHFQDNInfo>()

                .ForMember(dest => dest.SMHFQDN, opt => opt.MapFrom(src => src.VALUE))		

            );

        }



		/// <summary>

        /// Begin command processing which will execute in the beginning

        /// </summary>

		/// <param name="lstCmdletRecord">Shared CmdletRecord data</param>

		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)

		{

			//Disable SSL

			securityProtocolMgr = new SecurityProtocolManager();

			// Must run before any record is processed, because the protocol setting applies to
			// every request the command sends.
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

			// The connection is read before the try block. If it is missing or is not a
			// Connection, the null dereference below happens outside this method's logging.
			Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;	



			try

			{

				// The last argument false with an empty message marks a plain progress entry. The
				// conversion step passes true instead.
				ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO, cmdletRecord,false, "");

			

				// Stays null for any connection type other than RIBCL, so such a record returns
				// null and is not treated as an error.
				Object objReturn = null;



				switch(connection.ConnectionType)

				{

					case CommunicationProtocolType.RIBCL:						

						ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord,true, "");

						// The raw output is converted with ToString, so a null output throws here
						// and goes through the catch below.
						objReturn = ConvertRIBCLResponse(cmdletRecord,output.ToString());

						break;						

				}

	

				ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Logger.Level.INFO, cmdletRecord,false, "");

				return objReturn; 

			}

			catch(Exception e)

			{

				// Collects the message, inner exception and stack trace on separate lines for the
				// error log only.
				string logMessageException = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine,e.Message,e.InnerException,e.StackTrace);

				ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logMessageException);

				// Only the message reaches the caller. The full detail is written to the log line
				// above.
				throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);

			}

		}



		/// <summary>

		/// Convert RIBCL response raw XML to respective PowerShell object.

		/// </summary>	

		/// <param name="cmdletRecord">Shared CmdletRecord data</param>

		/// <param name="rawRIBCLResponse">RIBCL response in raw XML format</param>

		/// <returns>PowerShell output object</returns>

		public SMHFQDNInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)

		{

			// The deserializer receives the whole raw reply, so the reply must have the host name
			// element as its root or be shaped to match it.
			SMH_FQDN objectRIBCLResponse = XMLSerializer.Deserialize<SMH_FQDN>(rawRIBCLResponse);

			

			IMapper mapper = mapperConfigRIBCL.CreateMapper();

			SMHFQDNInfo objectiLOResponse = mapper.Map<SMH_FQDN,SMHFQDNInfo>(objectRIBCLResponse);



			// Runs after mapping, so the common properties set here are not replaced by the
			// mapper.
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
