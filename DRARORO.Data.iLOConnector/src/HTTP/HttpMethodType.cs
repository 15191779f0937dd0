namespace DRARORO.Data.iLOConnector.HTTP
{
    /// <summary>
    /// Different Http Method Types
    /// </summary>
    public enum HttpMethodType
    {
        /// <summary>
        /// GET
        /// </summary>
        GET,

        /// <summary>
        /// POST
        /// </summary>
        POST,

        /// <summary>
        /// PUT
        /// </summary>
        PUT,

        /// <summary>
        /// DELETE
        /// </summary>
        DELETE,

        /// <summary>
        /// HEAD
        /// </summary>
        HEAD,

        /// <summary>
        /// PATCH
        /// </summary>
        PATCH
    }
}
