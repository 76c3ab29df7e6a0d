/*
 * Holds one history record of a project calculation. It carries IDs for the record, the project,
 * the project alias and an XML definition, plus the name, description, XML text, owner and old
 * name. RefreshMember copies these values from a DataRow. Each getter calls the inherited
 * GetMembers while Loaded is false, then returns its field.
 */
#region Using Directives

using System;
using System.Data;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ProjectCalculationHistory
    /// </summary>
    public class ProjectCalculationHistory : HistoryBase
    {
        #region Fields

        private Guid m_ID;
        private Guid m_IDProject;
        private Guid m_IDProjectAlias;
        private string m_Name;
        private string m_Description;
        private Guid m_IDXMLDefinition;
        private string m_XML;
        /// <summary>
        /// m_OwnerID is kept as a string, unlike the other ID fields, which are Guids.
        /// </summary>
        private string m_OwnerID;
        private string m_OldName;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exclude></exclude>
        internal ProjectCalculationHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region HistoryBase Overrides

        /// <summary>
        /// Reads every column by name, so each column used here must exist in the row, or the
        /// DataRow indexer throws ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_IDProjectAlias = DWConvertion.ToGuid(dr["IDProjectAlias"]);
            // Name is cast without a DBNull check, so the Name column must not be NULL. A NULL
            // value would make the cast throw InvalidCastException and abort the whole refresh.
            m_Name = (string)dr["Name"];
            if(!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            // A Guid cannot hold null, so a NULL IDXMLDefinition becomes Guid.Empty.
            if(!(dr["IDXMLDefinition"] is System.DBNull))
            {
                m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            }
            else
            {
                m_IDXMLDefinition = Guid.Empty;
            }
            // XML, OwnerID and OldName follow the same pattern as Description: a NULL column
            // becomes null, and any other value is cast to string.
            if(!(dr["XML"] is System.DBNull))
            {
                m_XML = (string)dr["XML"];
            }
            else
            {
                m_XML = null;
            }
            if(!(dr["OwnerID"] is System.DBNull))
            {
                m_OwnerID = (string)dr["OwnerID"];
            }
            else
            {
                m_OwnerID = null;
            }
            if(!(dr["OldName"] is System.DBNull))
            {
                m_OldName = (string)dr["OldName"];
            }
            else
            {
                m_OldName = null;
            }
        }

        #endregion

        #region Properties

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

        public Guid IDProject
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProject;
            }
            
        }

        public Guid IDProjectAlias
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProjectAlias;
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

        /// <summary>
        /// Returns Guid.Empty both when the column was NULL and when it held the empty Guid, and
        /// the two cases cannot be told apart here.
        /// </summary>
        public Guid IDXMLDefinition
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDXMLDefinition;
            }
            
        }

        public string XML
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_XML;
            }
            
        }

        public string OwnerID
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_OwnerID;
            }
            
        }

        public string OldName
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_OldName;
            }
            
        }
        #endregion
    }
}
