/*
 * Holds one saved version of a reporting POV setting. It keeps links to a tree item, POV, project
 * list, variable, layout and shared name string, plus string values, three flags and two optional
 * integers. RefreshMember maps a history row into the fields. Each getter calls the base
 * GetMembers first while Loaded is false, so nothing is read before the first property access.
 * Nullable columns map to null strings, Guid.Empty or a null IntValue, so callers test for those
 * rather than for DBNull.
 */
using System;
using System.Collections.Generic;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingPOVSettingHistory : HistoryBase
    {
        Guid m_ID;
        string m_Name;
        Guid m_IDReportingTreeItem;
        Guid m_IDReportingPOV;
        Guid m_IDProjectList;
        Guid m_IDProjectVariable;
        Guid m_IDReportingPOVLayout;
        Guid m_IDProjectNameSharedString;
        string m_AliasValue;
        string m_Value;
        string m_List;
        string m_ListValue;
        bool m_IsEmpty;
        bool m_IsListEmpty;
        bool m_IsHidden;
        /// <summary>
        /// Both integers start as IntValue.DefaultValue with false as the second argument;
        /// RefreshMember then sets or nulls them.
        /// </summary>
        IntValue m_FormatType = new IntValue(IntValue.DefaultValue, false);
        IntValue m_ListType = new IntValue(IntValue.DefaultValue, false);

        internal ReportingPOVSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // ID, IDReportingTreeItem and IDReportingPOV are converted without a DBNull test. The
            // other four GUID columns map DBNull to Guid.Empty, so afterwards an absent link and
            // an empty GUID look the same.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            if (!(dr["Name"] is DBNull)) 
                m_Name = (string)dr["Name"];
            else 
                m_Name = null;

            m_IDReportingTreeItem = DWConvertion.ToGuid(dr["IDReportingTreeItem"]);
            m_IDReportingPOV = DWConvertion.ToGuid(dr["IDReportingPOV"]);
            if (!(dr["IDProjectList"] is DBNull)) 
                m_IDProjectList = DWConvertion.ToGuid(dr["IDProjectList"]);
            else 
                m_IDProjectList = Guid.Empty;

            if (!(dr["IDProjectVariable"] is DBNull)) 
                m_IDProjectVariable = DWConvertion.ToGuid(dr["IDProjectVariable"]);
            else 
                m_IDProjectVariable = Guid.Empty;

            if (!(dr["IDReportingPOVLayout"] is DBNull)) 
                m_IDReportingPOVLayout = DWConvertion.ToGuid(dr["IDReportingPOVLayout"]);
            else 
                m_IDReportingPOVLayout = Guid.Empty;

            if (!(dr["IDProjectNameSharedString"] is DBNull)) 
                m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
            else 
                m_IDProjectNameSharedString = Guid.Empty;

            // AliasValue, Value, List and ListValue each become null on DBNull, which keeps a
            // missing value apart from an empty string.
            if (!(dr["AliasValue"] is DBNull)) 
                m_AliasValue = (string)dr["AliasValue"];
            else 
                m_AliasValue = null;

            if (!(dr["Value"] is DBNull)) 
                m_Value = (string)dr["Value"];
            else 
                m_Value = null;

            if (!(dr["List"] is DBNull)) 
                m_List = (string)dr["List"];
            else 
                m_List = null;

            if (!(dr["ListValue"] is DBNull)) 
                m_ListValue = (string)dr["ListValue"];
            else 
                m_ListValue = null;

            // The three flags go straight through DWConvertion.ToBoolean, with no DBNull branch
            // here.
            m_IsEmpty = DWConvertion.ToBoolean(dr["IsEmpty"]);
            m_IsListEmpty = DWConvertion.ToBoolean(dr["IsListEmpty"]);
            m_IsHidden = DWConvertion.ToBoolean(dr["IsHidden"]);
            // A stored number is converted with Convert.ToInt32, so a stored 3 sets Value to 3.
            // DBNull calls SetNull instead, so a missing value stays distinct from any number,
            // including 0.
            if (!(dr["FormatType"] is DBNull)) 
                m_FormatType.Value = Convert.ToInt32(dr["FormatType"]);
            else
                m_FormatType.SetNull();
            if (!(dr["ListType"] is DBNull))
                m_ListType.Value = Convert.ToInt32(dr["ListType"]);
            else
                m_ListType.SetNull();
        }

        // get as properties
        public Guid ID
        {
            get
            {
                // Each getter repeats this check, so GetMembers is called as long as Loaded stays
                // false; after that the field is returned directly.
                if (!base.Loaded) 
                    GetMembers();

                return m_ID;
            }
        }
    
        public string Name
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_Name;
            }
        }
    
        public Guid IDReportingTreeItem
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDReportingTreeItem;
            }
        }
    
        public Guid IDReportingPOV
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDReportingPOV;
            }
        }
    
        public Guid IDProjectList
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDProjectList;
            }
        }
    
        public Guid IDProjectVariable
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDProjectVariable;
            }
        }
    
        public Guid IDReportingPOVLayout
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDReportingPOVLayout;
            }
        }
    
        public Guid IDProjectNameSharedString
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDProjectNameSharedString;
            }
        }
    
        public string AliasValue
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_AliasValue;
            }
        }
    
        public string Value
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_Value;
            }
        }
    
        public string List
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_List;
            }
        }
    
        public string ListValue
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_ListValue;
            }
        }
    
        public bool IsEmpty
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IsEmpty;
            }
        }
    
        public bool IsListEmpty
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IsListEmpty;
            }
        }
    
        public bool IsHidden
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IsHidden;
            }
        }
    
        /// <summary>
        /// Returns the IntValue field rather than a plain int, so callers can tell a null format
        /// type from a stored number.
        /// </summary>
        public IntValue FormatType
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_FormatType;
            }
        }
    
        public IntValue ListType
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_ListType;
            }
        }
    }
}
