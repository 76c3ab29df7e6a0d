/*
 * Holds one project task user history record. RefreshMember converts the row's ID, IDProjectTask
 * and IDAuthorizationObject columns to Guids, and each getter runs the inherited GetMembers while
 * Loaded is false, then returns its field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    public class ProjectTaskUserHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectTask;
        private Guid m_IDAuthorizationObject;

        internal ProjectTaskUserHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // No column is checked for DBNull before conversion.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectTask = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectTask"]);
            m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);

        }

        public System.Guid ID
        {
            get
            {
                // First access loads through the base class; the other two getters do the same.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
        public System.Guid IDProjectTask
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDProjectTask;
            }
        }
        public System.Guid IDAuthorizationObject
        {
            get
            {
                if (Loaded == false)
                {
                    // Returns the Guid converted from the IDAuthorizationObject column.
                    GetMembers();
                }
                return m_IDAuthorizationObject;
            }
        }
    }
}
