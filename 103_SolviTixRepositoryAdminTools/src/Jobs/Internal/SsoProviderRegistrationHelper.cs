namespace SolviTix.Repository.AdminTools.Jobs.Internal
{
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata.Administration;
    using ZalneZa.Repository.OldClient.Configuration;

    /// <summary>
    /// Helper methods for manipulating repository registration
    /// </summary>
    internal static class SsoProviderRegistrationHelper
    {
        /// <summary>
        /// Makes authentication system is up-to-date with repository.
        /// </summary>
        /// <param name="repositoryName">Repository registration name</param>
        internal static void SynchronizeAuthenticationSystems(string repositoryName)
        {
            ArgumentValidator.IsNotNullOrEmpty("repositoryName", repositoryName);

            // Hack: Repository creation as well as schema creation in Console is done via Client.NET classes.
            // So those classes didn't notice that new repository was added to configuration...
            var configuration = ApplicationContext.Configuration.GetConfiguration(ConfigurationScope.Machine, "Machine");

            // A missing configuration or registration is skipped silently.
            if (configuration != null)
            {
                var registration = configuration.Registrations[repositoryName];
                if (registration != null)
                {
                    // The refreshed authentication systems are written back to the machine
                    // configuration.
                    registration.SynchronizeAuthenticationSystems();
                    registration.Save();
                }
            }
        }
    }
}
