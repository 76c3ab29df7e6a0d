/*
 * Static holders of fixed Guid identifiers for permissions. PermissionTypeID has one Guid per
 * permission category. PermissionID has one nested class per category, each holding the Guids of
 * single permissions in that category. Every class has a private constructor and only static
 * readonly Guid fields, so nothing is ever instantiated and values are compared by Guid equality.
 * Several nested classes hold no fields at all, and SsoPermission has no matching field in
 * PermissionTypeID.
 */
#pragma warning disable 1591
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Guid cannot be a const, so these are static readonly fields set once when the type is
	/// initialized.
	/// </summary>
	public class PermissionTypeID
	{
		
		private PermissionTypeID(){}
		/// <summary>
		/// Each field name here matches the name of a nested class in PermissionID, which pairs a
		/// category Guid with its group of permission Guids.
		/// </summary>
		public static readonly Guid AleaPermission = new Guid("9b23562e-be72-4cdf-a97c-d5cd65660d8c");
		public static readonly Guid ApplicationDataPermission = new Guid("f5c5d539-d8e6-42a6-8364-bb9c5df012bf");
		public static readonly Guid DashboardPermission = new Guid("785da6ae-1bf7-4469-81fa-04c507591d66");
		public static readonly Guid ModelPermission = new Guid("c16f1935-5039-416c-9057-c5d4a6acd0d3");
		public static readonly Guid ObjectPermission = new Guid("2b0a30ea-e817-419a-9f18-067f9b658aa0");
		public static readonly Guid PlanningPermission = new Guid("8566b8cb-1951-4aed-959b-24c531ce7cd0");
		public static readonly Guid ProjectPermission = new Guid("bc499a06-9120-40ff-a14b-30aa5a199554");
		public static readonly Guid ReportCatalogPermission = new Guid("d0ebf788-393a-4c4d-997f-99b022538488");
		public static readonly Guid RepositoryPermission = new Guid("c48801c7-21a2-4ed5-9cd5-c3dd7bf0cf1f");
		/// <summary>
		/// Unknown is an ordinary entry with its own non-empty Guid, distinct from Guid.Empty.
		/// </summary>
		public static readonly Guid Unknown = new Guid("f6d539c1-986d-4231-8ea1-8d31cb6f8e8c");
		public static readonly Guid VisualFrameworkPermission = new Guid("f03c8294-e44a-47e1-9866-4710cdd8e61c");
	}

	/// <summary>
	/// Nested classes group single-permission Guids by the category named in PermissionTypeID. A
	/// permission is referenced as PermissionID, then the category class, then the field.
	/// </summary>
	public class PermissionID
	{
		
		private PermissionID(){}
		public class AleaPermission
		{
			
			private AleaPermission(){}
			public static readonly Guid AdministerAleaDatabase = new Guid("b46ca37e-7ecb-4b40-bca0-c6cea9501674");
			public static readonly Guid EditDimensions = new Guid("0eae68b6-6f5e-4d80-a25f-51595b5e9c5f");
			public static readonly Guid EditRules = new Guid("970f0b54-55f6-4528-b42e-479f6a13e9db");
			public static readonly Guid ImportExportValues = new Guid("064285c7-c9d0-4b0b-b65d-38ddb14ce363");
			public static readonly Guid WriteValues = new Guid("78180855-c7e4-45e7-b635-495b465c36a4");
		}

		public class ApplicationDataPermission
		{
			
			private ApplicationDataPermission(){}
			/// <summary>
			/// Field spellings vary, as ParameterWrite sits beside ParametersRead, so callers must
			/// use each name exactly as declared.
			/// </summary>
			public static readonly Guid AdministerConsolidationRules = new Guid("82391026-dd7d-4fcd-bb5b-5f2dcdd6348a");
			public static readonly Guid ExecuteApplicationEngineProcesses = new Guid("d3d00916-3aae-4dda-a304-08f6aea21e9f");
			public static readonly Guid ManageCompanyJournals = new Guid("bb8c2edc-a08c-49c5-b470-a1830d78fddb");
			public static readonly Guid ManageGroupJournals = new Guid("3d2260ab-df9e-494f-b75b-b3a3cf8f2d1b");
			public static readonly Guid ModifyGlobalSettings = new Guid("ce9ce303-eaaf-498d-9513-e3ca459e6c18");
			public static readonly Guid ParameterWrite = new Guid("adcd82ed-5881-4326-a6da-60db93922476");
			public static readonly Guid ParametersRead = new Guid("ab644bc5-2f38-4bd0-8e5e-fc76a75f7994");
			public static readonly Guid UsePrivilegedUser = new Guid("a1ee27cc-3205-4c9c-b51c-5764c6b79e82");
			public static readonly Guid ViewAuditTrailJournals = new Guid("f0de7fdc-1a56-4ac0-ad40-37123b87aa3c");
			public static readonly Guid ViewCompanyJournals = new Guid("fb965758-87fe-41cd-a261-8378b3838d03");
			public static readonly Guid ViewGroupJournals = new Guid("8b825b9e-ea2e-451d-a670-b9a5eff07413");
		}

		/// <summary>
		/// Has no members, so this category defines no individual permission Guids in this class,
		/// and the same is true of Model, Planning, Unknown and VisualFramework.
		/// </summary>
		public class DashboardPermission
		{
			
			private DashboardPermission(){}
		}

		public class ModelPermission
		{
			
			private ModelPermission(){}
		}

		public class ObjectPermission
		{
			
			private ObjectPermission(){}
			public static readonly Guid Administer = new Guid("fed7dea5-8731-4f09-bfa0-1802d7dc972a");
			/// <summary>
			/// Createprivateadhocfolder is cased differently from CreatePublicAdhocFolder in
			/// ReportCatalogPermission, and references must match the declared spelling.
			/// </summary>
			public static readonly Guid Createprivateadhocfolder = new Guid("b3078e6e-0072-48ad-9def-15e6e95d76e0");
			public static readonly Guid Delete = new Guid("120c19d9-f354-4e3b-b862-03645e0968ec");
			public static readonly Guid Edit = new Guid("73b3221b-c485-4932-8f66-75eddf1376b3");
			public static readonly Guid NoRights = new Guid("5d5afdfb-a7c0-4367-9a29-6b8fb8ca1510");
			public static readonly Guid View = new Guid("bd84a239-6246-4dce-bf38-fd846b8293bd");
		}

		public class PlanningPermission
		{
			
			private PlanningPermission(){}
		}

		public class ProjectPermission
		{
			
			private ProjectPermission(){}
			/// <summary>
			/// The only Guid defined for this category.
			/// </summary>
			public static readonly Guid AdministerAleaComManager = new Guid("f0f37625-15b4-4f53-9e4e-8ea5bce5afc4");
		}

		public class ReportCatalogPermission
		{
			
			private ReportCatalogPermission(){}
            /// <summary>
            /// These Guids sit under ReportCatalogPermission, so a check needs both the category
            /// Guid and one of these values.
            /// </summary>
            public static readonly Guid AdministerSchedules = new Guid("7beb0a01-3f74-451d-b966-35e8ffb974c1");
            public static readonly Guid BrowseFolderReport = new Guid("4c4ba612-b90e-45f2-904b-5a2cd4292019");
            public static readonly Guid CreatePublicAdhocFolder = new Guid("dac22f4b-bdab-4161-be57-71173ef3c8a2");
            public static readonly Guid CreateSchedule = new Guid("74849df0-17b0-477a-9e2f-0b83ec127fc6");
            public static readonly Guid EditScript = new Guid("71b73652-3f18-4f32-8b52-df08e49d225b");
            public static readonly Guid UseAdhoc = new Guid("8a6fa59f-bc1d-4ea4-9255-67e15c1e5338");
		}

		public class RepositoryPermission
		{
			
			private RepositoryPermission(){}
			/// <summary>
			/// Each Guid is a separate permission, and the names alone do not show whether one
			/// implies another.
			/// </summary>
			public static readonly Guid AdministerCOS = new Guid("f79bfbc2-d0a9-4968-81c1-72779697845e");
			public static readonly Guid AdministerSSOLink = new Guid("9ebb6cdb-2885-4dce-8b88-2540b0989451");
			public static readonly Guid InsertProject = new Guid("3b9d9bc1-250f-4ce1-a6cc-39397d25b30e");
			public static readonly Guid TotalControl = new Guid("c8e8b35b-f918-4ec0-91d1-c6fd87683b62");
			public static readonly Guid UseDesigner = new Guid("9246135c-b32f-4a40-b8b3-064440312e99");
			public static readonly Guid UseStudio = new Guid("3e4693ea-f603-4b5d-a95d-a51fe05022cd");
		}

		public class Unknown
		{
			
			private Unknown(){}
		}

		public class VisualFrameworkPermission
		{
			
			private VisualFrameworkPermission(){}
		}
		
		/// <summary>
		/// This group has no counterpart field in PermissionTypeID, so no category Guid here pairs
		/// with it.
		/// </summary>
		public class SsoPermission
		{
			
			private SsoPermission(){}
			public static readonly Guid AdministerSSO = new Guid("62abc862-6b5c-4174-8ede-2ce541a2402e");
			public static readonly Guid EditPassword = new Guid("c02e701d-4a93-422a-b81e-8bb6a1250b50");
			public static readonly Guid LogOnAs = new Guid("9269b6eb-da07-4966-8b2d-dc91aa876693");
		}
	}
}
#pragma warning restore 1591
