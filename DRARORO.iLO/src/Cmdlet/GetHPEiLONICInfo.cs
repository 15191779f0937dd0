/*
 * Turns an iLO NIC query response into a typed NICInfo output object for a PowerShell cmdlet,
 * choosing the conversion by the connection's protocol. The constructor builds two AutoMapper
 * configurations, one for RIBCL XML entities and one for Redfish JSON entities, and keeps them for
 * the life of the cmdlet. BeginCommand sets a security protocol through a SecurityProtocolManager
 * held in a field, and EndCommand resets it through that same instance, so BeginCommand must run
 * first. For each record, ProcessOutput logs, hands the raw XML text to ConvertRIBCLResponse or
 * the record's JSON custom data to ConvertRedfishResponse, and turns any failure into an exception
 * from ErrorHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using AutoMapper;
using Newtonsoft.Json;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This Cmdlet gets the NIC information and converts the response object according to its type
    /// 
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[1] { "Connection" } )]
    [Cmdlet( VerbsCommon.Get,"HPEiLONICInfo" )]
    public class GetHPEiLONICInfo : CmdletBase, IProcessRIBCL<DRARORO.iLO.Response.RIBCL.NICInfo>, IProcessRedfish<DRARORO.iLO.Response.Redfish.NICInfo>
    {
        /// <summary>
        /// Gets or sets the array of connections to process
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public Connection[] Connection { get; set; }

        /// <summary>
        /// Gets or sets OutputType of the response
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false)]
        [ValidateSet( "Object", "RawRequest", "RawResponse", IgnoreCase = true )]
        public string OutputType { get; set; } = "Object";

        /// <summary>
        /// enum value for NIC node name
        /// </summary>
        enum NICInfoNode
        {
            /// <summary>
            /// Members are used through nameof as the XML element and attribute names that
            /// ConvertRIBCLResponse reads and builds, so renaming a member changes the XML it
            /// searches for and produces.
            /// </summary>
            NIC, PORT_DESCRIPTION, VALUE, NICINFO,ETHERNET_INTERFACE,NETWORK_ADAPTERS,PORTS,PORT,NAME
        }

        /// <summary>
        /// defines mapping between two input class to output class
        /// </summary>
        private readonly MapperConfiguration mapperConfigRIBCL;

        /// <summary>
        /// defines mapping between two input class to output class
        /// </summary>
        private readonly MapperConfiguration mapperConfigRedfish;
        /// <summary>
        /// Constructor to initialize the mapping
        /// </summary>
        public GetHPEiLONICInfo()
        {
            // Flattens the RIBCL entity tree: most leaf values sit in a VALUE member of a child
            // object, and each ForMember lifts that value onto a plain destination property.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Root mapping: the interface list comes from ETHERNET_INTERFACE.INTERFACE and the
                // adapter list from NETWORK_ADAPTERS.NETWORK_ADAPTER, which are the sections
                // ConvertRIBCLResponse builds under the NICINFO root.
                cfg.CreateMap<NICINFO, NICInfo>()
                .ForMember(destination => destination.EthernetInterface, opt => opt.MapFrom(src => src.ETHERNET_INTERFACE.INTERFACE))
                .ForMember(destination => destination.NetworkAdapter, opt => opt.MapFrom(src => src.NETWORK_ADAPTERS.NETWORK_ADAPTER));


                // Each interface field is read from the VALUE of the matching child, for example
                // IP_ADDRESS.VALUE becomes IPAddress.
                cfg.CreateMap<INTERFACE, EthernetInterface>()
                .ForMember(dest => dest.NetworkPort, opt => opt.MapFrom(src => src.NETWORK_PORT.VALUE))
                .ForMember(destination => destination.PortDescription, opt => opt.MapFrom(src => src.PORT_DESCRIPTION.VALUE))
                .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.LOCATION.VALUE))
                .ForMember(dest => dest.IPAddress, opt => opt.MapFrom(src => src.IP_ADDRESS.VALUE))
                .ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE));

                // Name comes from the NAME element, whose VALUE attribute ConvertRIBCLResponse
                // fills with the grouped port description, and Ports comes from the PORT entries
                // under PORTS.
                cfg.CreateMap<NETWORK_ADAPTER, NetworkAdapter>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.NAME.VALUE))
                .ForMember(destination => destination.Ports, opt => opt.MapFrom(src => src.PORTS.PORT));

                // A port carries no description of its own, because ConvertRIBCLResponse removes
                // PORT_DESCRIPTION from grouped ports before deserializing.
                cfg.CreateMap<PORT, Ports>()
                .ForMember(dest => dest.IPAddress, opt => opt.MapFrom(src => src.IP_ADDRESS.VALUE))
                .ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MAC_ADDRESS.VALUE))
                .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.LOCATION.VALUE))
                .ForMember(dest => dest.NetworkPort, opt => opt.MapFrom(src => src.NETWORK_PORT.VALUE))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE));

            });

            // Two different source types, the ethernet interface response and the network adapter
            // response, both map onto the same Redfish NICInfo. Each fills only its own list and
            // ignores Status, so ConvertRedfishResponse can merge the two partial results. Address
            // mappings take only the first entry of each IPv4 or IPv6 address array.
            mapperConfigRedfish = new MapperConfiguration(cfg =>
            {
                // Lets the nested Status objects inside interfaces, adapters and ports map field
                // by field to the response Status type.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();
                // Estalishes the mapping between source object type NICEthernetInterfaceInfo and Destination object type NICInfo
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.NICEthernetInterfaceInfo, DRARORO.iLO.Response.Redfish.NICInfo>()
                .ForMember(destination => destination.Status, opt => opt.Ignore())
                .ForMember(destination => destination.EthernetInterface, opt => opt.MapFrom(src => src.EthernetInterface));
                // Creates the mapping for EthernetInterface Collection as mentioned in below format
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.EthernetInterfaces, DRARORO.iLO.Response.Redfish.EthernetInterface>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.InterfaceType, opt => opt.MapFrom(src => src.Oem.Draroro.InterfaceType))
                .ForMember(dest => dest.IPv4Address, opt => opt.MapFrom(src => src.IPv4Address[0].Address))
                .ForMember(dest => dest.IPv6Address, opt => opt.MapFrom(src => src.IPv6Address[0].Address))
                .ForMember(dest => dest.MACAddress, opt => opt.MapFrom(src => src.MACAddress))
                .ForMember(dest => dest.NICEnabled, opt => opt.MapFrom(src => src.Oem.Draroro.NICEnabled))
                .ForMember(dest => dest.NICSupportsIPv6, opt => opt.MapFrom(src => src.Oem.Draroro.NICSupportsIPv6))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status));
                //Maps the common class so the corresponding fields are mapped. This is common usage fpr status field in DRARORO COmmunication class.
                //So to reduce the mapping or configuration this settup is established which maps the common class.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();

                // This map fills only NetworkAdapter, leaving EthernetInterface null, so the merge
                // in ConvertRedfishResponse keeps the interface list set by the other response
                // type.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.NICNetworkAdapters, DRARORO.iLO.Response.Redfish.NICInfo>()
                .ForMember(destination => destination.Status, opt => opt.Ignore())
                .ForMember(destination => destination.NetworkAdapter, opt => opt.MapFrom(src => src.NetworkAdapter));
                // Firmware is flattened to the current version string, and the FC port and port
                // lists map through their own configured element maps below.
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, DRARORO.iLO.Response.Redfish.NetworkAdapter>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id))
                .ForMember(dest => dest.PartNumber, opt => opt.MapFrom(src => src.PartNumber))
                .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.SerialNumber))
                .ForMember(dest => dest.StructuredName, opt => opt.MapFrom(src => src.StructuredName))
                .ForMember(dest => dest.UEFIDevicePath, opt => opt.MapFrom(src => src.UEFIDevicePath))
                .ForMember(dest => dest.Firmware, opt => opt.MapFrom(src => src.Firmware.Current.VersionString))
                .ForMember(destination => destination.FcPorts, opt => opt.MapFrom(src => src.FcPorts))
                .ForMember(destination => destination.Ports, opt => opt.MapFrom(src => src.Ports))
                .ForMember(destination => destination.Status, opt => opt.MapFrom(src => src.Status));
                //Mapping FCPorts Class fields
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts, DRARORO.iLO.Response.Redfish.FCPorts>()
                .ForMember(dest => dest.PortNumber, opt => opt.MapFrom(src => src.PortNumber))
                .ForMember(dest => dest.WWNN, opt => opt.MapFrom(src => src.WWNN))
                .ForMember(dest => dest.WWPN, opt => opt.MapFrom(src => src.WWPN));
                //Mapping Ports Class fields
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Ports, DRARORO.iLO.Response.Redfish.Ports>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.IPv4Address, opt => opt.MapFrom(src => src.IPv4Addresses[0].Address))
                .ForMember(dest => dest.IPv6Address, opt => opt.MapFrom(src => src.IPv6Addresses[0].Address))
                .ForMember(dest => dest.MacAddress, opt => opt.MapFrom(src => src.MacAddress))
                .ForMember(dest => dest.FullDuplex, opt => opt.MapFrom(src => src.FullDuplex))
                .ForMember(dest => dest.SpeedMbps, opt => opt.MapFrom(src => src.SpeedMbps))
                .ForMember(dest => dest.UEFIDevicePath, opt => opt.MapFrom(src => src.UEFIDevicePath))
                .ForMember(dest => dest.GoodTransmits, opt => opt.MapFrom(src => src.Oem.Draroro.GoodTransmits))
                .ForMember(dest => dest.GoodReceives, opt => opt.MapFrom(src => src.Oem.Draroro.GoodReceives))
                .ForMember(dest => dest.BadTransmits, opt => opt.MapFrom(src => src.Oem.Draroro.BadTransmits))
                .ForMember(dest => dest.BadReceives, opt => opt.MapFrom(src => src.Oem.Draroro.BadReceives))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status));

                // Lets null source collections stay null instead of becoming empty lists, so the
                // non-null check in ConvertRedfishResponse skips them and does not overwrite data
                // from another response.
                cfg.AllowNullCollections = true;
            });
        }

        #region ProcessResponse

        /// <summary>
        /// Instance of type SecurityProtocolManager
        /// </summary>
        private SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        /// Sets the security protocol before processing the
        /// request
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is created each time the command begins, and EndCommand resets the
            // protocol through this same instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// Processes the response
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord containing
        /// the parameter values for cmdlet</param>
        /// <param name="output">Output of the response</param>
        /// <returns> Output object of type
        /// NICInfo</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // The current method's name is used as the source label in the log entries below.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The connection is looked up by its parameter name. If the value is not a
            // Response.Connection, the as cast yields null.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                // The Begin and End entries bracket each record's conversion in the log.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                object objRes = null;
                // Only RIBCL and Redfish have a case, so any other connection type returns null
                // without an error.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For RIBCL, the response object's text is the raw XML that the converter
                        // parses.
                        objRes = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // For Redfish, the output argument is not used; the JSON bodies are taken
                        // from the record's custom data instead.
                        objRes = ConvertRedfishResponse(cmdletRecord);
                        break;

                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return objRes;

            }
            catch (Exception ex)
            {
                // Gathers message, inner exception and stack trace, each on its own line, into one
                // log text, so the full detail is kept in the log even though only the message is
                // rethrown.
                string Exception = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, Exception);
                // Callers receive the ErrorHandler exception built from the message alone; the
                // stack trace survives only in the ERROR log entry above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        /// <summary>
        /// Converts RIBCL reposnses to its respective output object
        /// </summary>
        /// <param name="cmdletRecord">Record containing filtered
        /// objects</param>
        /// <returns>Response.RIBCL.NICInfo output object</returns>
        public NICInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            #region PreProcessResp

            //Preprocesing response to group the NICs by port description
            rawRIBCLResponse = rawRIBCLResponse.Replace("<iLO>", "<NIC>").Replace("</iLO>", "</NIC>").Replace("<GET_EMBEDDED_HEALTH_DATA>", string.Empty).Replace("</GET_EMBEDDED_HEALTH_DATA>", string.Empty);
            IMapper mapper = null;
            // The replacements above turn every iLO element into a NIC element and drop the health
            // data wrapper, so all NIC entries can be found by one name. Malformed XML throws
            // here, and ProcessOutput catches it.
            XDocument xmlInput = XDocument.Parse(rawRIBCLResponse);
            xmlInput.Descendants(nameof(NICInfoNode.NIC));
            // Collects each distinct port description in document order. Every NIC element must
            // have a PORT_DESCRIPTION child with a VALUE attribute, otherwise this query throws.
            IEnumerable<string> distinctNICs = (from x in xmlInput.Descendants(nameof(NICInfoNode.NIC)) select x.Element(nameof(NICInfoNode.PORT_DESCRIPTION)).Attribute(nameof(NICInfoNode.VALUE)).Value).Distinct();
            XDocument objDel = new XDocument();
            // Builds a new document with a NICINFO root that will hold the regrouped data for
            // deserialization.
            objDel.Add(new XElement(nameof(NICInfoNode.NICINFO)));
            foreach (string distinctNIC in distinctNICs)
            {
                // Gathers every NIC whose description exactly matches this one; the comparison is
                // case-sensitive.
                List<XElement> matchedResults = (from x in xmlInput.Descendants(nameof(NICInfoNode.NIC)) where x.Element(nameof(NICInfoNode.PORT_DESCRIPTION)).Attribute(nameof(NICInfoNode.VALUE)).Value.Equals(distinctNIC) select x).ToList();
                // A description containing "ilo" in any case, such as "iLO Dedicated Network
                // Port", marks the management interface. Its NICs go under ETHERNET_INTERFACE, and
                // all other descriptions become network adapters.
                if (distinctNIC.ToString().ToLower().Contains("ilo"))
                {
                    objDel.Root.Add(new XElement(nameof(NICInfoNode.ETHERNET_INTERFACE)));
                    // Element returns the first ETHERNET_INTERFACE under the root, so the matched
                    // NIC elements are added to that one.
                    objDel.Element(nameof(NICInfoNode.NICINFO)).Element(nameof(NICInfoNode.ETHERNET_INTERFACE)).Add(matchedResults);
                }
                else
                {
                    // NETWORK_ADAPTERS is created only once and shared by every non-iLO
                    // description.
                    if (!objDel.Root.Elements(nameof(NICInfoNode.NETWORK_ADAPTERS)).Any())
                    {
                        objDel.Root.Add(new XElement(nameof(NICInfoNode.NETWORK_ADAPTERS)));
                    }
                    // For each matched NIC, takes all of its descendant nodes, which become the
                    // content of one PORT.
                    var getAllDescendants = from y in matchedResults select y.DescendantNodes();
                    XElement combinePorts = new XElement(nameof(NICInfoNode.PORTS));
                    foreach (IEnumerable<XNode> eachPort in getAllDescendants)
                    {
                        // The first PORT is added directly, and each later one goes after the last
                        // node, so ports keep match order. For example, three NICs named "Port A"
                        // yield one PORTS element with three PORT children.
                        if (combinePorts.Element(nameof(NICInfoNode.PORT)) == null)
                        {
                            combinePorts.Add(new XElement(nameof(NICInfoNode.PORT), eachPort));
                        }
                        else
                        {
                            combinePorts.LastNode.AddAfterSelf(new XElement(nameof(NICInfoNode.PORT), eachPort));
                        }
                    }
                    // Adds one adapter per description: a NIC element whose NAME VALUE is the
                    // description, followed by the collected PORTS.
                    objDel.Element(nameof(NICInfoNode.NICINFO)).Element(nameof(NICInfoNode.NETWORK_ADAPTERS)).Add(new XElement(nameof(NICInfoNode.NIC), new XElement(nameof(NICInfoNode.NAME), new XAttribute(nameof(NICInfoNode.VALUE), distinctNIC)), combinePorts));
                    // Removes the copied PORT_DESCRIPTION elements (compared case-insensitively)
                    // from the new document, since the adapter NAME already carries that
                    // description.
                    objDel.Descendants(nameof(NICInfoNode.PORT_DESCRIPTION)).Where(x => x.Attribute(nameof(NICInfoNode.VALUE)).Value.ToString().ToLower().Equals(distinctNIC.ToLower())).Remove();
                }
            }

            #endregion

            NICInfo resObj = new NICInfo();
            // Round-trips the rebuilt XML through its string form into the RIBCL entity. The
            // element names built above must match what that entity's serializer expects, or the
            // data is lost.
            var iLOTempObject = XMLSerializer.Deserialize<DRARORO.iLO.Communication.RIBCL.DataEntity.NICINFO>(objDel.ToString());
            // A fresh mapper is created for each call from the configuration built once in the
            // constructor.
            mapper = mapperConfigRIBCL.CreateMapper();
            resObj = mapper.Map<DRARORO.iLO.Communication.RIBCL.DataEntity.NICINFO, DRARORO.iLO.Response.RIBCL.NICInfo>(iLOTempObject);
            // Fills in the common properties shared by all cmdlet outputs from the record before
            // returning.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, resObj);
            return resObj;

        }


        
        #region RedfishResponse

        /// <summary>
        /// Converts the Redfish response for NIC information to its respective output object
        /// </summary>
        /// <param name="cmdletRecord">Output of the respone</param>
        /// <returns>Response.Redfish.NICInfo type object</returns>
        public DRARORO.iLO.Response.Redfish.NICInfo ConvertRedfishResponse(CmdletRecord cmdletRecord)
        {
            IMapper mapper = null;
            var res = new DRARORO.iLO.Response.Redfish.NICInfo();
            object destinationObjAutoBackup = null;
            object resObj = null;
            //Retrieves the JSON responses mapped by their response type.
            Dictionary<string, string> outputJsonMapper = cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;
            // One mapper is used for all response types in this record.
            mapper = mapperConfigRedfish.CreateMapper();
            // Each key names a .NET type, and its value is the JSON body to deserialize as that
            // type.
            foreach (string respType in outputJsonMapper.Keys)
            {
                // Type.GetType resolves the name at run time, so the key must be a name it can
                // find.
                Type respTypeClass = Type.GetType(respType);
                try
                {
                    // A body that fails to deserialize is skipped, and the remaining response
                    // types are still merged.
                    resObj = JsonConvert.DeserializeObject(outputJsonMapper[respType], respTypeClass);
                }
                catch (Exception)
                {
                    continue;
                }
                // Maps into a fresh NICInfo first rather than into res, because a direct map would
                // replace properties already filled by an earlier response type.
                destinationObjAutoBackup = mapper.Map(resObj, respTypeClass, res.GetType());
                foreach (var param in destinationObjAutoBackup.GetType().GetProperties())
                {
                    // Copies only non-null properties into the combined result. If two response
                    // types fill the same property, the one enumerated later wins.
                    if (param.GetValue(destinationObjAutoBackup) != null)
                    {
                        res.GetType().GetProperty(param.Name).SetValue(res, param.GetValue(destinationObjAutoBackup));
                    }
                }

            }
            // Common properties are set once, after all partial results are merged.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, res);

            return res;
        }


        #endregion
        /// <summary>
        /// Resets the security protocol
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol through the manager created in BeginCommand, after all records
            // have been processed.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
