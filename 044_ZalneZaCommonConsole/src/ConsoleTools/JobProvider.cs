/*
 * Wraps a JobRegistry behind IJobProvider. Each lookup checks its input, turns a JobId into its
 * string form and asks the registry's GetJob; enumeration walks the registry's Jobs sequence. Get
 * and TryGet pass along the same GetJob result and differ only in the added bool.
 */
using System.Collections.Generic;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.ConsoleTools
{
	/// <summary> Encapsulates access to <see cref="Job">Jobs</see> </summary>
	/// <seealso cref="JobRegistry">JobRegistry</seealso>
	/// <seealso cref="JobExecutor">JobExecutor</seealso>
	/// <seealso cref="IJobProvider">IJobProvider</seealso>
	internal class JobProvider : IJobProvider
	{
		private readonly ZalneZa.Common.Console.ConsoleTools.Registry.JobRegistry _jobRegistry;

		internal JobProvider(ZalneZa.Common.Console.ConsoleTools.Registry.JobRegistry jobRegistry)
		{
			ArgumentValidator.IsNotNull("jobRegistry", jobRegistry);

			_jobRegistry = jobRegistry;
		}

		/// <inheritdoc cref="IJobProvider.Get(JobId)"/>
		public Job Get(JobId id)
		{
			ArgumentValidator.IsNotNull("id", id);
			// Delegating to the string overload means both overloads share its null-or-empty check
			// and the same registry lookup.
			Job job = Get(id.AsString);
			return job;
		}

		/// <inheritdoc cref="IJobProvider.Get(string)"/>
		public Job Get(string jobId)
		{
			ArgumentValidator.IsNotNullOrEmpty("jobId", jobId);

			return _jobRegistry.GetJob(jobId);
		}

		/// <inheritdoc cref="IJobProvider.TryGet(JobId, out Job)"/>
		public bool TryGet(JobId id, out Job job)
		{
			ArgumentValidator.IsNotNull("id", id);

			return TryGet(id.AsString, out job);
		}

		/// <inheritdoc cref="IJobProvider.TryGet(string, out Job)"/>
		public bool TryGet(string jobId, out Job job)
		{
			ArgumentValidator.IsNotNullOrEmpty("jobId", jobId);

			job = _jobRegistry.GetJob(jobId);
			// A null from the registry is the only signal of absence; Get returns that same value
			// without this check.
			return job != null;
		}

		/// <inheritdoc/>
		public IEnumerator<Job> GetEnumerator()
		{
			return _jobRegistry.Jobs.GetEnumerator();
		}

		/// <inheritdoc/>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
