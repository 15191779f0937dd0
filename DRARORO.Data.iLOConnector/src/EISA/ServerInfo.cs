using DRARORO.Data.iLOConnector.Common;

namespace DRARORO.Data.iLOConnector.EISA
{
    public class ServerInfo
    {
        /// <summary>
        /// EISA ID
        /// </summary>
        public string EISA_ID { get; internal set; }

        /// <summary>
        /// ROM version
        /// </summary>
        public string ROM_Version { get; internal set; }

        /// <summary>
        /// Server Generation
        /// </summary>
        public ServerGenerationNumber ServerGeneration { get; internal set; }

        /// <summary>
        /// Server Model
        /// </summary>
        public string ServerModel { get; internal set; }
    }

    public class iLOInfo : ServerInfo
    {
        /// <summary>
        /// iLO Generation
        /// </summary>
        public string iLOGeneration { get; internal set; }

        /// <summary>
        /// iLO Firmware version
        /// </summary>
        public double? iLOFirmwareVersion { get; internal set; }
    }
}
