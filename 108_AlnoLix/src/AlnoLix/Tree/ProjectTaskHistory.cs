/*
 * Holds one history row of a project task as read-only values. RefreshMember copies a DataRow's
 * columns into private fields, and each public getter calls GetMembers first whenever Loaded is
 * false, then returns its field. Nullable columns become null, Guid.Empty or a nulled IntValue, so
 * callers test for those markers instead of DBNull.
 */
using System;
using System.ComponentModel;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.CompilerServices;
using ZalneZa.TreeLib.Database;

namespace AlnoLix.Tree
{
    /// <summary> An object representing the history data for an object.</summary>
    /// <CreateDate>08-10-2018</CreateDate>
    public class ProjectTaskHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDProject;

        private string m_Name;
        private string m_Description;
        private DateTime m_Starttime;
        /// <summary>
        /// Periodical is created once here; RefreshMember then sets or nulls its value in place,
        /// and this class never assigns a new instance to the field.
        /// </summary>
        private IntValue m_Periodical = new IntValue(IntValue.DefaultValue, false);
        private string m_DayOfWeek;
        private string m_XML;
        private System.Guid m_IDXMLDefinition;

        internal ProjectTaskHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDProject, Name and Starttime are read without a DBNull test, so these columns
            // must hold values; the direct casts on Name and Starttime throw InvalidCastException
            // if a row carries DBNull there.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
                m_Description = (string)dr["Description"]; else m_Description = null;
            m_Starttime = (System.DateTime)dr["Starttime"];
            // Convert.ToInt32 accepts any numeric column type, so a stored long 7 becomes 7, but a
            // value beyond the Int32 range throws OverflowException.
            if (!(dr["Periodical"] is System.DBNull))
                m_Periodical.Value = System.Convert.ToInt32(dr["Periodical"]); else m_Periodical.SetNull();
            if (!(dr["DayOfWeek"] is System.DBNull))
                m_DayOfWeek = (string)dr["DayOfWeek"]; else m_DayOfWeek = null;
            if (!(dr["XML"] is System.DBNull))
                m_XML = (string)dr["XML"]; else m_XML = null;
            // A null XML definition column is stored as Guid.Empty, so callers cannot tell it
            // apart from a stored empty Guid.
            if (!(dr["IDXMLDefinition"] is System.DBNull))
                m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]); else m_IDXMLDefinition = System.Guid.Empty;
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

        public Guid IDProject
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProject;
            }
        }

        public string Name
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Description;
            }
        }

        public DateTime Starttime
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Starttime;
            }
        }

        /// <summary>
        /// A null Periodical column is reported through the IntValue's own null state, set by
        /// SetNull, and not by a null return.
        /// </summary>
        public IntValue Periodical
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Periodical;
            }
        }

        public string DayOfWeek
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_DayOfWeek;
            }
        }

        public string XML
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_XML;
            }
        }

        public Guid IDXMLDefinition
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDXMLDefinition;
            }
        }
    }
}
