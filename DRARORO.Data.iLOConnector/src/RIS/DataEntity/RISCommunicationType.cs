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
        REST,

        /// <summary>
        /// Names the callers use for the two types.
        /// </summary>
        REDFISH = Redfish,
        RIS = REST,
        iLOREST = REST
    }
}
