/*
 * Holds one read-only history record of a model user permission as four GUIDs: the record ID, the
 * permission, the authorization object, and the project or model. RefreshMember copies them from a
 * DataRow through DWConvertion.ToGuid. Each getter calls GetMembers first while Loaded is false,
 * so the fields are filled on the first read.
 */
using System;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Environment;

namespace AlnoLix.Tree
{
	public class ModelUserPermissionHistory : HistoryBase
	{
        private System.Guid m_ID;
        private System.Guid m_IDPermission;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDProjectOrModel;

        /// <summary>
        /// Konstruktor
        /// </summary>
		internal ModelUserPermissionHistory (DataObjectBase Parent) : base (Parent)
		{
		}

        /// <summary>
        /// This is the only place the four fields are assigned, so they remain Guid.Empty until a
        /// row has been applied.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
        }

        public System.Guid ID
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_ID;
            }
        }

        public System.Guid IDPermission
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDPermission;
            }
        }
        
        public System.Guid IDAuthorizationObject
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDAuthorizationObject;
            }
        }
        
        public System.Guid IDProjectOrModel
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDProjectOrModel;
            }
        }

    }
}
