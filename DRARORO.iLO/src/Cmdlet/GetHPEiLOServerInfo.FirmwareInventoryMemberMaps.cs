using AutoMapper;
using System;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL.iLO4;
using DRARORO.iLO.Communication.Redfish;
using DataEntity = DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// GetHPEiLOServerInfo Command with
    /// paramerters Connection
    /// </summary>
    public partial class GetHPEiLOServerInfo : CmdletBase, IProcessRIBCL<ServerInfo>, IProcessRedfish<Response.Redfish.ServerInfo>
    {
        #region RIBCL Specific

        #region Enum Definition
        /// <summary>
        /// Enum NICInfoNode
        /// </summary>
        enum NICInfoNode
        {
            /// <summary>
            /// The nic
            /// </summary>
            NIC,
            /// <summary>
            /// The port description
            /// </summary>
            PORT_DESCRIPTION,
            /// <summary>
            /// The value
            /// </summary>
            VALUE,
            /// <summary>
            /// The nicinfo
            /// </summary>
            NICINFO,
            /// <summary>
            /// The ethernet interface
            /// </summary>
            ETHERNET_INTERFACE,

            /// <summary>
            /// NETWORK_ADAPTERS
            /// </summary>
            NETWORK_ADAPTERS,

            /// <summary>
            /// Ports
            /// </summary>
            PORTS,

            /// <summary>
            /// Port
            /// </summary>
            PORT,

            /// <summary>
            /// NAME
            /// </summary>
            NAME,

            /// <summary>
            /// NIC_INFORMATION
            /// </summary>
            NIC_INFORMATION
        }

        #endregion

        #endregion

        #region Redfish Specific
        // AutoMapper member option for the firmware Targets field. The value sits under the
        // Oem.Draroro branch of the Redfish firmware entry rather than at the top level, so the
        // default name-based mapping would not find it.
        private static void MapFirmwareTargets(IMemberConfigurationExpression<DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation, string[]> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.Targets);
        }
        // Maps DeviceInstance from the vendor Oem.Draroro branch of the Redfish entry, since the
        // output property has no same-named source member at the top level.
        private static void MapFirmwareDeviceInstance(IMemberConfigurationExpression<DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation, string> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.DeviceInstance);
        }
        // Maps DeviceClass from the vendor Oem.Draroro branch, for the same reason as the other
        // firmware Oem fields.
        private static void MapFirmwareDeviceClass(IMemberConfigurationExpression<DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation, string> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.DeviceClass);
        }
        // Maps Location from the vendor Oem.Draroro branch of the firmware entry.
        private static void MapFirmwareLocation(IMemberConfigurationExpression<DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation, string> opt)
        {
            opt.MapFrom(src => src.Oem.Draroro.Location);
        }
        // Maps the inventory array onto the output array. The explicit source type lets AutoMapper
        // convert each element through the per-entry firmware map.
        private static void MapFirmwareInformation(IMemberConfigurationExpression<DataEntity.FirmwareInventory, Response.Redfish.ServerInfo, Response.Redfish.FirmwareInformation[]> opt)
        {
            opt.MapFrom<DataEntity.FirmwareInformation[]>(src => src.FirmwareInformation);
        }
        // Status is typed explicitly so the nested Redfish status converts through its own map
        // instead of being assigned directly.
        private static void MapFirmwareStatus(IMemberConfigurationExpression<DataEntity.FirmwareInformation, Response.Redfish.FirmwareInformation, Response.Redfish.Status> opt)
        {
            opt.MapFrom<DataEntity.Status>(src => src.Status);
        }
        #endregion
    }
}
