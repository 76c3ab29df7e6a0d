using System;

using AlnoLix.ServerConnect;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// A read-only history record with no setters. Its values come only from RefreshMember.
    /// </summary>
    public class SsoRolePermissionHistory : HistoryBase
    {
        #region Fields
        private Guid m_ID;
private Guid m_IDPerm;
private Guid m_IDRole;
        #endregion


        #region Constructors

        internal SsoRolePermissionHistory(DataObjectBase Parent) : base(Parent){ }


        #endregion

      
        #region RefreshEntity method

        /// <summary>
        /// Updates the property values with the specified arguments of the object history.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // All three columns must exist in the row. A missing column makes the DataRow indexer
            // throw ArgumentException.
            m_ID = DWConvertion.ToGuid( dr["ID"]);
m_IDPerm = DWConvertion.ToGuid( dr["IDPerm"]);
m_IDRole = DWConvertion.ToGuid( dr["IDRole"]);
        }
        #endregion



        #region Public properties and methods

        /// <summary>
        /// Gets the primary key value of the entity on which the action was done.
        /// </summary>
        public Guid ID
        {
            get
            {
                // The first read of any property loads all three members together through
                // GetMembers.
                if (! Loaded)
                    GetMembers();

                return m_ID;
            }
        }
        /// <summary>
        /// Gets the ID of the permission.
        /// </summary>
        public Guid IDPerm
        {
            get
            {
                if (! Loaded)
                    GetMembers();

                return m_IDPerm;
            }
        }
        /// <summary>
        /// Gets the ID of the role.
        /// </summary>
        public Guid IDRole
        {
            get
            {
                if (! Loaded)
                    GetMembers();

                return m_IDRole;
            }
        }


        #endregion
    }
}
