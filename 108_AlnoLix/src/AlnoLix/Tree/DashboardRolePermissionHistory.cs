using ZalneZa.Common.Application;
using AlnoLix.Tools;
using System;

// automatically generated on 20.06.2013 12:31:04
namespace AlnoLix.Tree
{
	/// <summary>
	/// Class DashboardRolePermissionHistory.
	/// @version Framework Version
	/// @stereotype history
	/// </summary>
	public class DashboardRolePermissionHistory : HistoryBase
	{
		
		/// <summary>
		/// All fields stay Guid.Empty until GetMembers loads the row.
		/// </summary>
		private Guid m_ID = Guid.Empty;
		private Guid m_IDFolderOrDashboard = Guid.Empty;
		private Guid m_IDModelRole = Guid.Empty;
		private Guid m_IDPermission = Guid.Empty;

                /// <summary>
		/// Initializes a new instance of the <see cref="DashboardRolePermissionHistory"/> class.
		/// </summary>
		/// <param name="Parent">The parent.</param>
		internal DashboardRolePermissionHistory(DataObjectBase Parent) : base(Parent){}

		#region Internal Methods

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The dr.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderOrDashboard = DWConvertion.ToGuid(dr["IDFolderOrDashboard"]);
			m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}

		#endregion Internal Properties and Methods
	
		#region Members Property

                /// <summary>
                /// Gets the ID.
                /// </summary>
                /// <value>The ID.</value>
		public Guid ID
		{
			get
			{
				// Each getter loads the whole row on first access, so reading any one member fills
				// all of them.
				if (!Loaded) { GetMembers(); }
				return m_ID;
			}
		}
				
		/// <summary>
                /// Gets the IDFolderOrDashboard.
		/// </summary>
                /// <value>The IDFolderOrDashboard.</value>
		public Guid IDFolderOrDashboard
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDFolderOrDashboard;
			}
		}

                /// <summary>
                /// Gets the IDModelRole.
                /// </summary>
                /// <value>The IDModelRole.</value>
		public Guid IDModelRole
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDModelRole;
			}
		}

                /// <summary>
                /// Gets the IDPermission.
                /// </summary>
                /// <value>The IDPermission.</value>
		public Guid IDPermission
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDPermission;
			}
		}

		#endregion Members Property		
			
		
	}
}
