	using System;
	using System.Data;
	using AlnoLix.Tools;

	#region Ancestor Info
	// ---------<ancestor>---------
	// ---AlnoLix.Tree.ReportingRolePermission---
	// ---------</ancestor>---------
	#endregion

	namespace AlnoLix.Tree
	{
		/// <summary>
		/// Handle the data of ReportingRolePermission in history <br/>
		/// which represents the following table schema : <br/>
		/// <b>VIEW</b> <i>vReportingRolePermissionEx</i> based on <b>TABLE</b> <i>ReportingRolePermission</i> <br/>
		/// 1) Attribute (column) <i>ID</i> of type <i>UniqueIdentifier</i><br/>
		/// 2) Attribute (column) <i>IDRole</i> of type <i>UniqueIdentifier</i><br/>
		/// 3) Attribute (column) <i>IDPermission</i> of type <i>UniqueIdentifier</i><br/>
		/// </summary>
		public class ReportingRolePermissionHistory : HistoryBase
		{
			#region Members

			private Guid m_ID;

			private Guid m_IDRole;

			private Guid m_IDPermission;

			#endregion

			#region Constructor	

			/// <summary>
			/// build a ReportingRolePermissionHistory
			/// </summary>
			/// <param name="Parent">the Parent of this ReportingRolePermissionHistory</param>
			internal ReportingRolePermissionHistory(DataObjectBase Parent)
				: base(Parent)
			{
			}
			#endregion

			#region Methods

			/// <summary>
			/// All three identifiers are read without a DBNull check, so this snapshot assumes none
			/// of these columns is NULL in the stored row.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				//attribute ID
				m_ID = dr["ID"].ToGuid();

				//attribute IDRole
				m_IDRole = dr["IDRole"].ToGuid();

				//attribute IDPermission
				m_IDPermission = dr["IDPermission"].ToGuid();
			}
			#endregion

			#region Properties
			// READ ONLY MEMBERS DEFINITION
			/// <summary>
			/// Handle the data of the member ID (column : ID ) in history.<br/>
			/// </summary>
			public Guid ID
			{
				get
				{
					// Every getter loads all members lazily on first access, so reading one
					// property costs the full row load.
					if (!Loaded)
					{
						GetMembers();
					}
					return m_ID;
				}
			}
			/// <summary>
			/// Handle the data of the member IDRole (column : IDRole ) in history.<br/>
			/// </summary>
			public Guid IDRole
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDRole;
				}
			}
			/// <summary>
			/// Handle the data of the member IDPermission (column : IDPermission ) in history.<br/>
			/// </summary>
			public Guid IDPermission
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDPermission;
				}
			}
			#endregion

			#region Operators
			#endregion
		}
	}
