using System;
using System.Collections.Generic;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database {

    #region IAleaSynchronize

    /// <summary>
    /// Synchronizes project databases, roles and users between the repository and the SSO store.
    /// </summary>
    public interface IAleaSynchronize {
        /// <summary>
        /// aleaRoleNames lists the roles that are added under the named project and database.
        /// </summary>
        bool AddProjectDatabaseRoles(string projectName, string aleaName, string[] aleaRoleNames);

        /// <summary>
        /// The description arrays are expected to run parallel to aleaRoleNames, one description
        /// per role.
        /// </summary>
        bool AddProjectDatabaseRoles(string projectName, string projectDescription, string aleaName, string aleaDescription, string[] aleaRoleNames, string[] aleaRoleDescriptions);

        /// <summary>
        /// Creates a manual SSO user with a password and returns the new user's ID.
        /// </summary>
        Guid AddSsoManualUser(string name, string description, string aleaPassword);

        /// <summary>
        ///   Gets the names of the projects.
        /// </summary>
        /// <returns> </returns>
        IEnumerable<string> GetProjectNames();

        /// <summary>
        /// Gets the names of the databases for a chosen project.
        /// </summary>
        /// <param name="projectName">The project.</param>
        /// <returns>The names of the databases.</returns>
        IEnumerable<string> GetDatabaseNames(string projectName);

        /// <summary>
        /// Gets the Id of a specific database.
        /// </summary>
        /// <param name="projectName">Project Name.</param>
        /// <param name="aleaName">Database Name.</param>
        /// <returns>The Guid.</returns>
        Guid GetDatabaseId(string projectName, string aleaName);

        /// <summary>
        /// Gets the names of the roles for the chosen project and database.
        /// </summary>
        /// <param name="projectName">The Project Name.</param>
        /// <param name="aleaName">The Database Name.</param>
        /// <returns>The names of the Roles.</returns>
        IEnumerable<string> GetRoleNames(string projectName, string aleaName);

        /// <summary>
        /// Gets the roles for the chosen project and database.
        /// </summary>
        /// <param name="projectName">The Project name.</param>
        /// <param name="aleaName">The Database Name.</param>
        /// <param name="rights">The rights for the Role.</param>
        /// <returns>The Roles.</returns>
        IEnumerable<string> GetRoles(string projectName, string aleaName, out int[] rights);

        /// <summary>
        /// Gets the name of the Users for the chosen project and database.
        /// </summary>
        /// <param name="projectName">The Project name.</param>
        /// <param name="aleaName">The Database name.</param>
        /// <returns>The UserRoles.</returns>
        IEnumerable<string> GetUserRoleNames(string projectName, string aleaName);

        /// <summary>
        /// Gets the roles for the database.
        /// </summary>
        /// <param name="projectName">The Project Name.</param>
        /// <param name="aleaName">The Database name.</param>
        /// <param name="rights">The rights of the role.</param>
        /// <returns>The roles.</returns>
        IEnumerable<string> GetUserRoles(string projectName, string aleaName, out int[] rights);
        /// <summary>
        /// Resolves a short name to the full user name.
        /// </summary>
        string GetUsername(string shortName);
    }

    #endregion IAleaSynchronize
}
