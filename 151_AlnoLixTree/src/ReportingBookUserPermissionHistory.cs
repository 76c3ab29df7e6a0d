using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History record of one reporting-book permission granted to a user or role, filled from a
	/// database row on first access.
	/// </summary>
	public class ReportingBookUserPermissionHistory : HistoryBase
	{

		#region Members

		System.Guid m_ID;
		System.Guid m_IDFolderReport;
		System.Guid m_IDAuthorizationObject;
		System.Guid m_IDPermission;

		#endregion

		#region Method Overrides

		internal ReportingBookUserPermissionHistory(DataObjectBase Parent) : base(Parent) { }

		/// <summary>
		/// Unlike the setting histories, no column here is checked for DBNull, so every one of the
		/// four columns must hold a value that ToGuid accepts.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the ID of the item.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Each getter triggers GetMembers while Loaded is false, so the first read of any
				// property loads all four fields together.
				if (Loaded == false)
					GetMembers();

				return m_ID;
			}
		}

		/// <summary>
		/// Gets the ID of the folder report.
		/// </summary>
		public System.Guid IDFolderReport
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDFolderReport;
			}
		}

		/// <summary>
		/// Gets the Identifier of the user or role.
		/// </summary>
		public System.Guid IDAuthorizationObject
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDAuthorizationObject;
			}
		}

		/// <summary>
		/// Gets the identifier of the permission.
		/// </summary>
		public System.Guid IDPermission
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDPermission;
			}
		}

		#endregion
	}
}
