using System.Collections.Generic;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;

namespace SolviTix.Repository.AdminTools.Common {
	// Help method that will return collectiuons of the Argument ID
	internal class ArgumentsHelper {
		// Members -------------------------------------------------------------

		// Global Arguemts Feed
		// Cannot be null
		private readonly IArgumentProvider _arguments;

		// Constructors --------------------------------------------------------

		// Constructor
		// arguments - Global arguments feed for checks.  Cannot be null.
		internal ArgumentsHelper(IArgumentProvider arguments) {
			// Stored without a check. Every provider-dependent method calls IsPresent on it.
			_arguments = arguments;
		}

		// Semi-Public (only use in this assembly or partner assemblies) Methods -------

		// Return a list of the Argument ID names
		// These args are used for connecting to an existing database, where this verb doesn't own
		// runMandatoryService - Run a "Mandatory" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> DbConnectionMandatoryArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = RunMandatoryService(new DbConnectionMandatoryArgsService(_arguments), additionalArgs);

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for connecting to an existing database, where this verb doesn't own
		// runOptionalService - Run an "Optional" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> DbConnectionOptionalArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = RunOptionalService(new DbConnectionOptionalArgsService(), additionalArgs);

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for connecting to an existing database, where this verb doesn't own
		// runMandatoryService - Run a "Mandatory" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> DbCatalogMandatoryArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = RunMandatoryService(new DbCatalogMandatoryArgsService(_arguments), additionalArgs);

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for connecting to an existing database, where this verb doesn't own
		// runOptionalService - Run an "Optional" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> DbCatalogOptionalArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = RunOptionalService(new DbCatalogOptionalArgsService(), additionalArgs);

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for either CREATING a new repository or DROPPING an existing repository
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> RepositoryMandatoryArgs(IEnumerable<ArgId> additionalArgs = null) {
			// These three don't depend on the provider or on _arguments, so they are returned even
			// before a provider is chosen.
			var results = new List<ArgId> {
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				RepositoryNameArg.ID, RepositoryUserArg.ID, RepositoryPasswordArg.ID
			};

			if (additionalArgs != null) {
				results.AddRange(additionalArgs);
			}

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for either CREATING a new repository or DROPPING an existing repository
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> RepositoryOptionalArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = new List<ArgId>();

			if (additionalArgs != null) {
				results.AddRange(additionalArgs);
			}

			return results;
		}

		/// <summary>
		/// Mandatory list like RepositoryCreateMandatoryArgs, but it takes no additional args and,
		/// for Oracle, has no tablespace password.
		/// </summary>
		public IEnumerable<ArgId> DbCatalog2MandatoryArgs() {
			var results = RunMandatoryService(new ArgsService(_arguments));

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for CREATING a new repository
		// runMandatoryService - Run a "Mandatory" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> RepositoryCreateMandatoryArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = RunMandatoryService(new RepositoryConnectionMandatoryArgsService(_arguments), additionalArgs);

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for CREATING a new repository
		// runOptionalService - Run an "Optional" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> RepositoryCreateOptionalArgs(IEnumerable<ArgId> additionalArgs = null) {
			// The two existing-repository flags are placed before the caller's args and before the
			// provider optionals.
			var list = new List<ArgId> { DropExistingArg.ID, CreateInExistingArg.ID };

			if (additionalArgs != null) {
				list.AddRange(additionalArgs);
			}

			var results = RunOptionalService(new RepositoryConnectionOptionalArgsService(), list);

			return results;
		}

		// Return a list of the Argument ID names
		// These args are used for DROPPING a repository	
		// runMandatoryService - Run a "Mandatory" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> RepositoryDropMandatoryArgs(IEnumerable<ArgId> additionalArgs = null) {
			var results = RunMandatoryService(new RepositoryDropMandatoryArgsService(_arguments), additionalArgs);

			return results;
		}


		// Return a list of the Argument ID names
		// These args are used for DROPPING a repository
		// runOptionalService - RUn an "Optional" Service
		// additionalArgs - additional args to send with this verb
		public IEnumerable<ArgId> RepositoryDropOptionalArgs(IEnumerable<ArgId> additionalArgs = null) {
			var list = new List<ArgId> { DropExistingArg.ID, CreateInExistingArg.ID };

			if (additionalArgs != null) {
				list.AddRange(additionalArgs);
			}

			var results = RunOptionalService(new RepositoryDropOptionalArgsService(), list);

			return results;
		}

		// Private Methods -------------------------------------------------------

