/*
 * Implements the "change-registration" console job, which requires a repository name and accepts
 * optional all-users and source arguments. A DatabaseArgumentsAdjuster built in the constructor
 * adds database arguments to the job, and the job adjusts them as well. Both FillArguments and
 * AdjustArguments call the base implementation first and the adjuster second. ExecuteJob hands the
 * work to a RegistrationWorker and keeps whatever ProceedRegistration(false, true) returns as the
 * job result.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System.Collections.Generic;

	using SolviTix.Repository.AdminTools.Arguments.Repository;

	using ZalneZa.Common.Console;
	using ZalneZa.Common.Console.Arguments.Database;
	using ZalneZa.Common.Console.Common;
	using ZalneZa.Common.Console.Common.Database;
	using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
	using ZalneZa.Common.Console.ConsoleTools;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;

	internal class RegistrationChangeJob : AdminToolsBaseJob
	{
		public static readonly JobId ID = JobId.Create("change-registration");

		private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

		public RegistrationChangeJob()
		{
			// The adjuster is bound to this job and the shared InitCatalogAndTablespace fixture;
			// it is used only through the two argument overrides below.
			_argumentsAdjuster = new DatabaseArgumentsAdjuster(
				this,
				new[]
					{
						DbProviderFixture.Shared.InitCatalogAndTablespace,
					});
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

		protected override IEnumerable<ArgId> OptionalArgs
		{
			get
			{
				return new ArgId[]
					       {
						       AllUsersArg.ID,
						       SourceScopeArg.ID,
						       SourceNameArg.ID,
						       SourceDescriptionArg.ID,
						       SourceUriArg.ID,
						       SourceAdminUserArg.ID,
						       SourceAdminPasswordArg.ID,
					       };
			}
		}

		public override string HelpDescription
		{
			get
			{
				return "Changes the connect parameters of an existing repository registration.";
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
			// Result holds the worker's outcome as returned, whether it reports success or
			// failure.
			Result = worker.ProceedRegistration(false, true);
		}

		protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.FillArguments(mandatoryArgs, optionalArgs);

			// Runs after the base call, so the adjuster's database arguments are added to
			// collections the base class has already filled.
			_argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
		}

		protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

			// Same ordering as in FillArguments: the base adjustments come first, then the
			// adjuster's.
			_argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
		}
	}
}
