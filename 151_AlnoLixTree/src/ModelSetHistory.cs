/*
 * A read-only snapshot of one model set from its history: RefreshMember copies a DataRow into
 * private fields, mapping DBNull in the nullable columns to null for strings and Guid.Empty for
 * IDs. Every public getter first checks Loaded and calls GetMembers while it is false, then
 * returns its field. The class has no setters and writes nothing back.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
	public class ModelSetHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDModelDimension;
        private string m_Name;
        private string m_Description;
        private bool m_UseSQLList;
        private Guid m_IDModelSQLList;
        private int m_Ordinal;
        private bool m_UseOffline;
        private bool m_FlatEntry;
        private bool m_IsNavigation;
        private bool m_IsRecursive;
        private string m_RecursiveMember;

        #region Constructor

        internal ModelSetHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region Methods

        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDModelDimension, Name, UseSQLList, Ordinal and the other flags are read without
            // a DBNull check, so those columns must hold values; casting DBNull to string or
            // converting it to Int32 throws InvalidCastException.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            m_UseSQLList = DWConvertion.ToBoolean(dr["UseSQLList"]);
            // Only IDModelSQLList, Description and RecursiveMember may be DBNull here.
            if (!(dr["IDModelSQLList"] is DBNull))
            {
                m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
            }
            else
            {
                m_IDModelSQLList = Guid.Empty;
            }
            // Convert.ToInt32 accepts other numeric column types and rounds halves to even, so a
            // stored 2.5 becomes 2 and 3.5 becomes 4; values outside the Int32 range throw
            // OverflowException.
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
            m_UseOffline = DWConvertion.ToBoolean(dr["UseOffline"]);
            m_FlatEntry = DWConvertion.ToBoolean(dr["FlatEntry"]);
            m_IsNavigation = DWConvertion.ToBoolean(dr["IsNavigation"]);
            m_IsRecursive = DWConvertion.ToBoolean(dr["IsRecursive"]);
            if (!(dr["RecursiveMember"] is DBNull))
            {
                m_RecursiveMember = (string)dr["RecursiveMember"];
            }
            else
            {
                m_RecursiveMember = null;
            }
        }

        #endregion

        #region Public_properties

        public Guid ID
        {
            get
            {
                // As long as Loaded stays false, each getter read calls GetMembers again; until
                // the fields are filled they hold Guid.Empty, null, false or 0.
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }
        public Guid IDModelDimension
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDModelDimension;
            }
        }
        public string Name
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Description;
            }
        }
        public bool UseSQLList
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_UseSQLList;
            }
        }
        public Guid IDModelSQLList
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDModelSQLList;
            }
        }
        public int Ordinal
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Ordinal;
            }
        }
        public bool UseOffline
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_UseOffline;
            }
        }
        public bool FlatEntry
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_FlatEntry;
            }
        }
        public bool IsNavigation
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IsNavigation;
            }
        }
        public bool IsRecursive
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IsRecursive;
            }
        }
        public string RecursiveMember
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_RecursiveMember;
            }
        }

        #endregion
    }
}
