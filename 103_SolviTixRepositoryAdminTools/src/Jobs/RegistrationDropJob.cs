/*
 * Implements the "drop-registration" job, which can also be invoked under two alternate names. It
 * requires only the repository name. ExecuteJob creates a RegistrationWorker for this job and
 * stores the result of RemoveRegistration as the job result.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System.Collections.Generic;

	using SolviTix.Repository.AdminTools.Arguments.Repository;

	using ZalneZa.Common.Console;
	using ZalneZa.Common.Console.ConsoleTools;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;

	internal class RegistrationDropJob : AdminToolsBaseJob
	{
		public static readonly JobId ID = JobId.Create("drop-registration");

		/// <summary>
		/// Extra command names accepted for the same job; AlternateNames returns this shared static
		/// array each time.
		/// </summary>
		private static readonly string[] AltNames = new[]
			                                        {
				                                        "remove-registration",
				                                        "RemoveRegistration",
			                                        };

		protected override IEnumerable<string> AlternateNames
		{
			get
			{
				return AltNames;
			}
		}

		protected override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				return new ArgId[]
					       {
						       RepositoryNameArg.ID,
					       };
			}
		}

		public override string HelpDescription
		{
			get
			{
				return "Deletes repository registration.";
			}
		}

		public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
		{
			get
			{
				return Help.KnownGroups.Registration;
			}
		}

		protected override void ExecuteJob()
		{
			var worker = new Repository.RegistrationWorker(this);
			// The worker reads its arguments from this job; its return value becomes the job
			// result without any change.
			Result = worker.RemoveRegistration();
		}
	}
}
