namespace DRARORO.Framework.Core
{
    /// <summary>
    /// Represents the possible statuses that can be set on a CmdletRecord after processing has been done.
    /// </summary>
    public enum CmdletRecordStatus
    {
        /// <summary>
        /// Represents a fully successful operation.
        /// </summary>
        OK,

        /// <summary>
        /// Represents an informational operation. Used to track potentially important context within the processing pipleline.
        /// </summary>
        Information,

        /// <summary>
        /// Represents a warning during operation processing. Used to provide a soft-failure warning (For example, a SQL TIMEOUT exception that could be retried).
        /// </summary>
        Warning,

        /// <summary>
        /// Represents a failure during operation processing. Used to provide a hard failure message to user.
        /// </summary>
        Error
    }
}
