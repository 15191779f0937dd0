/*
 * Turns a server's power-on-minutes reply, received as RIBCL XML, into a PowerOnTime object
 * returned by a PowerShell cmdlet. BeginCommand creates the security protocol manager and
 * EndCommand resets it, so EndCommand expects BeginCommand to have run first. Between them,
 * ProcessOutput handles each record: it chooses a conversion by connection type and passes RIBCL
 * text to ConvertRIBCLResponse. ConvertRIBCLResponse deserializes the XML and maps it with the
 * AutoMapper configuration held in a field.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using AutoMapper;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet gets the Total On Time of the server in Minutes.
    /// <para>Get-HPEiLOPowerOnTime</para>
    /// </summary>
    /// <example>
    /// -------------------------EXAMPLE 1-------------------------
    /// PS C:\> Get-HPEiLOPowerOnTime -Connection $Connection
    /// This cmdlet returns the Total On Time of the server in minutes
    /// </example> 
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPowerOnTime", SupportsShouldProcess = false,
        ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPowerOnTime : CmdletBase, IProcessRIBCL<PowerOnTime>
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
        [ValidateSet(new string[] {"Object", "RawRequest", "RawResponse"}, IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";

        #region Private Member

        // The field initializer builds this configuration once per cmdlet instance, and every call
        // to ConvertRIBCLResponse creates a fresh mapper from it.
        private readonly MapperConfiguration mapperConfigRIBCL = new MapperConfiguration(cfg =>
        {
            // Only PowerOnMinutes is configured explicitly, taken from the VALUE element; any
            // other destination members fall back to AutoMapper's matching by name.
            cfg.CreateMap<SERVER_POWER_ON_MINUTES, Response.RIBCL.PowerOnTime>()
                .ForMember(dest => dest.PowerOnMinutes, opt =>
                {
                    opt.MapFrom(src => src.VALUE);
                });
            // Null collection members in the source stay null in the result instead of being
            // turned into empty collections.
            cfg.AllowNullCollections = true;
        });

        private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #endregion

        #region Cmdlet Overrides

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created here rather than at construction, so the field stays null
            // until BeginCommand runs; EndCommand depends on that order.
            this.securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This cmdlet gets the Total On Time of the server in Minutes
        /// <para> </para>
        /// </summary>
        /// <param name="cmdletRecord">Record object for executing cmdlet</param>
        /// <param name="output">Object</param>>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The method name is found by reflection only to tag the log entries written below.
            string currentMethodName = MethodBase.GetCurrentMethod().Name;
            // The record's parameter dictionary holds one Connection under the Connection key; the
            // as-cast yields null if the entry is of another type.
            var connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO,
                    cmdletRecord, false);
                object convertedOutput = null;
                // RIBCL is the only case handled, so any other connection type leaves
                // convertedOutput null and the method returns null.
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
                // Only ex.Message is carried into the exception built here, so the logging above
                // is where the stack trace is kept.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);

            }
        }

        #region RIBCL Command Execution Helpers
        // Deserializes the XML into SERVER_POWER_ON_MINUTES and maps it so that PowerOnMinutes
        // holds VALUE. It then passes the mapped object and the record to
        // ProcessResponse.PopulateCommonProperty before returning it.
        public PowerOnTime ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            var resObj = XMLSerializer.Deserialize<SERVER_POWER_ON_MINUTES>(rawRIBCLResponse);
            IMapper mapperObj = mapperConfigRIBCL.CreateMapper();
            PowerOnTime outputObj = mapperObj.Map<SERVER_POWER_ON_MINUTES, PowerOnTime>(resObj);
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
