namespace DRARORO.iLO.Response.Redfish
{
    using System;

    /// <summary>
    /// Remote support registration and transmission status. Nullable numbers and dates stay null
    /// when the server leaves them out.
    /// </summary>
    [Serializable]
    public class RemoteSupportSetting : ReturnStatus
	{
        #region Fields

        /// <summary>
        /// Enterprise Remote support set Days.
        /// </summary>
        public int? ERSCollectionFrequencyDays { get; internal set; }

        /// <summary>
        /// Distribution Type.
        /// </summary>
        public string InterfaceType { get; internal set; }

        /// <summary>
        /// Kept as the text the server reports.
        /// </summary>
        public string DRAROROPassportUserID { get; internal set; }

        /// <summary>
        /// Destination URL for Remote Support.
        /// </summary>
        public string DestinationURL { get; internal set; }

        /// <summary>
        /// Destination port for Remote Support.
        /// </summary>
        public int? DestinationPort { get; internal set; }

        /// <summary>
        /// Remote support proxy name.
        /// </summary>
        public string WebProxyServer { get; internal set; }

        /// <summary>
        /// Remote support Proxy Port.
        /// </summary>
        public int? WebProxyPort { get; internal set; }

        /// <summary>
        /// Remote support Proxy User Name.
        /// </summary>
        public string WebProxyUsername { get; internal set; }

        /// <summary>
        /// Remote Support Enabled.
        /// </summary>
        public string RemoteSupportEnabled { get; internal set; }

        /// <summary>
        /// the last time remote support completed a transmission 
        /// </summary>
        public DateTime? LastTransmissionDate { get; internal set; }

        /// <summary>
        /// the error message from the last transmission, if any
        /// </summary>
        public string LastTransmissionError { get; internal set; }

        /// <summary>
        /// the most recent type of transmission.
        /// </summary>
        public string LastTransmissionType { get; internal set; }

        #endregion
        /// <summary>
        /// Returns the type name only, so the values in this object never appear when it is
        /// printed.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
