namespace ZalneZa.Service.Common
{
    /// <summary>
    /// List of error codes that can be returned by Portal.
    /// </summary>
    public enum ManagerError
    {
        /// <summary>
        /// Unknown error.
        /// </summary>
        UnknownError,

        /// <summary>
        /// Manager is busy.
        /// </summary>
        ManagerBusy,

        /// <summary>
        /// Request to worker has timed out.
        /// </summary>
        Timeout,

        /// <summary>
        /// Worker didn't indicate it can entertain new requests.
        /// </summary>
        WorkerUnavailable,

        /// <summary>
        /// Error returned from worker.
        /// </summary>
        WorkerError,

        /// <summary>
        /// Load balancing setup error.
        /// </summary>
        LoadBalancingError,

        /// <summary>
        /// Request from worker has to be retried.
        /// </summary>
        Retry,

        /// <summary>
        /// Invalid request.
        /// </summary>
        InvalidRequest
    }
}
