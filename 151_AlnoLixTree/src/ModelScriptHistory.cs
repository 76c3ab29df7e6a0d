/*
 * Holds a read-only record of a model script's columns, which RefreshMember copies from a DataRow
 * into private fields. Each public property checks Loaded and calls GetMembers when it is false,
 * then returns its field. No property has a setter, so the fields change only through
 * RefreshMember.
 */
namespace AlnoLix.Tree
{
    #region Using Directives
    using AlnoLix.Resource;

    using System;
    #endregion // Using Directives

    public class ModelScriptHistory : HistoryBase
    {

        #region Private member variables
        private Guid m_ID;
        private Guid m_IDModel;
        private string m_Name;
        private string m_Description;
        private string m_Script;
        private bool m_IsSubMain;
        #endregion // Private member variables

        #region Constructor
        internal ModelScriptHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion // Constructor

        /// <summary>
        /// The ID and IDModel columns go through DWConvertion.ToGuid. Name is cast straight to
        /// string with no DBNull check, so a null Name column makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModel"]);
            m_Name = (string)dr["Name"];

            // Description and Script may be DBNull in the row, and both become a C# null here, so
            // callers of those properties must accept null strings.
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }

            if (!(dr["Script"] is System.DBNull))
            {
                m_Script = (string)dr["Script"];
            }
            else
            {
                m_Script = null;
            }

            // IsSubMain is converted by DWConvertion.ToBoolean rather than cast, so the column
            // does not have to hold a bool.
            m_IsSubMain = AlnoLix.Tools.DWConvertion.ToBoolean(dr["IsSubMain"]);

        }

        #region Public properties

        /// <summary>
        /// Every getter below follows the same pattern: it calls GetMembers first only while Loaded
        /// is false, so reading any property is enough to trigger it.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_ID;
            }
        }

        public Guid IDModel
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_IDModel;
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

                return m_Name;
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

                return m_Description;
            }
        }

        public string Script
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_Script;
            }
        }

        public bool IsSubMain
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_IsSubMain;
            }
        }
        #endregion
    }
}
