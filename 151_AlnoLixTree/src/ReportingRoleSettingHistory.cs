	using System;
	using System.Data;
	using AlnoLix.Tools;

	#region Ancestor Info
	// ---------<ancestor>---------
	// ---AlnoLix.Tree.ReportingRoleSetting---
	// ---------</ancestor>---------
	#endregion

	namespace AlnoLix.Tree
	{
		/// <summary>
		/// Handle the data of ReportingRoleSetting in history <br/>
		/// which represents the following table schema : <br/>
		/// <b>VIEW</b> <i>vReportingRoleSettingEx</i> based on <b>TABLE</b> <i>ReportingRoleSetting</i> <br/>
		/// 1) Attribute (column) <i>ID</i> of type <i>UniqueIdentifier</i><br/>
		/// 2) Attribute (column) <i>IDRole</i> of type <i>UniqueIdentifier</i><br/>
		/// 3) Attribute (column) <i>IDSetting</i> of type <i>UniqueIdentifier</i><br/>
		/// 4) Attribute (column) <i>Value</i> of type <i>String</i><br/>
		/// </summary>
		public class ReportingRoleSettingHistory : HistoryBase
		{
			#region Members

			private Guid m_ID;

			private Guid m_IDRole;

			private Guid m_IDSetting;

			private string m_Value;

			#endregion

			#region Constructor	

			/// <summary>
			/// build a ReportingRoleSettingHistory
			/// </summary>
			/// <param name="Parent">the Parent of this ReportingRoleSettingHistory</param>
			internal ReportingRoleSettingHistory(DataObjectBase Parent)
				: base(Parent)
			{
			}
			#endregion

			#region Methods

			/// <summary>
			/// Copies one stored row into the fields. ID, IDRole and IDSetting are read without a
			/// DBNull check, so the row must carry a value in each; Value alone may be null.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				//attribute ID
				m_ID = dr["ID"].ToGuid();

				//attribute IDRole
				m_IDRole = dr["IDRole"].ToGuid();

				//attribute IDSetting
				m_IDSetting = dr["IDSetting"].ToGuid();

				//attribute Value
				if (!(dr["Value"] is System.DBNull))
				{
					// The cast needs a string in the column; any other column type throws
					// InvalidCastException here.
					m_Value = (string)dr["Value"];
				}
				else
				{
					// A database NULL becomes a null reference, so callers of Value must handle
					// null.
					m_Value = null;
				}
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
					// The first read of any property fills every field at once; later reads return
					// the cached fields.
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
			/// Handle the data of the member IDSetting (column : IDSetting ) in history.<br/>
			/// </summary>
			public Guid IDSetting
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDSetting;
				}
			}
			/// <summary>
			/// Handle the data of the member Value (column : Value ) in history.<br/>
			/// </summary>
			public string Value
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_Value;
				}
			}
			#endregion

			#region Operators
			#endregion
		}
	}
