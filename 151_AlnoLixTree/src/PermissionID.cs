/*
 * Publishes fixed permission Guids grouped by area in nested classes, so callers refer to a
 * permission as, for example, PermissionID.ObjectPermission.View instead of a literal. Every class
 * here has only a private constructor and no instance members, so none is meant to be created. The
 * values are static readonly fields, built once when their nested class is first used and not
 * reassignable afterwards.
 */
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	///	  Public Permission IDs.
	/// </summary>
	/// 
	public class PermissionID
	{
		#region Constructors
		/// <summary>
		/// Private, so the outer class cannot be instantiated either; it serves only to group the
		/// nested classes.
		/// </summary>
		private PermissionID()
		{
		}
		#endregion 

		/// <summary>
		/// Comparisons against these fields are by Guid value, so the literal text is the identity,
		/// and editing any digit yields a different id.
		/// </summary>
		public class AleaPermission
		{
		  #region Constructor  	  
			private AleaPermission() {}
		  #endregion 
	   
			/// <summary>
			/// The string constructor parses each literal during type initialization. A malformed
			/// literal would surface as a TypeInitializationException the first time any field of
			/// this group is read.
			/// </summary>
			public static readonly System.Guid AdministerAleaDatabase = new System.Guid("b46ca37e-7ecb-4b40-bca0-c6cea9501674");

			public static readonly System.Guid EditDimensions = new System.Guid("0eae68b6-6f5e-4d80-a25f-51595b5e9c5f");

			public static readonly System.Guid EditRules = new System.Guid("970f0b54-55f6-4528-b42e-479f6a13e9db");

			public static readonly System.Guid ImportExportValues = new System.Guid("064285c7-c9d0-4b0b-b65d-38ddb14ce363");

			public static readonly System.Guid WriteValues = new System.Guid("78180855-c7e4-45e7-b635-495b465c36a4");
		}

		public class ApplicationDataPermission
		{
			#region Constructor  	  
			private ApplicationDataPermission() {}
			#endregion 	 

			public static readonly System.Guid AdministerConsolidationRules = new System.Guid("82391026-dd7d-4fcd-bb5b-5f2dcdd6348a");

			public static readonly System.Guid ParameterWrite = new System.Guid("adcd82ed-5881-4326-a6da-60db93922476");

			public static readonly System.Guid ParametersRead = new System.Guid("ab644bc5-2f38-4bd0-8e5e-fc76a75f7994");

		}

		/// <summary>
		/// ModelPermission declares no permission values, only the private constructor. The same
		/// holds for PlanningPermission, Unknown and VisualFrameworkPermission.
		/// </summary>
		public class ModelPermission 
		{
			#region Constructor  
			private ModelPermission() {}

			#endregion 
		}

		public class ObjectPermission
		{
			#region Constructor		
			private ObjectPermission() {}
			#endregion 
	    
			/// <summary>
			/// readonly stops reassignment of the field, and Guid is a value type, so each caller
			/// reading it gets its own copy.
			/// </summary>
			public static readonly System.Guid Administer = new System.Guid("fed7dea5-8731-4f09-bfa0-1802d7dc972a");

			public static readonly System.Guid Createprivateadhocfolder = new System.Guid("b3078e6e-0072-48ad-9def-15e6e95d76e0");

			public static readonly System.Guid Delete = new System.Guid("120c19d9-f354-4e3b-b862-03645e0968ec");

			public static readonly System.Guid Edit = new System.Guid("73b3221b-c485-4932-8f66-75eddf1376b3");

			public static readonly System.Guid NoRights = new System.Guid("5d5afdfb-a7c0-4367-9a29-6b8fb8ca1510");

			public static readonly System.Guid View = new System.Guid("bd84a239-6246-4dce-bf38-fd846b8293bd");

		}

		public class PlanningPermission 
		{
			#region Constructor   
			private PlanningPermission(){}
			#endregion 
		}

		public class ProjectPermission
		{
			#region Constructor 
			private ProjectPermission() {}
			#endregion 
	  
			public static readonly System.Guid AdministerAleaComManager = new System.Guid("f0f37625-15b4-4f53-9e4e-8ea5bce5afc4");

		}

		public class ReportCatalogPermission
		{
			#region Constructors
			private ReportCatalogPermission() {}
			#endregion 

			/// <summary>
			/// These groups are separate types, so the same field name may appear in two groups
			/// without clashing. Only the Guid value tells permissions apart.
			/// </summary>
			public static readonly System.Guid AdministerSchedules = new System.Guid("7beb0a01-3f74-451d-b966-35e8ffb974c1");

			public static readonly System.Guid BrowseFolderReport = new System.Guid("4c4ba612-b90e-45f2-904b-5a2cd4292019");

			public static readonly System.Guid CreatePublicAdhocFolder = new System.Guid("dac22f4b-bdab-4161-be57-71173ef3c8a2");

			public static readonly System.Guid CreateSchedule = new System.Guid("74849df0-17b0-477a-9e2f-0b83ec127fc6");

			public static readonly System.Guid EditScript = new System.Guid("71b73652-3f18-4f32-8b52-df08e49d225b");

			public static readonly System.Guid UseAdhoc = new System.Guid("8a6fa59f-bc1d-4ea4-9255-67e15c1e5338");

		}

		public class RepositoryPermission
		{
			#region Constructor 			
			private RepositoryPermission() {}
			#endregion 

			public static readonly System.Guid AdministerCOS = new System.Guid("f79bfbc2-d0a9-4968-81c1-72779697845e");

			public static readonly System.Guid AdministerSSOLink = new System.Guid("9ebb6cdb-2885-4dce-8b88-2540b0989451");

			public static readonly System.Guid InsertProject = new System.Guid("3b9d9bc1-250f-4ce1-a6cc-39397d25b30e");

			public static readonly System.Guid TotalControl = new System.Guid("c8e8b35b-f918-4ec0-91d1-c6fd87683b62");

			public static readonly System.Guid UseDesigner = new System.Guid("9246135c-b32f-4a40-b8b3-064440312e99");

			public static readonly System.Guid UseStudio = new System.Guid("3e4693ea-f603-4b5d-a95d-a51fe05022cd");
		}
		public class Unknown 
		{
			#region Constructor 
			private Unknown() {}
			#endregion 		
		}

		public class VisualFrameworkPermission 
		{
			#region Constructor 
			private VisualFrameworkPermission() {}
			#endregion 
		}

		public class SsoPermission
		{
			#region Constructor 
			private SsoPermission() { }
			#endregion

			public static readonly System.Guid AdministerSSO = new System.Guid("62abc862-6b5c-4174-8ede-2ce541a2402e");

			public static readonly System.Guid EditPassword = new System.Guid("c02e701d-4a93-422a-b81e-8bb6a1250b50");

			public static readonly System.Guid LogOnAs = new System.Guid("9269b6eb-da07-4966-8b2d-dc91aa876693");
		}
	}
}
