/*
 * Turns a temperature reading from an iLO connection into a PowerShell output object, for either a
 * RIBCL (XML) or Redfish (JSON) connection. The constructor builds one AutoMapper configuration
 * per protocol. BeginCommand changes the security protocol and keeps the manager in a field, and
 * EndCommand resets it through that same instance. For each record, ProcessOutput reads the
 * record's Connection and picks a converter by its ConnectionType. The converter deserializes the
 * raw text, maps it to the response type and fills the common properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using DRARORO.Framework.Core;
using System.Reflection;
using DRARORO.iLO.Response;
using AutoMapper;
using Newtonsoft.Json;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Cmdlet
{
    #region Product
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    #endregion Product

    #region CmdletCustom

    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new String[] { "Connection" }, MultiThreadSupport = true)]

    #endregion CmdletCustom
    #region CmdletBinding
    [CmdletAttribute(VerbsCommon.Get,
            "HPEiLOTemperature",
            ConfirmImpact = ConfirmImpact.None,
            RemotingCapability = RemotingCapability.None,
            SupportsPaging = false,
            SupportsShouldProcess = false,
            SupportsTransactions = false
            )]
    #endregion CmdletBinding
    public class GetHPEiLOTemperature
      : DRARORO.Framework.Core.CmdletBase
      , IProcessRIBCL<
           DRARORO.iLO.Response.RIBCL.TemperatureInfo> 
      , IProcessRedfish<
           DRARORO.iLO.Response.Redfish.TemperatureInfo> 
    {

        #region CmdLetProperty
        // Mandatory and at position 0, taken from the pipeline by value or property name;
        // ValidateNotNullOrEmpty rejects a null or empty array. ProcessOutput reads the record's
        // Connection parameter as one Connection, not an array.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(
        ParameterArrayHandler = ParameterArrayHandler.Replicate
        #region ExtendParameterCustom
        ,OverrideForce = false
        #endregion ExtendParameterCustom
        )]
        #region Parameter
        [Parameter(
        #region Mandatory
            Mandatory = true,
        #endregion Mandatory

        #region Position
            Position = 0,
        #endregion Position
        #region ParameterSetNameList
        #endregion ParameterSetNameList

        #region ValueFromPipeline
            ValueFromPipeline = true,
        #endregion ValueFromPipeline
        #region ValueFromPipelineByPropertyName
            ValueFromPipelineByPropertyName = true,
        #endregion ValueFromPipelineByPropertyName
        #region ValueFromRemainingArguments
            ValueFromRemainingArguments = false
        #endregion ValueFromRemainingArguments

        )]
        #endregion Parameter
        #region AdditionalParameter
        #endregion AdditionalParameter
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private DRARORO.iLO.Response.Connection[] m_Connection;
        #endregion CmdLetProperty

		#region OutputType
		#region Parameter
		// Optional, and limited to Object, RawRequest or RawResponse in any letter case.
		[ValueExtensibilityType(ExtensibilityType.None
		#region ExtendValueExtensibility
        #endregion ExtendValueExtensibility
		)]
		[Parameter(Mandatory = false
		#region ExtendParameter
		, ValueFromPipeline = false
		, ValueFromPipelineByPropertyName = false
		, ValueFromRemainingArguments = false
		#endregion ExtendParameter
		)]
		[ParameterCustom(
		ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal
		#region ExtendParameterCustom
		, OverrideForce = false
		#endregion ExtendParameterCustom
		)]
		#region AdditionalParameter
		[ValidateSet(
		#region ValidateSet
		new string[] { "Object", "RawRequest", "RawResponse" }
		#endregion ValidateSet
		, IgnoreCase = true
		)]
		[ValidateNotNullOrEmpty()]
		#endregion AdditionalParameter
		#endregion Parameter

		public string OutputType
		{
			get
			{
				return m_OutputType;
			}
			set
			{
				m_OutputType = value;
			}
		}
		// Used when the caller gives no OutputType.
		private string m_OutputType = "Object";
		#endregion OutputType


        // Built once per cmdlet instance and never replaced; each conversion creates its mapper
        // from these.
        private readonly AutoMapper.MapperConfiguration mapperConfigRIBCL;
        private readonly AutoMapper.MapperConfiguration mapperConfigRedfish;

        public GetHPEiLOTemperature() : base()
        {
            //For RIBCL
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.TemperatureInfo>()
                .AfterMap((src, dest) =>
                    {
                        // Numbers sensors from 1 in list order, so three TEMP entries get 1, 2 and
                        // 3; a null list gives no numbers.
                        int sensorNumber = 1;
                        foreach (Response.RIBCL.Temperature temp in dest.Temperature ?? Enumerable.Empty<Response.RIBCL.Temperature>())
                        {
                            temp.SensorNumber = sensorNumber++;
                        }
                    });

                // Each field comes from the VALUE of its sub-element. CAUTION maps to
                // UpperThresholdCritical and CRITICAL maps to UpperThresholdFatal. A reading
                // containing "N/A" becomes null, so "N/A" gives null and "35" gives 35. Any other
                // text goes to Convert.ToInt32, which throws FormatException if it isn't an
                // integer.
                cfg.CreateMap<TEMP, Response.RIBCL.Temperature>()
                .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.LOCATION.VALUE))
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.LABEL.VALUE))
                .ForMember(dest => dest.CurrentReadingCelsius, opt => opt.MapFrom(src => src.CURRENTREADING.VALUE.Contains("N/A".ToString()) ? null : (int?)Convert.ToInt32(src.CURRENTREADING.VALUE)))
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.STATUS.VALUE))
                .ForMember(dest => dest.UpperThresholdCritical, opt => opt.MapFrom(src => src.CAUTION.VALUE.Contains("N/A".ToString()) ? null : Extensions.ToNullableInt32(src.CAUTION.VALUE)))
                .ForMember(dest => dest.UpperThresholdFatal, opt => opt.MapFrom(src => src.CRITICAL.VALUE.Contains("N/A".ToString()) ? null : Extensions.ToNullableInt32(src.CRITICAL.VALUE)));

                // Lets a missing collection in the source map to null instead of an empty
                // collection. The AfterMap loop above iterates dest.Temperature, so it treats a
                // missing list as empty.
                cfg.AllowNullCollections = true;
            });

            //For Redfish
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Members not configured here map by matching names, and the Temperature and
                // Status maps below handle nested values.
                cfg.CreateMap<Thermal, Response.Redfish.TemperatureInfo>();

                cfg.CreateMap<Communication.Redfish.DataEntity.Status, Response.Redfish.Status>();
                // PhysicalContext becomes Location, and the millimetre coordinates come from the
                // Oem.Draroro block. State prefers Status.Health and uses Status.State only when
                // Health is null: Health "OK" with State "Enabled" gives "OK", and Health null
                // gives "Enabled".
                cfg.CreateMap<Communication.Redfish.DataEntity.Temperature, Response.Redfish.Temperature>()
                .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.PhysicalContext))
                .ForMember(dest => dest.LocationXmm, opt => opt.MapFrom(src => src.Oem.Draroro.LocationXmm))
                .ForMember(dest => dest.LocationYmm, opt => opt.MapFrom(src => src.Oem.Draroro.LocationYmm))
                .ForMember(dest => dest.LocationZmm, opt => opt.MapFrom(src => src.Oem.Draroro.LocationZmm))
                .ForMember(dest => dest.CurrentReadingCelsius, opt => opt.MapFrom(src => src.ReadingCelsius))
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.Status.Health != null ? src.Status.Health : src.Status.State))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status));

                // As in the RIBCL configuration, a missing source collection stays null rather
                // than becoming empty.
                cfg.AllowNullCollections = true;
            });
        }


        #region Override BeginCommand EndCommand ProcessOutput

        // Set in BeginCommand and used again in EndCommand, so EndCommand depends on BeginCommand
        // having run first.
        SecurityProtocolManager securityProtocolMgr;

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {

            #region ChangeSecurityProtocolToTLS12
            // change security protocol
            securityProtocolMgr = new SecurityProtocolManager();
            // The manager is kept in the field so EndCommand can undo this change through the same
            // object.
            securityProtocolMgr.SetSecurityProctocol();
            #endregion ChangeSecurityProtocolToTLS12
        }

        protected override object ProcessOutput(
            CmdletRecord cmdletRecord,
            object output)
        {
            // Used as the method tag in the Begin and End log entries.
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Looks up the record's Connection by the parameter name built from
            // CommonInputParameter.Connection.
            DRARORO.iLO.Response.Connection inputConnection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            try
            {
                ErrorHandler.LogMessage(inputConnection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord);
                // Stays null if ConnectionType is neither RIBCL nor Redfish, and in that case the
                // method logs End and returns null.
                object returnObject = null;

                //Read the ConnectionType, and as per connection type call the matching method to convert responses.
                switch (inputConnection.ConnectionType)
                {
                    //XML Text in RIBCL; JSON Text in Redfish 
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(inputConnection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true);
                        // RIBCL uses the output passed in, turned into a string and treated as
                        // XML.
                        returnObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;

                    case CommunicationProtocolType.Redfish:
                        // The Redfish path ignores the output argument because its converter reads
                        // the JSON from the record's CustomData.
                        ErrorHandler.LogMessage(inputConnection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true);
                        returnObject = ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(inputConnection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord);
                return returnObject;
            }
            catch (Exception ex)
            {
                // Puts each part on its own line, with the message, inner exception and stack
                // trace in that order.
                string completeErrorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(inputConnection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, completeErrorMessage);
                // The full detail goes only to the log; the exception thrown is built from the
                // connection and the message alone.
                throw ErrorHandler.GetException(inputConnection.ConnectedVia, ex.Message);
            }
        }

        public Response.RIBCL.TemperatureInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, String rawRIBCLResponse)
        {
            // Deserializes the XML text into the raw entity that the RIBCL configuration maps
            // from.
            GET_EMBEDDED_HEALTH_DATA rawEntity = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);

            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            // Runs the TEMP map for each entry and then the AfterMap that numbers the sensors.
            Response.RIBCL.TemperatureInfo filteredResponse = mapper.Map<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.TemperatureInfo>(rawEntity);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, filteredResponse);
            return filteredResponse;
        }

        public Response.Redfish.TemperatureInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // Takes the JSON from the CustomData entry named by SingleJSONResponseTypeMapper, not
            // from ProcessOutput's output.
            String rawRedfishResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();
            Thermal rawEntity = JsonConvert.DeserializeObject<Thermal>(rawRedfishResponse);

            IMapper mapper = mapperConfigRedfish.CreateMapper();
            // The Temperature map sets State from Health or State, and the Status map copies the
            // nested status.
            Response.Redfish.TemperatureInfo filteredResponse = mapper.Map<Thermal, Response.Redfish.TemperatureInfo>(rawEntity);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, filteredResponse);
            return filteredResponse;
        }

        // Resets through the manager stored by BeginCommand.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            #region ResetSecurityProtocol
            // set security protocol back to default
            securityProtocolMgr.ResetSecurityProtocol();
            #endregion ResetSecurityProtocol

        }

        #endregion

    }
}
