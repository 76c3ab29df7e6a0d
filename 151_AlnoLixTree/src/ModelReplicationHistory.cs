using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Read-only snapshot of one past version of a replication, loaded lazily from its history row.
    /// </summary>
    public class ModelReplicationHistory: HistoryBase
    {
        /// <summary>This is a key property (Primary key for the table.)</summary>
        private Guid m_ID;
        /// <summary>Foreign key to Model (this is a FK in the Model table too)</summary>
        private Guid m_IDModel;
        /// <summary>Name is unique in the Replication table</summary>
        private string m_Name;
        /// <summary>Description of the Replication</summary>
        private string m_Description;
        /// <summary>Replication may come from external Parameter file.(e.g., ac34_100rep.par)</summary>
        private bool m_UseExternalFile;
        /// <summary>Name of the external the Replication Parameter file.(e.g., ac34_100rep.par)</summary>
        private string m_ExternalFilename;
        /// <summary>Foreign key to the variable set indicating the last set in use.</summary>
        private Guid m_IDLastReplicationVariableSet;
        private string m_LastVariableInit;
        private string m_LastParmeterFilename;
        
        internal ModelReplicationHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        
        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDModel and Name are read without a null check, so a null in any of them throws.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            m_Name = (string)(dr["Name"]);
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)(dr["Description"]);
            }
            else
            {
                m_Description = null;
            }
            // Read without a null check, unlike the file name that follows it, so a null flag in
            // the row fails here.
            m_UseExternalFile = DWConvertion.ToBoolean(dr["UseExternalFile"]);
            // The file name may be null even when UseExternalFile is true; nothing here checks
            // that the two agree.
            if (!(dr["ExternalFilename"] is DBNull))
            {
                m_ExternalFilename = (string)(dr["ExternalFilename"]);
            }
            else
            {
                m_ExternalFilename = null;
            }
            // Guid.Empty means no variable set was recorded as last in use.
            if (!(dr["IDLastReplicationVariableSet"] is DBNull))
            {
                m_IDLastReplicationVariableSet = DWConvertion.ToGuid(dr["IDLastReplicationVariableSet"]);
            }
            else
            {
                m_IDLastReplicationVariableSet = System.Guid.Empty;
            }
            if (!(dr["LastVariableInit"] is DBNull))
            {
                m_LastVariableInit = (string)(dr["LastVariableInit"]);
            }
            else
            {
                m_LastVariableInit = null;
            }
            // The column name is spelled this way in the data; it must match the row exactly or
            // the lookup throws.
            if (!(dr["LastParmeterFilename"] is DBNull))
            {
                m_LastParmeterFilename = (string)(dr["LastParmeterFilename"]);
            }
            else
            {
                m_LastParmeterFilename = null;
            }
        }
        
        /// <summary>This is a key property (Primary key for the table.)</summary>
        public Guid ID
        {
            get
            {
                // The first access of any property loads the whole row, so the other fields come
                // back already filled.
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }
        
        /// <summary>Foreign key to Model (this is a FK in the Model table too)</summary>
        public Guid IDModel
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_IDModel;
            }
        }
        /// <summary>Name is unique in the Replication table</summary>
        public string Name
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_Name;
            }
        }
        /// <summary>Description of the Replication</summary>
        public string Description
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_Description;
            }
        }
        /// <summary>Replication may come from external Parameter file.(e.g., ac34_100rep.par)</summary>
        public bool UseExternalFile
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_UseExternalFile;
            }
        }
        /// <summary>Name of the external the Replication Parameter file.(e.g., ac34_100rep.par)</summary>
        public string ExternalFilename
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_ExternalFilename;
            }
        }
        /// <summary>Foreign key to the variable set indicating the last set in use.</summary>
        public Guid IDLastReplicationVariableSet
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_IDLastReplicationVariableSet;
            }
        }
        public string LastVariableInit
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_LastVariableInit;
            }
        }
        public string LastParmeterFilename
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_LastParmeterFilename;
            }
        }
    }

}
