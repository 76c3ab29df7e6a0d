/*
 * Holds one historical snapshot of a model attribute, copied from a DataRow by RefreshMember. ID
 * and IDModel go through DWConvertion.ToGuid, and the two flags go through ToBoolean. Description,
 * DefaultValue and Length take a null state when their column holds DBNull. Each public getter
 * first calls GetMembers whenever Loaded is false, then returns the stored field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ModelAttributeHistory : HistoryBase
    {
        Guid m_ID;
        Guid m_IDModel;
        string m_Name;
        string m_Description;
        string m_DefaultValue;
        bool m_OnlyOffline;
        bool m_IsNumeric;
        /// <summary>
        /// One IntValue is created per history, and RefreshMember sets or clears it in place rather
        /// than replacing it.
        /// </summary>
        IntValue m_Length = new IntValue(IntValue.DefaultValue, false);
        internal ModelAttributeHistory(DataObjectBase Parent):base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModel"]);
            // A direct cast, so a DBNull name throws InvalidCastException, unlike the nullable
            // columns below.
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["DefaultValue"] is DBNull))
            {
                m_DefaultValue = (string)dr["DefaultValue"];
            }
            else
            {
                m_DefaultValue = null;
            }
            m_OnlyOffline = AlnoLix.Tools.DWConvertion.ToBoolean(dr["OnlyOffline"]);
            m_IsNumeric = AlnoLix.Tools.DWConvertion.ToBoolean(dr["IsNumeric"]);
            if (!(dr["Length"] is DBNull))
            {
                // Convert.ToInt32 accepts any numeric column type and throws OverflowException for
                // values outside the Int32 range.
                this.m_Length.Value = Convert.ToInt32(dr["Length"]);
            }
            else
            {
                // A DBNull length clears the existing IntValue instead of leaving a stale value
                // from an earlier row.
                m_Length.SetNull();
            }
        }
        public Guid ID
        {
            get
            {
                // Same pattern in every getter: if the history is not yet loaded, GetMembers runs
                // before the field is read.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
        public Guid IDModel
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDModel;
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
        public string Description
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
        public string DefaultValue
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_DefaultValue;
            }
        }
        public bool OnlyOffline
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_OnlyOffline;
            }
        }
        public bool IsNumeric
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IsNumeric;
            }
        }
        public IntValue Length
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Length;
            }
        }
    }
}
