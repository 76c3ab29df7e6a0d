namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerAPI.Security;
	using AlnoLix.Tools;

	/// <summary>Reporting registered role permission history object.
	/// <p class="header">Description</p>
	/// Current history object uses for overview ReportingRegisterredRolePermission object's changes.
	/// </summary>
	public class ReportingRegisterredRolePermissionHistory : HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDRolePerm;
		private System.Guid m_IDRegisterredApplication;
		///	<summary>
		///	Constructs a new instance of this object.
		///	</summary>
		///	<param name="parent">Parent object.</param>
		internal ReportingRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent) {}
		/// <summary>
		/// History rows are read without DBNull checks; the columns are declared NOT NULL.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		///	<summary>
		///	Returns an oldest ReportingRegisterredRolePermission object's ID attribute value for the current history object.
		///	</summary>
		///	<value>ID property value type is System.Guid.</value>
		public System.Guid ID
		{
			get
			{
				// Each getter loads the history row on first access, so constructing the object
				// costs no query.
				if(!Loaded)
					GetMembers();
				return(m_ID);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingRegisterredRolePermission object's IDRolePerm attribute value for the current history object.
		///	</summary>
		///	<value>IDRolePerm property value type is System.Guid.</value>
        ///	<remarks>ReportingRegisterredRolePermission table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:Role Permission unique ID</remarks>
		public System.Guid IDRolePerm
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDRolePerm);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingRegisterredRolePermission object's IDRegisterredApplication attribute value for the current history object.
		///	</summary>
		///	<value>IDRegisterredApplication property value type is System.Guid.</value>
        ///	<remarks>ReportingRegisterredRolePermission table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:Id of the RegisterredApplication in this assignment.</remarks>
		public System.Guid IDRegisterredApplication
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDRegisterredApplication);
			}
		}
	}
}
