/*
 * Holds one read-only historical state of a dashboard user permission: a link between a folder or
 * dashboard, an authorization object and a permission. RefreshMember fills its four Guid fields
 * from a history DataRow. Each getter calls GetMembers first when the base class's Loaded flag is
 * false.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;


	using ZalneZa.Common;
	using ZalneZa.Common.Application;

	using AlnoLix.Tools;


	/// <summary>
	/// History Object
	/// </summary>
	public class DashboardUserPermissionHistory: HistoryBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal DashboardUserPermissionHistory( DataObjectBase Parent ): base( Parent )
		{}

		/// <summary>
		/// Resfeshes history members
		/// </summary>

		internal override void RefreshMember( DataRow dr )
		{

			// None of these four columns is tested for DBNull, so every one is expected to hold a
			// value that DWConvertion.ToGuid can convert.
			this.m_ID = DWConvertion.ToGuid( dr[(string) "ID"] );
			this.m_IDFolderOrDashboard = DWConvertion.ToGuid( dr[(string) "IDFolderOrDashboard"] );
			this.m_IDAuthorizationObject = DWConvertion.ToGuid( dr[(string) "IDAuthorizationObject"] );
			this.m_IDPermission = DWConvertion.ToGuid( dr[(string) "IDPermission"] );

		}
		
		#region members

			private System.Guid m_ID;
			private System.Guid m_IDFolderOrDashboard;
			private System.Guid m_IDAuthorizationObject;
			private System.Guid m_IDPermission;


		#endregion

		#region Simple member properties

		#region In-Database-Properties

		/// <summary>
		/// Gets member ID
		/// </summary>

		public System.Guid ID
		{
			get
			{
				// Every getter in this class repeats this check before returning its field.
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_ID;
			}
		}
	
		/// <summary>
		/// Gets member IDFolderOrDashboard
		/// </summary>

		public System.Guid IDFolderOrDashboard
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_IDFolderOrDashboard;
			}
		}
	
		/// <summary>
		/// Gets member IDAuthorizationObject
		/// </summary>

		public System.Guid IDAuthorizationObject
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_IDAuthorizationObject;
			}
		}
	
		/// <summary>
		/// Gets member IDPermission
		/// </summary>

		public System.Guid IDPermission
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_IDPermission;
			}
		}
	

		#endregion



		#endregion

	}
}
