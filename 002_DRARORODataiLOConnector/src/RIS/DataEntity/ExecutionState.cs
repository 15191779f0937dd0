namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    /// <summary>
    /// Execution state of http request.
    /// </summary>
    public enum ExecutionState
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        Success,

        /// <summary>
        /// Failed
        /// </summary>
        Failure
    }
}
