/*
 * Implements a PowerShell cmdlet that reads SNTP and time-zone settings from each connection and
 * turns the device reply into one settings object. BeginCommand sets the security protocol and
 * EndCommand resets it through the same manager, so EndCommand depends on BeginCommand having run
 * first. ValidateCmdletRecord rewrites InterfaceType to a canonical value for each record.
 * ProcessOutput then picks the RIBCL XML converter or the Redfish JSON converter from the
 * connection type. Both converters use AutoMapper configurations built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Common;
using DRARORO.Framework.Logging;
using AutoMapper;
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.Redfish;
using RISupport = DRARORO.iLO.Communication.Redfish.DataEntity;
using System.Text.RegularExpressions;

namespace DRARORO.iLO.Cmdlet
{
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletAttribute("Get", "HPEiLOSNTPSetting", RemotingCapability = RemotingCapability.None, ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport=true, TargetIdentifier=new string[] {"Connection"})]

    public class GetHPEiLOSNTPSetting : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.SNTPSetting>, IProcessRedfish<DRARORO.iLO.Response.Redfish.SNTPSetting>
    {

        #region Member Declaration for RIBCL parsing
        // Matches SNTP_SERVER followed by any digits, so numbered elements such as SNTP_SERVER1
        // and SNTP_SERVER2 are all renamed to SNTP_SERVER and deserialize into one repeated
        // element.
        private const string SntpServerRegex = "SNTP_SERVER\\d*";
        private const string SntpServer = "SNTP_SERVER";
        // Wraps the raw reply in a single root element, because XML deserialization needs exactly
        // one root and the mapping reads GET_GLOBAL_SETTINGS and GET_NETWORK_SETTINGS as its
        // children.
        private const string SNTPTag = "<GET_SNTP_SETTINGS>{0}</GET_SNTP_SETTINGS>";
        #endregion
        #region Cmdlet parameters

        // Each record's connection is read back in ProcessOutput to choose the protocol and to log
        // against.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Connection[] m_Connection;

        // Accepted case-insensitively; ValidateCmdletRecord later replaces whatever casing was
        // given with the canonical enum name.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Dedicated", "Shared", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] InterfaceType
        {
            get { return m_InterfaceType; }
            set { m_InterfaceType = value; }
        }
        private string[] m_InterfaceType;

        // Defaults to Object when not supplied.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";

        #endregion
        #region - Property -

        // Built once per cmdlet instance in the constructor; a fresh IMapper is created from them
        // on every conversion.
        AutoMapper.MapperConfiguration mapperConfigRIBCLiLO;
        AutoMapper.MapperConfiguration mapperConfigRedfish;
        // Created in BeginCommand and used again in EndCommand to undo the same change.
        SecurityProtocolManager securityProtocolMgr;

        #endregion
        #region -Constructor-

        public GetHPEiLOSNTPSetting()
        {
            // Each destination field comes from the VALUE of a nested RIBCL element; SNTPServer
            // gathers the VALUE of every SNTP_SERVER element into an array in document order.
            mapperConfigRIBCLiLO = new MapperConfiguration(cfg => {
                cfg.CreateMap<GET_SNTP_SETTINGS, DRARORO.iLO.Response.RIBCL.SNTPSetting>()
                .ForMember(dest => dest.PropagateTimetoHost, opt => opt.MapFrom(src => src.GET_GLOBAL_SETTINGS.PROPAGATE_TIME_TO_HOST.VALUE))
                .ForMember(dest => dest.SNTPServer, opt => opt.MapFrom(src => src.GET_NETWORK_SETTINGS.SNTP_SERVER.Select(c => c.VALUE).ToArray()))
                 .ForMember(dest => dest.TimeZone, opt => opt.MapFrom(src => src.GET_NETWORK_SETTINGS.TIMEZONE.VALUE))
                .ForMember(dest => dest.DHCPv4NTPServer, opt => opt.MapFrom(src => src.GET_NETWORK_SETTINGS.DHCP_SNTP_SETTINGS.VALUE))
                 .ForMember(dest => dest.DHCPv6NTPServer, opt => opt.MapFrom(src => src.GET_NETWORK_SETTINGS.DHCPV6_SNTP_SETTINGS.VALUE));

                // Makes AutoMapper leave a null source collection null instead of producing an
                // empty array.
                cfg.AllowNullCollections = true;
            });


            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Only the first entry of Members is read, supplying the DHCPv4 and DHCPv6
                // UseNTPServers flags from its Oem section.
                cfg.CreateMap<RISupport.NetworkSetting, DRARORO.iLO.Response.Redfish.SNTPSetting>()
                .ForMember(dest => dest.DHCPv4NTPServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseNTPServers))
                    .ForMember(dest => dest.DHCPv6NTPServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.UseNTPServers));

                // Supplies the server list, current time zone, propagate flag and the supported
                // time-zone list from the SNTP resource.
                cfg.CreateMap<RISupport.SNTPSetting, DRARORO.iLO.Response.Redfish.SNTPSetting>()
                .ForMember(dest => dest.PropagateTimetoHost, opt => opt.MapFrom(src => src.PropagateTimeToHost))
                .ForMember(dest => dest.SNTPServer, opt => opt.MapFrom(src => src.NTPServers))
                .ForMember(dest => dest.SupportedTimeZone, opt => opt.MapFrom(src => src.TimeZoneList))
                .ForMember(dest => dest.TimeZone, opt => opt.MapFrom(src => src.TimeZone));

                // Lets the SupportedTimeZone member above convert each Timezonelist entry into a
                // TimeZoneList item.
                cfg.CreateMap<RISupport.Timezonelist, DRARORO.iLO.Response.Redfish.TimeZoneList>()
                .ForMember(dest => dest.Index, opt => opt.MapFrom(src => src.Index))
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.UtcOffset, opt => opt.MapFrom(src => src.UtcOffset))
                .ForMember(dest => dest.Value, opt => opt.MapFrom(src => src.Value));

                cfg.AllowNullCollections = true;
            });
        }
        #endregion

        #region override methods

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Any value other than "shared" becomes Dedicated, so "SHARED" maps to Shared and
        // "dedicated" to Dedicated; it always reports success with no payload.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            bool isSucess = true;

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNTPSetting.InterfaceType.ToString()))
            {
                if (cmdletRecord.Parameters[CmdletParameter.SNTPSetting.InterfaceType.ToString()].ToString().Equals("shared", StringComparison.InvariantCultureIgnoreCase))
                {
                    cmdletRecord.Parameters[CmdletParameter.SNTPSetting.InterfaceType.ToString()] = CmdletParameter.SNTPSetting.Shared.ToString();
                }
                else
                {
                    cmdletRecord.Parameters[CmdletParameter.SNTPSetting.InterfaceType.ToString()] = CmdletParameter.SNTPSetting.Dedicated.ToString();
                }
            }
            return new Tuple<bool, object>(isSucess, null);
        }

        // For RIBCL the output argument holds the raw reply text; for Redfish it is ignored and
        // the JSON is taken from the record's CustomData. Any other connection type returns null.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            object responseResult;
            string message;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                responseResult = null;

                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        responseResult = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        responseResult = ConvertRedfishResponse(cmdletRecord);
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return responseResult;
            }
            catch (Exception ex)
            {
                // Message, inner exception and stack trace go only to the log; the caller receives
                // the exception built by ErrorHandler from the message alone.
                message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}"
                    , Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);
                Exception exNwSetting = ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
                throw exNwSetting;
            }
        }
        #endregion
        #region HelperMethods

        // Wraps, renames and deserializes the XML, then maps it and fills the common record
        // properties. For example, "<SNTP_SERVER1 VALUE="a"/><SNTP_SERVER2 VALUE="b"/>" becomes
        // two SNTP_SERVER elements and yields SNTPServer = ["a", "b"].
        public DRARORO.iLO.Response.RIBCL.SNTPSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            rawRIBCLResponse = string.Format(SNTPTag, rawRIBCLResponse);
            // Must run after wrapping and before deserializing, since the XML type only knows the
            // unnumbered element name.
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, SntpServerRegex, SntpServer);
            GET_SNTP_SETTINGS SNTPResult = XMLSerializer.Deserialize<GET_SNTP_SETTINGS>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCLiLO.CreateMapper();
            DRARORO.iLO.Response.RIBCL.SNTPSetting sntpSetting = mapper.Map<GET_SNTP_SETTINGS, DRARORO.iLO.Response.RIBCL.SNTPSetting>(SNTPResult);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, sntpSetting);
            return sntpSetting;
        }

        // CustomData maps type names to JSON strings, one per Redfish resource. Each string is
        // deserialized, mapped to a partial result and merged into one object. Non-null properties
        // overwrite earlier values and nulls leave them intact, so the network resource can supply
        // the DHCP flags while the SNTP resource supplies servers and time zone.
        public DRARORO.iLO.Response.Redfish.SNTPSetting ConvertRedfishResponse(CmdletRecord cmdletRecord )
        {
            IMapper mapper = mapperConfigRedfish.CreateMapper();
            DRARORO.iLO.Response.Redfish.SNTPSetting sntpSetting = new DRARORO.iLO.Response.Redfish.SNTPSetting();


            object oRedfishResult = null;
            object objRFResult = null;
            Dictionary<string, string>  lstRFClass = cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;

            foreach (string typeName in lstRFClass.Keys)
            {
                // Type.GetType resolves the stored name at runtime, so the key must be a name it
                // can resolve from the loaded assemblies.
                Type tSource = Type.GetType(typeName);
                try
                {
                    objRFResult = JsonConvert.DeserializeObject(lstRFClass[typeName], tSource);
                }
                catch
                {
                    // A resource whose JSON does not deserialize is skipped and contributes
                    // nothing to the merged result.
                    continue;
                }


                // Mapping by runtime type needs a map for tSource in mapperConfigRedfish; only
                // NetworkSetting and SNTPSetting are configured.
                oRedfishResult = mapper.Map(objRFResult, tSource, sntpSetting.GetType());
                foreach (var prop in oRedfishResult.GetType().GetProperties())
                {
                    if (prop.GetValue(oRedfishResult) != null)
                    {
                        // Copies by property name onto the accumulating result, so when two
                        // resources set the same property the later key in the dictionary wins.
                        sntpSetting.GetType().GetProperty(prop.Name).SetValue(sntpSetting, prop.GetValue(oRedfishResult));
                    }
                }
            }

            ProcessResponse.PopulateCommonProperty(cmdletRecord, sntpSetting);
            return sntpSetting;

        }

        // Restores the protocol state changed in BeginCommand, using the manager created there.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }      
        #endregion
    }
}