		// Provider Arg Service that returns a Distinct, Mandatory Arguments list for database operations
		// Clarification: Mandatory = One specific Database "requires" these, but, other Databases may not "require" them)
		// services - Service
		private IEnumerable<ArgId> RunMandatoryService(ProviderArgService<List<ArgId>> service, IEnumerable<ArgId> additionalArgs = null) {
			// Additional args always come first and the provider's list follows. With additional
			// [X] and Microsoft without integrated security, the result is X, DbProvider,
			// DbServer, DbUser, DbPassword, then any edits.
			var results = new List<ArgId>();

			if (additionalArgs != null) {
				results.AddRange(additionalArgs);
			}

			// Provider-specific arguments can't be listed until the provider is known. Without
			// one, the result is the additional args followed only by DbProviderArg.ID, so the
			// provider is asked for first and a later call gives the full list.
			if (_arguments.IsPresent(DbProviderArg.ID)) {
				// ReSharper disable once PossibleNullReferenceException
				var list = _arguments.GetArgument<DbProviderArg>().RunService(service);

				// A null list from the service adds nothing.
				if (list != null) {
					results.AddRange(list);
				}
			}
			else {
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				results.Add(DbProviderArg.ID);
			}

			return results;
		}

		// Provider Arg Service that returns a Distinct, Optional Arguments list for database operations
		// Clarification: Optional = One specific Database "requires" these, but, other Databases do NOT "require" them)
		// services - Service
		private IEnumerable<ArgId> RunOptionalService(ProviderArgService<List<ArgId>> service, IEnumerable<ArgId> additionalArgs = null) {
			var results = new List<ArgId>();

			if (additionalArgs != null) {
				results.AddRange(additionalArgs);
			}

			// Unlike the mandatory run, nothing is added when the provider is missing, so the
			// result is just the additional args, or empty when those are null.
			if (_arguments.IsPresent(DbProviderArg.ID)) {
				// ReSharper disable once PossibleNullReferenceException
				var list = _arguments.GetArgument<DbProviderArg>().RunService(service);

				if (list != null) {
					results.AddRange(list);
				}
			}

			return results;
		}

		// Private Classes -------------------------------------------------------

		private class DbConnectionMandatoryArgsService : ProviderArgService<List<ArgId>> {

			// Members -------------------------------------------------------------

			// Global Arguemts Feed
			// Cannot be null
			private readonly IArgumentProvider _arguments;

			// Construcors ---------------------------------------------------------

			// Constructor
			// arguments - Global arguments feed for checks.  Cannot be null.
			public DbConnectionMandatoryArgsService(IArgumentProvider arguments) {
				_arguments = arguments;
			}

			// Implementing Interface Methods ----------------------------------------

			// Microsoft Database Method
			public sealed override void RunMicrosoft() {
				var args = new List<ArgId> { DbProviderArg.ID, DbServerArg.ID };

				// Integrated security replaces user and password, and it becomes mandatory only
				// once it has been supplied. It is also offered in the Microsoft optional list.
				if (_arguments.IsPresent(IntegratedSecurityArg.ID)) {
					args.Add(IntegratedSecurityArg.ID);
				}
				else {
					// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
					args.AddRange(new[] { DbUserArg.ID, DbPasswordArg.ID });
				}

				// Edits run after the base list is built, so subclass additions always come after
				// the credential args.
				EditMicrosoftArgs(args);

				Result = args;
			}

			// Oracle Database Method
			public sealed override void RunOracle() {
				var args = new List<ArgId> { DbProviderArg.ID, DbUserArg.ID, DbPasswordArg.ID };

				// A TNS entry replaces server and SID. Without it, both must be given.
				if (_arguments.IsPresent(TnsArg.ID)) {
					// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
					args.Add(TnsArg.ID);
				}
				else {
					// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
					args.AddRange(new[] { DbServerArg.ID, SidArg.ID });
				}

				EditOracleArgs(args);

				Result = args;
			}

			// Virtual Protected Methods ---------------------------------------------

			// Microsoft Edit Method
			// Add any additional needed args for microsoft during construction
			// args - Edit the given arg list for microsoft specific updates
			protected virtual void EditMicrosoftArgs(List<ArgId> args) {
			}

			// Oracle Edit Method
			// Add any additional needed args for oracle during construction
			// args - Edit the given arg list for oracle specific updates
			protected virtual void EditOracleArgs(List<ArgId> args) {
			}
		}

		/// <summary>
		/// Optional connection args. Microsoft offers integrated security where Oracle offers
		/// AsSysDba, and the other four are shared.
		/// </summary>
		private class DbConnectionOptionalArgsService : ProviderArgService<List<ArgId>> {
			// Implementing Interface Methods ----------------------------------------

			// Microsoft Method
			public sealed override void RunMicrosoft() {
				var args = new List<ArgId> {
					DbServerPortArg.ID, EnlistArg.ID, PersistSecInfoArg.ID, ConnectTimeoutArg.ID, IntegratedSecurityArg.ID
				};

				EditMicrosoftArgs(args);

				Result = args;
			}

			// Oracle Method
			public sealed override void RunOracle() {
				var args = new List<ArgId> {
					DbServerPortArg.ID, EnlistArg.ID, PersistSecInfoArg.ID, ConnectTimeoutArg.ID, AsSysDbaArg.ID
				};

				EditOracleArgs(args);

				Result = args;
			}

