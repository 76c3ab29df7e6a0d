using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// definition of enum for permission
    /// </summary>
    public class PermissionTypeID
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionTypeID"/> class.
        /// </summary>
        private PermissionTypeID() { }

        /// <summary>
        /// The unknown
        /// </summary>
        public static readonly ObjectId Unknown = new ObjectId("f6d539c1-986d-4231-8ea1-8d31cb6f8e8c");
        /// <summary>
        /// The repository permission
        /// </summary>
        public static readonly ObjectId RepositoryPermission = new ObjectId("c48801c7-21a2-4ed5-9cd5-c3dd7bf0cf1f");
        /// <summary>
        /// The project permission
        /// </summary>
        public static readonly ObjectId ProjectPermission = new ObjectId("bc499a06-9120-40ff-a14b-30aa5a199554");
        /// <summary>
        /// The alea permission
        /// </summary>
        public static readonly ObjectId AleaPermission = new ObjectId("9b23562e-be72-4cdf-a97c-d5cd65660d8c");
        /// <summary>
        /// The application data permission
        /// </summary>
        public static readonly ObjectId ApplicationDataPermission = new ObjectId("f5c5d539-d8e6-42a6-8364-bb9c5df012bf");
        /// <summary>
        /// The data link permission
        /// </summary>
        public static readonly ObjectId DataLinkPermission = new ObjectId("555d670a-73aa-4ca9-b4a5-6373b222f7a7");
        /// <summary>
        /// The report catalog permission
        /// </summary>
        public static readonly ObjectId ReportCatalogPermission = new ObjectId("d0ebf788-393a-4c4d-997f-99b022538488");
        /// <summary>
        /// The object permission
        /// </summary>
        public static readonly ObjectId ObjectPermission = new ObjectId("2b0a30ea-e817-419a-9f18-067f9b658aa0");
        /// <summary>
        /// The modeling service permission
        /// </summary>
        public static readonly ObjectId ModelingServicePermission = new ObjectId("e78284dd-8625-4171-8973-2275075ddad4");
        /// <summary>
        /// The dashboard permission
        /// </summary>
        public static readonly ObjectId DashboardPermission = new ObjectId("785da6ae-1bf7-4469-81fa-04c507591d66");
        /// <summary>
        /// The visual framework permission
        /// </summary>
        public static readonly ObjectId VisualFrameworkPermission = new ObjectId("f03c8294-e44a-47e1-9866-4710cdd8e61c");
    }

    /// <summary>
    /// definition of enum for permission
    /// </summary>
    public class PermissionID
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionID"/> class.
        /// </summary>
        private PermissionID() { }

        /// <summary>
        /// Nested classes group permission ids by type and mirror the fields of PermissionTypeID by
        /// name. A nested class with no fields has no single permissions defined.
        /// </summary>
        public class Unknown
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Unknown"/> class.
            /// </summary>
            private Unknown() { }
        }

        /// <summary>
        /// Single permissions of the repository permission type. Each id is a fixed GUID, so
        /// changing one breaks matching against ids already in use.
        /// </summary>
        public class RepositoryPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RepositoryPermission"/> class.
            /// </summary>
            private RepositoryPermission() { }

            public static readonly ObjectId UseDesigner = new ObjectId("9246135c-b32f-4a40-b8b3-064440312e99");
            public static readonly ObjectId UseStudio = new ObjectId("3e4693ea-f603-4b5d-a95d-a51fe05022cd");
            public static readonly ObjectId AdministerFarm = new ObjectId("3234d273-283d-4baa-adad-ab0d06fdf3c0");
            public static readonly ObjectId AdministerCOS = new ObjectId("f79bfbc2-d0a9-4968-81c1-72779697845e");
            public static readonly ObjectId AdministerSSOLink = new ObjectId("9ebb6cdb-2885-4dce-8b88-2540b0989451");
            public static readonly ObjectId InsertProject = new ObjectId("3b9d9bc1-250f-4ce1-a6cc-39397d25b30e");
            public static readonly ObjectId TotalControl = new ObjectId("c8e8b35b-f918-4ec0-91d1-c6fd87683b62");
            public static readonly ObjectId AdministerAudit = new ObjectId("56b23709-63a4-4536-93bf-242faa22b3f4");
            public static readonly ObjectId AdministerLog = new ObjectId("c7f44f70-6686-4682-a779-25d32feca012");
            public static readonly ObjectId ViewLog = new ObjectId("7c8794f4-d25b-4a27-8456-90fcdf879aef");

            /// <summary>
            /// Returns false for exactly four permissions: UseStudio, AdministerFarm, AdministerLog
            /// and ViewLog. Every other id, including unknown ones and ids from other permission
            /// types, returns true.
            /// </summary>
            public static bool IsPermissionVisibleForNonSOA(ObjectId permissionId)
            {
                // Comparison uses the ObjectId equality operator against the static fields; a
                // permission added to this class stays visible unless it is also listed here.
                if (permissionId == UseStudio ||
                    permissionId == AdministerFarm ||
                    permissionId == AdministerLog ||
                    permissionId == ViewLog)
                {
                    return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Single permissions of the project permission type.
        /// </summary>
        public class ProjectPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ProjectPermission"/> class.
            /// </summary>
            private ProjectPermission() { }

            public static readonly ObjectId AdministerAleaComManager = new ObjectId("f0f37625-15b4-4f53-9e4e-8ea5bce5afc4");
        }

        /// <summary>
        /// Single permissions of the alea permission type.
        /// </summary>
        public class AleaPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="AleaPermission"/> class.
            /// </summary>
            private AleaPermission() { }

            public static readonly ObjectId WriteValues = new ObjectId("78180855-c7e4-45e7-b635-495b465c36a4");
            public static readonly ObjectId AdministerAleaDatabase = new ObjectId("b46ca37e-7ecb-4b40-bca0-c6cea9501674");
            public static readonly ObjectId ImportExportValues = new ObjectId("064285c7-c9d0-4b0b-b65d-38ddb14ce363");
            public static readonly ObjectId EditRules = new ObjectId("970f0b54-55f6-4528-b42e-479f6a13e9db");
            public static readonly ObjectId EditDimensions = new ObjectId("0eae68b6-6f5e-4d80-a25f-51595b5e9c5f");
            public static readonly ObjectId StartDatabase = new ObjectId("84d81d95-074e-4a50-8802-465fa078e57d");
        }

        /// <summary>
        /// Single permissions of the application data permission type. Note that the read id is
        /// named in the plural and the write id in the singular.
        /// </summary>
        public class ApplicationDataPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ApplicationDataPermission"/> class.
            /// </summary>
            private ApplicationDataPermission() { }

            public static readonly ObjectId ParametersRead = new ObjectId("ab644bc5-2f38-4bd0-8e5e-fc76a75f7994");
            public static readonly ObjectId ParameterWrite = new ObjectId("adcd82ed-5881-4326-a6da-60db93922476");
            public static readonly ObjectId ManageGroupJournals = new ObjectId("3d2260ab-df9e-494f-b75b-b3a3cf8f2d1b");
            public static readonly ObjectId ManageCompanyJournals = new ObjectId("bb8c2edc-a08c-49c5-b470-a1830d78fddb");
            public static readonly ObjectId ExecuteApplicationEngineProcesses = new ObjectId("d3d00916-3aae-4dda-a304-08f6aea21e9f");
            public static readonly ObjectId AdministerConsolidationRules = new ObjectId("82391026-dd7d-4fcd-bb5b-5f2dcdd6348a");
            public static readonly ObjectId ModifyGlobalSettings = new ObjectId("ce9ce303-eaaf-498d-9513-e3ca459e6c18");
            public static readonly ObjectId UsePrivilegedUser = new ObjectId("a1ee27cc-3205-4c9c-b51c-5764c6b79e82");
            public static readonly ObjectId ViewGroupJournals = new ObjectId("8b825b9e-ea2e-451d-a670-b9a5eff07413");
            public static readonly ObjectId ViewCompanyJournals = new ObjectId("fb965758-87fe-41cd-a261-8378b3838d03");
            public static readonly ObjectId ViewAuditTrailJournals = new ObjectId("f0de7fdc-1a56-4ac0-ad40-37123b87aa3c");
        }

        /// <summary>
        /// Single permissions of the report catalog permission type.
        /// </summary>
        public class ReportCatalogPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ReportCatalogPermission"/> class.
            /// </summary>
            private ReportCatalogPermission() { }

            public static readonly ObjectId BrowseFolderReport = new ObjectId("4c4ba612-b90e-45f2-904b-5a2cd4292019");
            public static readonly ObjectId EditScript = new ObjectId("71b73652-3f18-4f32-8b52-df08e49d225b");
            public static readonly ObjectId UseAdhoc = new ObjectId("8a6fa59f-bc1d-4ea4-9255-67e15c1e5338");
            public static readonly ObjectId CreatePublicAdhocFolder = new ObjectId("dac22f4b-bdab-4161-be57-71173ef3c8a2");
            public static readonly ObjectId AdministerSchedules = new ObjectId("7beb0a01-3f74-451d-b966-35e8ffb974c1");
            public static readonly ObjectId CreateSchedule = new ObjectId("74849df0-17b0-477a-9e2f-0b83ec127fc6");
        }

        /// <summary>
        /// Single permissions of the object permission type. NoRights is itself an id, not an
        /// absence of one.
        /// </summary>
        public class ObjectPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ObjectPermission"/> class.
            /// </summary>
            private ObjectPermission() { }

            public static readonly ObjectId NoRights = new ObjectId("5d5afdfb-a7c0-4367-9a29-6b8fb8ca1510");
            public static readonly ObjectId Administer = new ObjectId("fed7dea5-8731-4f09-bfa0-1802d7dc972a");
            public static readonly ObjectId Createprivateadhocfolder = new ObjectId("b3078e6e-0072-48ad-9def-15e6e95d76e0");
            public static readonly ObjectId Delete = new ObjectId("120c19d9-f354-4e3b-b862-03645e0968ec");
            public static readonly ObjectId Edit = new ObjectId("73b3221b-c485-4932-8f66-75eddf1376b3");
            public static readonly ObjectId View = new ObjectId("bd84a239-6246-4dce-bf38-fd846b8293bd");
        }

        /// <summary>
        /// Single permissions of the modeling service permission type.
        /// </summary>
        public class ModelingServicePermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ModelingServicePermission"/> class.
            /// </summary>
            private ModelingServicePermission() { }

            public static readonly ObjectId PublishModel = new ObjectId("f03bd728-33b0-44ad-a83c-e11cc5781c27");
            public static readonly ObjectId ImportModelData = new ObjectId("fb3e8dfa-2102-40bd-bf3b-334ae77e3934");
        }

        /// <summary>
        /// The dashboard permission type has no single permissions defined.
        /// </summary>
        public class DashboardPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DashboardPermission"/> class.
            /// </summary>
            private DashboardPermission() { }
        }

        /// <summary>
        /// The visual framework permission type has no single permissions defined.
        /// </summary>
        public class VisualFrameworkPermission
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="VisualFrameworkPermission"/> class.
            /// </summary>
            private VisualFrameworkPermission() { }
        }

        /// <summary>
        /// The data link permission type has no single permissions defined.
        /// </summary>
        public class DataLinkPermission
        {
            private DataLinkPermission() { }
        }

        /// <summary>
        /// The planning permission type has no single permissions defined.
        /// </summary>
        public class PlanningPermission
        {
            private PlanningPermission() { }
        }

        /// <summary>
        /// The model permission type has no single permissions defined.
        /// </summary>
        public class ModelPermission
        {
            private ModelPermission() { }
        }

        /// <summary>
        /// SsoPermission has no matching field in PermissionTypeID, unlike the other nested
        /// classes.
        /// </summary>
        public class SsoPermission
        {
            private SsoPermission() { }
            public static readonly ObjectId EditPassword = new ObjectId("c02e701d-4a93-422a-b81e-8bb6a1250b50");
            public static readonly ObjectId LogOnAs = new ObjectId("9269b6eb-da07-4966-8b2d-dc91aa876693");
            public static readonly ObjectId AdministerSSO = new ObjectId("62abc862-6b5c-4174-8ede-2ce541a2402e");
        }
    }
}
