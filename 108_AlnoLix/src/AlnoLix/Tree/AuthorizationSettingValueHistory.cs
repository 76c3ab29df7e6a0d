namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Data;
	using AlnoLix.Tree;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;

	/// <summary>
	/// Represents a history for the object AuthorizationSettingValue
	/// </summary>
	public class  AuthorizationSettingValueHistory : HistoryBase
	{
		//Member variables - as specified in the UML model
		private Guid m_ID;
		private Guid m_IDSetting;
		private Guid m_IDAuthorizationObject;
		private string m_Value;

		//Constructor
		internal AuthorizationSettingValueHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Only Value may be null; the three Guid columns go straight through DWConvertion.ToGuid.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			if (dr["Value"] is DBNull)
				m_Value = null;
			else
				m_Value = (string) dr["Value"];
		}

        #region Properties
		/// <summary>
		/// Read only Property: Access to the source data for the property ID during the time when this history object was created
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public Guid ID
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property IDSetting during the time when this history object was created
		/// The name of this property in the uderlying data table
		/// This property references the object AuthorizationSetting
		/// </summary>
		public Guid IDSetting
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_IDSetting;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property IDAuthorizationObject during the time when this history object was created
		/// The name of this property in the uderlying data table
		/// This property references the object AuthorizationObject
		/// </summary>
		public Guid IDAuthorizationObject
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_IDAuthorizationObject;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property Value during the time when this history object was created
		/// The name of this property in the uderlying data table
		/// Represents valid values for an authorization setting.
		/// </summary>
		public string Value
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_Value;
			}
		}
		#endregion
	}
}
