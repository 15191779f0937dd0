/*
 * Remote support configuration result, with collection, destination and web proxy settings plus
 * the last transmission's date, error and type.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class RemoteSupportSetting : ReturnStatus
    {
        public string ERSCollectionFrequency { get; internal set; }

        public string ERSAgent { get; internal set; }

        public string InterfaceType { get; internal set; }

        public string DRAROROPassportUserID { get; internal set; }

        public string DestinationURL { get; internal set; }

        /// <summary>
        /// Ports are uint, so when unassigned they read as 0, and the type allows values above the
        /// TCP maximum of 65535.
        /// </summary>
        public uint DestinationPort { get; internal set; }

        public string WebProxyServer { get; internal set; }

        public uint WebProxyPort { get; internal set; }

        public string WebProxyUsername { get; internal set; }

        public string RemoteSupportEnabled { get; internal set; }

        public string LastTransmissionDate { get; internal set; }

        public string LastTransmissionError { get; internal set; }

        /// <summary>
        /// The transmission type is a plain int, 0 when unassigned.
        /// </summary>
        public int LastTransmissionType { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
