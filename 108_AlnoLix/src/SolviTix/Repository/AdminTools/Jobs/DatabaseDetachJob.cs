/*
 * Command-line job that detaches a database catalog. Its argument lists come from ArgumentsHelper,
 * which adds the database connection arguments to the catalog argument. At run time the provider
 * argument builds a DbAdminConnection from the job's values, and the outcome is stored in Result
 * instead of being thrown.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.CommandLine.Help;
	using ZalneZa.Common.ConsoleTools;
	using ZalneZa.Common.ConsoleTools.Help;
	using SolviTix.Repository.AdminTools.Arguments.Database;
	using SolviTix.Repository.AdminTools.Common;
	using SolviTix.Repository.AdminTools.Help;
	using SolviTix.Repository.AdminTools.Jobs.AdminConnection;
	using SolviTix.Repository.AdminTools.Jobs.Internal;

	#endregion Using Directives

	internal class DatabaseDetachJob : Job
	{
		#region Fields

		public static readonly JobId ID = JobId.Create("detach-database");
		private static readonly string[] altNames = { "detach-db", "detachdb" };

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets alternate names for this job.
		/// </summary>
		protected override IEnumerable<string> AlternateNames
		{
			get
			{
				return altNames;
			}
		}

		protected override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				// The catalog is the only argument this job requires for itself; the helper
				// appends the connection arguments that are mandatory.
				var mandatoryArgs = new[] { DBCatalogArg.ID };

				var helper = new ArgumentsHelper(this);
				var dbConnectionMandatoryArgs = helper.DBConnectionMandatoryArgs(mandatoryArgs);

				return dbConnectionMandatoryArgs;
			}
		}

		protected override IEnumerable<ArgId> OptionalArgs
		{
			get
			{
				var helper = new ArgumentsHelper(this);
				// Null is passed because this job has no optional arguments of its own beyond the
				// connection ones.
				var list = helper.DBConnectionOptionalArgs(null);

				return list;
			}
		}

		#endregion Properties

		#region Methods

		protected override void DoExecute()
		{
			try
			{
				// The provider argument runs the builder as a service, so the chosen database
				// provider decides which DbAdminConnection is created.
				var dbAdmin = GetArgument<ProviderArg>().
					RunService<DbAdminConnection>(new DbAdminConnectionBuilder(this));

				dbAdmin.DetachDatabase();
				Result = new SuccessResult("Database has been successfully detached.");
			}
			catch (Exception ex)
			{
				// Any exception, whether from building the connection or from detaching, becomes a
				// FailureResult and does not escape DoExecute.
				Result = new FailureResult(ex);
			}
		}

		#region From Job

		public override string HelpDescription
		{
			get
			{
				return "Detaches database.";
			}
		}

		public override GroupId Group
		{
			get
			{
				return KnownGroups.Database;
			}
		}

		#endregion From Job

		#endregion Methods
	}
}
