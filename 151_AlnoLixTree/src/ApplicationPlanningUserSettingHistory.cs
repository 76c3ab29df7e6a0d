using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ApplicationPlanningUserSettingHistory.
	/// </summary>
	public class ApplicationPlanningUserSettingHistory : HistoryBase
	{

		#region Member
						
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private string m_Value;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		internal ApplicationPlanningUserSettingHistory( DataObjectBase Parent ) : base( Parent )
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
						
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// A DBNull IDAuthorizationObject becomes Guid.Empty, so an empty Guid means no
			// authorization object.
			if (! (dr["IDAuthorizationObject"] is System.DBNull)) { m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);} else {m_IDAuthorizationObject = System.Guid.Empty;}
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// A DBNull Value is kept as null, not an empty string.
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
				if (! Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Summary description of IDProjectOrModel.
		/// </summary>
		public Guid IDProjectOrModel
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDProjectOrModel;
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