			// Virtual Protected Methods ---------------------------------------------

			// Microsoft (SQL Server/Azure) Edit Method
			// Add any additional needed args for microsoft during construction
			// args - Edit the given arg list for microsoft specific updates
			protected virtual void EditMicrosoftArgs(List<ArgId> args) {
			}

			// Oracle Edit Method
			// Add any additional needed args for oracle during construction
			// args - Edit the given arg list for oracle specific updates
			protected virtual void EditOracleArgs(List<ArgId> args) {
			}
		}

		private class DbCatalogMandatoryArgsService : DbConnectionMandatoryArgsService {
			// Constructors --------------------------------------------------------

			// Constructor
			// arguments - Global arguments feed for checks.  Cannot be null.
			internal DbCatalogMandatoryArgsService(IArgumentProvider arguments) : base(arguments) {
			}

			// Overrides Methods --------------------------------------------------

			protected override void EditMicrosoftArgs(List<ArgId> args) {
				base.EditMicrosoftArgs(args);
				// Only Microsoft gets an initial catalog. The Oracle list stays as the plain
				// connection list.
				args.Add(DbInitCatalogArg.ID);
			}
		}

		private class DbCatalogOptionalArgsService : DbConnectionOptionalArgsService {
			protected override void EditMicrosoftArgs(List<ArgId> args) {
				// No Tablespace for Microsoft Provider
			}

			/// <summary>
			/// Oracle catalog operations may also take a tablespace name, appended after AsSysDba.
			/// </summary>
			protected override void EditOracleArgs(List<ArgId> args) {
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				args.Add(TablespaceNameArg.ID);
			}
		}

		private class RepositoryConnectionMandatoryArgsService : DbConnectionMandatoryArgsService {
			// Constructors --------------------------------------------------------

			// Constructor
			// arguments - Global arguments feed for checks.  Cannot be null.
			internal RepositoryConnectionMandatoryArgsService(IArgumentProvider arguments) : base(arguments) {
			}

			// Overrides Methods --------------------------------------------------

			protected override void EditMicrosoftArgs(List<ArgId> args) {
				base.EditMicrosoftArgs(args);
				// For Microsoft without integrated security, the result is DbProvider, DbServer,
				// DbUser, DbPassword, DbCatalog.
				args.Add(DbCatalogArg.ID);
			}

			/// <summary>
			/// For Oracle with TNS present, the result is DbProvider, DbUser, DbPassword, Tns,
			/// TablespaceName, TablespaceUser, TablespacePassword.
			/// </summary>
			protected override void EditOracleArgs(List<ArgId> args) {
				base.EditOracleArgs(args);
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				args.AddRange(new[] { TablespaceNameArg.ID, TablespaceUserArg.ID, TablespacePasswordArg.ID });
			}
		}

		/// <summary>
		/// Adds nothing, so create uses the plain connection optionals.
		/// </summary>
		private class RepositoryConnectionOptionalArgsService : DbConnectionOptionalArgsService {
		}

		private class RepositoryDropMandatoryArgsService : DbConnectionMandatoryArgsService {
			// Constructors --------------------------------------------------------

			// Constructor
			// arguments - Global arguments feed for checks.  Cannot be null.
			internal RepositoryDropMandatoryArgsService(IArgumentProvider arguments) : base(arguments) {
			}

			// Overrides Methods --------------------------------------------------

			protected override void EditMicrosoftArgs(List<ArgId> args) {
				base.EditMicrosoftArgs(args);
				// Dropping adds only the repository name to the connection args, for both
				// providers.
				args.Add(RepositoryNameArg.ID);
			}

			protected override void EditOracleArgs(List<ArgId> args) {
				base.EditOracleArgs(args);
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				args.AddRange(new[] { RepositoryNameArg.ID });
			}
		}

		private class RepositoryDropOptionalArgsService : DbConnectionOptionalArgsService {
		}

		private class ArgsService : DbConnectionMandatoryArgsService {
			// Constructors --------------------------------------------------------

			// Constructor
			// arguments - Global arguments feed for checks.  Cannot be null.
			internal ArgsService(IArgumentProvider arguments) : base(arguments) {
			}

			// Overrides Methods --------------------------------------------------

			protected override void EditMicrosoftArgs(List<ArgId> args) {
				base.EditMicrosoftArgs(args);
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				args.AddRange(new[] { DbCatalogArg.ID });
			}

			/// <summary>
			/// Same as the repository create edits except that Oracle omits the tablespace
			/// password.
			/// </summary>
			protected override void EditOracleArgs(List<ArgId> args) {
				base.EditOracleArgs(args);
				// ReSharper disable once AssignNullToNotNullAttribute -- not relevant
				args.AddRange(new[] { TablespaceNameArg.ID, TablespaceUserArg.ID });
			}
		}
	}
}
