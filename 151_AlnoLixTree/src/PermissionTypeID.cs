/*
 * Publishes one fixed Guid per permission type as static readonly fields of a class that cannot be
 * instantiated. Field names match the nested groups of PermissionID, except that SsoPermission has
 * no entry here.
 */
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	///	  Public Permission Types IDs.
	/// </summary>
	/// 
	public class PermissionTypeID
	{
		#region Constructors
		/// <summary>
		/// A private constructor keeps the class static-only.
		/// </summary>
		private PermissionTypeID()
		{
		}
		#endregion 

		// Permission Types IDs

		public static readonly System.Guid AleaPermission = new System.Guid("9b23562e-be72-4cdf-a97c-d5cd65660d8c");

		public static readonly Guid ApplicationDataPermission = new System.Guid("f5c5d539-d8e6-42a6-8364-bb9c5df012bf");   

		public static readonly Guid ModelPermission = new System.Guid("c16f1935-5039-416c-9057-c5d4a6acd0d3");

		public static readonly Guid ObjectPermission = new System.Guid("2b0a30ea-e817-419a-9f18-067f9b658aa0");

		public static readonly Guid PlanningPermission = new System.Guid("8566b8cb-1951-4aed-959b-24c531ce7cd0");

		public static readonly Guid ProjectPermission = new System.Guid("bc499a06-9120-40ff-a14b-30aa5a199554");

		public static readonly Guid ReportCatalogPermission = new System.Guid("d0ebf788-393a-4c4d-997f-99b022538488");

		public static readonly Guid RepositoryPermission = new System.Guid("c48801c7-21a2-4ed5-9cd5-c3dd7bf0cf1f");

		/// <summary>
		/// Unknown is an ordinary Guid like the rest, and nothing in this class maps unmatched
		/// types to it.
		/// </summary>
		public static readonly Guid Unknown = new System.Guid("f6d539c1-986d-4231-8ea1-8d31cb6f8e8c");

		public static readonly Guid VisualFrameworkPermission = new System.Guid("f03c8294-e44a-47e1-9866-4710cdd8e61c");
	}
}
