using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System;
using System.ServiceModel;
using System.Data;

namespace AlnoLix.Tree
{	
	/// <summary>
	/// This object contains a the History of one ModelUserSetting.
	/// </summary>
	public class ModelUserSettingHistory : HistoryBase
	{

		System.Guid m_ID;
		System.Guid m_IDProjectOrModel;
		System.Guid m_IDAuthorizationObject;
		System.Guid m_IDSetting;
		string m_Value;

		internal ModelUserSettingHistory(DataObjectBase Parent) : base(Parent){}

		/// <summary>
		/// The ID, IDProjectOrModel and IDSetting columns are read without a DBNull check; a null
		/// IDAuthorizationObject becomes Guid.Empty and a null Value becomes null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			if (!(dr["IDAuthorizationObject"] is System.DBNull))
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			else
				m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is System.DBNull))
				m_Value = (string)dr["Value"];
			else
				m_Value = null;
		}

		/// <summary>
		/// Unique Identification of the ModelUserSetting
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Reading any property loads all members on first use.
				if(!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Identification of the Project or Model of the ModelUserSetting
		/// </summary>
		public System.Guid IDProjectOrModel
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDProjectOrModel;
			}
		}
		/// <summary>
		/// Identification of the AuthorizationObject of the ModelUserSetting
		/// </summary>
		public System.Guid IDAuthorizationObject
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDAuthorizationObject;
			}
		}
		/// <summary>
		/// Identification of the Setting of the ModelUserSetting
		/// </summary>
		public System.Guid IDSetting
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDSetting;
			}
		}
		/// <summary>
		/// Value of the ModelUserSetting
		/// </summary>
		public string Value
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Value;
			}
		}
	}
}
