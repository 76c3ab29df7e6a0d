/*
 * Read-only history record holding three GUIDs for a registered role permission entry.
 * RefreshMember copies them from a DataRow, and each property getter first calls GetMembers while
 * Loaded is false, so the values are filled on first read.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;

	using ZalneZa.Common.Application;

	using AlnoLix.Framework;
	using AlnoLix.Security;
	using AlnoLix.Tools;

	/// <summary>
	/// There are no setters; the fields change only through RefreshMember.
	/// </summary>
	public class RegisterredRolePermissionHistory : HistoryBase
	{
		#region Private Members
			private Guid			m_ID;
			private Guid			m_IDRepositoryRolePermission;
			private Guid			m_IDRegisterredApplication;
		#endregion // Private Members
		#region Lifecyle
		
		internal RegisterredRolePermissionHistory(DataObjectBase Parent):base(Parent)
		{
		}

		#endregion // Lifecycle

		#region Public/Protected/Internal/Private Methods
		#region RefreshMember
		/// <summary>
		/// All three columns are converted directly, with no DBNull branch.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID	= DWConvertion.ToGuid(dr["ID"]);
			m_IDRepositoryRolePermission	= DWConvertion.ToGuid(dr["IDRepositoryRolePermission"]);
			m_IDRegisterredApplication	= DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		#endregion // RefreshMember
		#endregion // Public/Protected/Internal/Private Methods
		#region Public Properties
		
		/// <summary>Return the history ID value.</summary>
		public Guid ID	{ get { if (!Loaded) GetMembers(); return m_ID; } }
		
		/// <summary>Return the RepositoryRolePermission ID value.</summary>
		public Guid IDRepositoryRolePermission	{ get { if (!Loaded) GetMembers(); return m_IDRepositoryRolePermission; } }
		
		/// <summary>Return the RegisterredApplication ID value.</summary>
		public Guid IDRegisterredApplication	{ get { if (!Loaded) GetMembers(); return m_IDRegisterredApplication; } }
		#endregion // Public Properties

	}
}
