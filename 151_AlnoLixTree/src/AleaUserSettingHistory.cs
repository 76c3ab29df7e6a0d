using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History record of one user setting value, filled from a database row on first access to any
	/// property.
	/// </summary>
	public class AleaUserSettingHistory : HistoryBase
	{

		#region Members

		System.Guid m_ID;
		System.Guid m_IDProjectOrModel;
		System.Guid m_IDAuthorizationObject;
		System.Guid m_IDSetting;
		string m_Value;

		#endregion

		#region Method Overrides

		internal AleaUserSettingHistory(DataObjectBase Parent) : base(Parent) { }

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);

			// A missing authorization object is stored as Guid.Empty, so callers test for
			// Guid.Empty rather than null.
			if (!(dr["IDAuthorizationObject"] is System.DBNull))
			{
				m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			}
			else
			{
				m_IDAuthorizationObject = System.Guid.Empty;
			}

			m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSetting"]);

			// A null value column yields a null string, which is kept distinct from an empty
			// string.
			if (!(dr["Value"] is System.DBNull))
			{
				m_Value = (string)dr["Value"];
			}
			else
			{
				m_Value = null;
			}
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
				// Every getter loads the whole row through GetMembers before returning, so reading
				// any one property fills all fields.
				if (Loaded == false)
					GetMembers();

				return m_ID;
			}
		}

		/// <summary>
		/// Gets the ID of the project or model.
		/// </summary>
		public System.Guid IDProjectOrModel
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDProjectOrModel;
			}
		}

		/// <summary>
		/// Gets the identifier of the user or role.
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
		/// Gets the identifier of the setting.
		/// </summary>
		public System.Guid IDSetting
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDSetting;
			}
		}

		/// <summary>
		/// Gets the value of the setting.
		/// </summary>
		public string Value
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_Value;
			}
		}

		#endregion
	}
}
