/*
 * Holds one history record of a preferred role, stored as four Guids: its own ID, a project or
 * model, an authorization object and a role. RefreshMember fills them from a data row, and every
 * property getter calls the inherited GetMembers while Loaded is false before returning its field.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.Tools;

    public class ReportingPreferredRoleHistory : HistoryBase
    {
        #region Fields (4) 

        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDRole;

        #endregion Fields 

        #region Constructors (1) 

        internal ReportingPreferredRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion Constructors 

        #region Methods (1) 

        // Protected Methods (1) 

        internal override void RefreshMember(DataRow dr)
        {
            // All four column names must be present in the row, or the DataRow indexer throws
            // ArgumentException partway through, leaving earlier fields already updated.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
        }

        #endregion Methods 

        #region Properties (4) 

        public Guid ID
        {
            get
            {
                // This load check is repeated in each getter, so any property can be the first one
                // read.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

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

        #endregion Properties 
    }
}
