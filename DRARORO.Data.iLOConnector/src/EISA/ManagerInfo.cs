using Newtonsoft.Json;
using System;

namespace DRARORO.Data.iLOConnector.EISA
{
    public class ManagerInfo
    {
        /// <summary>
        /// iLO Firmware version
        /// </summary>
        [JsonProperty("Oem.Draroro.Manager[0].ManagerFirmwareVersion")]
        public string ManagerFirmwareVersion { get; internal set; }

        /// <summary>
        /// Server Manager Type
        /// </summary>
        [JsonProperty("Oem.Draroro.Manager[0].ManagerType")]
        public string ManagerType { get; internal set; }
    }
}
