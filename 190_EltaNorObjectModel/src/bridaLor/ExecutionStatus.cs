namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the job execution status.
    /// </summary>
    public enum ExecutionStatus
    {
		/// <summary>
		/// Zero means the status is not known yet.
		/// </summary>
		Unknown = 0,
		Success,
		Failed,
		Terminated,
		// The names the client's task execution (169) uses for a run's result.
		Succeeded = Success, Completed = Success, Error = Failed, Aborted = Terminated
    }
}
