/*
 * Aggregates a server's hardware and health data in one result: arrays for fans, firmware,
 * temperatures and processors, single objects for memory, NIC, power supply, health summary and
 * host OS details, plus the server name.
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;

    [Serializable]
    public class ServerInfo : ReturnStatus
    {
        #region Fields

        /// <summary>
        /// Fan Information for server.
        /// </summary>
        public Fan[] FanInfo { get; internal set; }

        /// <summary>
        /// Server Firmware Information.
        /// </summary>
        public FirmwareInformation[] FirmwareInfo { get; internal set; }

        public Temperature[] TemperatureInfo { get; internal set; }

        /// <summary>
        /// One object wrapping memory protection together with summary and per-module arrays,
        /// rather than an array itself.
        /// </summary>
        public MemoryInfoDetail MemoryInfo { get; internal set; }

        public NICInfoDetail NICInfo { get; internal set; }

        public PowerSupply PowerSupplyInfo { get; internal set; }

        public Processor[] ProcessorInfo { get; internal set; }

        public HealthSummaryInfo HealthSummaryInfo { get; internal set; }

        /// <summary>
        /// Server Name.
        /// </summary>
        public string ServerName { get; internal set; }

        public HostOS HostOS { get; internal set; }

        #endregion


        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
