namespace DRARORO.Data.iLOConnector.HTTP
{
    /// <summary>
    /// Different Target URL Types
    /// </summary>
    public enum TargetURLType
    {
        /// <summary>
        /// Relative URL
        /// </summary>
        Relative,

        /// <summary>
        /// Absolute URL
        /// </summary>
        Absolute
    }
}
