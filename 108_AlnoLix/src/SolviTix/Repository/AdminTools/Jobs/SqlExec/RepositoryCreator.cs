/*
 * Base for strategies that create a repository on behalf of a RepositoryCreateJob. Each subclass
 * declares its required arguments and implements Execute. All subclasses share the optional
 * drop-existing and create-in-existing flags, merged with the catalog options, and obtain admin
 * connections built by the job's provider argument.
 */
namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
	#region Using Directives

	using System.Collections.Generic;
	using System.Reflection;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.CommandLine.Logging;
	using ZalneZa.Common.ConsoleTools;
	using SolviTix.Repository.AdminTools.Arguments.Database;
	using SolviTix.Repository.AdminTools.Arguments.SqlExec;
	using SolviTix.Repository.AdminTools.Common;
	using SolviTix.Repository.AdminTools.Jobs.AdminConnection;

	#endregion Using Directives

	internal abstract class RepositoryCreator
	{
		#region Fields

		/// <summary>
		/// The declaring type is resolved during static initialization of this class, so every
		/// subclass logs under this base type.
		/// </summary>
		private static readonly ILogger _logger = ZalneZa.Common.CommandLine.Logging.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private readonly RepositoryCreateJob _job;

		#endregion Fields

		#region c'tor

		protected RepositoryCreator(RepositoryCreateJob job)
		{
			_job = job;
		}

		#endregion c'tor

		#region Public Abstract Members

		public abstract IEnumerable<ArgId> MandatoryArgs { get; }

		public IEnumerable<ArgId> OptionalArgs
		{
			get
			{
				var args = new[] { DropExistingArg.ID, CreateInExistingArg.ID };
				var helper = new ArgumentsHelper(_job);
				var dbCatalogOptionalArgs = helper.DBCatalogOptionalArgs(args);

				return dbCatalogOptionalArgs;
			}
		}

		#endregion Public Abstract Members

		#region Protected and Private Properties

		protected RepositoryCreateJob Job
		{
			get
			{
				return _job;
			}
		}

		protected static ILogger Logger
		{
			get
			{
				return _logger;
			}
		}

		#endregion Protected and Private Properties

		#region Public Methods

		public abstract JobResult Execute();

		#endregion Public Methods

		#region Protected and Private Methods

		protected DbAdminConnection CreateAdminConnection(IArgumentProvider connectionArguments)
		{
			// The same argument source is used for both the connection values and the schema
			// values.
			return CreateAdminConnection(connectionArguments, connectionArguments);
		}

		protected DbAdminConnection CreateAdminConnection(IArgumentProvider connectionArguments, IArgumentProvider schemaArguments)
		{
			// The provider always comes from the job itself, whichever argument sources are passed
			// in.
			var providerArgument = _job.GetArgument<ProviderArg>();
			// The builder takes separate sources, so connection settings and schema settings can
			// be read from different argument sets.
			var builder = new DbAdminConnectionBuilder(connectionArguments, schemaArguments);
			var dbAdmin = providerArgument.RunService<DbAdminConnection>(builder);

			return dbAdmin;
		}

		#endregion Protected and Private Methods
	}
}
