using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
	/// <summary>
	/// The Get-HPEiLOAHSStatus cmdlet returns the current Active Health System (AHS) status of an iLO.
	/// </summary>
	/// <example>
	///	<code>PS C:\> Get-HPEiLOAHSStatus</code>
	///	<para>This cmdlet returns the current AHS status of an iLO.</para>
	///	</example>
	///	<example>
	///	<code>PS C:\> Get-HPEiLOAHSStatus -Connection $ilosession</code>
	///	<para>This cmdlet returns the current AHS status of an iLO.</para>
	/// </example>
	[Cmdlet(VerbsCommon.Get, "HPEiLOAHSStatus")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
	[Product(Company = "DRARORO", Device = "iLO")]
	public class GetHPEiLOAHSStatus : CmdletBase, Communication.IProcessRIBCL<Response.RIBCL.AHSStatus>, Communication.IProcessRedfish<Response.Redfish.AHSStatus>
	{
		/// <summary>
		///	<para>Specifies the connection object returned from Connect-HPEiLO, which has an active persistence iLO connection.</para>
		/// </summary>
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ValidateNotNullOrEmpty]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		[Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
		public Response.Connection[] Connection { get; set; }

		/// <summary>
		/// Identifies the response output type. Valid values are Object, RawRequest, RawResponse. The default output type is 'Object'.
		/// </summary>
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ValidateSet(new string[] { Constants.Object, Constants.RawRequest, Constants.RawResponse }, IgnoreCase = true)]
		[ValidateNotNullOrEmpty]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
		public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
		// Object output is the default when -OutputType is not given.
		private string m_OutputType = Constants.Object;

		/// <summary>
		///	<para>Creates the mapper configurations for the RIBCL and Redfish responses.</para>
		/// </summary>
		public GetHPEiLOAHSStatus()
		{
			// Both mapper configurations are built once per cmdlet instance. Each conversion then
			// creates a mapper from them, so configuration cost is not paid per response.
			mapperConfigRIBCL = new MapperConfiguration(ConfigMapperRIBCL);
			mapperConfigRedfish = new MapperConfiguration(ConfigMapperRedfish);
		}

		/// <summary>
		///	<para>This is override function from cmdlet base. It's called after parameter validation and before command personality is called.<br></br> Steps performed in this function:</para>
		/// </summary>
		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// The security protocol is switched once before any record is processed. It is
			// restored in EndCommand, so these two calls must stay paired.
			securityProtocolMgr = new Common.SecurityProtocolManager();
			securityProtocolMgr.SetSecurityProctocol();
		}

		/// <summary>
		///	<para>This method post process the response object.Need to override this method in child class if any post processing required.</para>
		/// </summary>
		///	<returns>
		///	<para>Returns the response object</para>
		/// </returns>
		protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
		{
			string ClassName = System.Reflection.MethodBase.GetCurrentMethod().Name;
			// Connection is Replicate-handled, so each record carries a single connection rather
			// than the array. If the cast yields null, the logging below throws before the try
			// block can log it.
			Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
			try
			{
				ErrorHandler.LogMessage(connection.ConnectedVia, ClassName, Constants.Begin, Logger.Level.INFO, cmdletRecord, false, Constants.EmptyString);
				object objResponse = null;
				// Only RIBCL and Redfish connections produce output. Any other connection type
				// falls through and returns null.
				switch (connection.ConnectionType)
				{
					case CommunicationProtocolType.RIBCL:
						ErrorHandler.LogMessage(connection.ConnectedVia, ClassName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, Constants.EmptyString);
						// RIBCL uses the raw XML text of the output itself, so output must be
						// non-null here.
						objResponse = ConvertRIBCLResponse(cmdletRecord, output.ToString());
						break;
					case CommunicationProtocolType.Redfish:
						ErrorHandler.LogMessage(connection.ConnectedVia, ClassName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, Constants.EmptyString);
						objResponse = ConvertRedfishResponse(cmdletRecord);
						break;
					default:
						break;
				}
				ErrorHandler.LogMessage(connection.ConnectedVia, ClassName, Constants.End, Logger.Level.INFO, cmdletRecord, false, Constants.EmptyString);
				return objResponse;
			}
			catch (Exception ex)
			{
				// The message, inner exception and stack trace are logged in full before the
				// exception is rethrown as a connection-scoped error that carries only the
				// message.
				string strInnerException = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
				ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, strInnerException);
				throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
			}
		}

		/// <summary>
		///	<para>This is the response object conversions into RIBCL object.</para>
		/// </summary>
		public Response.RIBCL.AHSStatus ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
		{
			// Deserialize RIBCLResponse
			IMapper mapper;
			GET_AHS_STATUS modelGetAHSStatus = XMLSerializer.Deserialize<GET_AHS_STATUS>(rawRIBCLResponse);
			mapper = mapperConfigRIBCL.CreateMapper();
			Response.RIBCL.AHSStatus moduleAHSStatus = mapper.Map<GET_AHS_STATUS, Response.RIBCL.AHSStatus>(modelGetAHSStatus);

			// Copies the shared per-connection properties onto the result after mapping, so mapped
			// members cannot overwrite them.
			ProcessResponse.PopulateCommonProperty(cmdletRecord, moduleAHSStatus);
			return moduleAHSStatus;
		}

		/// <summary>
		///	<para>This is the response object conversions into Redfish object.</para>
		/// </summary>
		public Response.Redfish.AHSStatus ConvertRedfishResponse(CmdletRecord cmdletRecord)
		{
			// Deserialize RedfishResponse
			IMapper mapper;
			// The Redfish path ignores the raw output passed to ProcessOutput and reads the JSON
			// stored under SingleJSONResponseTypeMapper in the record's custom data. That entry
			// must be filled before output processing; if it is absent, the lookup or ToString
			// fails.
			object objResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
			mapper = mapperConfigRedfish.CreateMapper();
			AHSStatusInfo modelAHSStatus = Newtonsoft.Json.JsonConvert.DeserializeObject<AHSStatusInfo>(objResponse.ToString());
			Response.Redfish.AHSStatus moduleAHSStatus = mapper.Map<AHSStatusInfo, Response.Redfish.AHSStatus>(modelAHSStatus);
			ProcessResponse.PopulateCommonProperty(cmdletRecord, moduleAHSStatus);
			return moduleAHSStatus;
		}

		/// <summary>
		///	<para>This is override function from cmdlet base. It's called after parameter validation and after command personality is completed.<br></br> Steps performed in this function:</para>
		/// </summary>
		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// Restores the protocol state saved in BeginCommand. This relies on BeginCommand
			// having run, since securityProtocolMgr is only assigned there.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#region Mapper Configuration
		/// <summary>
		///	<para>Mapping the Model object to module layer object for different sets of Source and Destination pair.</para>
		/// </summary>
		/// <returns>
		///	<para>Nothing</para>
		/// </returns>
		private static void ConfigMapperRIBCL(IMapperConfigurationExpression cfg)
		{
			// RIBCL map: each member dereferences a child element (AHS_STATUS,
			// AHS_HARDWARE_STATUS, TEMP_AHS_DISABLED) with no null check, so a reply missing one
			// of these elements can fail during mapping. This map sets no software-enabled or
			// file-range members.
			cfg.CreateMap<GET_AHS_STATUS, Response.RIBCL.AHSStatus>()
				.ForMember(dest => dest.AHSEnabled, opt => opt.MapFrom(src => src.AHS_STATUS.VALUE))
				.ForMember(dest => dest.AHSHardwareEnabled, opt => opt.MapFrom(src => src.AHS_HARDWARE_STATUS.VALUE))
				.ForMember(dest => dest.AHSTemporaryHoldEnabled, opt => opt.MapFrom(src => src.TEMP_AHS_DISABLED.VALUE));
		}

		/// <summary>
		///	<para>Mapping the Model object to module layer object for different sets of Source and Destination pair.</para>
		/// </summary>
		/// <returns>
		///	<para>Nothing</para>
		/// </returns>
		private static void ConfigMapperRedfish(IMapperConfigurationExpression cfg)
		{
			// Redfish map: AHSHardwareEnabled, AHSSoftwareEnabled and AHSTemporaryHoldEnabled all
			// read from the nested AHSStatus object, so a response without that object yields null
			// for all three instead of throwing. AHSEnabled, AHSFileStart and AHSFileEnd come from
			// top-level fields.
			cfg.CreateMap<AHSStatusInfo, Response.Redfish.AHSStatus>()
				.ForMember(dest => dest.AHSEnabled, opt => opt.ResolveUsing(src => { return src.AHSEnabled; }))
				.ForMember(dest => dest.AHSHardwareEnabled, opt => opt.MapFrom(src => src.AHSStatus != null ? src.AHSStatus.HardwareEnabled : null))
				.ForMember(dest => dest.AHSSoftwareEnabled, opt => opt.MapFrom(src => src.AHSStatus != null ? src.AHSStatus.SoftwareEnabled : null))
				.ForMember(dest => dest.AHSTemporaryHoldEnabled, opt => opt.MapFrom(src => src.AHSStatus != null ? src.AHSStatus.TemporaryHoldEnabled : null))
				.ForMember(dest => dest.AHSFileStart, opt => opt.MapFrom(src => src.AHSFileStart != null ? src.AHSFileStart : null))
				.ForMember(dest => dest.AHSFileEnd, opt => opt.MapFrom(src => src.AHSFileEnd != null ? src.AHSFileEnd : null));
			// Lets null source collections map to null rather than empty collections.
			cfg.AllowNullCollections = true;
		}
		#endregion
		#region private members
		// Declarations
		MapperConfiguration mapperConfigRIBCL;
		MapperConfiguration mapperConfigRedfish;
		DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;
		#endregion

	}
}
