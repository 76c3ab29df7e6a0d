/*
 * Stores one historical snapshot of an SSO property definition set: its ID, name and description.
 * RefreshMember copies these from a data row, and each getter first calls GetMembers while the
 * object is not Loaded.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoPropertyDefinitionSetHistory : HistoryBase
	{
		
        private System.Guid m_ID;
		private string m_Name;
		private string m_Description;

		internal SsoPropertyDefinitionSetHistory(DataObjectBase Parent) : base(Parent) {
		}
		
		internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
			// The direct cast throws InvalidCastException on a DBNull Name, while a DBNull
			// Description becomes null.
			m_Name = ((string)(dr["Name"]));
			if ((dr["Description"] is DBNull)){
				m_Description = null;
			}else{
				m_Description = ((string)(dr["Description"]));
            }
		}

		public System.Guid ID {
			get {
				if (!Loaded){
					GetMembers();
				}
				return m_ID;
			}
		}
		public string Name {
			get {
				if (!Loaded){
					GetMembers();
				}
				return m_Name;
			}
		}
		public string Description {
			get {
				if (!Loaded){
					GetMembers();
				}
				return m_Description;
			}
		}
	}
}
