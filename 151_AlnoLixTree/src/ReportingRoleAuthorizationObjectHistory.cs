using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	/// <summary>
	/// Implements a historycollection for the object class AlnoLix.Tree.ReportingRoleAuthorizationObjectHistory
	/// </summary>
	public class ReportingRoleAuthorizationObjectHistory : HistoryBase {
		// Member variables
		Guid m_ID;
		Guid m_IDRole;
		Guid m_IDAuthorizationObject;

		internal ReportingRoleAuthorizationObjectHistory(DataObjectBase Parent) : base (Parent) {
		}
		#region Property Getter/Setter methodes
		/// <summary>
		/// Return member variable ReportingRoleAuthorizationObject.ID
		/// </summary>
		public System.Guid ID {
			get {
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Getter for member variable IDRole in class AlnoLix.Tree.ReportingRoleAuthorizationObjectHistory
		/// </summary>
		public Guid IDRole {
			get {
				if (!Loaded) GetMembers();
				return m_IDRole;
			}
		}
		/// <summary>
		/// Getter for member variable IDAuthorizationObject in class AlnoLix.Tree.ReportingRoleAuthorizationObjectHistory
		/// </summary>
		public Guid IDAuthorizationObject {
			get {
				if (!Loaded) GetMembers();
				return m_IDAuthorizationObject;
			}
		}
		#endregion Property Getter/Setter methodes
		#region Member refresh methodes
		/// <summary>
		/// Refresh member variables with data from the database
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			// None of the three columns is checked for DBNull, so every history row must carry all
			// three IDs.
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		}
		#endregion Member refresh methodes
	}
}
