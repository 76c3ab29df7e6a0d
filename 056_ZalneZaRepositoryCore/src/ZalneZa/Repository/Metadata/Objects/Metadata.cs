/*
 * Declares fixed catalogs of built-in identifiers: default project or model roles with names and
 * descriptions, authorization object ids and type ids, SSO user, group and role ids, repository
 * roles that pair an id with a display name, and business database provider ids. Each value is a
 * static readonly field, created when its class is first initialized. Every outer class and nested
 * catalog has a private constructor, so the fields are the only way to use them. Two role catalogs
 * also decide which roles are hidden in non-SOA mode, each checking against its own set of ids.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The constructor is private, so the five static instances below are the only instances that
    /// can exist, and any DefaultProjectOrModelRole a caller holds is one of them.
    /// </summary>
    public class DefaultProjectOrModelRole
    {
        private DefaultProjectOrModelRole(string name, string description)
        {
            Name = name;
            Description = description;
        }

        /// <summary>
        ///   Gets the name of the security role member.
        /// </summary>
        /// <value>The name of the security role member.</value>
        public string Name { get; private set; }

        /// <summary>
        ///   Gets the description of the security role member.
        /// </summary>
        /// <value>The Description of the security role member.</value>
        public string Description { get; private set; }

        public static readonly DefaultProjectOrModelRole AdministratorRole = new DefaultProjectOrModelRole("AdministratorRole", "Built-in role which enables administration of permissions.");

        /// <summary>
        /// BulkImport has an empty description, and unlike the other names its Name lacks the Role
        /// suffix, so code matching by Name must use the exact string.
        /// </summary>
        public static readonly DefaultProjectOrModelRole BulkImportRole = new DefaultProjectOrModelRole("BulkImport", "");

        public static readonly DefaultProjectOrModelRole DesignerRole = new DefaultProjectOrModelRole("DesignerRole", "Built-in role which enables viewing and editing of all report and dashboard content, and writing values to OLAP.");

        public static readonly DefaultProjectOrModelRole MasterRole = new DefaultProjectOrModelRole("MasterRole", "Built-in role which enables viewing and editing of all content, and administration of permissions and databases.");

        public static readonly DefaultProjectOrModelRole ViewRole = new DefaultProjectOrModelRole("ViewRole", "Built-in role which enables viewing of all report and dashboard content.");
    }

    /// <summary>
    /// Ids of built-in authorization objects; the same names reappear in DefaultSsoObjectID with
    /// different values, so an id from one catalog does not equal the same-named id from the other.
    /// </summary>
    public class DefaultAuthorizationObjectID
    {
        private DefaultAuthorizationObjectID()
        {
        }

        /// <summary>
        /// Gets the Admin object.
        /// </summary>
        /// <value>Admin</value>
        public static readonly ObjectId Admin = new ObjectId("54fcd190-6d5d-4829-9d6a-082fec943ebf");

        public static readonly ObjectId AleaInternal = new ObjectId("06b0f99b-da39-4d18-a289-2c4ce55cc25d");

        /// <summary>
        /// Gets the every SSO user.
        /// </summary>
        /// <value>Every SSO user</value>
        public static readonly ObjectId EverySSOUser = new ObjectId("122f93f5-9f7f-4491-9492-0d6becaa3f33");

        /// <summary>
        /// Gets the guest.
        /// </summary>
        /// <value>Guest</value>
        public static readonly ObjectId Guest = new ObjectId("ba978a52-e3c4-4158-88fa-3c352d13bffa");

        public static readonly ObjectId ReportDesigner = new ObjectId("75c0bb59-3fc0-4a3c-a5bd-16580110ce95");

        public static readonly ObjectId ReportViewer = new ObjectId("101e0f7d-67b2-4ade-a296-14be984e4afd");

        /// <summary>
        /// A field named System hides the System namespace inside this class, so code added here
        /// must write global::System to reach framework types.
        /// </summary>
        public static readonly ObjectId System = new ObjectId("a2268ff4-aaf4-46fc-bbc4-deb34f76d66c");
    }

    /// <summary>
    /// Type ids for authorization objects: one for an unknown type and one each for manual users
    /// and manual groups.
    /// </summary>
    public class DefaultAuthorizationObjectTypeID
    {
        private DefaultAuthorizationObjectTypeID()
        {
        }

        /// <summary>
        /// Gets the unknown authorization type.
        /// </summary>
        /// <value>Unknown authorization type</value>
        public static readonly ObjectId Unknown = new ObjectId("08e39d29-09cc-4638-9e14-e50b066a5399");

        public static readonly ObjectId ManualUser = new ObjectId("cbdf3849-24f6-4162-a1cf-40820e174bfa");

        public static readonly ObjectId ManualGroup = new ObjectId("57e2f1aa-9e96-46b4-9e11-c437711f1a98");
    }

    /// <summary>
    /// Sorts SSO object ids by kind into nested classes, none of which can be instantiated, so each
    /// nested class works only as a container for its fields.
    /// </summary>
    public class DefaultSsoObjectID
    {
        private DefaultSsoObjectID()
        {
        }

        /// <summary>
        /// SSO user ids; this class also has a field named System, so the global::System rule from
        /// DefaultAuthorizationObjectID applies here too.
        /// </summary>
        public class SsoUser
        {
            private SsoUser()
            {
            }

            public static readonly ObjectId Admin = new ObjectId("f2fe4593-3ea6-49d1-8d21-cb1213176491");

            public static readonly ObjectId AleaInternal = new ObjectId("fcc7901b-3725-4e21-aa04-d5c899950c15");

            public static readonly ObjectId Guest = new ObjectId("6439137b-f774-414c-8e86-451cd7cddbc9");

            /// <summary>
            /// Gets the system user.
            /// </summary>
            /// <value>System user</value>
            public static readonly ObjectId System = new ObjectId("fe4b3aad-6e53-49ee-b6ff-b5329ad8d8b6");
        }

        /// <summary>
        /// SSO group ids, which share names with EverySSOUser, ReportDesigner and ReportViewer in
        /// DefaultAuthorizationObjectID but hold different values.
        /// </summary>
        public class SsoGroup
        {
            private SsoGroup()
            {
            }

            public static readonly ObjectId EverySSOUser = new ObjectId("d991d942-6fe6-4f29-9537-0d0b2095d4a9");

            public static readonly ObjectId ReportDesigner = new ObjectId("c5a27011-eda2-4b2e-9eaa-1d3b93363bfb");

            public static readonly ObjectId ReportViewer = new ObjectId("8b3f26b5-4ee0-4f8e-b038-98a38b6aa28a");
        }

        public class SsoRole
        {
            private SsoRole()
            {
            }

            /// <summary>
            /// FarmAdministrator, LogAdministrator and LogViewer count as roles that exist only for
            /// SOA.
            /// </summary>
            private static bool IsSOARoleOnly(ObjectId roleId)
            {
                return roleId == FarmAdministrator || roleId == LogAdministrator ||
                       roleId == LogViewer;
            }

            /// <summary>
            /// A role is hidden in non-SOA mode when it is SOA-only, LogOnAs or StudioUser, and any
            /// other id returns true, including an id not declared in this class. For example,
            /// FarmAdministrator gives false, while DesignerUser or an unrelated id gives true.
            /// </summary>
            public static bool IsRoleVisibleForNonSOA(ObjectId roleId)
            {
                return !IsSOARoleOnly(roleId) && roleId != LogOnAs && roleId != StudioUser;
            }

            public static readonly ObjectId ApplicationCreator = new ObjectId("66599df1-c854-4d7f-b50a-a825667e1bba");

            public static readonly ObjectId DesignerUser = new ObjectId("85b5f76f-d113-4156-8f56-634f7e9b4fa4");

            public static readonly ObjectId FarmAdministrator = new ObjectId("545600c0-d10d-43e8-a2bf-6f6fd2eeabb8");

            public static readonly ObjectId ChangePassword = new ObjectId("b02a61c8-53ae-4cab-a689-92577dc08684");

            public static readonly ObjectId LogAdministrator = new ObjectId("b6c2cc0a-f34b-466b-b03f-05d483c6338e");

            public static readonly ObjectId LogOnAs = new ObjectId("6ac79f5f-12c5-43c0-87ee-fe49c338a62b");

            public static readonly ObjectId LogViewer = new ObjectId("72aa8b99-b7cc-4f3e-afa8-ec4733721080");

            public static readonly ObjectId RepositoryAdministrator = new ObjectId("87e411c6-d391-4bdb-b535-9199541a0897");

            public static readonly ObjectId StudioUser = new ObjectId("9e9a3e38-7044-4518-8b5a-c9cf9f584af6");

            public static readonly ObjectId SupremeAdministrator = new ObjectId("a0884562-3afa-404a-9cba-291687e95347");

            public static readonly ObjectId UserManagementLinkAdministrator = new ObjectId("d71f7cec-2b58-4f43-9950-3d109066ab4f");
        }
    }

    /// <summary>
    /// Repository roles that pair an id with a display name. The visibility rule uses the same role
    /// names as SsoRole, but it compares against these RepositoryRole ids, which differ from the
    /// SsoRole ids of the same name, so passing an SsoRole id here returns true.
    /// </summary>
    public class DefaultRepositoryRole
    {
        private DefaultRepositoryRole()
        {
        }

        /// <summary>
        /// Compares against the Id of each role instance; static field initializers run before any
        /// static method of the class can run, so no role is null when Id is read.
        /// </summary>
        private static bool IsSOARoleOnly(ObjectId roleId)
        {
            return roleId == FarmAdministrator.Id || roleId == LogAdministrator.Id ||
                   roleId == LogViewer.Id;
        }

        /// <summary>
        /// Same rule as SsoRole.IsRoleVisibleForNonSOA: five roles are hidden and every other id
        /// returns true.
        /// </summary>
        public static bool IsRoleVisibleForNonSOA(ObjectId roleId)
        {
            return !IsSOARoleOnly(roleId) && roleId != LogOnAs.Id && roleId != StudioUser.Id;
        }

        /// <summary>
        /// Each role is one shared RepositoryRole instance, and its Name is a display string with
        /// spaces, not the field name.
        /// </summary>
        public static readonly RepositoryRole ApplicationCreator = new RepositoryRole(new ObjectId("04a07357-f8a3-481d-879b-d87aeebaab5e"), "Application Creator");

        public static readonly RepositoryRole DesignerUser = new RepositoryRole(new ObjectId("fac105e7-abe8-4187-bfa1-2a23b1b82a6a"), "Designer User");

        public static readonly RepositoryRole FarmAdministrator = new RepositoryRole(new ObjectId("635c773f-0fda-497e-ac5d-7adf5d6a082a"), "Farm Administrator");

        public static readonly RepositoryRole ChangePassword = new RepositoryRole(new ObjectId("7afd18f3-b115-4bb0-a7f1-75115daf3198"), "Change Password");

        public static readonly RepositoryRole LogAdministrator = new RepositoryRole(new ObjectId("1de5620d-f599-42ba-a3ad-41aa77e0fedc"), "Log Administrator");

        public static readonly RepositoryRole LogOnAs = new RepositoryRole(new ObjectId("df4887da-d8a4-4c0d-8752-9f5a5724d0c0"), "Log On As");

        public static readonly RepositoryRole LogViewer = new RepositoryRole(new ObjectId("ceb3d6bb-538d-49b1-ab2b-edef1acc1578"), "Log Viewer");

        public static readonly RepositoryRole RepositoryAdministrator = new RepositoryRole(new ObjectId("08df6021-0661-4992-96ec-1d2ce72bc71e"), "Repository Administrator");

        public static readonly RepositoryRole StudioUser = new RepositoryRole(new ObjectId("6d4e1f17-1c8a-4749-9cff-5cfa843f1bd3"), "Studio User");

        public static readonly RepositoryRole SupremeAdministrator = new RepositoryRole(new ObjectId("3953a654-7dd2-4187-9ed0-83dfe731ee2c"), "Supreme Administrator");

        public static readonly RepositoryRole UserManagementLinkAdministrator = new RepositoryRole(new ObjectId("dc7aee38-63ad-4990-9b46-4a6e70254362"), "User Management Link Administrator");

        /// <summary>
        /// An id and name pair that cannot change after construction; unlike the outer classes, its
        /// constructor is public, so other code can create roles beyond the built-in ones.
        /// </summary>
        public class RepositoryRole
        {
            /// <param name="id">
            /// The id.
            /// </param>
            /// <param name="name">
            /// The name.
            /// </param>
            public RepositoryRole(ObjectId id, string name)
            {
                this.Id = id;
                this.Name = name;
            }

            /// <summary>
            /// Gets Id.
            /// </summary>
            public ObjectId Id { get; private set; }

            /// <summary>
            /// Gets Name.
            /// </summary>
            public string Name { get; private set; }
        }
    }

    /// <summary>
    /// Ids for kinds of business database provider, one fixed ObjectId per name, each built from
    /// its GUID text when the class is first initialized.
    /// </summary>
    public class BusinessDatabaseProviderID
    {
        private BusinessDatabaseProviderID()
        {
        }

        public static readonly ObjectId Access = new ObjectId("f87f0696-e17e-4a86-8628-6896231e6529");

        public static readonly ObjectId Alea = new ObjectId("ec700708-01a5-418c-99ac-2e76af8869c8");

        public static readonly ObjectId AleaODBO = new ObjectId("00397fc2-0d7b-429b-b3e7-27d4182a8699");

        public static readonly ObjectId AnalysisServices = new ObjectId("49424f6f-367e-4d30-bd00-220d0fc9ed46");

        public static readonly ObjectId BusinessVault = new ObjectId("d1f8bfff-0629-49c6-ad11-3d3143b5c5f9");

        public static readonly ObjectId Essbase = new ObjectId("0511a0b7-7eac-479c-b258-ee96423de53a");

        public static readonly ObjectId Exasol = new ObjectId("cf25d44c-a090-4145-bb4e-58aaa2949942");

        public static readonly ObjectId Hyperion = new ObjectId("f465e50d-2fa7-4da9-b9a3-a77c2424b9b3");

        public static readonly ObjectId ZalneZaS = new ObjectId("69b28fb4-5895-42df-a0ce-3647ea8fc6c7");

        public static readonly ObjectId LogicBlox = new ObjectId("7d94a336-40e7-4508-ace4-8e2b1b1b2e0b");

        public static readonly ObjectId MPC = new ObjectId("c87b7b46-9d59-4d99-ac4a-803eb28c57c1");

        public static readonly ObjectId ODBC = new ObjectId("24124297-f06b-48e8-9bb5-e75cf894c77d");

        public static readonly ObjectId ODBO = new ObjectId("39e860e0-61a9-4f51-9dd7-7a527f159db9");

        public static readonly ObjectId OleDBClient = new ObjectId("781339ec-973a-49c0-8702-cffbecc34d8b");

        public static readonly ObjectId OleDBServer = new ObjectId("ee2f1191-f706-41c1-a21c-0969b5e2557c");

        public static readonly ObjectId ORACLE8 = new ObjectId("82296779-ab93-4ac7-991c-05b061fa0a2e");

        public static readonly ObjectId ORACLE9 = new ObjectId("3fd895cd-3b9e-4be5-b91a-724ec110c8c3");

        public static readonly ObjectId PostgreSQL = new ObjectId("dec25b56-55e0-4886-aa6f-bdbe829a5d3e");

        public static readonly ObjectId SAPBW = new ObjectId("3b36f941-53c8-47e0-bc28-0ac447462f8f");

        public static readonly ObjectId Serduct = new ObjectId("f712b947-65c9-4f66-93d5-cc55be0d38f5");

        public static readonly ObjectId SQL2000 = new ObjectId("f1c68944-cc04-4bd3-9050-32030c241ed3");

        public static readonly ObjectId TM1 = new ObjectId("1b0da7a7-ea1c-44de-a252-692116f88de1");

        public static readonly ObjectId Yukon = new ObjectId("ded54fc6-f93e-4b9e-a54c-514edfbd3347");
    }
}
