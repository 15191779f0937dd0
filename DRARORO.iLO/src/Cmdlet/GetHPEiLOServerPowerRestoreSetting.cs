/*
 * Implements the Get-HPEiLOServerPowerRestoreSetting cmdlet, which reads an iLO RIBCL auto-power
 * reply and returns a ServerPowerRestoreSetting with AutoPower and PowerOnDelay. The reply states
 * the power-on delay as a sentence. ConvertRIBCLResponse therefore extracts the number and writes
 * it into a built AUTO_PWR_DELAY element placed right after SERVER_AUTO_PWR. Only then does it
 * deserialize the text to GET_SERVER_AUTO_PWR and map it with the configuration built in the
 * constructor. ProcessOutput chooses that conversion for RIBCL connections and logs around it,
 * while BeginCommand sets the security protocol and EndCommand resets it with the same manager.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using System.Text.RegularExpressions;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// GetHPEiLOServerPowerRestoreSetting Command with
    /// paramerters Connection
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOServerPowerRestoreSetting")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]

    public class GetHPEiLOServerPowerRestoreSetting : CmdletBase, IProcessRIBCL<ServerPowerRestoreSetting>
    {
        private Response.Connection[] m_Connection;
        // Built in the constructor; maps SERVER_AUTO_PWR.VALUE to AutoPower and
        // AUTO_PWR_DELAY.VALUE to PowerOnDelay.
        private AutoMapper.MapperConfiguration mapperConfigRIBCL;
        // Created in BeginCommand and reused in EndCommand to undo the protocol change, so
        // BeginCommand must run first on this instance.
        private SecurityProtocolManager securityProtocolMgr;

        #region Command Parameters

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value><see cref="Response.Connection"/>.</value>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to Object; the value must be Object, RawRequest or RawResponse,
        // case-insensitive, and cannot be null or empty.
        private string m_OutputType = "Object";
        /// <summary>
        /// Gets or sets the type of the output.
        /// </summary>
        /// <value>The type of the output.</value>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GetHPEiLOServerPowerRestoreSetting"/> class.
        /// </summary>
        public GetHPEiLOServerPowerRestoreSetting()
        {
            #region DataMaping between Response.RIBCL.ServerPowerRestoreSetting and Communication.RIBCL.GET_SERVER_AUTO_PWR Using AutoMapper

            this.mapperConfigRIBCL = new AutoMapper.MapperConfiguration(cfg =>
                        {
                            //GET_SERVER_AUTO_PWR
                            cfg.CreateMap<GET_SERVER_AUTO_PWR, Response.RIBCL.ServerPowerRestoreSetting>()
                            .ForMember(dest => dest.AutoPower, opt =>
                            {
                                opt.MapFrom(src => src.SERVER_AUTO_PWR.VALUE);
                            })
                            .ForMember(dest => dest.PowerOnDelay, opt =>
                            {
                                // AUTO_PWR_DELAY is the element inserted by ConvertRIBCLResponse,
                                // so this mapping depends on that rewrite happening before
                                // deserialization.
                                opt.MapFrom(src => src.AUTO_PWR_DELAY.VALUE);
                            });

                            // Null source collections map to null rather than to empty
                            // collections.
                            cfg.AllowNullCollections = true;
                        });

            #endregion
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Looked up by the parameter name "Connection"; the as cast returns null if the stored
            // value is some other type.
            Response.Connection connectionInfo = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            try
            {
                ErrorHandler.LogMessage(connectionInfo.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

                object returnVal = null;

                // Only RIBCL is handled; other connection types leave returnVal null, and that
                // null is returned as is.
                switch (connectionInfo.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connectionInfo.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        returnVal = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }

                ErrorHandler.LogMessage(connectionInfo.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);

                return returnVal;
            }
            catch (Exception ex)
            {
                // The full detail goes to the ERROR log, while the thrown exception is built from
                // ex.Message only.
                string errorString = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connectionInfo.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, errorMessage: errorString);

                throw ErrorHandler.GetException(connectionInfo.ConnectedVia, ex.Message);
            }
        }

        #region RIBCL Specific Methods

        public ServerPowerRestoreSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The greedy (.*) runs to the end of the line and the final dot takes its last
            // character, so for "Power On Delay is 15 seconds." the match is that whole sentence.
            Match match = Regex.Match(rawRIBCLResponse, @"Power On Delay is\s(.*).");
            string powerOnDelay = match.Value;
            // The three removals leave only the value: "Power On Delay is 15 seconds." becomes "15
            // seconds.", then "15.", then "15".
            powerOnDelay = powerOnDelay.Replace("Power On Delay is ", "");
            powerOnDelay = powerOnDelay.Replace(" seconds", "");
            powerOnDelay = powerOnDelay.Replace(".", "");
            // Builds the element the reply lacks, e.g. <AUTO_PWR_DELAY VALUE="15" />, in the form
            // the deserializer and the mapping for PowerOnDelay expect.
            string inputnew = string.Format(@"<AUTO_PWR_DELAY VALUE=""{0}"" />", powerOnDelay);

            // Finds the SERVER_AUTO_PWR element as written in the reply; the pattern needs a VALUE
            // attribute and exactly one space before the closing />.
            match = Regex.Match(rawRIBCLResponse, @"<SERVER_AUTO_PWR VALUE=""(.*)"" />");
            string matchedString = match.Value;
            // Appends the built element directly after SERVER_AUTO_PWR so the two sit side by side
            // in the text that is deserialized as GET_SERVER_AUTO_PWR.
            rawRIBCLResponse = rawRIBCLResponse.Replace(matchedString, match.Value + inputnew);

            GET_SERVER_AUTO_PWR rawData = XMLSerializer.Deserialize<GET_SERVER_AUTO_PWR>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            Response.RIBCL.ServerPowerRestoreSetting responseObj = mapper.Map<GET_SERVER_AUTO_PWR, Response.RIBCL.ServerPowerRestoreSetting>(rawData);

            // Fills the common properties from the cmdlet record onto the mapped object before it
            // is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, responseObj);

            return responseObj;
        }

        #endregion

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol setting changed in BeginCommand and relies on
            // securityProtocolMgr having been created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
