/*
 * Base for jobs that work inside a repository. Subclasses supply only their own required and
 * optional argument ids. The sealed overrides merge those ids with the repository arguments
 * through ArgumentsHelper and cache the result. Connect logs in either by repository name or
 * through a connection string built from the database arguments, and the help text explains that
 * choice.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	#region Using Directives

	using System.Collections.Generic;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.CommandLine.Arguments;
	using ZalneZa.Common.CommandLine.Help;
	using ZalneZa.Common.CommandLine.Logging;
	using ZalneZa.Common.ConsoleTools;
	using ZalneZa.Common.Services;
	using SolviTix.Repository.AdminTools.Arguments.Database;
	using SolviTix.Repository.AdminTools.Arguments.Repository;
	using SolviTix.Repository.AdminTools.Common;
	using SolviTix.Repository.AdminTools.Jobs.Internal;
	using SolviTix.Repository.AdminTools.Jobs.SqlExec;
	using AlnoLix.Tools.Configuration;
	using AlnoLix.Tree;

	#endregion Using Directives

	internal abstract class RepositoryJob : Job
	{
		#region Fields

		/// <summary>
		/// These caches are filled on first read; once set, later values of the subclass's specific
		/// lists are not seen.
		/// </summary>
		private IEnumerable<ArgId> _mandatoryArgs;
		private IEnumerable<ArgId> _optionalArgs;

		#endregion Fields

		#region Properties

		protected abstract IEnumerable<ArgId> MandatorySpecificArgs { get; }

		protected sealed override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				if (_mandatoryArgs == null)
				{
					IEnumerable<ArgId> mandatoryArgs = MandatorySpecificArgs;

					var coreArgs = new ArgumentsHelper(this);
					_mandatoryArgs = coreArgs.RepositoryMandatoryArgs(mandatoryArgs);
				}
				return _mandatoryArgs;
			}
		}

		protected sealed override IEnumerable<ArgId> OptionalArgs
		{
			get
			{
				if (_optionalArgs == null)
				{
					IEnumerable<ArgId> optionalArgs = OptionalSpecificArgs;

					var coreArgs = new ArgumentsHelper(this);
					_optionalArgs = coreArgs.RepositoryOptionalArgs(optionalArgs);
				}
				return _optionalArgs;
			}
		}

		/// <summary>
		/// By default no extra optional arguments are added; subclasses override this to add their
		/// own.
		/// </summary>
		protected virtual IEnumerable<ArgId> OptionalSpecificArgs
		{
			get { return EmptyArgList; }
		}

		#endregion Properties

		#region Methods

		protected Root Connect(IArgumentProvider arguments)
		{
			string user = arguments.GetValue(RepositoryUserArg.ID);
			string password = arguments.GetArgument<RepositoryPasswordArg>().Password;
			string reposName = arguments.GetValue(RepositoryNameArg.ID, null);

			Logger.Debug("Logging to repository");

			Root root;

			// With a repository name, Root is created without a connection string and the name is
			// passed to Login. Without a name, Root gets a connection string and a provider type,
			// and Login receives null for the name.
			bool useReposName = (reposName != null);
			if (useReposName)
			{
				Logger.Debug("\tusing repository-name: '{0}'", reposName);
				root = new Root();
			}
			else
			{
				var dbInfo = ConnectionStringBuilder.Create(arguments);

				// Only the password-free form of the connection string is logged; the full string
				// goes to Root.
				Logger.Debug("\tusing connection-string: {0}", dbInfo.ConnectionStringNoPassword);

				string connectionString = dbInfo.ConnectionString;
				var provider = arguments.GetArgument<ProviderArg>();
				var service = new ProviderInfoService();
				var providerInfo = provider.RunService<ProviderInfo>(service);
				DatabaseProviderType providerType = providerInfo.ProviderType;

				root = new Root(connectionString, providerType);
			}

			root.Login(reposName, user, password);
			root.CreateUniqueNames = true;

			Logger.Debug("Logging to repository... ok");

			return root;
		}

		protected override void WriteMandatoryArgsHelp(HelpContext ctx)
		{
			base.WriteMandatoryArgsHelp(ctx);
			using (ctx.Text.AppendPara())
			{
				IArgumentLister ra = ctx.RegistryArguments;
				//// ReSharper disable PossiblyMistakenUseOfParamsMethod
				Argument argRuname;
				ra.TryGetArgument(RepositoryNameArg.ID, out argRuname);
				argRuname.WriteHelp(ctx);

				using (ctx.Text.AppendPara())
				{
					Argument argProvider;
					ra.TryGetArgument(ProviderArg.ID, out argProvider);
					// This note matches Connect, which reads the provider argument only when no
					// repository name is given.
					ctx.Text.AppendLine("If this argument is specified then argument '{0}' is ignored.", argProvider.Id.AsString);
				}
				//// ReSharper restore PossiblyMistakenUseOfParamsMethod
			}
		}

		#endregion Methods
	}
}
