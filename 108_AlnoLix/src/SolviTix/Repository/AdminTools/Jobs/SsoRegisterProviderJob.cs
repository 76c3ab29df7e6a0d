/*
 * Command-line job that registers an SSO provider in a repository when needed and then configures
 * it. After Connect, it looks up the provider by type and registers it from the given folder and
 * name when it is missing or custom. It then collects provider-specific settings from dynamic
 * arguments that carry the "sso-property-" prefix, keeps those the provider's configuration
 * definition knows, and saves them. Registration errors produce a failure result, while a
 * configuration InvalidOperationException still produces a success result that carries the
 * message.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.CommandLine.Help;
	using ZalneZa.Common.CommandLine.Logging;
	using ZalneZa.Common.ConsoleTools;
	using ZalneZa.Common.ConsoleTools.Help;
	using ZalneZa.Repository.Sso;
	using SolviTix.Repository.AdminTools.Arguments.SSO;
	using SolviTix.Repository.AdminTools.Help;
	using AlnoLix.Tree;

	#endregion Using Directives

	internal class SsoRegisterProviderJob : RepositoryJob
	{
		#region Fields

		public static readonly JobId ID = JobId.Create("register-sso-provider");
		private const string DynamicArgPrefix = "sso-property-";
		private static readonly string[] AltNames = { "RegisterSsoProvider" };
		/// <summary>
		/// ValidateProperties sets this and DoExecute reads it right after, so it holds values only
		/// for the current run.
		/// </summary>
		private List<Tuple<string, string>> _configValues;
		/// <summary>
		/// Holds the provider found or registered in DoExecute; ValidateProperties depends on it
		/// being set first.
		/// </summary>
		private ISsoProviderInformation _providerInfo;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets alternate names for this job.
		/// </summary>
		protected override IEnumerable<string> AlternateNames
		{
			get
			{
				return AltNames;
			}
		}

		protected override IEnumerable<ArgId> MandatorySpecificArgs
		{
			get
			{
				return new[] { SsoProviderFolderArg.ID, SsoProviderNameArg.ID };
			}
		}

		/// <summary>
		/// Overrides the base prefix for dynamic arguments; ValidateProperties reads those
		/// arguments from DynamicArguments.
		/// </summary>
		protected override string DynamicArgumentPrefix
		{
			get
			{
				return DynamicArgPrefix;
			}
		}

		#endregion Properties

		#region Methods

		protected override void DoExecute()
		{
			// Connect is outside the try block, so a failed login is not turned into a
			// FailureResult here.
			var root = Connect(this);
			SsoProviderNameArg ssoProviderNameArg = GetArgument<SsoProviderNameArg>();
			SsoDefinition.Provider ssoProviderType = ssoProviderNameArg.Type;
			// Built-in providers are named by their argument name, and a custom provider by its
			// folder name.
			string ssoProviderName = (ssoProviderType != SsoDefinition.Provider.Custom)
				? ssoProviderNameArg.Name
				: ssoProviderNameArg.FolderName;

			try
			{
				var sso = root.SsoManagement;
				_providerInfo = sso.Providers.FirstOrDefault(provider => (provider.Type == ssoProviderType));
				// The lookup is by type alone, so when the type is custom, any custom provider
				// found is ignored and the provider is registered again from the folder.
				if ((_providerInfo == null) || (_providerInfo.Type == SsoDefinition.Provider.Custom))
				{
					Logger.Info("Provider '{0}' hasn't been registered yet. Registering...", ssoProviderName);
					var folderName = GetValue(SsoProviderFolderArg.ID);
					_providerInfo = sso.RegisterSsoProvider(folderName, ssoProviderName);
					Logger.Info("Provider '{0}' has been registered (assembly:{1})", _providerInfo.Name, _providerInfo.AssemblyName);
				}
				else
				{
					Logger.Info("Provider '{0}' has already been registered (assembly:{1})", _providerInfo.Name, _providerInfo.AssemblyName);
				}

				try
				{
					Logger.Info("Configuring provider '{0}'", _providerInfo.Name);
					ValidateProperties();
					_providerInfo.SaveConfiguration(_configValues);
					Result = new SuccessResult("Provider '{0}' has been configured", _providerInfo.Name);
				}
				catch (InvalidOperationException ex)
				{
					// Errors of this type do not fail the job: the provider stays registered, and
					// the message is reported in a success result.
					Result = new SuccessResult("Provider '{0}' has not been configured: {1}", _providerInfo.Name, ex.Message);
				}
			}
			catch (Exception ex)
			{
				Result = new FailureResult(ex, "Failed to register provider '{0}'", ssoProviderName);
			}
		}

		private void ValidateProperties()
		{
			// Keys are the definition's property names, compared ignoring case; two names that
			// differ only in case make ToDictionary throw ArgumentException.
			var confProperties = _providerInfo.GetConfigurationDefinition().ToDictionary(
				pair => pair.Item1,
				pair => pair,
				StringComparer.CurrentCultureIgnoreCase);

			var configValues = new List<Tuple<string, string>>();
			_configValues = new List<Tuple<string, string>>();
			foreach (var pair in DynamicArguments)
			{
				if (confProperties.ContainsKey(pair.Key))
				{
					// The key is passed on in the casing of the dynamic argument, not the
					// definition's. A key that differs only in case from ShowUsersOfGroup still
					// matches but is saved in the casing the user supplied.
					configValues.Add(Tuple.Create(pair.Key, pair.Value.Value));
				}
				else
				{
					// Unknown names are logged and dropped instead of failing the run.
					Logger.Info("Unknown property name: {0}", pair.Key);
				}
			}

			_configValues = configValues;
			Logger.Debug("{0} of provider-specific arguments will be passed on:", _configValues.Count);
			foreach (var pair in _configValues)
			{
				Logger.Debug("\t{0}", pair.Item1);
			}
		}

		public override void WriteHelp(HelpContext ctx)
		{
			base.WriteHelp(ctx);
			using (ctx.Text.AppendPara())
			{
				ctx.Text.AppendLine(string.Empty);
				ctx.Text.AppendLine("Arguments used to configure SSO provider are NOT listed here.");
				ctx.Text.AppendLine("This tool only passes provider-specific arguments to provider itself where they are handled.");
				ctx.Text.AppendLine("Name of 'provider-specific' argument must start with '{0}' prefix, ", DynamicArgPrefix);
				ctx.Text.AppendLine("e.g.: if provider's argument name is '{0}' then it must be passed as:", "ShowUsersOfGroup");
				ctx.Text.AppendLine("{0}{1}=true", DynamicArgumentPrefix, "ShowUsersOfGroup");
				ctx.Text.AppendLine("Note that provider-specific arguments are NOT case sensitive");
				ctx.Text.AppendLine(string.Empty);
			}
		}

		#region From Job

		public override string HelpDescription
		{
			get
			{
				return "Registers and/or configures specified SSO provider.";
			}
		}

		public override GroupId Group
		{
			get
			{
				return KnownGroups.SSO;
			}
		}

		#endregion From Job

		#endregion Methods
	}
}
