using System.Collections.Generic;

namespace ZalneZa.Common.Console.ConsoleTools
{
	/// <summary> Access to the registered <see cref="Job">Jobs</see> by id or alternate name. </summary>
	public interface IJobProvider : IEnumerable<Job>
	{
		/// <summary> The job, or <c>null</c> when there is no such job. </summary>
		Job Get(JobId id);

		/// <summary> The job, or <c>null</c> when there is no such job. </summary>
		Job Get(string jobId);

		bool TryGet(JobId id, out Job job);

		bool TryGet(string jobId, out Job job);
	}
}
