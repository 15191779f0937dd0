/*
 * Abstract, serializable description of a session to a target, holding its address, credentials,
 * timeouts and the generation and firmware details recorded for it.
 */
using System;

namespace DRARORO.iLO.Response
{
    [Serializable]
    public abstract class Connection
    {
        [Framework.Core.IsTargetProperty]
        public string IP { get; internal set; }
        public string Hostname { get; internal set; }
        public Communication.CommunicationProtocolType ConnectionType { get; internal set; }

        /// <summary>
        /// Internal, like Password, so only code in this assembly can read or write it; every
        /// public property here also has an internal setter.
        /// </summary>
        internal string ConnectedVia { get; set; }

        public bool DisableCertificateAuthentication { get; internal set; }
        /// <summary>
        /// Nullable, so an unknown generation or firmware version can be left null instead of
        /// defaulting to zero.
        /// </summary>
        public Common.iLOGenerationNumber? iLOGeneration { get; internal set; }
        public double? iLOFirmwareVersion { get; internal set; }
        public int iLOResetWaitTimeout { get; internal set; }
        public bool IsConnected { get; internal set; }
        public string ServerFamily { get; internal set; }
        public Common.ServerGenerationNumber? ServerGeneration { get; internal set; }
        public string ServerModel { get; internal set; }
        public int Timeout { get; internal set; }
        public string Username { get; internal set; }
        internal string Password { get; set; }       
    }
}
