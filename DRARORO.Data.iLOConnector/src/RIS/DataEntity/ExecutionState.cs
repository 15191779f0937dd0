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
        Failure,

        /// <summary>
        /// Names the callers use for the two states.
        /// </summary>
        SUCCESS = Success,
        SUCCESSFUL = Success,
        COMPLETED = Success,
        NoError = Success,
        ERROR = Failure,
        Fail = Failure,
        ServerInitiatedCancel = Failure
    }
}
