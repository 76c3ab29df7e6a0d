/*
 * Holds a history record with three Guids, which RefreshMember reads from a row's ID, IDRole and
 * IDAuthorizationObject columns. Each public getter calls GetMembers first whenever Loaded is
 * false, so reading any property may cause a load. A field that no load has set yet holds
 * Guid.Empty.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ReportingRoleAuthorizationObjectHistory : HistoryBase
	{	
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDAuthorizationObject;
			
		internal ReportingRoleAuthorizationObjectHistory (DataObjectBase Parent) 
			: base (Parent)
		{}

        internal override void RefreshMember(DataRow dr)
        {
            // Column names must match exactly; a missing column makes the DataRow indexer throw.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }

        public Guid ID
        { 
            get 
            {
                if (!Loaded)
                    GetMembers();

                return m_ID; 
            }
        }

        public Guid IDRole
        { 
            get 
            {
                if (!Loaded)
                    GetMembers();

                return m_IDRole; 
            }
        }

        public Guid IDAuthorizationObject
        { 
            get 
            {
                if (!Loaded)
                    GetMembers();

                return m_IDAuthorizationObject; 
            }
        }

	}
}
