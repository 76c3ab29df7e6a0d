/*
 * Represents a history entry linking a role to an authorization object, whose three Guid fields
 * are fetched on first read. Each property calls GetMembers until Loaded is set, and RefreshMember
 * copies the ID, IDRole and IDAuthorizationObject columns from the returned row.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkRoleAuthorizationObjectHistory : HistoryBase
	{
		#region MEMBERS

        private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDAuthorizationObject;

		#endregion

		#region CONSTRUCTORS

		internal VisualFrameworkRoleAuthorizationObjectHistory(AlnoLix.Tree.DataObjectBase Parent)
			: base(Parent)
		{
		}
		#endregion

		#region METHODS
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }
		#endregion

		#region PROPERTIES


        public System.Guid ID
		{
            // With no matching history row, all three values stay Guid.Empty.
            get { if (!this.Loaded) GetMembers(); return this.m_ID; }
		}

		public System.Guid IDRole
		{
			get { if (! this.Loaded) GetMembers(); return this.m_IDRole; }
		}

		public System.Guid IDAuthorizationObject
		{
			get { if (! this.Loaded) GetMembers(); return this.m_IDAuthorizationObject; }
		}
		#endregion

	}
}
