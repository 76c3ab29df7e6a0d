/*
 * Holds one history snapshot of a registered application: its ID, name, description and key.
 * RefreshMember copies these fields from a data row. Each property first calls the base's
 * GetMembers whenever Loaded is false, then returns its field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    public class RegisterredApplicationHistory : HistoryBase
    {



        #region variable declaration
        private System.Guid m_ID;
        private string m_Name;
        private string m_Description;
        private string m_Key;

        #endregion variable declaration

        #region constructors
        internal RegisterredApplicationHistory(DataObjectBase Parent) : base(Parent) { }
        #endregion constructors

        #region private functions
        /// <summary>
        /// ID goes through the tools Guid conversion and a DBNull Description becomes null. Name
        /// and Key are cast directly, so a DBNull in either column throws InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);

            m_Name = ((string)(dr["Name"]));

            if (!((dr["Description"] is System.DBNull)))
            {
                m_Description = ((string)(dr["Description"]));
            }
            else
            {
                m_Description = null;
            }

            m_Key = ((string)(dr["Key"]));

        }

        #endregion private functions

        #region dot properties
        public System.Guid ID
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_ID;
            }
        }

        public string Name
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_Description;
            }
        }

        public string Key
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_Key;
            }
        }



        #endregion dot properties
    }

}
