/*
 * Implements the "export-repository" job as the export direction of RepositoryImpExJob, which
 * fills and adjusts the shared area and file arguments. ExecuteJob connects to the repository,
 * takes the first area chosen in AreaArg and calls that area's Export with the repository and this
 * job as argument source. The job records success after Export returns.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System.Collections.Generic;

	using SolviTix.Repository.AdminTools.Arguments.ImportExport;

	using ZalneZa.Common.Console;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;
	using SuccessResult = ZalneZa.Common.Console.ConsoleTools.SuccessResult;
	using ZalneZa.Common.Console.ConsoleTools;

	/// <summary>
	/// Job for backup of the repository
	/// </summary>
	internal class RepositoryExportJob : RepositoryImpExJob
	{
		public static readonly JobId ID = JobId.Create("export-repository");

		private static readonly string[] AltNames = new[]
			                                        {
				                                        "repository-export",
				                                        "RepositoryExport",
			                                        };

		/// <summary>
		/// get indicator of the export operation
		/// </summary>
		protected override bool IsExport
		{
			get
			{
				// The base class copies this value into every action area before those areas add
				// their arguments.
				return true;
			}
		}

		protected override IEnumerable<string> AlternateNames
		{
			get
			{
				return AltNames;
			}
		}

		public override string HelpDescription
		{
			get
			{
				return "Export objects of the database to provider independant file format";
			}
		}

		protected override void ExecuteJob()
		{
			// Connect is inherited from the repository job base and reads its connection settings
			// from this job.
			var repository = Connect(this);

			var area = GetArgument<AreaArg>();
			var selectedAction = area.FirstItem;

			// call area export task
			selectedAction.Export(repository, this);

			// Set only after Export returns; an exception from Export leaves this method before
			// Result is assigned.
			Result = new SuccessResult();
		}
	}
}
