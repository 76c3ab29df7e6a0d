/*
 * Adds and removes registrations in the TempConfiguration of
 * RepositoryServiceProvider.ConfigurationSingleton. Every public method goes through the private
 * Configuration property, which throws InvalidOperationException until that singleton exists. The
 * Add overload without a name picks the first free name made of "temp" plus a number and passes it
 * to the named overload. Both Remove overloads find the first registration that matches by id or
 * by name and leave the removal itself to that registration.
 */
using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.OldClient.Service;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// This class contains methods to add and remove temporary registrations, i.e. registrations which are not saved when application
    /// exits.
    /// </summary>
    public static class TemporaryRegistrations
    {
        /// <summary>
        /// Adds a temporary registration with all default parameters, such as filter, internal filter and access group.
        /// Filters and access group are set to be replaced when registration is merged with an external registration.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>
        /// The newly created temporary registration.
        /// </returns>
        public static IRepositoryRegistrationOld Add(ProviderType provider, string connectionString)
        {
            // Numbering starts at zero: if "temp0" and "temp1" exist but "temp2" does not, the
            // loop stops at i = 2 and the new registration is named "temp2".
            string name = "temp";
            var i = 0;
            // Names are compared exactly, with case, and each pass scans the whole registration
            // list again, so n taken temp names cost n+1 scans.
            while (Configuration.Registrations.FirstOrDefault(r => r.Name == name + i.ToString(System.Globalization.CultureInfo.InvariantCulture)) != null)
            {
                i++;
            }

            return Add(name + i, provider, connectionString);
        }

        /// <summary>
        /// Adds a temporary registration with  with all default parameters, such as filter, internal filter and access group.
        /// Filters and access group are set to be replaced when registration is merged with an external registration.
        /// </summary>
        /// <param name="name">The name of the temporary registration.</param>
        /// <param name="provider">The provider type.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>
        /// The newly created temporary registration.
        /// </returns>
        public static IRepositoryRegistrationOld Add(string name, ProviderType provider, string connectionString)
        {
            // No uniqueness check happens here; the name goes straight to Registrations.Add.
            return Configuration.Registrations.Add(name, provider, connectionString);
        }

        /// <summary>
        /// Removes a registration with specified identifier.
        /// </summary>
        /// <param name="registrationId">The identifier of the registration.</param>
        /// <returns>If a registration with the specified id exists and is successfully removed</returns>
        public static bool Remove(ObjectId registrationId)
        {
            // The id is validated before any lookup, and the first registration with an equal Id
            // is taken.
            ArgumentValidator.IsNotNullOrEmpty("registrationId", registrationId);
            IRepositoryRegistrationOld registration = Configuration.Registrations.FirstOrDefault(r => r.Id == registrationId);
            // Thanks to short-circuiting, an unknown id returns false without calling anything;
            // otherwise the result is whatever registration.Remove returns.
            return registration != null && registration.Remove();
        }

        /// <summary>
        /// Removes a registration with specified name.
        /// </summary>
        /// <param name="registrationName">Name of the registration.</param>
        /// <returns>If a registration with the specified name exists and is successfully removed</returns>
        public static bool Remove(string registrationName)
        {
            ArgumentValidator.IsNotNullOrEmpty("registrationName", registrationName);
            // Matching is exact and case-sensitive, unlike the upper-cased keys in
            // ConfigurationManager.
            IRepositoryRegistrationOld registration = Configuration.Registrations.FirstOrDefault(r => r.Name == registrationName);
            return registration != null && registration.Remove();
        }

        /// <summary>
        /// Gets the temporary configuration.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Unable to return temporary configuration because repository manager has not been created yet.</exception>
        private static IRepositoryConfiguration Configuration
        {
            get
            {
                // The singleton is read on every access, not cached, so calls made before the
                // repository manager exists throw, and later calls always see the current
                // singleton.
                if (RepositoryServiceProvider.ConfigurationSingleton == null)
                {
                    throw new InvalidOperationException("Unable to return temporary configuration because repository manager has not been created yet.");
                }

                return RepositoryServiceProvider.ConfigurationSingleton.TempConfiguration;
            }
        }
    }
}
