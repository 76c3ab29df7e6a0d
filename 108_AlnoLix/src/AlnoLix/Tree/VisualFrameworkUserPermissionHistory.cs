/*
 * Read-only history record of a visual framework user permission, carrying four GUIDs: the entry
 * ID, a permission, an authorization object and a project or model. RefreshMember copies them from
 * one DataRow by column name, and each getter calls GetMembers while Loaded is false before
 * returning its field.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tools.DB;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Caching;
using AlnoLix.ServerAPI.ObjTypes;

namespace AlnoLix.Tree
{
    #region History
    public class VisualFrameworkUserPermissionHistory : HistoryBase
    {
        #region Membervariables
        private System.Guid m_ID;   // PRIMARY KEY
        private System.Guid m_IDPermission;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDProjectOrModel;
        #endregion Membervariables


        internal VisualFrameworkUserPermissionHistory(DataObjectBase Parent) : base(Parent)
        {}

        /// <summary>
        /// No DBNull checks are made here; each of the four columns goes through
        /// DWConvertion.ToGuid as it stands.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
        }


        public Guid ID
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDPermission;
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

        /// <summary>
        /// Same pattern as the other getters: reading any property while Loaded is false triggers
        /// GetMembers, not only this one.
        /// </summary>
        public Guid IDProjectOrModel
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProjectOrModel;
            }
        }
    }

    #endregion History
}
