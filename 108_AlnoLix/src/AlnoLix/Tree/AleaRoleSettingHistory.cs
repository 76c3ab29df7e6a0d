using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Presentation.Client;

namespace AlnoLix.Tree{
/// <summary>
/// Exposes the historical values of AleaRoleSetting.
/// This provides read-only access to the value contained in the database. 
/// You can acess non-key values that were$current at the time.
/// 
/// if  is null then this value was not initialized. This can
/// happen if not all values were requested in the initial query.
/// Eg:
/// <code> 
/// if (AleaRoleSetting.History.IDRole != null ) 
/// {
///  	System.Out.WriteLine("This object has a valid IDRole");
/// }
/// <code> 
/// 
/// useful for context sensitive functionality, for supporting uppdates 
/// and also for providing feedback to the user. Eg
/// <code>
/// if (AleaRoleSetting.History.IDRole!= AleaRoleSetting.IDRole)
/// {
///		Console.WriteLine(AleaRoleSetting.IDRole +" used tobe "+ AleaRoleSetting.History.IDRole);
/// }
/// </code>
/// </summary>
	[Serializable]
	public class AleaRoleSettingHistory : HistoryBase {
	    #region Private storage, never accessible
		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDSetting;
		private System.String m_Value;
		
	    #endregion
		internal AleaRoleSettingHistory(DataObjectBase Parent) : base (Parent) {
		}	
		/// <summary>
		/// ID, IDRole and IDSetting are converted through DWConvertion, while Value maps database
		/// NULL to a null string instead of casting it.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) {
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is System.DBNull)) {
				this.m_Value = (String)dr["Value"];
			}
			
			else {
				this.m_Value = null;
			}
		}
/// <summary>
///The identification of the AleaRoleSetting.
/// This value refers to the value in the database, before any local changes,
/// as opposed to <see cref="ID"> AleaRoleSetting.ID</see>
/// Setting the value has no effect.
/// Example:
/// <code>
/// AleaRoleSetting dbobject;
/// if (dbobject.History.ID != dbobject.ID)
/// { 
///		Console.WriteLine("This value has changed");
/// }
/// </code>
/// </summary>
		public System.Guid ID {
			// The first read of any property loads every stored value at once, so later reads
			// return the snapshot without a further load.
			get { 
				if(!Loaded)GetMembers();
				return m_ID; 
			}
		}
				
		
		public System.Guid IDRole {
			get { 
				if(!Loaded)GetMembers();
				return m_IDRole; 
			}
		}
				
		
		public System.Guid IDSetting {
			get { 
				if(!Loaded)GetMembers();
				return m_IDSetting; 
			}
		}
				
		
		/// <summary>
		/// Null means the database held NULL for this column; an empty string is a stored value.
		/// </summary>
		public System.String Value {
			get { 
				if(!Loaded)GetMembers();
				return m_Value; 
			}
		}
			}
}
