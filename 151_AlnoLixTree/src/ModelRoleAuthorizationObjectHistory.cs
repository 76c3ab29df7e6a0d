/*
 * Holds one historical snapshot of a row made of three Guid columns: ID, IDRole and
 * IDAuthorizationObject. RefreshMember copies a DataRow into the private fields. Each read-only
 * getter first calls the base GetMembers when Loaded is false, then returns its field.
 */
using System;
using System.Data;
using Tree = AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelRoleAuthorizationObjectHistory : HistoryBase
    {
        /* manually edited starts */
        /* properties from the referenced Object MUST be rendered in the member collection or DataTable
         * or in the childcollections */
        /* manually edited ends */

        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDAuthorizationObject;

        internal ModelRoleAuthorizationObjectHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// All three column names must exist in the row, because the DataRow indexer throws when a
        /// name is missing. Each value goes to DWConvertion.ToGuid with no DBNull check first.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }
        
        public System.Guid ID
        {
            get
            {
                // Every getter opens with this same guard, so the first read of any property can
                // make the base class fetch the members.
                if (!Loaded)
                    this.GetMembers();
                return this.m_ID;
            }
        }
        public System.Guid IDRole
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_IDRole;
            }
        }
        public System.Guid IDAuthorizationObject
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_IDAuthorizationObject;
            }
        }
	}
}
