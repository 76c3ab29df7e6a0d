/*
 * Implements the "exists-repository" job, which can also be invoked under two alternate names. It
 * looks up the registration for the given repository name in ApplicationContext.Configuration. A
 * non-null registration produces a SuccessResult and a null one produces a FailureResult; both
 * results carry the name in their message. The help output adds notes that list the two error
 * levels.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System.Collections.Generic;

	using SolviTix.Repository.AdminTools.Arguments.Repository;

	using ZalneZa.Common.Console;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;
	using SuccessResult = ZalneZa.Common.Console.ConsoleTools.SuccessResult;
	using FailureResult = ZalneZa.Common.Console.ConsoleTools.FailureResult;
	using ZalneZa.Common.Console.ConsoleTools;
	using ZalneZa.Common.Console.Help;
	using ZalneZa.Common.Console.Help.TextUnits;

	/// <summary>
	/// exists. Returns 0 if exists and 1 otherwise (for compatibility reasons)
	/// </summary>
	internal class RepositoryExistsJob : AdminToolsBaseJob
	{
		public static readonly JobId ID = JobId.Create("exists-repository");

		private static readonly string[] AltNames = new[]
			                                        {
				                                        "is-repository",
				                                        "IsRepository",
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
				return "Checks whether registration exists or not";
			}
		}

		public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
		{
			get
			{
				return Help.KnownGroups.Repository;
			}
		}

		protected override void ExecuteJob()
		{
			var repositoryName = GetValue(RepositoryNameArg.ID);
			var client = ApplicationContext.Configuration;
			// A null return is the only signal that no registration exists for this name.
			var rec = client.GetRepositoryRegistration(repositoryName);

			if (rec != null)
			{
				Result = new SuccessResult("Repository {0} exists", repositoryName);
			}
			else
			{
				// Reported as a failure so the process error level tells the two outcomes apart.
				Result = new FailureResult("Repository {0} does NOT exist", repositoryName);
			}
		}

		/// <summary>
		/// Adds the error-level notes after the base help, as a heading line followed by one
		/// indented line per level.
		/// </summary>
		protected override void DoBuildHelp(IJobDocument jobdoc)
		{
			base.DoBuildHelp(jobdoc);

			jobdoc.Notes.Add(new TextUnit("Error level:"));

			jobdoc.Notes.Add(
				IndentUnit.One,
				new TextUnit("0: repository has been found"));

			jobdoc.Notes.Add(
				IndentUnit.One,
				new TextUnit("1: repository doesn't exist"));
		}
	}
}
