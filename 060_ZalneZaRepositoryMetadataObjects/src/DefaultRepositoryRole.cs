using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a predefined set of common repository roles. 
    /// </summary>
    public class DefaultRepositoryRole
    {
        /// <summary>
        /// Private; roles are reached only through the static instances.
        /// </summary>
        private DefaultRepositoryRole() { }
       
        /// <summary>
        /// The pre-defined 'Dorveren EPM Studio User' role.
        /// </summary>
        public static readonly RepositoryRole ApplicationCreator = new RepositoryRole(new ObjectId("04a07357-f8a3-481d-879b-d87aeebaab5e"), "Application Creator");

        /// <summary>
        /// The pre-defined 'Dorveren EPM Designer User' role.
        /// </summary>
        public static readonly RepositoryRole DesignerUser = new RepositoryRole(new ObjectId("fac105e7-abe8-4187-bfa1-2a23b1b82a6a"), "Designer User");

        /// <summary>
        /// Represents the 'Dorveren EPM Administrator' role.
        /// </summary>
        public static readonly RepositoryRole FarmAdministrator = new RepositoryRole(new ObjectId("635c773f-0fda-497e-ac5d-7adf5d6a082a"), "Farm Administrator");

        /// <summary>
        /// The pre-defined 'Execute Change Password' role.
        /// </summary>
        public static readonly RepositoryRole ChangePassword = new RepositoryRole(new ObjectId("7afd18f3-b115-4bb0-a7f1-75115daf3198"), "Change Password");

        /// <summary>
        /// The pre-defined 'Dorveren EPM Log Administrator' role.
        /// </summary>
        public static readonly RepositoryRole LogAdministrator = new RepositoryRole(new ObjectId("1de5620d-f599-42ba-a3ad-41aa77e0fedc"), "Log Administrator");

        /// <summary>
        /// The pre-defined 'Execute Logon As' role.
        /// </summary>
        public static readonly RepositoryRole LogOnAs = new RepositoryRole(new ObjectId("df4887da-d8a4-4c0d-8752-9f5a5724d0c0"), "Log On As");

        /// <summary>
        /// The pre-defined 'Dorveren EPM Log Viewer' role.
        /// </summary>
        public static readonly RepositoryRole LogViewer = new RepositoryRole(new ObjectId("ceb3d6bb-538d-49b1-ab2b-edef1acc1578"), "Log Viewer");

        /// <summary>
        /// The pre-defined 'Repository Administrator' role.
        /// </summary>
        public static readonly RepositoryRole RepositoryAdministrator = new RepositoryRole(new ObjectId("08df6021-0661-4992-96ec-1d2ce72bc71e"), "Repository Administrator");

        /// <summary>
        /// The pre-defined 'Dorveren EPM User' role.
        /// </summary>
        public static readonly RepositoryRole StudioUser = new RepositoryRole(new ObjectId("6d4e1f17-1c8a-4749-9cff-5cfa843f1bd3"), "Studio User");
       
        /// <summary>
        /// The pre-defined 'Supreme Administrator' role.
        /// </summary>
        public static readonly RepositoryRole SupremeAdministrator = new RepositoryRole(new ObjectId("3953a654-7dd2-4187-9ed0-83dfe731ee2c"), "Supreme Administrator");
       
        /// <summary>
        /// Represents the 'User Management Link Administrator' role.
        /// </summary>
        public static readonly RepositoryRole UserManagementLinkAdministrator = new RepositoryRole(new ObjectId("dc7aee38-63ad-4990-9b46-4a6e70254362"), "User Management Link Administrator");
        
        /// <summary>
        /// Returns true, if the specified role is visible for non Architect Administrators.
        /// </summary>
        /// <param name="roleId">The identifier of the role to be checked.</param>
        public static bool IsRoleVisibleForNonSOA(ObjectId roleId)
        {
            // Same visibility rule as the SSO role check, but it compares against the Id of these
            // repository roles. Passing an SSO role id therefore always counts as visible.
            return !IsSOARoleOnly(roleId) && roleId != LogOnAs.Id && roleId != StudioUser.Id;
        }
        
        /// <summary>
        /// The roles reserved for SOA administrators, compared by id.
        /// </summary>
        private static bool IsSOARoleOnly(ObjectId roleId)
        {
            return (roleId == FarmAdministrator.Id || roleId == LogAdministrator.Id || roleId == LogViewer.Id);
        }

        /// <summary>
        /// Contains the <see cref="ObjectId"/> and <see cref="System.String"/> representing a repository role.
        /// </summary>
        public class RepositoryRole
        {
            /// <summary>
            /// Creates a new instance of the <see cref="RepositoryRole"/> class.
            /// </summary>
            /// <param name="id">The id of the role.</param>
            /// <param name="name">The name of the role.</param>
            public RepositoryRole(ObjectId id, string name)
            {
                // The id and name are fixed at construction because the setters are private.
                Id = id;
                Name = name;
            }

            /// <summary>
            /// The <see cref="ObjectId"/> of the role.
            /// </summary>
            public ObjectId Id { get; private set; }

            /// <summary>
            /// The <see cref="System.String"/> name of the role
            /// </summary>
            public string Name { get; private set; }
        }
    }
}
