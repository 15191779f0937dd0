/*
 * Models a firmware inventory result: FirmwareInfo wraps an array of FirmwareInformation entries.
 * Each entry gives a name, version, device class and instance, location, target list and a Status
 * object.
 */
using DRARORO.iLO.Response;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class FirmwareInfo : ReturnStatus
    {
        public FirmwareInformation[] FirmwareInformation { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    [Serializable]
    public class FirmwareInformation
    {
        /// <summary>
        /// A plain int, so an entry whose index was never assigned reads 0.
        /// </summary>
        public int Index { get; internal set; }

        public string FirmwareName { get; internal set; }

        public string FirmwareVersion { get; internal set; }

        public string DeviceClass { get; internal set; }

        public string DeviceInstance { get; internal set; }

        public string Location { get; internal set; }

        public string[] Targets { get; internal set; }

        public Status Status { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
