/*
 * Holds one historical record of a database provider data type in read-only fields filled from a
 * DataRow. RefreshMember copies the row's columns into the private fields, converting the two ID
 * columns to Guid and the width and precision to int. Each property getter calls GetMembers when
 * Loaded is false and only then returns its field.
 */
using System;
using System.Data;
using System.Data.OleDb;
using AlnoLix.Tools;
using AlnoLix.ServerConnect;

namespace AlnoLix.Tree
{
    public class DatabaseProviderDataTypeHistory: HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDDatabaseProvider;
        private string m_Name;
        private string m_Description;
        private string m_NativeTypeName;
        private int m_DefaultWidth;
        private int m_DefaultPrecision;
        private string m_SQLDefinition;

        internal DatabaseProviderDataTypeHistory(DataObjectBase Parent): base(Parent){}

        /// <summary>
        /// Name, NativeTypeName and SQLDefinition are cast straight to string, so those columns
        /// must not be DBNull or the cast throws; Description alone maps DBNull to null.
        /// DefaultWidth and DefaultPrecision go through Convert.ToInt32, which also throws on
        /// DBNull, while a stored 12 arrives as the int 12.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDDatabaseProvider = DWConvertion.ToGuid(dr["IDDatabaseProvider"]);
            m_Name=(string)dr["Name"];
            if(!(dr["Description"] is System.DBNull)) m_Description=(string)dr["Description"]; else m_Description=null; 
            m_NativeTypeName=(string)dr["NativeTypeName"];
            m_DefaultWidth=Convert.ToInt32(dr["DefaultWidth"]);
            m_DefaultPrecision=Convert.ToInt32(dr["DefaultPrecision"]);
            m_SQLDefinition=(string)dr["SQLDefinition"];
        }
        public Guid ID
        { 
            get 
            {
                // Every getter in this class repeats this check, so no property returns its field
                // for an unloaded record before GetMembers has been called.
                if (!this.Loaded)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDDatabaseProvider
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_IDDatabaseProvider;
            }
        }
        public string Name
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_Name;
            }
        }
        public string Description
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_Description;
            }
        }
        public string NativeTypeName
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_NativeTypeName;
            }
        }
        public int DefaultWidth
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_DefaultWidth;
            }
        }
        public int DefaultPrecision
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_DefaultPrecision;
            }
        }
        public string SQLDefinition
        { 
            get 
            {
                if (!this.Loaded)
                    GetMembers();
                return m_SQLDefinition;
            }
        }
    }
}
