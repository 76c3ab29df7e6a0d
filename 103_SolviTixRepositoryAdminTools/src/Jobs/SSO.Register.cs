/*
 * Registers an SSO provider in the repository administration when it is not yet registered, then
 * applies provider-specific settings supplied as dynamic arguments. ExecuteJob drives the steps in
 * order. RegisterProvider finds or registers the provider and stores it in _providerInfo.
 * ConfigureProvider calls ValidateProperties to merge argument values into the provider's current
 * settings, then saves them. Finally, the authentication systems are synchronized for the optional
 * repository name. The administration connection opens lazily on first use and is then reused. Any
 * exception in these steps becomes a failure result naming the provider type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Security;
using SolviTix.Repository.AdminTools.Arguments.SSO;
using SolviTix.Repository.AdminTools.Help;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Administration;

namespace SolviTix.Repository.AdminTools.Jobs
{
	internal class SsoRegisterProviderJob : RepositoryJob
	{
		public static readonly JobId ID = JobId.Create("register-sso-provider");

		protected override IEnumerable<ArgId> MandatoryArgs
		{
			// The provider name is the only mandatory argument; its parsed Type selects the
			// provider.
			get { yield return SsoProviderNameArg.ID; }
		}

		private const string DynamicArgPrefix = "sso-property-";
		protected override string DynamicArgumentPrefix
		{
			get { return DynamicArgPrefix; }
		}

		public override string HelpDescription
		{
			get
			{
				return "Registers and/or configures specified SSO provider";
			}
		}

		public override GroupId Group
		{
			get { return KnownGroups.Sso; }
		}

		SsoProviderSettings _configValues;
		ISsoProviderEx _providerInfo;
		private IRepositoryAdministration _administration;
		/// <summary>
		/// Connects on the first read and caches the result, so later reads reuse the same
		/// administration object.
		/// </summary>
		private IRepositoryAdministration Administration
		{
			get
			{
				if (_administration == null)
				{
					IRepositoryMetadata metadata = Connect(this);
					_administration = metadata.Administration;
				}
				return _administration;
			}
		}
		
        protected override void ExecuteJob()
		{
			AuthenticationSystem providerType = GetArgument<SsoProviderNameArg>().Type;

			try
			{
				// register provider if not registered
				bool registered = RegisterProvider(providerType);

				// configure now
				ConfigureProvider();

			    // The repository name is optional here and defaults to null when absent.
			    string registrationName = this.GetValue(Arguments.Repository.RepositoryNameArg.ID, null);
			    Jobs.Internal.SsoProviderRegistrationHelper.SynchronizeAuthenticationSystems(registrationName);

                // When no provider object could be obtained, this method sets no result.
                if (_providerInfo != null)
				{
					Result = new SuccessResult("Provider '{0}' has been successfully {1}configured", providerType, registered ? "registered and " : string.Empty);
				}
			}
			#region EXCEPTIONS

			catch (Exception e)
			{
				Result = new FailureResult(e, "Failed to register provider '{0}'", providerType.Name);
			}

			#endregion
		}

		private bool RegisterProvider(AuthenticationSystem providerType)
		{
			bool registered = false;

			// An existing provider is matched by its Type. When one is found, no registration call
			// is made.
			_providerInfo = Administration.SsoProviders.FirstOrDefault(provider => provider.Type == providerType);
			if (_providerInfo == null)
			{
				Logger.Info("Provider '{0}' hasn't been registered yet. Registering...", providerType.Name);
				_providerInfo = Administration.SsoProviders.RegisterProvider(providerType);
				if (_providerInfo != null)
				{
					Logger.Info("Provider '{0}' has been successfully registered", _providerInfo.Type.Name);
				}
				// Set once registration was attempted, even if the call returned null; in that
				// case ConfigureProvider does nothing.
				registered = true;
			}
			else
			{
				Logger.Info("Provider '{0}' has already been registered", _providerInfo.Type.Name);
			}

			return registered;
		}

		private void ConfigureProvider()
		{
			if (_providerInfo != null)
			{
				try
				{
					ValidateProperties();
					_providerInfo.SaveConfiguration(_configValues);
				}
				#region EXCEPTIONS

				catch (InvalidOperationException e)
				{
					// The wrapped exception is caught by the handler in ExecuteJob and becomes the
					// failure result.
					throw new AdminToolsException(GetType(), e, "Provider '{0}' has not been configured", _providerInfo.Type.Name);
				}

				#endregion
			}
		}

		/// <summary>
		/// Starts from the provider's current settings, so values not passed as arguments are saved
		/// back unchanged. Each dynamic argument whose key matches a setting overwrites that
		/// setting's value; unknown keys are only logged.
		/// </summary>
		private void ValidateProperties()
		{
			SsoProviderSettings settingsValues = _providerInfo.GetConfiguration();
			foreach (var kvp in DynamicArguments)
			{
				if (settingsValues[kvp.Key] != null)
					settingsValues[kvp.Key].Value = kvp.Value.Value;
				else
					Logger.Info("Unknown property name: {0}", kvp.Key);
			}
			_configValues = settingsValues;

			// The count covers every setting that will be saved, not just the ones supplied as
			// arguments.
			Logger.Debug("{0} of provider-specific arguments will be passed on:", _configValues.Count());
			foreach (var setting in _configValues)
			{
				Logger.Debug("\t{0}", setting.Name);
			}
		}

		protected override void DoBuildHelp(IJobDocument jobdoc)
		{
			base.DoBuildHelp(jobdoc);
			jobdoc.Notes.Add(new TextUnit("Arguments used to configure SSO provider are NOT listed here"));
			jobdoc.Notes.Add(new TextUnit("This job only passes provider-specific arguments to provider itself where they are handled"));
			jobdoc.Notes.Add(new TextUnit("Name of 'provider-specific' argument must start with '"), new HighlightUnit(DynamicArgPrefix), new TextUnit("' prefix"));
			jobdoc.Notes.Add(new TextUnit("e.g.: if provider's argument name is '{0}' then it must be passed as:", "ShowUsersOfGroup"));
			jobdoc.Notes.Add(new ExampleUnit("{0}{1}=true", DynamicArgPrefix, "ShowUsersOfGroup"));
			jobdoc.Notes.Add(new TextUnit("Note that provider-specific arguments are NOT case sensitive"));
		}
	}
}
