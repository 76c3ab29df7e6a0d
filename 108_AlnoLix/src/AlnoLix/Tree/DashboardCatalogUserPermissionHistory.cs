using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DashboardCatalogUserPermission history class
    /// </summary>
    public class DashboardCatalogUserPermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDPermission;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDProjectOrModel;

        /// <summary>
        /// DashboardCatalogUserPermissionHistory Constructor
        /// </summary>
        /// <param name="Parent">The owner of this history object</param>
        internal DashboardCatalogUserPermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Each history row loads its three foreign keys as stored. None is resolved to its object,
        /// so a key that points at a deleted record still loads.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Primary key
            m_ID = DWConvertion.ToGuid(dr["ID"]);

            // Foreign keys
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
        }

        /// <summary>
        /// Gets the ID property as GUID type
        /// </summary>
        public Guid ID
        {
            get
            {
                // The first read of any property loads the whole row. Later reads return the
                // cached fields without going to storage.
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
        /// <summary>
        /// Gets the IDPermission property as GUID type
        /// </summary>
        public Guid IDPermission
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_IDPermission;
            }
        }
        /// <summary>
        /// Gets the IDAuthorizationObject property as GUID type
        /// </summary>
        public Guid IDAuthorizationObject
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_IDAuthorizationObject;
            }
        }
        /// <summary>
        /// Gets the IDProjectOrModel property as GUID type
        /// </summary>
        public Guid IDProjectOrModel
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_IDProjectOrModel;
            }
        }
    }
}
