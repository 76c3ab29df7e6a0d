/*
 * Removes a registered SSO provider from a repository. DoExecute runs UnregisterSSOProvider, which
 * connects, reads the provider type from the single provider-name argument, and unregisters the
 * first registered provider of that type. A success, a missing match, or an exception thrown while
 * reading or unregistering providers is stored in Result rather than thrown. Exceptions from
 * Connect or from reading the argument happen before the try block, so they propagate.
 */
using System.Linq;
using AlnoLix.Tree;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using ZalneZa.Common.CommandLine;
using ZalneZa.Repository.Sso;
using SolviTix.Repository.AdminTools.Arguments.SSO;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Provides removing of registered sso provider from repository.
    /// </summary>
    internal class SsoUnregisterProviderJob : RepositoryJob
    {
        #region Constants

        /// <summary>
        /// Id for UnregisterSSOProviderJob
        /// </summary>
        public static readonly JobId ID = JobId.Create("unregister-sso-provider");

        /// <summary>
        /// Id for Alternate SSO Names
        /// </summary>
	    private static readonly string[] AltNames = { "UnregisterSsoProvider" };

        #endregion


        #region Protected Properties

        protected override System.Collections.Generic.IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        protected override System.Collections.Generic.IEnumerable<ArgId> MandatorySpecificArgs
        {
            get { return new[] { SsoProviderNameArg.ID }; }
        }

        /// <summary>
        /// Description of what this job (command) does.
        /// </summary>
        public override string HelpDescription
        {
            get { return "Unregisters specified SSO provider."; }
        }

        /// <summary>
        /// Group identifies this command. This identifier is displayed in the help.
        /// </summary>
        public override GroupId Group
        {
            get { return KnownGroups.SSO; }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Unregister Sso Provider if it is already registrated.
        /// </summary>
        private void UnregisterSSOProvider()
        {
            Root repository = Connect(this);

            SsoProviderNameArg sspArg = GetArgument<SsoProviderNameArg>();

            // Matching is by type only. Any text that the argument maps to the Custom item selects
            // the first registered custom provider, whatever folder was typed.
            var ssoProviderType = sspArg.Type;

            try
            {
                SsoManagement sso = repository.SsoManagement;

                ISsoProviderInformations providers = sso.Providers;

                // FirstOrDefault means at most one provider is unregistered per run, even if
                // several registered providers share the type.
                var provider = providers.FirstOrDefault(
                    p => p.Type == ssoProviderType);

                if (provider != null)
                {
                    sso.UnregisterSsoProvider(provider);

                    Result = new SuccessResult("Sso provider '{0}' has been unregistered.", provider.Name);
                }
                else
                {
                    // The message shows the typed argument text, because there is no registered
                    // provider name to report.
                    Result = new FailureResult("Sso provider '{0}' hasn't been found.", sspArg.FolderName);
                }
            }
            catch (System.Exception ex)
            {
                // The caught exception is kept in the failure result together with the typed
                // provider text, and it is not rethrown.
                Result = new FailureResult(ex, "Failed to unregister Sso provider '{0}'", sspArg.FolderName);
            }
        }

        #endregion Methods

        #region Protected Methods

        protected override void DoExecute()
        {
            UnregisterSSOProvider();
        }

        #endregion
    }
}
