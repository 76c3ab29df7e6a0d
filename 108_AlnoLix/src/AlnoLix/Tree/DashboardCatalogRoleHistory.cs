/*
 * Read-only history record of a dashboard catalog role, holding two GUIDs, a name, an optional
 * description and an optional child order. RefreshMember fills all five fields from one DataRow,
 * and every getter calls GetMembers while Loaded is false before returning its field.
 */
using System;
using System.Data;

using AlnoLix.Tools;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    #region History
    public class DashboardCatalogRoleHistory : HistoryBase
    {
        #region Membervariables
        private System.Guid m_ID;   // PRIMARY KEY
        private System.Guid m_IDProjectOrModel;   // PRIMARY KEY
        private System.String m_Name;
        private System.String m_Description;
        /// <summary>
        /// Starts as a DoubleValue holding the default value; RefreshMember later either sets Value
        /// or calls SetNull, so a database NULL stays distinct from a number.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        #endregion Membervariables


        internal DashboardCatalogRoleHistory(DataObjectBase Parent) : base(Parent)
        {}

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // Name is cast straight to string with no DBNull check, so the row must hold a
            // non-null Name or the cast throws InvalidCastException.
            m_Name = (string)(dr["Name"]);
            // Description is optional: a DBNull column becomes a null string instead of failing
            // the cast.
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)(dr["Description"]);
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["ChildOrder"] is System.DBNull))
            {
                m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                m_ChildOrder.SetNull();
            }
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

        public String Name
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Name;
            }
        }

        public String Description
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Description;
            }
        }

        public  DoubleValue ChildOrder
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ChildOrder;
            }
        }
    }

    #endregion History
}
