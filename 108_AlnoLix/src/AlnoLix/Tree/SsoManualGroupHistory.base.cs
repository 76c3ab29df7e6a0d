/*
 * Describes one recorded version of a manual group. Its stamp comes from the base class, while the
 * group's own columns are loaded lazily: the first getter call runs the base GetMembers, which
 * fills every field at once through RefreshMember.
 */
using System;
using System.Data;



using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class SsoManualGroupHistory  : HistoryBase {
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private Guid m_IDParentManualGroup;
		private bool m_AccountDisabled;
		private string m_Validity;
			
		internal SsoManualGroupHistory(DataObjectBase Parent) : base (Parent) {}

		/// <summary>
		/// Name is cast directly, so a DBNull there throws. Description and Validity map DBNull to
		/// null, and IDParentManualGroup maps it to Guid.Empty.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) {
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_Name = (string) dr["Name"];
			if(!(dr["Description"] is DBNull)) this.m_Description = (string) dr["Description"]; else this.m_Description = null;
			if(!(dr["IDParentManualGroup"] is DBNull)) this.m_IDParentManualGroup = DWConvertion.ToGuid(dr["IDParentManualGroup"]); else this.m_IDParentManualGroup = Guid.Empty;
			this.m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
			if(!(dr["Validity"] is DBNull)) this.m_Validity = (string) dr["Validity"]; else this.m_Validity = null;
		}

		public Guid ID {
			get {
				// Every getter repeats this check, so whichever member is read first triggers the
				// single load.
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		public string Name {
			get {
				if (!Loaded) GetMembers();
				return m_Name;
			}
		}
		public string Description {
			get {
				if (!Loaded) GetMembers();
				return m_Description;
			}
		}
		public Guid IDParentManualGroup {
			get {
				if (!Loaded) GetMembers();
				return m_IDParentManualGroup;
			}
		}
		public bool AccountDisabled {
			get {
				if (!Loaded) GetMembers();
				return m_AccountDisabled;
			}
		}
		public string Validity {
			get {
				if (!Loaded) GetMembers();
				return m_Validity;
			}
		}
	} // Class
} // Namespace
