/*
 * Holds one preferred-role history record as four Guid values that RefreshMember copies from a
 * DataRow's ID, IDProjectOrModel, IDAuthorizationObject and IDRole columns. Every getter calls the
 * inherited GetMembers while Loaded is false, then returns the stored field.
 */
using System;

namespace AlnoLix.Tree
{
    public class ApplicationPlanningPreferredRoleHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDRole;
        #region constructor
            internal ApplicationPlanningPreferredRoleHistory(DataObjectBase Parent) : base(Parent)
            {}
        #endregion //constructor
        /// <summary>
        /// Each column value passes through DWConvertion.ToGuid, and a column missing from the row
        /// makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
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
        public Guid IDProjectOrModel
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProjectOrModel;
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
        public Guid IDRole
        {
            get
            {
                // Without this call the getter could return the field's default before any row was
                // read.
                if (!Loaded)
                    GetMembers();
                return m_IDRole;
            }
        }
    }
}
