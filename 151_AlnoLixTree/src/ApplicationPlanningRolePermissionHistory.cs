/*
 * Holds one history row of a role-to-permission link as three Guids: the row ID, the role ID and
 * the permission ID. RefreshMember copies the three values out of a DataRow. Each public getter
 * first calls GetMembers when Loaded is false and then returns its field, so the values are read
 * on first access. The fields are assigned only in RefreshMember, and nothing here writes back to
 * a row.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    //
    /// <generate>
    /// <summary>
    /// This class is a History class for application planning role permissions
    /// </summary>
    /// <namespace>
    /// This class is part of the security namespace.
    /// </namespace>
    /// </generate>
    //
    //--------------------
    public class ApplicationPlanningRolePermissionHistory : HistoryBase
    {
        //------------------------------------------------------------
        // Members
        //------------------------------------------------------------
        private Guid                    m_ID;
        private Guid                    m_IDRole;
        private Guid                    m_IDPermission;

        //------------------------------------------------------------

        internal ApplicationPlanningRolePermissionHistory( DataObjectBase Parent ) : base(Parent)
        {
        }

        /// <summary>
        /// Reads the ID, IDRole and IDPermission columns by name. A row missing any of these
        /// columns makes the DataRow indexer throw ArgumentException, and the fields after it are
        /// then left unchanged.
        /// </summary>
        internal override void RefreshMember( DataRow dr )
        {
            m_ID                    = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole                = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDPermission          = DWConvertion.ToGuid(dr["IDPermission"]);
        }

               
        public   Guid   ID
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_ID; 
            }
        }
               
        public   Guid   IDRole
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_IDRole; 
            }
        }
               
        public   Guid   IDPermission
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_IDPermission; 
            }
        }

        //------------------------------------------------------------

    }
}
