/*
 * Holds one permission history record as four Guid values that RefreshMember copies from a
 * DataRow's ID, IDPermission, IDAuthorizationObject and IDProjectOrModel columns. Each public
 * getter calls the inherited GetMembers while Loaded is false, then returns the stored field.
 */
using System;

namespace AlnoLix.Tree
{
    public class ApplicationBookingStoreUserPermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDPermission;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDProjectOrModel;
        #region constructor
            /// <summary>
            /// Internal, so only code in this assembly can create one; the parent is handed to the
            /// base class.
            /// </summary>
            internal ApplicationBookingStoreUserPermissionHistory(DataObjectBase Parent) : base(Parent)
            {}
        #endregion //constructor
        /// <summary>
        /// Columns are looked up by name, so a DataRow lacking any of the four makes the indexer
        /// throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
            m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
        }
        public Guid ID
        {
            get
            {
                // Until the members are loaded the field still holds its default value.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDPermission
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDPermission;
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
        public Guid IDProjectOrModel
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProjectOrModel;
            }
        }
    }
}
