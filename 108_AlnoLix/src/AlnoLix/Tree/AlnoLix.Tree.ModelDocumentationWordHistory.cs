/*
 * Holds a read-only snapshot of one documentation-word record as it stood at a point in history.
 * RefreshMember copies a DataRow into private fields. DBNull in the optional text columns becomes
 * null, and DBNull in the two optional reference columns becomes Guid.Empty. ID, IDModel and Name
 * are read without a DBNull check. Every public property is getter-only and calls GetMembers first
 * while Loaded is false, so values are fetched on the first read of any property and then served
 * from the fields.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.Tools;

    /// <summary>
    /// Contains the history member of ModelDocumentationWord at a point in time
    /// </summary>
    public class ModelDocumentationWordHistory : HistoryBase
    {
        /// <summary>
        /// Optional GUID fields below hold Guid.Empty, and optional strings hold null, when the
        /// history row had DBNull.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModel;
        private string m_Name;
        private string m_Description;
        private string m_DestinationFilename;
        private string m_Templatename;
        private string m_Columnsize;
        private string m_Header;
        private Guid m_IDProjectCommand;
        private Guid m_IDModelSQLList;

        /// <summary>
        /// Internal, so only code in this assembly creates history entries; the parent object is
        /// handed straight to HistoryBase.
        /// </summary>
        internal ModelDocumentationWordHistory(DataObjectBase Parent) : base(Parent) { }


        /// <summary>
        /// Maps one history row onto the fields by column name, and a column missing from the row
        /// makes the DataRow indexer throw. Name is cast directly, so a DBNull Name throws
        /// InvalidCastException instead of becoming null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Both identity GUIDs go through DWConvertion.ToGuid with no DBNull branch, unlike the
            // two optional references further down.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            if (!(dr["DestinationFilename"] is System.DBNull))
            {
                this.m_DestinationFilename = (string)dr["DestinationFilename"];
            }
            else
            {
                this.m_DestinationFilename = null;
            }
            if (!(dr["Templatename"] is System.DBNull))
            {
                this.m_Templatename = (string)dr["Templatename"];
            }
            else
            {
                this.m_Templatename = null;
            }
            if (!(dr["Columnsize"] is System.DBNull))
            {
                this.m_Columnsize = (string)dr["Columnsize"];
            }
            else
            {
                this.m_Columnsize = null;
            }
            if (!(dr["Header"] is System.DBNull))
            {
                this.m_Header = (string)dr["Header"];
            }
            else
            {
                this.m_Header = null;
            }
            // Guid.Empty is the "no reference" value for IDProjectCommand and IDModelSQLList, so
            // callers must compare with Guid.Empty rather than test for null.
            if (!(dr["IDProjectCommand"] is System.DBNull))
            {
                this.m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
            }
            else
            {
                this.m_IDProjectCommand = Guid.Empty;
            }
            if (!(dr["IDModelSQLList"] is System.DBNull))
            {
                this.m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
            }
            else
            {
                this.m_IDModelSQLList = Guid.Empty;
            }

        }

        /// <summary>
        /// Unique ID on model documentation level
        /// </summary>
        public Guid ID
        {
            get
            {
                // On the first read of any property, GetMembers fills the fields; once Loaded is
                // true, this and every other getter returns its field without another fetch.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_ID;
            }
        }
        
        public Guid IDModel
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_IDModel;
            }
        }
        
        public string Name
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_Name;
            }
        }
        
        public string Description
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_Description;
            }
        }
        
        /// <summary>
        /// Filename of the generated document
        /// </summary>
        public string DestinationFilename
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_DestinationFilename;
            }
        }
        
        /// <summary>
        /// Name of the template used to generate the document
        /// </summary>
        public string Templatename
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_Templatename;
            }
        }
        
        public string Columnsize
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_Columnsize;
            }
        }
        
        public string Header
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_Header;
            }
        }
        
        /// <summary>
        /// Reference to the command used to generate the document
        /// </summary>
        public Guid IDProjectCommand
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_IDProjectCommand;
            }
        }
        
        /// <summary>
        /// Reference to an optional sql querylist used to fill or populate the document
        /// </summary>
        public Guid IDModelSQLList
        {
            get
            {
                // Returns Guid.Empty when the history row held no SQL list reference.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return this.m_IDModelSQLList;
            }
        }
    }
}
