/*
 * Supplies the AutoMapper member-configuration helpers that turn RIBCL embedded health data
 * entities into the iLO4 ServerInfo response model. The source types are GET_EMBEDDED_HEALTH_DATA
 * and its nested HOST_OS, FAN, TEMP, POWER_SUPPLIES, SUPPLY, POWER_SUPPLY_SUMMARY, IPDU and
 * MemoryInfo nodes. Each Map method receives the configuration for one destination member and
 * calls MapFrom with a lambda that reads the matching source node, usually unwrapping its VALUE
 * string. Top-level helpers hand whole child entities over, so the nested results are only built
 * when AutoMapper also has maps for those child types, which the lower helpers configure field by
 * field. AssignTemperatureSensorNumbers works on the destination alone, so it only has effect once
 * TemperatureInfo has been filled.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.Redfish;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Response.RIBCL.iLO4;
using System;
using System.Linq;
using System.Management.Automation;
using DataEntity = DRARORO.iLO.Communication.RIBCL.DataEntity;
using RIBCL = DRARORO.iLO.Response.RIBCL;
using Redfish = DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Cmdlet {
    /// <summary>
    /// Get information for the server (hardware, bootable devices, etc.)
    /// </summary>
    public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<RIBCL.iLO4.ServerInfo>, IProcessRedfish<Redfish.ServerInfo> {
        #region methods

        /// <summary>
        /// Gives each destination temperature entry a one-based sequence number in array order, so
        /// three entries get SensorNumber 1, 2 and 3. An empty array changes nothing, and a null
        /// TemperatureInfo makes the foreach throw NullReferenceException.
        /// </summary>
        private static void AssignTemperatureSensorNumbers(DataEntity.GET_EMBEDDED_HEALTH_DATA src, RIBCL.iLO4.ServerInfo dest) {
            // Starts at 1 and post-increments, so each entry gets the current value and the next
            // entry gets one more.
            int t =1;
            foreach (var tempinfo in dest.TemperatureInfo) {
                tempinfo.SensorNumber = t++;
            }
        }

        /// <summary>
        /// Flattens a wrapper: the source FirmwareInformation node holds an inner
        /// FirmwareInformation array, and that inner array becomes the destination array.
        /// </summary>
        private static void MapFirmwareInformation(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.FirmwareInformation[]> opt) {
            opt.MapFrom(src => src.FirmwareInformation.FirmwareInformation);
        }

        private static void MapHostOS(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.iLO4.HostOS> opt) {
            opt.MapFrom(src => src.HOST_OS);
			}

        /// <summary>
        /// Reaches two levels into HOST_OS for the server name string, rather than mapping the
        /// HOST_OS node as MapHostOS does.
        /// </summary>
        private static void MapServerName(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, string> opt) {
            opt.MapFrom(src => src.HOST_OS.SERVER_NAME.VALUE);
			}

        /// <summary>
        /// Passes the whole NIC_INFORMATION entity, so the NICInfo result depends on a separate map
        /// from that entity type.
        /// </summary>
        private static void MapNICInfo(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.iLO4.NICInfo> opt) {
            opt.MapFrom(src => src.NIC_INFORMATION);
			}

        /// <summary>
        /// Like the neighbouring helpers, this copies a whole node and leaves its fields to the map
        /// for its own type.
        /// </summary>
        private static void MapHealthSummaryInfo(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.iLO4.HealthSummaryInfo> opt) {
            opt.MapFrom(src => src.HEALTH_AT_A_GLANCE);
			}

        private static void MapMemoryInfo(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.iLO4.MemoryInfo> opt) {
            opt.MapFrom(src => src.MEMORY);
			}

        private static void MapPowerSupply(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.iLO4.PowerSupply> opt) {
            opt.MapFrom(src => src.POWER_SUPPLIES);
			}

        /// <summary>
        /// Hands over the TEMP array; each element is then shaped by the TEMP-to-Temperature
        /// helpers below, and sensor numbers are added afterwards by
        /// AssignTemperatureSensorNumbers.
        /// </summary>
        private static void MapTemperatureInfo(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.Temperature[]> opt) {
            opt.MapFrom(src => src.TEMPERATURE);
			}

        private static void MapFans(IMemberConfigurationExpression<DataEntity.GET_EMBEDDED_HEALTH_DATA, RIBCL.iLO4.ServerInfo, RIBCL.Fan[]> opt) {
            opt.MapFrom(src => src.FANS);
			}

        /// <summary>
        /// Fan fields map from DataEntity.FAN to RIBCL.Fan, and each source field is a node whose
        /// VALUE string is read.
        /// </summary>
        private static void MapFanStatus(IMemberConfigurationExpression<DataEntity.FAN, RIBCL.Fan, string> opt) {
            opt.MapFrom(src => src.STATUS.VALUE);
			}

        private static void MapFanLabel(IMemberConfigurationExpression<DataEntity.FAN, RIBCL.Fan, string> opt) {
            opt.MapFrom(src => src.LABEL.VALUE);
			}

        /// <summary>
        /// Only speed is converted, through ToNullableInt32, into the int? member; status, label
        /// and zone stay strings.
        /// </summary>
        private static void MapFanSpeed(IMemberConfigurationExpression<DataEntity.FAN, RIBCL.Fan, int?> opt) {
            opt.MapFrom(src => src.SPEED.VALUE.ToNullableInt32());
			}

        private static void MapFanZone(IMemberConfigurationExpression<DataEntity.FAN, RIBCL.Fan, string> opt) {
            opt.MapFrom(src => src.ZONE.VALUE);
			}

        /// <summary>
        /// HOST_OS fields are unwrapped from their VALUE nodes into plain strings on HostOS.
        /// </summary>
        private static void MapHostOSVersion(IMemberConfigurationExpression<DataEntity.HOST_OS, RIBCL.iLO4.HostOS, string> opt) {
            opt.MapFrom(src => src.SERVER_OSVERSION.VALUE);
			}

        private static void MapHostOSName(IMemberConfigurationExpression<DataEntity.HOST_OS, RIBCL.iLO4.HostOS, string> opt) {
            opt.MapFrom(src => src.SERVER_OSNAME.VALUE);
			}

        /// <summary>
        /// Any VALUE containing the substring "N/A" yields null; otherwise ToNullableInt32 converts
        /// it. For example, "N/A" gives null and "90" is passed to the converter. Because Contains
        /// matches anywhere, "N/A C" also gives null.
        /// </summary>
        private static void MapTemperatureCritical(IMemberConfigurationExpression<DataEntity.TEMP, RIBCL.Temperature, int?> opt) {
            opt.MapFrom(src => (src.CRITICAL.VALUE.Contains("N/A".ToString()) ? null : src.CRITICAL.VALUE.ToNullableInt32()));
			}

        /// <summary>
        /// Uses the same "N/A" rule as the critical threshold.
        /// </summary>
        private static void MapTemperatureCaution(IMemberConfigurationExpression<DataEntity.TEMP, RIBCL.Temperature, int?> opt) {
            opt.MapFrom(src => (src.CAUTION.VALUE.Contains("N/A".ToString()) ? null : src.CAUTION.VALUE.ToNullableInt32()));
			}

        private static void MapTemperatureStatus(IMemberConfigurationExpression<DataEntity.TEMP, RIBCL.Temperature, string> opt) {
            opt.MapFrom(src => src.STATUS.VALUE);
			}

        /// <summary>
        /// Unlike the two thresholds, a reading without "N/A" goes through Convert.ToInt32, so "42"
        /// becomes 42. Text that is not an integer, such as an empty string or "42 C", makes
        /// Convert.ToInt32 throw FormatException instead of yielding null.
        /// </summary>
        private static void MapTemperatureCurrentReading(IMemberConfigurationExpression<DataEntity.TEMP, RIBCL.Temperature, int?> opt) {
            opt.MapFrom(src => (src.CURRENTREADING.VALUE.Contains("N/A".ToString()) ? null : (int?)Convert.ToInt32(src.CURRENTREADING.VALUE)));
			}

        /// <summary>
        /// Label and location are copied as raw strings.
        /// </summary>
        private static void MapTemperatureLabel(IMemberConfigurationExpression<DataEntity.TEMP, RIBCL.Temperature, string> opt) {
            opt.MapFrom(src => src.LABEL.VALUE);
			}

        private static void MapTemperatureLocation(IMemberConfigurationExpression<DataEntity.TEMP, RIBCL.Temperature, string> opt) {
            opt.MapFrom(src => src.LOCATION.VALUE);
			}

        /// <summary>
        /// Flattens another wrapper: the IPDU array inside POWER_DISCOVERY_SERVICES_IPDU_SUMMARY
        /// becomes the destination array, and the IPDU helpers below map its elements.
        /// </summary>
        private static void MapPowerDiscoveryServicesiPDUSummary(IMemberConfigurationExpression<DataEntity.POWER_SUPPLIES, RIBCL.iLO4.PowerSupply, RIBCL.PowerDiscoveryServicesiPDUSummary[]> opt) {
            opt.MapFrom(src => src.POWER_DISCOVERY_SERVICES_IPDU_SUMMARY.IPDU);
			}

        /// <summary>
        /// Passes the SUPPLY array through; each element is shaped by the SUPPLY-to-Supply helpers
        /// further down.
        /// </summary>
        private static void MapSupplies(IMemberConfigurationExpression<DataEntity.POWER_SUPPLIES, RIBCL.iLO4.PowerSupply, RIBCL.Supply[]> opt) {
            opt.MapFrom(src => src.SUPPLY);
			}

        /// <summary>
        /// Passes the summary node whole, and its fields come from the POWER_SUPPLY_SUMMARY helpers
        /// that follow.
        /// </summary>
        private static void MapPowerSupplySummary(IMemberConfigurationExpression<DataEntity.POWER_SUPPLIES, RIBCL.iLO4.PowerSupply, RIBCL.PowerSupplySummary> opt) {
            opt.MapFrom(src => src.POWER_SUPPLY_SUMMARY);
			}

        private static void MapHighEfficiencyMode(IMemberConfigurationExpression<DataEntity.POWER_SUPPLY_SUMMARY, RIBCL.PowerSupplySummary, string> opt) {
            opt.MapFrom(src => src.HIGH_EFFICIENCY_MODE.VALUE);
			}

        private static void MapPowerDiscoveryServicesRedundancyStatus(IMemberConfigurationExpression<DataEntity.POWER_SUPPLY_SUMMARY, RIBCL.PowerSupplySummary, string> opt) {
            opt.MapFrom(src => src.HP_POWER_DISCOVERY_SERVICES_REDUNDANCY_STATUS.VALUE);
			}

        private static void MapPowerManagementControllerFirmwareVersion(IMemberConfigurationExpression<DataEntity.POWER_SUPPLY_SUMMARY, RIBCL.PowerSupplySummary, string> opt) {
            opt.MapFrom(src => src.POWER_MANAGEMENT_CONTROLLER_FIRMWARE_VERSION.VALUE);
			}

        private static void MapPowerSystemRedundancy(IMemberConfigurationExpression<DataEntity.POWER_SUPPLY_SUMMARY, RIBCL.PowerSupplySummary, string> opt) {
            opt.MapFrom(src => src.POWER_SYSTEM_REDUNDANCY.VALUE);
			}

        /// <summary>
        /// The present power reading stays the raw string from the node and is not parsed into a
        /// number the way temperature readings are.
        /// </summary>
        private static void MapPresentPowerReading(IMemberConfigurationExpression<DataEntity.POWER_SUPPLY_SUMMARY, RIBCL.PowerSupplySummary, string> opt) {
            opt.MapFrom(src => src.PRESENT_POWER_READING.VALUE);
			}

        /// <summary>
        /// Every SUPPLY field, including yes/no-style ones such as hotplug capable, spare and
        /// present, is copied as the node's VALUE string without conversion.
        /// </summary>
        private static void MapSupplyFirmwareVersion(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.FIRMWARE_VERSION.VALUE);
			}

        private static void MapSupplyCapacity(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.CAPACITY.VALUE);
			}

        private static void MapSupplyStatus(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.STATUS.VALUE);
			}

        private static void MapSupplyPDS(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.PDS.VALUE);
			}

        private static void MapSupplyHotplugCapable(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.HOTPLUG_CAPABLE.VALUE);
			}

        private static void MapSupplySpare(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.SPARE.VALUE);
			}

        private static void MapSupplyPresent(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.PRESENT.VALUE);
			}

        private static void MapSupplySerialNumber(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.SERIAL_NUMBER.VALUE);
			}

        private static void MapSupplyModel(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.MODEL.VALUE);
			}

        private static void MapSupplyLabel(IMemberConfigurationExpression<DataEntity.SUPPLY, RIBCL.Supply, string> opt) {
            opt.MapFrom(src => src.LABEL.VALUE);
			}

        /// <summary>
        /// iPDU fields map from DataEntity.IPDU, each unwrapped from its VALUE node into a string.
        /// </summary>
        private static void MapiPDUStatus(IMemberConfigurationExpression<DataEntity.IPDU, RIBCL.PowerDiscoveryServicesiPDUSummary, string> opt) {
            opt.MapFrom(src => src.STATUS.VALUE);
			}

        private static void MapiPDUSerialNumber(IMemberConfigurationExpression<DataEntity.IPDU, RIBCL.PowerDiscoveryServicesiPDUSummary, string> opt) {
            opt.MapFrom(src => src.SERIAL_NUMBER.VALUE);
			}

        private static void MapiPDUPartNumber(IMemberConfigurationExpression<DataEntity.IPDU, RIBCL.PowerDiscoveryServicesiPDUSummary, string> opt) {
            opt.MapFrom(src => src.PART_NUMBER.VALUE);
			}

        private static void MapiPDUMacAddress(IMemberConfigurationExpression<DataEntity.IPDU, RIBCL.PowerDiscoveryServicesiPDUSummary, string> opt) {
            opt.MapFrom(src => src.MAC_ADDRESS.VALUE);
			}

        private static void MapiPDULink(IMemberConfigurationExpression<DataEntity.IPDU, RIBCL.PowerDiscoveryServicesiPDUSummary, string> opt) {
            opt.MapFrom(src => src.IPDU_LINK.VALUE);
			}

        private static void MapiPDUBay(IMemberConfigurationExpression<DataEntity.IPDU, RIBCL.PowerDiscoveryServicesiPDUSummary, string> opt) {
            opt.MapFrom(src => src.BAY.VALUE);
			}

        /// <summary>
        /// Memory arrays are passed directly without VALUE unwrapping, so their element shapes
        /// depend on maps for the memory component, detail and summary types.
        /// </summary>
        private static void MapMemoryComponents(IMemberConfigurationExpression<DataEntity.MemoryInfo, RIBCL.iLO4.MemoryInfo, RIBCL.MemoryComponent[]> opt) {
            opt.MapFrom(src => src.MEMORY_COMPONENTS);
        }

        private static void MapMemoryDetails(IMemberConfigurationExpression<DataEntity.MemoryInfo, RIBCL.iLO4.MemoryInfo, RIBCL.MemoryDetails[]> opt) {
            opt.MapFrom(src => src.MEMORY_DETAILS);
        }

        private static void MapMemoryDetailsSummary(IMemberConfigurationExpression<DataEntity.MemoryInfo, RIBCL.iLO4.MemoryInfo, RIBCL.MemoryDetailsSummary[]> opt) {
            opt.MapFrom(src => src.MEMORY_DETAILS_SUMMARY);
        }
        /// <summary>
        /// The source member here already has a PascalCase name and is copied as a whole object
        /// into AdvancedMemoryProtection.
        /// </summary>
        private static void MapAdvancedMemoryProtection(IMemberConfigurationExpression<DataEntity.MemoryInfo, RIBCL.iLO4.MemoryInfo, RIBCL.AdvancedMemoryProtection> opt) {
            opt.MapFrom(src => src.AdvancedMemoryProtection);
        }
        #endregion
    }
}
