/*
 * Holds one history record for a role assignment: the ID, IDCombAuthObj and IDRole columns, each
 * read as a Guid by RefreshMember. The accessors load the record on first use by calling
 * GetMembers whenever Loaded is false.
 */
using System;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    public class SsoManualGroupRoleHistory : HistoryBase
    {
        internal SsoManualGroupRoleHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
			// DWConvertion.ToGuid is given the raw column value here, not its text.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
        }
        #region Attributes
		// ID
		private Guid m_ID;
		// IDCombAuthObj
		private Guid m_IDCombAuthObj;
		// IDRole
		private Guid m_IDRole;
        #endregion

        #region Accessors
		public Guid ID
		{
			get
			{
				// Until the record is loaded, each read triggers GetMembers; before that the
				// fields hold Guid.Empty, the default for Guid.
				if(!Loaded)
					GetMembers();			
				return m_ID;
			}
		}
		public Guid IDCombAuthObj
		{
			get
			{
				if(!Loaded)
					GetMembers();			
				return m_IDCombAuthObj;
			}
		}
		public Guid IDRole
		{
			get
			{
				if(!Loaded)
					GetMembers();			
				return m_IDRole;
			}
		}
		#endregion
    }
}
