/*
 * Static helpers that each set up one destination member of an AutoMapper map by naming, through
 * MapFrom, the source path it is copied from. They cover the Redfish health summary, NIC data
 * taken from Ethernet interfaces or from network adapters, and the ports and Fibre Channel ports
 * below an adapter. Each fits the member-options callback that AutoMapper's ForMember takes, so it
 * runs while a map is configured and only supplies the source expression. Two of them hand the
 * whole source object to a member, which makes AutoMapper convert it by a further map; the array
 * members then pull in the element maps for interfaces, adapters and ports.
 */
using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response.RIBCL.iLO4;
using AutoMapper;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using EthernetInterface = DRARORO.iLO.Response.Redfish.EthernetInterface;
using HealthSummaryInfo = DRARORO.iLO.Response.Redfish.HealthSummaryInfo;

namespace DRARORO.iLO.Cmdlet
{
    #region Cmdlet iLO
    /// <summary>
    /// Cmdlet iLO 
    /// </summary>
    public partial class GetHPEiLOServerInfo : CmdletBase, Communication.IProcessRIBCL<global::DRARORO.iLO.Response.RIBCL.iLO4.ServerInfo>, Communication.IProcessRedfish<Response.Redfish.ServerInfo>
    {
        /// <summary>
        /// Health summary members mostly read the Status.Health string of one nested subsystem
        /// object (processors, power supplies, network, memory, fans, BIOS or hardware, storage
        /// battery) on the aggregate source, so each destination field holds just that health word.
        /// </summary>
        private static void MapHealthSummaryProcessorStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.Processors.Status.Health);
        }
        private static void MapHealthSummaryPowerSuppliesStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.PowerSupplies.Status.Health);
        }
        /// <summary>
        /// Redundancy sits directly on the aggregate source as a string, not inside a nested
        /// Status, so it is passed through unchanged.
        /// </summary>
        private static void MapHealthSummaryPowerSuppliesRedundancy(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.PowerSupplyRedundancy);
        }
        private static void MapHealthSummaryNetworkStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.Network.Status.Health);
        }
        /// <summary>
        /// Memory health follows the same nested Status.Health path as the processor and network
        /// entries.
        /// </summary>
        private static void MapHealthSummaryMemoryStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.Memory.Status.Health);
        }
        private static void MapHealthSummaryFanStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.Fans.Status.Health);
        }
        /// <summary>
        /// Fan redundancy is read straight off the aggregate, like power supply redundancy, while
        /// fan health comes from the nested Fans object above.
        /// </summary>
        private static void MapHealthSummaryFanRedundancy(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.FanRedundancy);
        }
        private static void MapHealthSummaryBIOSHardwareStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.BiosOrHardwareHealth.Status.Health);
        }
        /// <summary>
        /// Battery health is taken from the SmartStorageBattery object's Status.Health.
        /// </summary>
        private static void MapHealthSummaryBatteryStatus(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.SmartStorageBattery.Status.Health);
        }
        /// <summary>
        /// The agentless management service value is copied as is from the top of the aggregate,
        /// with no Status wrapper around it.
        /// </summary>
        private static void MapHealthSummaryAgentlessManagementService(IMemberConfigurationExpression<PowerSupplyAggregateHealthStatus, HealthSummaryInfo, string> opt) {
            opt.MapFrom((PowerSupplyAggregateHealthStatus src) => src.AgentlessManagementService);
        }
        /// <summary>
        /// The destination member receives the whole NICEthernetInterfaceInfo, not one of its
        /// properties, so AutoMapper converts it to NICInfoDetail with the map configured for that
        /// pair; that map must exist for this member to be filled.
        /// </summary>
        private static void MapEthernetInterfaceNICInfo(IMemberConfigurationExpression<NICEthernetInterfaceInfo, global::DRARORO.iLO.Response.Redfish.ServerInfo, NICInfoDetail> opt) {
            opt.MapFrom((NICEthernetInterfaceInfo src) => src);
        }
        /// <summary>
        /// The array is mapped element by element from EthernetInterfaces to EthernetInterface
        /// using the helpers below; a source with three interfaces yields a destination array of
        /// three entries.
        /// </summary>
        private static void MapNICInfoEthernetInterface(IMemberConfigurationExpression<NICEthernetInterfaceInfo, NICInfoDetail, EthernetInterface[]> opt) {
            opt.MapFrom((NICEthernetInterfaceInfo src) => src.EthernetInterface);
        }
        /// <summary>
        /// The Status object is copied as a whole, so AutoMapper needs a map between the
        /// data-entity Status and the response Status types.
        /// </summary>
        private static void MapEthernetInterfaceStatus(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, global::DRARORO.iLO.Response.Redfish.Status> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.Status);
        }
        /// <summary>
        /// NICSupportsIPv6, NICEnabled and InterfaceType live in the source's Oem.Draroro block and
        /// are flattened here onto the interface itself.
        /// </summary>
        private static void MapEthernetInterfaceNICSupportsIPv6(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.Oem.Draroro.NICSupportsIPv6);
        }
        private static void MapEthernetInterfaceNICEnabled(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.Oem.Draroro.NICEnabled);
        }
        /// <summary>
        /// MAC address and name are plain string copies with no transformation.
        /// </summary>
        private static void MapEthernetInterfaceMACAddress(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.MACAddress);
        }
        /// <summary>
        /// Only the first IPv6 address is taken; an interface reporting two addresses keeps the one
        /// at index 0 and the other is not copied.
        /// </summary>
        private static void MapEthernetInterfaceIPv6Address(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.IPv6Address[0].Address);
        }
        /// <summary>
        /// Same rule for IPv4: only the address at index 0 reaches the destination string.
        /// </summary>
        private static void MapEthernetInterfaceIPv4Address(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.IPv4Address[0].Address);
        }
        private static void MapEthernetInterfaceInterfaceType(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.Oem.Draroro.InterfaceType);
        }
        private static void MapEthernetInterfaceName(IMemberConfigurationExpression<EthernetInterfaces, EthernetInterface, string> opt) {
            opt.MapFrom((EthernetInterfaces src) => src.Name);
        }
        /// <summary>
        /// Same pattern as the Ethernet interface version: the whole NICNetworkAdapters object goes
        /// to the NICInfoDetail member, so NICInfoDetail can be built from either source type
        /// through its own map.
        /// </summary>
        private static void MapNetworkAdapterNICInfo(IMemberConfigurationExpression<NICNetworkAdapters, global::DRARORO.iLO.Response.Redfish.ServerInfo, NICInfoDetail> opt) {
            opt.MapFrom((NICNetworkAdapters src) => src);
        }
        /// <summary>
        /// Each adapter in the source array is converted by the adapter map, whose members are set
        /// by the helpers that follow.
        /// </summary>
        private static void MapNICInfoNetworkAdapter(IMemberConfigurationExpression<NICNetworkAdapters, NICInfoDetail, global::DRARORO.iLO.Response.Redfish.NetworkAdapter[]> opt) {
            opt.MapFrom((NICNetworkAdapters src) => src.NetworkAdapter);
        }
        /// <summary>
        /// Adapter status is mapped as a whole object, relying on the same Status-to-Status map as
        /// the interfaces.
        /// </summary>
        private static void MapNetworkAdapterStatus(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.Status> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.Status);
        }
        /// <summary>
        /// Ports and FcPorts are arrays converted per element, using the port and FC port helpers
        /// further down.
        /// </summary>
        private static void MapNetworkAdapterPorts(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, Response.Redfish.Ports[]> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.Ports);
        }
        private static void MapNetworkAdapterFcPorts(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.FCPorts[]> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.FcPorts);
        }
        /// <summary>
        /// Firmware is flattened three levels down to Current.VersionString, so the destination
        /// holds only the current version as a string.
        /// </summary>
        private static void MapNetworkAdapterFirmware(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.Firmware.Current.VersionString);
        }
        private static void MapNetworkAdapterUEFIDevicePath(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.UEFIDevicePath);
        }
        /// <summary>
        /// StructuredName, serial number, part number, Id and name are direct string copies.
        /// </summary>
        private static void MapNetworkAdapterStructuredName(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.StructuredName);
        }
        private static void MapNetworkAdapterSerialNumber(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.SerialNumber);
        }
        /// <summary>
        /// Part number copied without change, like the serial number above.
        /// </summary>
        private static void MapNetworkAdapterPartNumber(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.PartNumber);
        }
        private static void MapNetworkAdapterId(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.Id);
        }
        private static void MapNetworkAdapterName(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter, global::DRARORO.iLO.Response.Redfish.NetworkAdapter, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.NetworkAdapter src) => src.Name);
        }
        /// <summary>
        /// WWPN and WWNN strings are copied as is; no formatting is applied.
        /// </summary>
        private static void MapFCPortWWPN(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts, global::DRARORO.iLO.Response.Redfish.FCPorts, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts src) => src.WWPN);
        }
        private static void MapFCPortWWNN(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts, global::DRARORO.iLO.Response.Redfish.FCPorts, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts src) => src.WWNN);
        }
        /// <summary>
        /// PortNumber is a uint on both sides, so no conversion happens.
        /// </summary>
        private static void MapFCPortPortNumber(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts, global::DRARORO.iLO.Response.Redfish.FCPorts, uint> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.FCPorts src) => src.PortNumber);
        }
        /// <summary>
        /// Port status is mapped as a whole object like the adapter status.
        /// </summary>
        private static void MapPortStatus(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, global::DRARORO.iLO.Response.Redfish.Status> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.Status);
        }
        /// <summary>
        /// The four traffic counters (bad and good receives and transmits) come from the port's
        /// Oem.Draroro block and are copied as uint values.
        /// </summary>
        private static void MapPortBadReceives(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, uint> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.Oem.Draroro.BadReceives);
        }
        private static void MapPortBadTransmits(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, uint> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.Oem.Draroro.BadTransmits);
        }
        private static void MapPortGoodReceives(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, uint> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.Oem.Draroro.GoodReceives);
        }
        /// <summary>
        /// Good transmits follows the same Oem.Draroro path as the other three counters.
        /// </summary>
        private static void MapPortGoodTransmits(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, uint> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.Oem.Draroro.GoodTransmits);
        }
        /// <summary>
        /// UEFIDevicePath on a port is copied directly, as it is for the adapter.
        /// </summary>
        private static void MapPortUEFIDevicePath(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.UEFIDevicePath);
        }
        /// <summary>
        /// Link speed stays as a uint in Mbps; FullDuplex below is kept as a string rather than a
        /// bool.
        /// </summary>
        private static void MapPortSpeedMbps(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, uint> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.SpeedMbps);
        }
        private static void MapPortFullDuplex(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.FullDuplex);
        }
        /// <summary>
        /// MAC address is copied as is from the port.
        /// </summary>
        private static void MapPortMacAddress(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.MacAddress);
        }
        /// <summary>
        /// Only the first IPv6 address of the port is taken, from index 0 of IPv6Addresses.
        /// </summary>
        private static void MapPortIPv6Address(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.IPv6Addresses[0].Address);
        }
        /// <summary>
        /// Only the first IPv4 address is copied; a port with several IPv4 entries keeps index 0.
        /// </summary>
        private static void MapPortIPv4Address(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.IPv4Addresses[0].Address);
        }
        /// <summary>
        /// The port name is a straight copy.
        /// </summary>
        private static void MapPortName(IMemberConfigurationExpression<global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports, global::DRARORO.iLO.Response.Redfish.Ports, string> opt) {
            opt.MapFrom((global::DRARORO.iLO.Communication.Redfish.DataEntity.Ports src) => src.Name);
        }
    }
    #endregion
}
