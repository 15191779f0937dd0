/*
 * Turns a server's power readings into a PowerReading object returned by a PowerShell cmdlet, from
 * either a RIBCL XML reply or a Redfish JSON reply. The constructor builds two AutoMapper
 * configurations, one per protocol, and each formats present, average, maximum and minimum power
 * as a value followed by a unit. ProcessOutput chooses the path by connection type. RIBCL text
 * comes in through the output argument, while the Redfish JSON is read from the record's custom
 * data. BeginCommand creates the security protocol manager and EndCommand resets it, so they must
 * run in that order.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using AutoMapper;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.Redfish;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet gets the instantaneous, average, minimum, and maximum power consumed by the system, and the peak power cap value of the system.
    /// <para>Get-HPEiLOPowerReading</para>
    /// </summary>
    /// <example>
    /// -------------------------EXAMPLE 1-------------------------
    /// PS C:\> Get-HPEiLOPowerReading -Connection $Connection
    /// This cmdlet returns iLO Power Reading details
    /// </example> 
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPowerReading", SupportsShouldProcess = false,
        ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPowerReading : CmdletBase, IProcessRIBCL<Response.RIBCL.PowerReading>, IProcessRedfish<Response.Redfish.PowerReading>
    {
        #region Custom Parameters
        /// <summary>
        /// Specifies the iLO Connection Object.
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true,
                ValueFromRemainingArguments = false)]
        public Connection[] Connection { get; set; }

        /// <summary>
        /// This parameter must be used both for normal user and diagnostic user to get different type of output.
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(new string[] {"Object", "RawRequest", "RawResponse"}, IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false,ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";

        #region Private Member

        // Set in the constructor; it maps the GET_POWER_READINGS XML entity, where each reading
        // carries its own VALUE and UNIT.
        private AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Set in the constructor; it maps the Redfish JSON entity, whose readings hold bare
        // numbers, so the unit is added as fixed text.
        private AutoMapper.MapperConfiguration mapperConfigRedfish;

        private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #endregion

        #region Cmdlet Overrides

        // Both configurations are built once per cmdlet instance, so each conversion only has to
        // create a mapper from them.
        public GetHPEiLOPowerReading()
        {
            this.mapperConfigRIBCL =
            new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_POWER_READINGS, Response.RIBCL.PowerReading>()
                .ForMember(dest => dest.PresentPower, opt =>
                {
                    // Joins value and unit with one space, so a reading with VALUE 120 and UNIT
                    // Watts becomes "120 Watts"; the next three members follow the same pattern.
                    opt.MapFrom(src => string.Format("{0} {1}",src.PRESENT_POWER_READING.VALUE , src.PRESENT_POWER_READING.UNIT));
                })
                .ForMember(dest => dest.AveragePower, opt =>
                {
                    opt.MapFrom(src => string.Format("{0} {1}", src.AVERAGE_POWER_READING.VALUE, src.AVERAGE_POWER_READING.UNIT));
                })
                .ForMember(dest => dest.MaximumPower, opt =>
                {
                    opt.MapFrom(src => string.Format("{0} {1}",src.MAXIMUM_POWER_READING.VALUE , src.MAXIMUM_POWER_READING.UNIT));
                }).ForMember(dest => dest.MinimumPower, opt =>
                {
                    opt.MapFrom(src => string.Format("{0} {1}", src.MINIMUM_POWER_READING.VALUE, src.MINIMUM_POWER_READING.UNIT));
                });
            });

            this.mapperConfigRedfish =
            new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Communication.Redfish.DataEntity.PowerReading, Response.Redfish.PowerReading>()
                .ForMember(dest => dest.PresentPower, opt =>
                {
                    // The unit is always the literal word Watts, so PresentPower 95 becomes "95
                    // Watts"; a null value would be written by string.Format as empty text, giving
                    // " Watts".
                    opt.MapFrom(src => string.Format("{0} {1}",src.PresentPower , "Watts"));
                })
                .ForMember(dest => dest.AveragePower, opt =>
                {
                    opt.MapFrom(src => string.Format("{0} {1}",src.AveragePower , "Watts"));
                })
                .ForMember(dest => dest.MaximumPower, opt =>
                {
                    opt.MapFrom(src => string.Format("{0} {1}",src.MaximumPower , "Watts"));
                })
                .ForMember(dest => dest.MinimumPower, opt =>
                {
                    opt.MapFrom(src => string.Format("{0} {1}",src.MinimumPower , "Watts"));
                });
                // Null collection members in the Redfish entity stay null rather than becoming
                // empty collections.
                cfg.AllowNullCollections = true;
            });
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created here rather than at construction, so EndCommand can only
            // reset it after this method has run.
            this.securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This cmdlet returns iLO Power Reading details
        /// <para> </para>
        /// </summary>
        /// <param name="cmdletRecord">Record object for executing cmdlet</param>
        /// <param name="output">Object</param>>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string currentMethodName = MethodBase.GetCurrentMethod().Name;
            // The record's parameter dictionary holds one Connection under the Connection key; the
            // as-cast yields null if the entry is of another type.
            var connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO,
                    cmdletRecord, false);
                object convertedOutput = null;
                // RIBCL and Redfish are the two handled types, and any other connection type
                // leaves convertedOutput null, so null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName,
                            "Converting RIBCL response to its respective output object.", Logger.Level.INFO,
                            cmdletRecord, true);
                        // For RIBCL the raw reply arrives in output, and its string form is the
                        // XML that gets deserialized.
                        convertedOutput = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName,
                            "Converting JSON response to its respective output object.", Logger.Level.INFO,
                            cmdletRecord, true);
                        // The Redfish path does not use output, because ConvertRedfishResponse
                        // reads the JSON from the record's custom data instead.
                        convertedOutput = this.ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Logger.Level.INFO,
                    cmdletRecord, false);
                return convertedOutput;

            }
            catch (Exception ex)
            {
                // Puts the message, inner exception and stack trace on separate lines, each line
                // starting with its label, so the log holds the full detail.
                string errMessage = string.Format("{0}ExceptionMessage:{1}." +
                    "{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine,
                    ex.Message, ex.InnerException, ex.StackTrace);

                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR,
                    cmdletRecord, false, errMessage);
                // Only ex.Message is carried into the exception built here, so the log entry above
                // is where the stack trace is kept.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);

            }
        }

        #region RIBCL Command Execution Helpers
        // Deserializes the XML into GET_POWER_READINGS and maps each of the four readings to
        // "VALUE UNIT" text. It then passes the result and the record to
        // ProcessResponse.PopulateCommonProperty before returning it.
        public Response.RIBCL.PowerReading ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            var resObj = XMLSerializer.Deserialize<GET_POWER_READINGS>(rawRIBCLResponse);
            AutoMapper.IMapper mapper = mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.PowerReading outputObj = mapper.Map<GET_POWER_READINGS, Response.RIBCL.PowerReading>(resObj);
            ProcessResponse.PopulateCommonProperty(cmdletRecord, outputObj);
            return outputObj;
        }
        #endregion

        #region Redfish Command Execution Helpers
        public Response.Redfish.PowerReading ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            // The Redfish JSON reply is stored in the record's custom data under the
            // SingleJSONResponseTypeMapper key, and its string form is the text that gets
            // deserialized below.
            object rawResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()];
            AutoMapper.IMapper mapper = mapperConfigRedfish.CreateMapper();

            // Newtonsoft.Json fills the Redfish data entity from the JSON text, and the mapper
            // then turns its four numeric readings into strings ending in Watts.
            var resObj = JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.PowerReading>(rawResponse.ToString());
            var outputObj = mapper.Map<Communication.Redfish.DataEntity.PowerReading, Response.Redfish.PowerReading>(resObj);

            // The mapped object and the record go to ProcessResponse.PopulateCommonProperty before
            // the object is returned, as on the RIBCL path.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, outputObj);
            return outputObj;
        }
        #endregion
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on the manager created in BeginCommand and reverses the setting made there
            // once all records are processed.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
