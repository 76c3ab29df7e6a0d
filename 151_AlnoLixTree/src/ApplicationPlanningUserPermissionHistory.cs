/*
 * Holds one history snapshot with four Guid values: ID, IDPermission, IDAuthorizationObject and
 * IDProjectOrModel. RefreshMember fills them from a DataRow. Each getter calls the inherited
 * GetMembers while the base Loaded flag is false, so nothing is fetched until the first read.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.Tools;

    public class ApplicationPlanningUserPermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;
        private Guid m_IDProjectOrModel;

        internal ApplicationPlanningUserPermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Converts the four columns with DWConvertion.ToGuid. The row must contain every one of
        /// these column names, since the DataRow indexer throws ArgumentException for an unknown
        /// column.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
        }

        public Guid ID
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDAuthorizationObject
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDAuthorizationObject;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDPermission;
            }
        }

        public Guid IDProjectOrModel
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDProjectOrModel;
            }
        }
    }
}
