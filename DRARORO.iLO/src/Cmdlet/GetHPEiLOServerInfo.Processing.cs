/*
 * Turns an iLO's server-information reply into one output object, and picks the route from the
 * connection's protocol. For RIBCL, ProcessOutput passes the raw XML text to ConvertRIBCLResponse.
 * That method rewrites tags with regex replacements, regroups network ports into a new NICINFO
 * block, deserializes GET_EMBEDDED_HEALTH_DATA, maps it with AutoMapper and fills in processor
 * details by splitting text values. For Redfish, ConvertRedfishResponse reads JSON replies kept in
 * the record's custom data, deserializes each one and merges its non-null properties into a single
 * ServerInfo. BeginCommand sets the security protocol and EndCommand resets it, so both must
 * bracket record processing.
 */
using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.iLO.Response.RIBCL.iLO4;
using System.Collections.Generic;
using AutoMapper;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Linq;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;
using DRARORO.Framework.Logging;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
	/// <summary>
	/// Get information about a server via its iLO. 
	/// </summary>
	/// <remarks>
	/// <para>Supports iLO 4 and iLO 5</para>
	/// </remarks>
	/// <example>
	/// <code>PS c:\> $connection = Connect-HPEiLO -IP 192.168.1.18 -Username "admin" -Password "admin123" -DisableCertificateAuthentication 
	/// PS c:\> Get-HPEiLOServerInfo -Connection $connection
	/// </code>
	/// <para>-------------------------------------------------------------------------</para>
	/// <para>This example runs the Get-HPEiLOServerInfo cmdlet using a Connection object from a previously executed Connect-HPEiLO cmdlet.</para>
	/// <para>-------------------------- Example 2 -----------------------------</para>
	/// <code>PS c:\>  $ilosession = Connect-HPEiLO 192.168.1.18 -Username Administrator -Password administrator -DisableCertificateAuthentication
	/// PS c:\>  	Get-HPEiLOServerInfo -Connection $ilosession</code>
	/// <para>This example runs the same as example 1. Because all ilo cmdlets support pipeline operations, you can run the cmdlet in the same pipeline as the Connect-HPEiLO. Output of the Connect-HPEiLO cmdlet is passed to the Get-HPEiLOServerInfo cmdlet and run in tandem. Rather than assigning the results of the Connect-HPEiLO cmdlet to a variable. </para>
	/// <para>-------------------------- Example 3 -----------------------------</para>
	/// <code>PS C:\> Connect-HPEiLO 203.0.113.20, 192.168.1.18 -Username Administrator -Password administrator -DisableCertificateAuthentication | Get-HPEiLOServerInfo
	/// </code>
	/// <para>This example runs the same as example 2, except of two iLOs. </para>
	/// </example>
	public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<Response.RIBCL.iLO4.ServerInfo>, IProcessRedfish<Response.Redfish.ServerInfo>
	{
		/// <summary>
		/// Takes one or more connections, either from the pipeline (by value or property name) or
		/// as the first positional argument; null or empty input is rejected by validation.
		/// </summary>
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ValidateNotNullOrEmpty]
		[Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		public Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }

		/// <summary>
		/// Optional switch for the output form; only the three listed values pass validation,
		/// compared case-insensitively.
		/// </summary>
		[ValueExtensibilityType(ExtensibilityType.None)]
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
		[ValidateNotNullOrEmpty]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
		[ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
		public string OutputType { get { return this.m_OutputType; } set { this.m_OutputType = value; } }
		/// <summary>
		/// Used when the caller does not pass -OutputType.
		/// </summary>
		private string m_OutputType = "Object";

		/// <summary>
		/// Builds one mapper configuration per protocol from the mapping delegates, creating a
		/// delegate only if none is set yet; ConvertRIBCLResponse and ConvertRedfishResponse later
		/// call CreateMapper on these configurations.
		/// </summary>
		public GetHPEiLOServerInfo()
		{
			if (ribclMappingDelegate == null)
			{
				ribclMappingDelegate = new Action<IMapperConfigurationExpression>(SetRIBCLMapping);
			}
			this.mapperConfigRIBCL = new MapperConfiguration(ribclMappingDelegate);

			if (redfishMappingDelegate == null)
			{
				redfishMappingDelegate = new Action<IMapperConfigurationExpression>(SetMapping);
			}
			this.mapperConfigRedfish = new MapperConfiguration(redfishMappingDelegate);
		}

		/// <summary>
		/// Runs before any record is processed; the manager created here is the one EndCommand
		/// resets, so EndCommand depends on this having run.
		/// </summary>
		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			this.securityProtocolMgr = new SecurityProtocolManager();
			this.securityProtocolMgr.SetSecurityProctocol();
		}

		/// <summary>
		/// Reads the connection from the record's parameters and sends the reply to the converter
		/// for its protocol. If the protocol is neither RIBCL nor Redfish, null is returned.
		/// </summary>
		protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
		{
			string currentMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
			Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
			try
			{
				ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
				object output1 = null;
				switch (connection.ConnectionType)
				{
					case CommunicationProtocolType.RIBCL:
						ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
						// Only the RIBCL path uses the output argument, as text; the Redfish path
						// reads its JSON from the record instead.
						output1 = ConvertRIBCLResponse(cmdletRecord, output.ToString());
						break;

					case CommunicationProtocolType.Redfish:
						ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
						output1 = ConvertRedfishResponse(cmdletRecord);
						break;
				}
				ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
				return output1;
			}
			catch (Exception exception)
			{
				// Message, inner exception and stack trace are joined on separate lines for the
				// error log, and the exception is then rethrown as the one ErrorHandler builds
				// from the message alone.
				string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
				ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
				throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
			}
		}

		#region RIBCL

		/// <summary>
		/// Reshapes the RIBCL text in several passes until it deserializes as
		/// GET_EMBEDDED_HEALTH_DATA, then maps the result and adds processor details by hand. Each
		/// pass depends on the text left by the earlier ones, so the order of steps matters.
		/// </summary>
		public Response.RIBCL.iLO4.ServerInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
		{
			// Power supply and fan matches are both replaced with the Redundancy text, and matches
			// of GetEmbeddedHealth become an opening HOST_OS tag.
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexPowerSupplyTag, Redundancy);
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexFanTag, Redundancy);
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, GetEmbeddedHealth, "<HOST_OS>");

			// Closes the HOST_OS tag opened above and the health-data element at the very end of
			// the text, so XDocument.Parse below receives balanced tags.
			rawRIBCLResponse = rawRIBCLResponse + "</HOST_OS></GET_EMBEDDED_HEALTH_DATA>";

			// A memory summary under a system board is recast as a CPU element numbered "System
			// Board", so it takes the same shape as the per-processor entries.
			if (rawRIBCLResponse.Contains("<MEMORY_DETAILS_SUMMARY><System_Board>"))
			{
				rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "<System_Board>", "<CPU Number=\"System Board\">");
				rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "</System_Board>", CPUTag);
			}
			// Memory board element names are renamed to CPU so they deserialize the same way as
			// processor-grouped memory.
			if (rawRIBCLResponse.Contains("Memory_Board_"))
			{
				rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "Memory_Board", "CPU");
				rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, "</Memory_Board>", CPUTag);
			}

			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexCPUTag, CPUTag);
			// Splits the text into pieces at SplitString; the first piece is whatever comes before
			// the first separator and is left unchanged.
			var TempList = rawRIBCLResponse.Split(new string[] { SplitString }, StringSplitOptions.None).ToList();
			for (int i = 1; i < TempList.Count; i++)
			{
				// Each later piece that contains digits followed by '>' gets wrapped as a numbered
				// CPU element. The number is the first run of digits in the piece. For example,
				// "2><SOCKET..." with INDEX present becomes <CPU Number = "2"><SOCKET..., while
				// "1>..." without INDEX loses every digits-and-'>' match and becomes <CPU Number =
				// "1">....
				if (Regex.IsMatch(TempList[i], @"\d+>"))
				{
					var Number = Regex.Match(TempList[i], @"\d+").Value;
					if (TempList[i].Contains("INDEX"))
					{
						TempList[i] = Regex.Replace(TempList[i], @"\d+><SOCKET", "<SOCKET");
					}
					else
					{
						TempList[i] = Regex.Replace(TempList[i], @"\d+>", String.Empty);
					}
					TempList[i] = "<CPU Number = \"" + Number + "\">" + TempList[i];
				}
			}
			// Joins the pieces back with CRLF, then normalizes the index tags and renames iLO
			// elements to NIC before parsing.
			rawRIBCLResponse = String.Join("\r\n", TempList.ToArray());
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexIndexStartTag, IndexStartTag);
			rawRIBCLResponse = Regex.Replace(rawRIBCLResponse, RegexIndexEndTag, IndexEndTag);
			rawRIBCLResponse = rawRIBCLResponse.Replace("<iLO>", "<NIC>").Replace("</iLO>", "</NIC>");


			var nodes = XDocument.Parse(rawRIBCLResponse);
			// Collects the distinct PORT_DESCRIPTION values of the NIC entries under
			// NIC_INFORMATION. Every NIC entry needs a PORT_DESCRIPTION with a VALUE attribute, or
			// this query throws.
			var distinctNICs = nodes.Descendants(NICInfoNode.NIC_INFORMATION.ToString()).Descendants(NIC).Select(x => x.Element(NICInfoNode.PORT_DESCRIPTION.ToString()).Attribute(NICInfoNode.VALUE.ToString()).Value).Distinct();
			XDocument nicDocument = new XDocument();
			nicDocument.Add(new XElement(NICInfoNode.NICINFO.ToString()));
			foreach (var distinctNIC in distinctNICs)
			{
				var portsWhichMapsToCurrNIC = nodes.Descendants(NICInfoNode.NIC_INFORMATION.ToString()).Descendants(NICInfoNode.NIC.ToString()).Where(x => x.Element(NICInfoNode.PORT_DESCRIPTION.ToString()).Attribute(NICInfoNode.VALUE.ToString()).Value.Equals(distinctNIC)).ToList();
				// A description containing "ilo" in any letter case has its matching port elements
				// copied as they are under ETHERNET_INTERFACE; every other description becomes an
				// adapter entry under NETWORK_ADAPTERS.
				if (distinctNIC.ToString().ToLower().Contains("ilo"))
				{
					//Add every port element which maps to same NIC and wrap under ETHERNET INTERFACE tag
					nicDocument.Root.Add(new XElement(NICInfoNode.ETHERNET_INTERFACE.ToString()));
					nicDocument.Element(NICInfoNode.NICINFO.ToString()).Element(NICInfoNode.ETHERNET_INTERFACE.ToString()).Add(portsWhichMapsToCurrNIC);
				}
				else
				{
					//Add NETWORK_ADAPTERS element only once in XML
					if (!nicDocument.Root.Elements(NICInfoNode.NETWORK_ADAPTERS.ToString()).Any())
					{
						nicDocument.Root.Add(new XElement(NICInfoNode.NETWORK_ADAPTERS.ToString()));
					}
					//Find the nest list to get exact number of XElements to be wrapped under PORT tag
					var innerElem = portsWhichMapsToCurrNIC.Select(y => y.DescendantNodes());
					var portElement = new XElement(NICInfoNode.PORTS.ToString());

					//Add PORT elements containting its properties to PORT section
					foreach (var port in innerElem)
					{
						// The first PORT is added directly and each later one goes after the last
						// node, so ports keep their source order.
						if (portElement.Element(NICInfoNode.PORT.ToString()) == null)
						{
							portElement.Add(new XElement(NICInfoNode.PORT.ToString(), port));
						}
						else
						{
							portElement.LastNode.AddAfterSelf(new XElement(NICInfoNode.PORT.ToString(), port));
						}
					}

					// Generate NIC tag and add name and PORTS as children.
					nicDocument.Element(NICInfoNode.NICINFO.ToString()).Element(NICInfoNode.NETWORK_ADAPTERS.ToString()).Add(
							new XElement(NICInfoNode.NIC.ToString(),
							new XElement(NICInfoNode.NAME.ToString(), new XAttribute(NICInfoNode.VALUE.ToString(), distinctNIC)),
							portElement
							));
					//Remove all those elements which maps to same NIC from main doc.
					nicDocument.Descendants(NICInfoNode.PORT_DESCRIPTION.ToString()).Where(x => x.Attribute(NICInfoNode.VALUE.ToString()).Value.ToString().ToLower().Equals(distinctNIC.ToLower())).Remove();
				}
			}
			// Drops the original NIC_INFORMATION element and inserts the rebuilt NICINFO text
			// before every literal occurrence of GetEmbeddedHealth in the serialized document.
			nodes.Descendants(NICInfoNode.NIC_INFORMATION.ToString()).Remove();
			rawRIBCLResponse = nodes.ToString();
			rawRIBCLResponse = rawRIBCLResponse.Replace(GetEmbeddedHealth, nicDocument.ToString() + "\r\n" + GetEmbeddedHealth);
			Response.RIBCL.iLO4.ServerInfo serverInfo = new Response.RIBCL.iLO4.ServerInfo();

			// Deserialization needs the reshaped text; AutoMapper then fills the mapped fields,
			// and processor fields are set below because their values need splitting.
			var getEmbeddedHealthData = XMLSerializer.Deserialize<GET_EMBEDDED_HEALTH_DATA>(rawRIBCLResponse);
			var mapper = mapperConfigRIBCL.CreateMapper();
			serverInfo = mapper.Map<GET_EMBEDDED_HEALTH_DATA, Response.RIBCL.iLO4.ServerInfo>(getEmbeddedHealthData);
			// Map processor info
			var listOfProcessors = new List<Response.RIBCL.Processor>();
			// The label's second word becomes the ID, so "Proc 1" gives "1". When NAME and STATUS
			// are both present, the name's first and third words become manufacturer and type. For
			// example, "A B C D" gives manufacturer "A" and type "C".
			foreach (PROCESSOR processor in getEmbeddedHealthData.PROCESSORS.ToList())
			{
				var destProcessor = new Response.RIBCL.Processor();
				destProcessor.ID = processor.LABEL.VALUE.Split(' ')[1];
				if (processor.NAME != null && processor.STATUS!=null)
				{
					destProcessor.ManufacturerName = processor.NAME.VALUE.Split(' ')[0];
					destProcessor.ProcessorType = processor.NAME.VALUE.Split(' ')[2];
					destProcessor.Model = processor.NAME.VALUE;
					destProcessor.ProcessorStatus = processor.STATUS.VALUE;
				}
				// Three cache entries for L1 to L3. Each size is the first word of the value, so
				// "256 KB" gives 256. The name is the second underscore-separated part of the
				// cache object's ToString text, joined to Cache with a hyphen.
				destProcessor.Cache = new Response.RIBCL.Cache[3];
				destProcessor.Cache[0] = new Response.RIBCL.Cache();
				destProcessor.Cache[1] = new Response.RIBCL.Cache();
				destProcessor.Cache[2] = new Response.RIBCL.Cache();

				destProcessor.Cache[0].InstalledSizeKB = processor.INTERNAL_L1_CACHE.VALUE.Split(' ')[0].ToNullableInt32();
				destProcessor.Cache[0].Location = Internal;
				destProcessor.Cache[0].Name = processor.INTERNAL_L1_CACHE.ToString().Split('_')[1] + '-' + Cache;
				destProcessor.Cache[1].InstalledSizeKB = processor.INTERNAL_L2_CACHE.VALUE.Split(' ')[0].ToNullableInt32();
				destProcessor.Cache[1].Location = Internal;
				destProcessor.Cache[1].Name = processor.INTERNAL_L2_CACHE.ToString().Split('_')[1] + '-' + Cache;
				destProcessor.Cache[2].InstalledSizeKB = processor.INTERNAL_L3_CACHE.VALUE.Split(' ')[0].ToNullableInt32();
				destProcessor.Cache[2].Location = Internal;
				destProcessor.Cache[2].Name = processor.INTERNAL_L3_CACHE.ToString().Split('_')[1] + '-' + Cache;
				// Parses the execution text by position. For "8/8 cores; 16 threads", cores
				// enabled is 8 (before '/'), total cores is 8 (first word after '/') and threads
				// is 16 (third space-separated word). Text with fewer parts throws an index error.
				destProcessor.CoresEnabled = processor.EXECUTION_TECHNOLOGY.VALUE.Split('/')[0].ToNullableInt32();
				destProcessor.RatedSpeedMHz = processor.SPEED.VALUE.Split(' ')[0].ToNullableInt32();
				destProcessor.Socket = processor.LABEL.VALUE;
				destProcessor.TotalCores = (processor.EXECUTION_TECHNOLOGY.VALUE.Split('/')[1]).Split(' ')[0].ToNullableInt32();
				destProcessor.TotalThreads = processor.EXECUTION_TECHNOLOGY.VALUE.Split(' ')[2].ToNullableInt32();
				destProcessor.Characteristics = new String[1];
				// Only the first word of the memory technology value is kept, as the single
				// characteristic.
				destProcessor.Characteristics[0] = processor.MEMORY_TECHNOLOGY.VALUE.Split(' ')[0];
				listOfProcessors.Add(destProcessor);
			}

			serverInfo.ProcessorInfo = listOfProcessors.ToArray();
			// Common properties are filled on both paths just before returning.
			ProcessResponse.PopulateCommonProperty(cmdletRecord, serverInfo);
			return serverInfo;
		}

		#endregion

		#region Redfish

		/// <summary>
		/// Each entry of the type map holds a type name as the key and JSON text as the value. The
		/// name must resolve through Type.GetType, and entries whose JSON fails to deserialize are
		/// skipped. Non-null values are copied into serverInfo, so a later entry overwrites a
		/// property set by an earlier one.
		/// </summary>
		public Response.Redfish.ServerInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
		{
			IMapper mapper;

			//Declaring Variables for converting json to Response type
			Response.Redfish.PowerSupply powersupply = null;
			Response.Redfish.NICInfoDetail nicInfoDetail = null;
			Response.Redfish.ServerInfo serverInfo = new Response.Redfish.ServerInfo();
			serverInfo.PowerSupplyInfo = new Response.Redfish.PowerSupply();
			serverInfo.PowerSupplyInfo.PowerSupplySummary = new Response.Redfish.PowerSupplySummary();
			serverInfo.NICInfo = new Response.Redfish.NICInfoDetail();
			object output1 = null;
			object result = null;
			// The cast gives null if the custom data does not hold a string-to-string dictionary;
			// the loop below then throws.
			var typeMapper = cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;
			
			//creating mapper config for all response types
			mapper = mapperConfigRedfish.CreateMapper();

			for (int i = 0; i < typeMapper.Keys.Count; i++)
			{
				var key = typeMapper.Keys.ElementAt(i);
				Type type = System.Type.GetType(key);
				try
				{
					//deserializing json into its respecive types 
					result = JsonConvert.DeserializeObject(typeMapper[key], type);
				}
				catch { continue; }
				// map to respective response types
				output1 = mapper.Map(result, type, serverInfo.GetType());
				// For a power entry, non-null summary values already gathered on serverInfo are
				// first copied onto the newly mapped summary. Copying the new power object's
				// non-null properties back then keeps those earlier values instead of wiping them.
				if (key.Contains(Power, StringComparison.InvariantCultureIgnoreCase))
				{
					powersupply = mapper.Map(result, type, serverInfo.PowerSupplyInfo.GetType()) as Response.Redfish.PowerSupply;
					//assigning power supply details to serverInfo type.
					foreach (PropertyInfo info in serverInfo.PowerSupplyInfo.PowerSupplySummary.GetType().GetProperties())
					{
						if (info.GetValue(serverInfo.PowerSupplyInfo.PowerSupplySummary) != null)
						{
							powersupply.PowerSupplySummary.GetType().GetProperty(info.Name).SetValue(powersupply.PowerSupplySummary, info.GetValue(serverInfo.PowerSupplyInfo.PowerSupplySummary));
						}
					}

					foreach (PropertyInfo info in powersupply.GetType().GetProperties())
					{
						if (info.GetValue(powersupply) != null)
						{
							serverInfo.PowerSupplyInfo.GetType().GetProperty(info.Name).SetValue(serverInfo.PowerSupplyInfo, info.GetValue(powersupply));
						}
					}
					// assigning power supply health details and the host OS to server info
					if (key.Contains(Health, StringComparison.InvariantCultureIgnoreCase))
					{
						foreach (PropertyInfo info in output1.GetType().GetProperties())
						{
							if (info.GetValue(output1) != null && (info.Name.Contains(Health, StringComparison.InvariantCultureIgnoreCase) || info.Name == nameof(serverInfo.HostOS)))
							{
								serverInfo.GetType().GetProperty(info.Name).SetValue(serverInfo, info.GetValue(output1));
							}
						}
					}
				}
				else if (key.Contains(NIC))
				{
					nicInfoDetail = mapper.Map(result, type, serverInfo.NICInfo.GetType()) as Response.Redfish.NICInfoDetail;
					foreach (PropertyInfo info in nicInfoDetail.GetType().GetProperties())
					{
						if (info.GetValue(nicInfoDetail) != null)
						{
							serverInfo.NICInfo.GetType().GetProperty(info.Name).SetValue(serverInfo.NICInfo, info.GetValue(nicInfoDetail));
						}
					}
				}
				else
				{
					// Any other entry copies every non-null property of its ServerInfo mapping by
					// name.
					foreach (PropertyInfo info in output1.GetType().GetProperties())
					{
						if (info.GetValue(output1) != null)
						{
							serverInfo.GetType().GetProperty(info.Name).SetValue(serverInfo, info.GetValue(output1));
						}
					}
				}
			}

			ProcessResponse.PopulateCommonProperty(cmdletRecord, serverInfo);
			return serverInfo;
		}
		#endregion
		/// <summary>
		/// Restores the security protocol that BeginCommand set, using the same manager instance.
		/// </summary>
		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			this.securityProtocolMgr.ResetSecurityProtocol();
		}
	}
}
