/*
 * Holds one history row of a visual framework status bar item, copied field by field from a
 * DataRow in RefreshMember. Each property first calls the inherited GetMembers when Loaded is
 * false, then returns its stored field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// History entry of a visual framework status bar item.
    /// </summary>
    public class VisualFrameworkStatusBarItemHistory : HistoryBase
    {
        #region members ---------------------------------------------------
        private Guid m_ID;
        private Guid m_IDVisualFramework;
        private Guid m_IDStatuBarItemType;
        /// <summary>
        /// One DoubleValue instance is kept and updated in place, so a caller holding the
        /// ChildOrder object sees later refreshes.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        private Guid m_IDProjectSharedString;
        private string m_Name;
        #endregion

        internal VisualFrameworkStatusBarItemHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        //**************************************************************************
        /// <summary>
        /// refresh Members
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            //ID, IDVisualFramework, IDStatuBarItemType, ChildOrder, IDProjectSharedString 

            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
            m_IDStatuBarItemType = DWConvertion.ToGuid(dr["IDStatuBarItemType"]);

            // A null child order marks the kept value as null instead of replacing the object.
            if (dr["ChildOrder"] is System.DBNull == false)
            {
                m_ChildOrder.Value = System.Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                m_ChildOrder.SetNull();
            }

            if (dr["IDProjectSharedString"] is System.DBNull == false)
            {
                // A null shared string reference is stored as Guid.Empty.
                m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
            }
            else
            {
                m_IDProjectSharedString = System.Guid.Empty;
            }

            // Name is cast directly, so a DBNull in that column throws InvalidCastException.
            m_Name = (string)dr["Name"];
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
        public Guid IDVisualFramework
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDVisualFramework;
            }
        }
        public Guid IDStatuBarItemType
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDStatuBarItemType;
            }
        }
        public DoubleValue ChildOrder
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                // Returns the kept instance itself, so changes made through it alter this entry's
                // value.
                return m_ChildOrder;
            }
        }
        public Guid IDProjectSharedString
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProjectSharedString;
            }
        }
        public string Name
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
    }
}
