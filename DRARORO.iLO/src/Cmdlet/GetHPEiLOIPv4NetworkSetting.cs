/*
 * Reads the IPv4 network adapter settings of a management controller over either of two protocols,
 * and turns each device reply into one output object per cmdlet record. The constructor builds two
 * AutoMapper configurations: one flattens the Redfish JSON entity into the response type, and the
 * other does the same for the RIBCL XML entity. ValidateCmdletRecord normalises the casing of
 * InterfaceType. ProcessOutput checks the connection's protocol and hands the reply to
 * ConvertRIBCLResponse or ConvertRedfishResponse. BeginCommand creates the security protocol
 * manager and sets the protocol, and EndCommand resets it through that same field, so BeginCommand
 * must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using AutoMapper;

namespace DRARORO.iLO.Cmdlet
{
    using System.Text.RegularExpressions;

    using DRARORO.Framework.Core;
    using DRARORO.Framework.Logging;

    using DRARORO.iLO.Common;
    using DRARORO.iLO.Communication;
    using DRARORO.iLO.Communication.Redfish.DataEntity;
    using DRARORO.iLO.Response;
    using DRARORO.iLO.Response.Redfish;

    using Newtonsoft.Json;

    using ProcessResponse = DRARORO.iLO.Common.ProcessResponse;
    using IPv4StaticRouteRIBCL = DRARORO.iLO.Communication.RIBCL.DataEntity.IPv4StaticRoute;
    using IPv4StaticRouteResponseRIBCL = DRARORO.iLO.Response.RIBCL.IPv4StaticRoute;
    using NetworkSettingRIBCL = DRARORO.iLO.Communication.RIBCL.DataEntity.NetworkSetting;
    using IPv4NetworkSettingRIBCL = DRARORO.iLO.Response.RIBCL.IPv4NetworkSetting;

    /// <summary>
    /// This command gets the iLO IPv4 network adapter configuration, such as addresses, DHCP,
    /// DNS, WINS, static routes, link and VLAN settings.
    /// </summary>
    [Cmdlet("Get", "HPEiLOIPv4NetworkSetting")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOIPv4NetworkSetting : CmdletBase, IProcessRIBCL<IPv4NetworkSettingRIBCL>, IProcessRedfish<IPv4NetworkSetting>
    {
        #region Member Variables
        // Regex pattern for numbered static route element names. Because \d* also matches zero
        // digits, STATIC_ROUTE_1, STATIC_ROUTE_12 and a bare STATIC_ROUTE_ all become
        // STATIC_ROUTE, so every route element deserializes into one repeated element.
        private const string StaticRouteRegex = "STATIC_ROUTE_\\d*";
        private const string StaticRoute = "STATIC_ROUTE";
        // These names are passed to Regex.Replace as patterns, not as literal text. They hold no
        // regex metacharacters, so each one matches only its exact spelling. A plain DNS_SERVER
        // element in the reply is left unchanged.
        private const string PrimDNSServer = "PRIM_DNS_SERVER";
        private const string SecDNSServer = "SEC_DNS_SERVER";
        private const string TerDNSServer = "TER_DNS_SERVER";
        private const string DNSServer = "DNS_SERVER";
        // Only primary and secondary WINS names are rewritten. Each becomes WINS_SERVER, so the
        // replies collect into the single array mapped to WINSServer.
        private const string PrimWINSServer = "PRIM_WINS_SERVER";
        private const string SecWINSServer = "SEC_WINS_SERVER";
        private const string WINSServer = "WINS_SERVER";

        // Both configurations are built once in the constructor and never replaced. A new mapper
        // is created from them on each conversion call.
        private readonly MapperConfiguration mapperConfigRIBCL;
        private readonly MapperConfiguration mapperConfigRedfish;
        // Null until BeginCommand assigns it. EndCommand dereferences it, so that call depends on
        // BeginCommand having run on the same instance.
        private SecurityProtocolManager securityProtocolMgr;

        private Connection[] m_Connection;

        // Mandatory connection list that accepts pipeline input by value or by property name.
        // ProcessOutput later reads each record's Connection from the record's Parameters under
        // the CommonInputParameter.Connection key.
        [System.Management.Automation.Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get
            {
                return this.m_Connection;
            }
            set
            {
                this.m_Connection = value;
            }
        }

        // ValidateSet uses IgnoreCase, so values such as "SHARED" pass binding.
        // ValidateCmdletRecord then rewrites them to the exact "Shared" or "Dedicated" spelling.
        private string[] m_InterfaceType;

        /// <summary>
        /// An enumeration array specifying the type of network adapter to use. Supported values:
        /// Dedicated, Shared
        /// </summary>
        [System.Management.Automation.Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Dedicated", "Shared", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] InterfaceType
        {
            get
            {
                return this.m_InterfaceType;
            }
            set
            {
                this.m_InterfaceType = value;
            }
        }

        // Chooses among the object, raw request and raw response output modes. It applies to the
        // whole cmdlet rather than being replicated per connection.
        [System.Management.Automation.Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get
            {
                return this.m_OutputType;
            }

            set
            {
                this.m_OutputType = value;
            }
        }

        // "Object" is the value when the caller does not pass OutputType.
        private string m_OutputType = "Object";

        #endregion

        #region Constructor

        // Builds both mapping configurations eagerly, so a mapping that AutoMapper rejects fails
        // when the cmdlet is constructed rather than when the first reply is converted.
        public GetHPEiLOIPv4NetworkSetting()
        {
            // Every field of the Redfish map is read from Members[0], and the address fields from
            // IPv4Addresses[0]. Any further members or addresses in the reply are ignored.
            this.mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Element map for static routes. It lets the StaticRoutes collection be mapped
                // item by item into IPv4StaticRoute objects.
                cfg.CreateMap<IPv4Staticroute, IPv4StaticRoute>();
                // Flattens the nested Redfish structure into one flat object. The DHCP flags come
                // from the OEM section's DHCPv4 block, DNS, WINS and route data from its IPv4
                // block, and VLAN data from the member's VLAN object.
                cfg.CreateMap<NetworkSetting, IPv4NetworkSetting>()
                    .ForMember(dest => dest.DHCPStaticRoute, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseStaticRoutes))
                    .ForMember(dest => dest.DHCPv4DNSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseDNSServers))
                    .ForMember(dest => dest.DHCPv4DomainName, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseDomainName))
                    .ForMember(dest => dest.DHCPv4Enabled, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.Enabled))
                    .ForMember(dest => dest.DHCPv4Gateway, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseGateway))
                    .ForMember(dest => dest.DHCPv4SNTPSetting, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseNTPServers))
                    .ForMember(dest => dest.DHCPv4WINSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv4.UseWINSServers))
                    .ForMember(dest => dest.SpeedAutoselect, opt => opt.MapFrom(src => src.Members[0].SpeedAutoSelect))
                    .ForMember(dest => dest.DNSName, opt => opt.MapFrom(src => src.Members[0].HostName))
                    .ForMember(dest => dest.FullDuplex, opt => opt.MapFrom(src => src.Members[0].FullDuplex))
                    .ForMember(dest => dest.FQDN, opt => opt.MapFrom(src => src.Members[0].FQDN))
                    .ForMember(dest => dest.LinkSpeedMbps, opt => opt.MapFrom(src => src.Members[0].SpeedMbps))
                    .ForMember(dest => dest.IPv4Address, opt => opt.MapFrom(src => src.Members[0].IPv4Addresses[0].Value))
                    .ForMember(dest => dest.IPv4Gateway, opt => opt.MapFrom(src => src.Members[0].IPv4Addresses[0].Gateway))
                    .ForMember(dest => dest.IPv4SubnetMask, opt => opt.MapFrom(src => src.Members[0].IPv4Addresses[0].SubnetMask))
                    .ForMember(dest => dest.IPv4AddressOrigin, opt => opt.MapFrom(src => src.Members[0].IPv4Addresses[0].AddressOrigin))
                    .ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.Members[0].MACAddress))
                    .ForMember(dest => dest.PermanentMACAddress, opt => opt.MapFrom(src => src.Members[0].PermanentMACAddress))
                    .ForMember(dest => dest.DomainName, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DomainName))
                    .ForMember(dest => dest.RegisterDDNSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv4.DDNSRegistration))
                    .ForMember(dest => dest.DNSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv4.DNSServers))
                    .ForMember(dest => dest.IPv4StaticRoute, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv4.StaticRoutes))
                    .ForMember(dest => dest.RegisterWINSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv4.WINSRegistration))
                    .ForMember(dest => dest.WINSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv4.WINSServers))
                    .ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.InterfaceType))
                    .ForMember(dest => dest.NICEnabled, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.NICEnabled))
                    .ForMember(dest => dest.PingGatewayOnStartup, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.PingGatewayOnStartup))
                    .ForMember(dest => dest.SNPNICSetting, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SharedNetworkPortOptions.NIC))
                    .ForMember(dest => dest.SNPPort, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SharedNetworkPortOptions.Port))
                    .ForMember(dest => dest.SupportsLOM, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SupportsLOM))
                    .ForMember(dest => dest.SupportsFlexibleLOM, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SupportsFlexibleLOM))
                    .ForMember(dest => dest.VLANEnabled, opt => opt.MapFrom(src => src.Members[0].VLAN.VLANEnable))
                    .ForMember(dest => dest.VLANID, opt => opt.MapFrom(src => src.Members[0].VLAN.VLANID));
            });

            // In the RIBCL entity each element carries its text in a VALUE property, so almost
            // every field maps from X.VALUE. SHARED_NETWORK_PORT feeds both InterfaceType and
            // SNPNICSetting, and MAC_ADDRESS feeds both MACAddress and PermanentMACAddress.
            this.mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Element map for static routes, used by the IPv4StaticRoute member mapping below.
                cfg.CreateMap<IPv4StaticRouteRIBCL, IPv4StaticRouteResponseRIBCL>();
                cfg.CreateMap<NetworkSettingRIBCL, IPv4NetworkSettingRIBCL>()
                    .ForMember(dest => dest.IPv4Address, opt => opt.MapFrom(src => src.IP_ADDRESS.VALUE))
                    .ForMember(dest => dest.IPv4SubnetMask, opt => opt.MapFrom(src => src.SUBNET_MASK.VALUE))
                    .ForMember(dest => dest.IPv4Gateway, opt => opt.MapFrom(src => src.GATEWAY_IP_ADDRESS.VALUE))
                    .ForMember(dest => dest.IPv4StaticRoute, opt => opt.MapFrom(src => src.IPv4StaticRoute))
                    .ForMember(dest => dest.RegisterDDNSServer, opt => opt.MapFrom(src => src.REG_DDNS_SERVER.VALUE))
                    .ForMember(dest => dest.DHCPv4DNSServer, opt => opt.MapFrom(src => src.DHCP_DNS_SERVER.VALUE))
                    .ForMember(dest => dest.DHCPv4DomainName, opt => opt.MapFrom(src => src.DHCP_DOMAIN_NAME.VALUE))
                    .ForMember(dest => dest.DHCPv4Enabled, opt => opt.MapFrom(src => src.DHCP_ENABLE.VALUE))
                    .ForMember(dest => dest.DHCPv4Gateway, opt => opt.MapFrom(src => src.DHCP_GATEWAY.VALUE))
                    .ForMember(dest => dest.DHCPv4WINSServer, opt => opt.MapFrom(src => src.DHCP_WINS_SERVER.VALUE))
                    .ForMember(dest => dest.DHCPv4SNTPSetting, opt => opt.MapFrom(src => src.DHCP_SNTP_SETTINGS.VALUE))
                    .ForMember(dest => dest.DHCPStaticRoute, opt => opt.MapFrom(src => src.DHCP_STATIC_ROUTE.VALUE))
                    .ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.SHARED_NETWORK_PORT.VALUE))
                    .ForMember(dest => dest.NICEnabled, opt => opt.MapFrom(src => src.ENABLE_NIC.VALUE))
                    .ForMember(dest => dest.RegisterDDNSServer, opt => opt.MapFrom(src => src.REG_DDNS_SERVER.VALUE))
                    .ForMember(dest => dest.RegisterWINSServer, opt => opt.MapFrom(src => src.REG_WINS_SERVER.VALUE))
                    .ForMember(dest => dest.LinkSpeedMbps, opt => opt.MapFrom(src => src.NIC_SPEED.VALUE))
                    .ForMember(dest => dest.FullDuplex, opt => opt.MapFrom(src => src.FULL_DUPLEX.VALUE))
                    .ForMember(dest => dest.PermanentMACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                    .ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                    .ForMember(dest => dest.PingGatewayOnStartup, opt => opt.MapFrom(src => src.PING_GATEWAY.VALUE))
                    .ForMember(dest => dest.VLANEnabled, opt => opt.MapFrom(src => src.VLAN_ENABLED.VALUE))
                    .ForMember(dest => dest.VLANID, opt => opt.MapFrom(src => src.VLAN_ID.VALUE))
                    .ForMember(dest => dest.SNPNICSetting, opt => opt.MapFrom(src => src.SHARED_NETWORK_PORT.VALUE))
                    .ForMember(dest => dest.SNPPort, opt => opt.MapFrom(src => src.SNP_PORT.VALUE))
                    .ForMember(dest => dest.DNSName, opt => opt.MapFrom(src => src.DNS_NAME.VALUE))
                    .ForMember(dest => dest.DomainName, opt => opt.MapFrom(src => src.DOMAIN_NAME.VALUE))
                    .ForMember(dest => dest.iLONICAutoDelay, opt => opt.MapFrom(src => src.ILO_NIC_AUTO_DELAY.VALUE))
                    .ForMember(dest => dest.iLONICAutoSelect, opt => opt.MapFrom(src => src.ILO_NIC_AUTO_SELECT.VALUE))
                    .ForMember(dest => dest.iLONICAutoSNPScan, opt => opt.MapFrom(src => src.ILO_NIC_AUTO_SNP_SCAN.VALUE))
                    .ForMember(dest => dest.iLONICFailOver, opt => opt.MapFrom(src => src.ILO_NIC_FAIL_OVER.VALUE))
                    .ForMember(dest => dest.iLONICFailOverDelay, opt => opt.MapFrom(src => src.ILO_NIC_FAIL_OVER_DELAY.VALUE))
                    .ForMember(dest => dest.DNSServer, opt => opt.MapFrom(src => src.DNS_SERVER.Select(c => c.VALUE).ToArray()))
                    .ForMember(dest => dest.WINSServer, opt => opt.MapFrom(src => src.WINS_SERVER.Select(c => c.VALUE).ToArray()))
                    .ForMember(dest => dest.SpeedAutoselect, opt => opt.MapFrom(src => src.SPEED_AUTOSELECT.VALUE));
                // With null collections allowed, a reply that yields no route collection leaves
                // the destination collection null instead of an empty array.
                cfg.AllowNullCollections = true;
            });
        }

        #endregion

        #region Override Methods

        // Runs before any record is processed. The manager it creates is kept in the field so that
        // EndCommand can reset the same instance.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        // Every record is accepted: the result is always true with null validation output. The
        // only effect is rewriting InterfaceType in place, so "shared" or "SHARED" becomes
        // "Shared".
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            const bool IsCmdletRecordValid = true;
            object validationOutput = null;
            // Records without InterfaceType pass through untouched.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()))
            {
                if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString().Equals("shared", StringComparison.InvariantCultureIgnoreCase))
                {
                    cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()] = "Shared";
                }

                // This check reads the value again after the first rewrite. "Shared" never equals
                // "dedicated", so at most one of the two rewrites applies to a record.
                if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString().Equals("dedicated", StringComparison.InvariantCultureIgnoreCase))
                {
                    cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()] = "Dedicated";
                }
            }

            return new Tuple<bool, object>(IsCmdletRecordValid, validationOutput);
        }

        // Reads the record's Connection and logs Begin and End around a conversion chosen by
        // ConnectionType. A protocol type other than the two handled leaves the response null, and
        // null is returned.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string currentMethod = MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                object response = null;

                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For RIBCL the raw XML arrives in output. The Redfish branch ignores
                        // output and reads its JSON from the record's CustomData instead.
                        response = this.ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        response = this.ConvertRedfishResponse(cmdletRecord);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord, false, "");

                return response;
            }
            catch (Exception e)
            {
                // The logged text puts each part on its own line: exception message, inner
                // exception, then stack trace. Only e.Message reaches the exception that is
                // rethrown.
                string error = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, error);
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        // Renames the varying element names, deserializes the XML, maps it to the flat response,
        // fixes InterfaceType, then fills the shared properties. The rename step must come before
        // Deserialize, because the entity only knows the collapsed names.
        public IPv4NetworkSettingRIBCL ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // In raw xml response, the static route element appears like STATIC_ROUTE_1, DNS_SERVER is
            // similar as PRIM_DNS_SERVER and SEC_DNS_SERVER depending on the model. In this case, it is 
            // required to replace the element so that the deserializer works by default.
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetHPEiLOIPv4NetworkSetting.StaticRouteRegex, GetHPEiLOIPv4NetworkSetting.StaticRoute);
            // Each Replace rewrites opening and closing tags alike, since both contain the name.
            // For example, PRIM_DNS_SERVER, SEC_DNS_SERVER and TER_DNS_SERVER become three
            // DNS_SERVER elements in their original document order, and that order carries through
            // to the DNSServer array.
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetHPEiLOIPv4NetworkSetting.PrimDNSServer, GetHPEiLOIPv4NetworkSetting.DNSServer);
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetHPEiLOIPv4NetworkSetting.SecDNSServer, GetHPEiLOIPv4NetworkSetting.DNSServer);
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetHPEiLOIPv4NetworkSetting.TerDNSServer, GetHPEiLOIPv4NetworkSetting.DNSServer);
            // Same collapse for WINS: the primary and secondary entries become repeated
            // WINS_SERVER elements.
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetHPEiLOIPv4NetworkSetting.PrimWINSServer, GetHPEiLOIPv4NetworkSetting.WINSServer);
            rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetHPEiLOIPv4NetworkSetting.SecWINSServer, GetHPEiLOIPv4NetworkSetting.WINSServer);

            // Deserialize raw XML to extract the network setting object/data.
            NetworkSettingRIBCL networkSettingResponse = XMLSerializer.Deserialize<NetworkSettingRIBCL>(rawRIBCLResponse);

            // map the extracted data to response entity containing all the properties.
            IMapper iMapper = this.mapperConfigRIBCL.CreateMapper();
            // A fresh mapper from the prebuilt RIBCL configuration converts the deserialized
            // entity into the output type.
            IPv4NetworkSettingRIBCL response = iMapper.Map<NetworkSettingRIBCL, IPv4NetworkSettingRIBCL>(networkSettingResponse);

            // InterfaceType was mapped from the raw SHARED_NETWORK_PORT value. A null value, or
            // one containing the exact case-sensitive text "Dedicated", yields "Dedicated". Any
            // other value, including an empty string or lowercase "dedicated", yields "Shared".
            // SNPNICSetting keeps the raw value.
            if (response.InterfaceType == null || response.InterfaceType.Contains("Dedicated"))
            {
                response.InterfaceType = "Dedicated";
            }
            else
            {
                response.InterfaceType = "Shared";
            }

            // Runs after InterfaceType is fixed, so the common properties are added to the
            // finished object.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, response);

            return response;
        }

        // Unlike the RIBCL path, no raw text is passed in. The JSON is taken from CustomData under
        // the SingleJSONResponseTypeMapper key.
        public IPv4NetworkSetting ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
           
            // get the json response.
            string jsonResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();

            // Deserialize raw JSON to extract the network setting object/data.
            NetworkSetting networkSettingResponse = JsonConvert.DeserializeObject<NetworkSetting>(jsonResponse);

            // map the extracted data to response entity containing all the properties.
            IMapper iMapper = this.mapperConfigRedfish.CreateMapper();
            // A fresh mapper from the Redfish configuration flattens the first member of the
            // deserialized entity into the output object.
            IPv4NetworkSetting Response = iMapper.Map<NetworkSetting, IPv4NetworkSetting>(networkSettingResponse);

            ProcessResponse.PopulateCommonProperty(cmdletRecord, Response);

            return Response;
        }

        // Resets the protocol through the manager created in BeginCommand. If BeginCommand did not
        // run, the field is still null here.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
