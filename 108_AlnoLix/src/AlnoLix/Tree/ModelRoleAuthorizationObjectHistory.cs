/*
 * Holds one history record that links a role to an authorization object as three Guid values read
 * from a DataRow. Each public getter calls the inherited GetMembers while Loaded is false and then
 * returns its field, so the values are only meaningful once the base class has loaded the record.
 */
#region Using Directives

using System;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ModelRoleAuthorizationObjectHistory
    /// </summary>
    public class ModelRoleAuthorizationObjectHistory : HistoryBase
    {
        #region Fields

        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDAuthorizationObject;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exclude></exclude>
        internal ModelRoleAuthorizationObjectHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region HistoryBase Overrides

        /// <summary>
        /// Copies the ID, IDRole and IDAuthorizationObject columns through DWConvertion.ToGuid. All
        /// three columns must exist in the row, or the DataRow indexer throws ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }

        #endregion

        #region Properties

        public Guid ID
        {
             get
            {
                // Loaded is checked on every read, so the first access to any of the three
                // properties may trigger the base-class load.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
            
        }

        public Guid IDRole
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDRole;
            }
            
        }

        public Guid IDAuthorizationObject
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDAuthorizationObject;
            }
            
        }
        #endregion
    }
}
