/*
 * Extension methods that convert a repository registration's provider and connection string to and
 * from a connection string builder, plus overloads on the registrations collection that fill in
 * the current user context's tenant before delegating to the tenant-taking Add, Create and Import.
 */
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
    public static class RepositoryRegistrationExExtensions
    {
        /// <summary>
        /// Builds the builder from the registration's stored Provider and ConnectionString; pair it
        /// with Update to write an edited builder back.
        /// </summary>
        public static IConnectionStringBuilder ToBuilder(this IRepositoryRegistrationEx registration)
        {
            return registration.Provider.ToBuilder(registration.ConnectionString);
        }

        public static void Update(this IRepositoryRegistrationEx registration, IConnectionStringBuilder builder)
        {
            // Both values come from the same builder, so the provider type and the full connection
            // string are written together and stay matched.
            registration.Provider = builder.ProviderType;
            registration.ConnectionString = builder.GetFull();
        }
    }

    /// <content>
    /// Convenient methods in addition to the main class defined in the main domain assembly.
    /// </content>
    public static class RepositoryRegistrationsExExtensions
    {
        public static IRepositoryRegistrationEx Add(this IRepositoryRegistrationsEx registrations, string name, IConnectionStringBuilder connectionStringProvider)
        {
            // This shorter overload passes null as the description.
            return registrations.Add(UserContext.Tenant, name, null, connectionStringProvider);
        }

        public static IRepositoryRegistrationEx Add(this IRepositoryRegistrationsEx registrations, string name, string description, IConnectionStringBuilder connectionStringProvider)
        {
            return registrations.Add(UserContext.Tenant, name, description, connectionStringProvider);
        }

        public static IRepositoryRegistrationEx Create(this IRepositoryRegistrationsEx registrations, string name, string description, CreateDatabaseDescriptor descriptor)
        {
            return registrations.Create(UserContext.Tenant, name, description, descriptor);
        }

        /// <summary>
        /// The tenant is read from UserContext at call time, and the encrypted definition is passed
        /// on as is.
        /// </summary>
        public static IRepositoryRegistrationEx Import(this IRepositoryRegistrationsEx registrations, string cryptedDefinition)
        {
            return registrations.Import(UserContext.Tenant, cryptedDefinition);
        }
    }
}
