namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    /// <summary>
    /// Type of Communication.
    /// </summary>
    public enum RISCommunicationType
    {
        /// <summary>
        /// Redfish
        /// </summary>
        Redfish,

        /// <summary>
        /// REST
        /// </summary>
        REST
    }
}
