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
		Terminated
    }
}
