/*
 * Implements a PowerShell cmdlet that reads the IPv6 network settings of one or more iLO
 * connections and returns them as typed output objects. BeginCommand switches the process security
 * protocol through a SecurityProtocolManager, and EndCommand resets it through that same instance,
 * so BeginCommand must run first. ValidateCmdletRecord normalizes the casing of InterfaceType on
 * each record. ProcessOutput then branches on the connection's protocol: RIBCL XML goes to
 * ConvertRIBCLResponse, while Redfish JSON is read from the record's CustomData by
 * ConvertRedfishResponse. Both converters build their mappers from AutoMapper configurations that
 * the constructor creates once per cmdlet instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using Newtonsoft.Json;
using AutoMapper;
using System.Text.RegularExpressions;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;

using RIBCLDataEntity = DRARORO.iLO.Communication.RIBCL.DataEntity;
using RestNetworkSetting = DRARORO.iLO.Communication.Redfish.DataEntity.NetworkSetting;
using IPv6NetworkSetting = DRARORO.iLO.Response.RIBCL.IPv6NetworkSetting;
using RebfishIPv6NetworkSetting = DRARORO.iLO.Response.Redfish.IPv6NetworkSetting;
using DRARORO.iLO.Common;


namespace DRARORO.iLO.Cmdlet
{
	[Cmdlet(VerbsCommon.Get, "HPEiLOIPv6NetworkSetting", SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None)]
	[Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
	public class GetHPEiLOIPv6NetworkSetting : CmdletBase, IProcessRIBCL<IPv6NetworkSetting>,IProcessRedfish<RebfishIPv6NetworkSetting>
	{
		// Matches numbered static route element names such as IPV6_STATIC_ROUTE_1. The \d* also
		// accepts no digits, so an unnumbered IPV6_STATIC_ROUTE is rewritten to itself.
		const string StaticRouteRegex = "IPV6_STATIC_ROUTE_\\d*";
		// Matches IPV6_, then any run of word characters, then _DNS_SERVER. A name that is already
		// exactly IPV6_DNS_SERVER does not match, because the pattern needs the extra underscore
		// before DNS.
		const string DNSServerRegex = "IPV6_\\w*_DNS_SERVER";
		// These are the replacement names; the deserializer and the RIBCL mapping
		// (IPV6_DNS_SERVER, IPv6StaticRoute) expect all numbered variants to arrive under them.
		const string DNSServer = "IPV6_DNS_SERVER";
		const string StaticRoute = "IPV6_STATIC_ROUTE";

		#region Private Member Variables

		/// <summary>
		/// This attribute defines whether an input parameter accepts NULL value or must be given in PowerShell command prompt.
		/// </summary>
		[ValidateNotNullOrEmpty()]
		[Parameter(
			Mandatory = true,
			ValueFromPipeline = true,
			Position = 0, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false
			)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		public Connection[] Connection
		{
			get
			{
				return m_Connection;
			}
			set
			{

				m_Connection = value;

			}
		}

		// ProcessOutput reads a single Connection from each record's parameters under the
		// Connection key, not this array.
		private Connection[] m_Connection;




		/// <summary>
		/// This attribute defines whether an input parameter accepts NULL value or must be given in PowerShell command prompt.
		/// </summary>
		[ValidateNotNullOrEmpty()]
		[Parameter(
			Mandatory = false,
			ValueFromPipeline = false,
			ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false
			)]
		[ValidateSet("Dedicated", "Shared", IgnoreCase = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		public string[] InterfaceType {
			get {
				return m_InterfaceType;
			}
			set {
				
				m_InterfaceType = value;
				
			}
		}
		
		// ValidateSet limits the values to Dedicated or Shared in any casing, and
		// ValidateCmdletRecord rewrites them to that exact casing.
		private string[] m_InterfaceType;


		// Stays null until BeginCommand runs, and EndCommand calls it without a null check.
		private SecurityProtocolManager securityProtocolMgr;

		/// <summary>
		/// To get the output in PSObject or raw response
		/// </summary>
		[ValidateNotNullOrEmpty()]
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
		[ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase =true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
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
		// Used as the output type whenever the caller omits the parameter.
		private string m_OutputType = "Object";

		#endregion Private Member Variables

		// Built in the constructor and never replaced; each conversion call creates a fresh
		// IMapper from these shared configurations.
		private readonly AutoMapper.MapperConfiguration mapperConfigRIBCL;
		private readonly AutoMapper.MapperConfiguration mapperConfigRedfish;

		// Builds both mapping configurations up front, so a mapping error in either one surfaces
		// when the cmdlet is constructed, not partway through processing a response.
		public GetHPEiLOIPv6NetworkSetting()
		{

			// The nested maps declared first let AutoMapper convert the address, static address,
			// policy table and static route collections element by element inside the top-level
			// map.
			mapperConfigRedfish = new AutoMapper.MapperConfiguration(cfg =>
			{

				cfg.CreateMap<Communication.Redfish.DataEntity.Ipv6addresspolicytable, Response.Redfish.AddressPolicyTable>();
				cfg.CreateMap<Communication.Redfish.DataEntity.IPv6StaticRoute, Response.Redfish.StaticRoute>();
				cfg.CreateMap<Communication.Redfish.DataEntity.Ipv6addresses, Response.Redfish.Address>();
				cfg.CreateMap<Communication.Redfish.DataEntity.Ipv6staticaddresses, Response.Redfish.StaticAddress>();

				// Every top-level field comes from Members[0], so only the first member of the
				// Redfish collection reaches the output. MaxIPv6StaticAddress is read from the
				// device here, whereas the RIBCL path sets it to a fixed 4.
				cfg.CreateMap<RestNetworkSetting, RebfishIPv6NetworkSetting>()					
					.ForMember(dest => dest.MaxIPv6StaticAddress, opt => opt.MapFrom(src => src.Members[0].MaxIPv6StaticAddresses))
					.ForMember(dest => dest.DomainName, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DomainName))
					.ForMember(dest => dest.PermanentMACAddress, opt => opt.MapFrom(src => src.Members[0].PermanentMACAddress))
					.ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.Members[0].MACAddress))
					.ForMember(dest => dest.FullDuplex, opt => opt.MapFrom(src => src.Members[0].FullDuplex))
					.ForMember(dest => dest.LinkSpeedMbps, opt => opt.MapFrom(src => src.Members[0].SpeedMbps))
					.ForMember(dest => dest.SpeedAutoSelect, opt => opt.MapFrom(src => src.Members[0].SpeedAutoSelect))
					.ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.InterfaceType))
					.ForMember(dest => dest.NICEnabled, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.NICEnabled))
					.ForMember(dest => dest.NICSupportsIPv6, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.NICSupportsIPv6))
					.ForMember(dest => dest.VLANEnabled, opt => opt.MapFrom(src => src.Members[0].VLAN.VLANEnable))
					.ForMember(dest => dest.VLANID, opt => opt.MapFrom(src => src.Members[0].VLAN.VLANID))
					.ForMember(dest => dest.SupportsFlexibleLOM, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SupportsFlexibleLOM))
					.ForMember(dest => dest.SupportsLOM, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SupportsLOM))
					.ForMember(dest => dest.SNPPort, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SharedNetworkPortOptions.Port))
					.ForMember(dest => dest.SNPNICSetting, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.SharedNetworkPortOptions.NIC))
					.ForMember(dest => dest.DNSName, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.HostName))
					.ForMember(dest => dest.DNSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv6.DNSServers))
					.ForMember(dest => dest.IPv6AddressPolicyTable, opt => opt.MapFrom(src => src.Members[0].IPv6AddressPolicyTable))
					.ForMember(dest => dest.IPv6Address, opt => opt.MapFrom(src => src.Members[0].IPv6Addresses))
					.ForMember(dest => dest.IPv6StaticAddress, opt => opt.MapFrom(src => src.Members[0].IPv6StaticAddresses))
					.ForMember(dest => dest.IPv6StaticRoute, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv6.StaticRoutes))
					.ForMember(dest => dest.IPv6DefaultGateway, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv6.StaticDefaultGateway))
					.ForMember(dest => dest.StatelessAddressAutoConfiguration, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv6.AddressAutoConfiguration))
					.ForMember(dest => dest.RegisterDDNSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.IPv6.DDNSRegistration))
					.ForMember(dest => dest.DHCPv6SNTPSetting, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.UseNTPServers))
					.ForMember(dest => dest.DHCPv6RapidCommit, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.UseRapidCommit))
					.ForMember(dest => dest.DHCPv6DomainName, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.UseDomainName))
					.ForMember(dest => dest.DHCPv6DNSServer, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.UseDNSServers))
					.ForMember(dest => dest.DHCPv6StatefulMode, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.StatefulModeEnabled))
					.ForMember(dest => dest.DHCPv6StatelessMode, opt => opt.MapFrom(src => src.Members[0].Oem.Draroro.DHCPv6.StatelessModeEnabled))
				;

			});


			// Most RIBCL fields are wrapper elements whose text sits in VALUE. MAC_ADDRESS fills
			// both PermanentMACAddress and MACAddress, and SHARED_NETWORK_PORT fills both
			// InterfaceType and SNPNICSetting. ConvertRIBCLResponse overwrites InterfaceType after
			// mapping.
			mapperConfigRIBCL = new AutoMapper.MapperConfiguration(cfg => {

				cfg.CreateMap<RIBCLDataEntity.IPV6_ADDRESS, Response.RIBCL.Address>();
				cfg.CreateMap<RIBCLDataEntity.IPv6StaticRoute, Response.RIBCL.StaticRoute>();

				// DNSServer projects the IPV6_DNS_SERVER list into a string array. That list only
				// holds every DNS entry because ConvertRIBCLResponse renames the variant element
				// names to IPV6_DNS_SERVER before deserializing.
				cfg.CreateMap<RIBCLDataEntity.NetworkSetting, IPv6NetworkSetting>()
				.ForMember(dest => dest.IPv6DefaultGateway, opt => opt.MapFrom(src => src.IPV6_DEFAULT_GATEWAY.VALUE))
				.ForMember(dest => dest.IPv6StaticRoute, opt => opt.MapFrom(src => src.IPv6StaticRoute))
				.ForMember(dest => dest.PreferredProtocol, opt => opt.MapFrom(src => src.IPV6_PREFERRED_PROTOCOL.VALUE))
				.ForMember(dest => dest.StatelessAddressAutoConfiguration, opt => opt.MapFrom(src => src.IPV6_ADDR_AUTOCFG.VALUE))
				.ForMember(dest => dest.RegisterDDNSServer, opt => opt.MapFrom(src => src.IPV6_REG_DDNS_SERVER.VALUE))
				.ForMember(dest => dest.DHCPv6DNSServer, opt => opt.MapFrom(src => src.DHCPV6_DNS_SERVER.VALUE))
				.ForMember(dest => dest.DHCPv6DomainName, opt => opt.MapFrom(src => src.DHCPV6_DOMAIN_NAME.VALUE))
				.ForMember(dest => dest.DHCPv6RapidCommit, opt => opt.MapFrom(src => src.DHCPV6_RAPID_COMMIT.VALUE))
				.ForMember(dest => dest.DHCPv6SNTPSetting, opt => opt.MapFrom(src => src.DHCPV6_SNTP_SETTINGS.VALUE))
				.ForMember(dest => dest.DHCPv6StatefulMode, opt => opt.MapFrom(src => src.DHCPV6_STATEFUL_ENABLE.VALUE))
				.ForMember(dest => dest.DHCPv6StatelessMode, opt => opt.MapFrom(src => src.DHCPV6_STATELESS_ENABLE.VALUE))
				.ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.SHARED_NETWORK_PORT.VALUE))
				.ForMember(dest => dest.NICEnabled, opt => opt.MapFrom(src => src.ENABLE_NIC.VALUE))
				.ForMember(dest => dest.LinkSpeedMbps, opt => opt.MapFrom(src => src.NIC_SPEED.VALUE))
				.ForMember(dest => dest.FullDuplex, opt => opt.MapFrom(src => src.FULL_DUPLEX.VALUE))
				.ForMember(dest => dest.PermanentMACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
				.ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
				.ForMember(dest => dest.DNSName, opt => opt.MapFrom(src => src.DNS_NAME.VALUE))
				.ForMember(dest => dest.DomainName, opt => opt.MapFrom(src => src.DOMAIN_NAME.VALUE))
				.ForMember(dest => dest.DNSServer, opt => opt.MapFrom(src => src.IPV6_DNS_SERVER.Select(c => c.VALUE).ToArray()))
				.ForMember(dest => dest.SpeedAutoselect, opt => opt.MapFrom(src => src.SPEED_AUTOSELECT.VALUE))
				.ForMember(dest => dest.VLANEnabled, opt => opt.MapFrom(src => src.VLAN_ENABLED.VALUE))
				.ForMember(dest => dest.VLANID, opt => opt.MapFrom(src => src.VLAN_ID.VALUE))
				.ForMember(dest => dest.SNPNICSetting, opt => opt.MapFrom(src => src.SHARED_NETWORK_PORT.VALUE))
				.ForMember(dest => dest.SNPPort, opt => opt.MapFrom(src => src.SNP_PORT.VALUE))
					;

				// With this set, null source collections map to null rather than to empty arrays,
				// which is why ConvertRIBCLResponse checks IPv6Address for null before filtering
				// it.
				cfg.AllowNullCollections = true;

			});
		}


		/// <summary>
		/// Method used to perform the Begin block operation of cmdlet
		/// </summary>
		/// <param name="cmdletRecord"> Cmdlet record object contains the deails of current DRARORO iLO cmdlet object</param>
		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// Runs once before any record is processed, so every request in this invocation uses
			// the protocol set here. The instance is kept so EndCommand can undo the change.
			securityProtocolMgr = new SecurityProtocolManager();
			securityProtocolMgr.SetSecurityProctocol();
		}


		/// <summary>
		/// Validates the cmdlet records
		/// </summary>
		/// <param name="cmdletRecord">Cmdlet record object contains the deails of current DRARORO iLO cmdlet object</param>
		protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
		{
			// Never set to false, so validation always passes; the method only normalizes casing
			// and returns (true, null).
			bool isCorrectParam = true;



			// Only acts when InterfaceType was supplied. For example, "sHaReD" becomes "Shared"
			// and "DEDICATED" becomes "Dedicated". A value matching neither word is left
			// unchanged.
			if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()))
			{
				if (cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()].ToString().Equals("shared", StringComparison.InvariantCultureIgnoreCase))
				{
					cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()] = "Shared";
				}

				if (cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()].ToString().Equals("dedicated", StringComparison.InvariantCultureIgnoreCase))
				{
					cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()] = "Dedicated";
				}
			}
			


			return (new Tuple<bool, object>(isCorrectParam, null));
		}

		/// <summary>
		/// Status details will be populated before sending the object to pipeline.
		/// </summary>
		/// <param name="cmdletRecord">Details about cmdlet.</param>
		/// <param name="output">JSONResponse/RIBCL response</param>
		/// <returns></returns>
		protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
		{

			string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

			// The connection in the record decides which converter runs, and its ConnectedVia is
			// passed to every log call and to the thrown exception.
			Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

			try
			{
				iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord);

				object oPSObject = null;

				// A connection type other than RIBCL or Redfish matches no case, so oPSObject
				// stays null and null is returned.
				switch (connection.ConnectionType)
				{
					case CommunicationProtocolType.RIBCL:

						iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "Converting RIBCL response to its respective output object.",
						Framework.Logging.Logger.Level.INFO, cmdletRecord, true);

						// Only the RIBCL path uses the output argument. The Redfish converter
						// reads its JSON from the record's CustomData.
						oPSObject = ConvertRIBCLResponse(cmdletRecord, output.ToString());

						break;

					case CommunicationProtocolType.Redfish:

						iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "Converting JSON response to its respective output object.",
						Framework.Logging.Logger.Level.INFO, cmdletRecord, true);

						oPSObject = ConvertRedfishResponse(cmdletRecord);

						break;
				}

				
				iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, CurrentMethodName, "End", Framework.Logging.Logger.Level.INFO, cmdletRecord);

				return oPSObject;
				
			}
			catch (Exception objectCreationException)
			{
				// Puts the message, inner exception and stack trace on separate lines, each
				// preceded by a newline, for the error log.
				string strExceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, objectCreationException.Message
					, objectCreationException.InnerException, objectCreationException.StackTrace);

				iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty,
						Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strExceptionMessage);

				// The caller receives only the original message wrapped by ErrorHandler; the inner
				// exception and stack trace are written only to the log above.
				throw ErrorHandler.GetException(connection.ConnectedVia, objectCreationException.Message);
			}
			
			
		}

		/// <summary>
		/// Contains logic to convert raw RIBCL response to respective output object.
		/// </summary>
		/// <returns>IPv6 NetworkSetting Object</returns>
		public DRARORO.iLO.Response.RIBCL.IPv6NetworkSetting ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
		{

			// The renaming must happen before deserialization. For example, IPV6_STATIC_ROUTE_2
			// becomes IPV6_STATIC_ROUTE, so numbered elements collect into one repeated element.
			// The replacement runs over the whole raw text, so opening and closing tags are
			// renamed alike.
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, StaticRouteRegex, StaticRoute);
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, DNSServerRegex, DNSServer);

			RIBCLDataEntity.NetworkSetting ipv6NetworkSetting = iLO.Common.XMLSerializer.Deserialize<RIBCLDataEntity.NetworkSetting>(rawRIBCLResponse);
						
			// The mapper is created per call from the shared configuration built in the
			// constructor.
			IMapper mapperRIBCL = mapperConfigRIBCL.CreateMapper();		

			var ipv6Response = mapperRIBCL.Map<RIBCLDataEntity.NetworkSetting, IPv6NetworkSetting>(ipv6NetworkSetting);
			// RIBCL does not supply this limit, so the value is set here after mapping and is not
			// taken from the device.
			ipv6Response.MaxIPv6StaticAddress = 4;
			
			// InterfaceType holds the mapped SHARED_NETWORK_PORT value at this point. If it is
			// null or contains "Dedicated" (case-sensitive), it becomes "Dedicated"; any other
			// value becomes "Shared".
			if (ipv6Response.InterfaceType == null || ipv6Response.InterfaceType.Contains("Dedicated")) {
				 ipv6Response.InterfaceType = "Dedicated";
			}
			else {
				 ipv6Response.InterfaceType = "Shared";
			}
			
			if(ipv6Response.IPv6Address !=null)
			{
				// Counts the entries whose AddressSource equals "Static" so the static address
				// array can be allocated at exactly that size before it is filled.
				int staticCount = ipv6Response.IPv6Address.Where(x => x.AddressSource.Equals("Static")).Count();
				// When there are no static entries, IPv6StaticAddress keeps whatever value the
				// mapper gave it.
				if(staticCount>0)
				{
					int i = 0;
					// The loop copies references to the same Address objects, keeping their
					// original order, and i marks the next free slot. Example: sources Static,
					// other, Static give a count of 2, so slot 0 gets the first entry and slot 1
					// the third.
					ipv6Response.IPv6StaticAddress = new iLO.Response.RIBCL.Address[staticCount];
					foreach (var item in ipv6Response.IPv6Address)
					{
						if (item.AddressSource.Equals("Static", StringComparison.InvariantCultureIgnoreCase))
						{
							ipv6Response.IPv6StaticAddress[i] = item;
							i++;
						}
					}
				}		
			}
			// Fills in the common properties from the cmdlet record on the result before it is
			// returned; the Redfish path does the same.
			iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, ipv6Response);

			return ipv6Response;
		}


		/// <summary>
		/// Converts REST response to its respective output object
		/// </summary>
		/// <param name="cmdletRecord"> Status record object</param>
		public DRARORO.iLO.Response.Redfish.IPv6NetworkSetting ConvertRedfishResponse(CmdletRecord cmdletRecord)
		{		
			//Get the raw rest response information from Cmdlet the record.
			string jsonResponse = cmdletRecord.CustomData[CustomData.SingleJSONResponseTypeMapper.ToString()].ToString();

			//Convert the JSON response to respective output object
			RestNetworkSetting restRespose = JsonConvert.DeserializeObject<RestNetworkSetting>(jsonResponse);

			// Members[0] in the Redfish map means the deserialized collection is expected to hold
			// at least one member.
			IMapper mapperRedfish = mapperConfigRedfish.CreateMapper();
			var ipv6Response = mapperRedfish.Map<RestNetworkSetting, RebfishIPv6NetworkSetting>(restRespose);

			iLO.Common.ProcessResponse.PopulateCommonProperty(cmdletRecord, ipv6Response);

			return ipv6Response;
		}

		/// <summary>
		/// Method used to perform the End block operation of cmdlet
		/// </summary>
		/// <param name="cmdletRecord"> Cmdlet record object contains the deails of current DRARORO iLO cmdlet object</param>
		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// Restores the security protocol that BeginCommand changed. It relies on
			// securityProtocolMgr having been created there.
			securityProtocolMgr.ResetSecurityProtocol();
		}

	}
}
