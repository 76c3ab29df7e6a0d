/*
 * Holds one history snapshot of a record: two Guid keys, a name, an optional description, a
 * boolean flag and an optional external file name. RefreshMember copies one DataRow into the
 * private fields and maps DBNull text columns to null. Every public getter calls the inherited
 * GetMembers while Loaded is false before returning its field. No setters exist, so RefreshMember
 * is the only place these values change.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ModelReplicationVariableSetHistory : HistoryBase
    {
        #region Declarations
        //Root and Parent are in base Object and not visible here
        #region Private

        private Guid m_ID;

        private Guid m_IDModel;

        private String m_Name;

        private String m_Description;

        private Boolean m_UseExternalFile;

        private String m_ExternalFilename;

        #endregion Private
        #endregion Declarations

        #region Constructor
        /// <summary>
        /// Constructor ModelReplicationVariableSetHistory
        /// </summary>
        /// <param name="Parent"></param>
        internal ModelReplicationVariableSetHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion

        #region Refresh - Called by Collection Class
        /// <summary>
        /// Refreshes key properties of Object from DataRow - Called by Collection Initialize
        /// </summary>
        /// <param name="dr">DataBase DataRow with initialized values</param>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            // Name has no DBNull guard, so the row must hold a string in this column or the cast
            // throws InvalidCastException.
            m_Name = (String)dr["Name"];
            if ((dr["Description"] is DBNull))
            {
                // Description, like ExternalFilename below, comes back as null, not an empty
                // string, when the column is DBNull.
                m_Description = null;
            }
            else
            {
                m_Description = (String)dr["Description"];
            }
            // UseExternalFile goes through DWConvertion.ToBoolean with no DBNull branch here, so
            // any null handling for this column rests on that helper.
            m_UseExternalFile = DWConvertion.ToBoolean(dr["UseExternalFile"]);
            // ExternalFilename is read on its own. Nothing here ties a null filename to a false
            // UseExternalFile, so a row may give true with a null name, and callers should check
            // both.
            if ((dr["ExternalFilename"] is DBNull))
            {
                m_ExternalFilename = null;
            }
            else
            {
                m_ExternalFilename = (String)dr["ExternalFilename"];
            }
        }
        #endregion Refresh - Called by Collection Class

        #region Public Access
        /// <summary>
        /// Key - Identifier and DataBase Reference
        /// </summary>
        public Guid ID
        {
            get
            {
                // Loading is deferred to the first read: while Loaded is false the getter calls
                // the inherited GetMembers, so touching any property can start that call.
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }

        /// <summary>
        /// Key - Identifier and DataBase Reference
        /// </summary>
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

        /// <summary>
        /// Name
        /// </summary>
        public String Name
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

        /// <summary>
        /// Description
        /// </summary>
        public String Description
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

        /// <summary>
        /// UseExternalFile
        /// </summary>
        public Boolean UseExternalFile
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_UseExternalFile;
            }
        }

        /// <summary>
        /// ExternalFilename
        /// </summary>
        public String ExternalFilename
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_ExternalFilename;
            }
        }
        #endregion Public Access
    }
}
