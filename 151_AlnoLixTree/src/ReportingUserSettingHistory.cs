using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	/// <summary>
	/// Implements a historycollection for the object class AlnoLix.Tree.ReportingUserSettingHistory
	/// </summary>
	public class ReportingUserSettingHistory : HistoryBase {
		// Member variables
		Guid m_ID;
		Guid m_IDProjectOrModel;
		Guid m_IDAuthorizationObject;
		Guid m_IDSetting;
		string m_Value;

		internal ReportingUserSettingHistory(DataObjectBase Parent) : base (Parent) {
		}
		#region Property Getter/Setter methodes
		/// <summary>
		/// Return member variable ReportingUserSetting.ID
		/// </summary>
		public System.Guid ID {
			get {
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Getter for member variable IDProjectOrModel in class AlnoLix.Tree.ReportingUserSettingHistory
		/// </summary>
		public Guid IDProjectOrModel {
			get {
				if (!Loaded) GetMembers();
				return m_IDProjectOrModel;
			}
		}
		/// <summary>
		/// Getter for member variable IDAuthorizationObject in class AlnoLix.Tree.ReportingUserSettingHistory
		/// </summary>
		public Guid IDAuthorizationObject {
			get {
				if (!Loaded) GetMembers();
				return m_IDAuthorizationObject;
			}
		}
		/// <summary>
		/// Getter for member variable IDSetting in class AlnoLix.Tree.ReportingUserSettingHistory
		/// </summary>
		public Guid IDSetting {
			get {
				if (!Loaded) GetMembers();
				return m_IDSetting;
			}
		}
		/// <summary>
		/// Getter for member variable Value in class AlnoLix.Tree.ReportingUserSettingHistory
		/// </summary>
		public string Value {
			get {
				if (!Loaded) GetMembers();
				return m_Value;
			}
		}
		#endregion Property Getter/Setter methodes
		#region Member refresh methodes
		/// <summary>
		/// Refresh member variables with data from the database
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// A missing authorization object is stored as Guid.Empty rather than null; the other
			// ID columns must be non-null.
			if (!(dr["IDAuthorizationObject"] is System.DBNull)) m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			else m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// Value stays null for a DBNull column, unlike the IDs, which become Guid.Empty.
			if (!(dr["Value"] is System.DBNull)) m_Value = (String)dr["Value"];
			else m_Value = null;
		}
		#endregion Member refresh methodes
	}
}
