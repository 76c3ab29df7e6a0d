using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for AuthorizationSettingValueHistory.
	/// </summary>
	public class AuthorizationSettingValueHistory : HistoryBase
	{

		#region Member
						
		private Guid m_ID;
		private Guid m_IDSetting;
		private Guid m_IDAuthorizationObject;
		private string m_Value;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		internal AuthorizationSettingValueHistory( DataObjectBase Parent ) : base( Parent )
		{ 
		}
		#endregion

		#region MethodsInternal
		/// <summary>
		/// Refresh internal member variables with the data found in the record set.
		/// </summary>
		/// <param name="dr">datarow with all the necessary information.</param>
		internal override void RefreshMember ( DataRow dr )
		{
						
			// ID, IDSetting and IDAuthorizationObject are converted without a DBNull check; only
			// Value may be null and becomes null.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			if (! (dr["Value"] is System.DBNull)) { m_Value = (string) dr["Value"];} else {m_Value = null;}
		}

		#endregion
		#region MethodsPreventLazyLoading
		#endregion

		#region Properties

		/// <summary>
		/// Summary description of ID.
		/// </summary>
		public Guid ID
		{
			get
			{
				// Each getter loads the members on first access, so reading any property may query
				// the database.
				if (! Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Summary description of IDSetting.
		/// </summary>
		public Guid IDSetting
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDSetting;
			}
		}
		/// <summary>
		/// Summary description of IDAuthorizationObject.
		/// </summary>
		public Guid IDAuthorizationObject
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDAuthorizationObject;
			}
		}
		/// <summary>
		/// Summary description of Value.
		/// </summary>
		public string Value
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_Value;
			}
		}
		#endregion
	}
}
