/*
 * Holds one historical version of a project list row and exposes its columns as read-only
 * properties. RefreshMember copies a DataRow into private fields. Text and byte columns holding
 * DBNull become null, and optional Guid columns holding DBNull become Guid.Empty. Every column
 * property checks base.Loaded and, while it is false, calls base.GetMembers before returning its
 * field, so nothing is fetched at construction. Properties works differently: each read builds a
 * separate PropertiesHistory from the base's root, parent and StampVersion.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using System;
    using System.Data;

    public class ProjectListHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectListType;
        private Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private bool m_IsGlobal;
        private byte[] m_Stream;
        private string m_XML;
        /// <summary>
        /// The optional Guid columns (this one, m_IDXMLObjectDefinition, m_IDStringHierarchy and
        /// m_IDProjectContent) hold Guid.Empty when the column is DBNull, so a missing value cannot
        /// be told apart from a stored empty Guid.
        /// </summary>
        private Guid m_IDXMLDefinition;
        private string m_XMLObjectRef;
        private Guid m_IDXMLObjectDefinition;
        private string m_OwnerID;
        private string m_OldName;
        private Guid m_IDStringHierarchy;
        private Guid m_IDProjectContent;
        private int m_ProjectContentState;

        /// <summary>
        /// The parent is handed to HistoryBase and no column is read here, so every field keeps its
        /// default until RefreshMember runs.
        /// </summary>
        internal ProjectListHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Copies one row into the fields in column order. The row must carry every column named
        /// below, or the DataRow indexer throws ArgumentException. ID, IDProjectListType,
        /// IDProject, Name, IsGlobal and ProjectContentState are read with no DBNull check. A
        /// DBNull in Name or ProjectContentState makes the cast or Convert.ToInt32 throw
        /// InvalidCastException, and by then the fields before it are already overwritten.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProjectListType = DWConvertion.ToGuid(dr["IDProjectListType"]);
            this.m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            this.m_Name = (string) dr["Name"];
            // Each nullable column follows this pattern. DBNull is written explicitly as null, or
            // as Guid.Empty for Guid columns, so a value left from an earlier refresh never
            // lingers.
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string) dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            this.m_IsGlobal = DWConvertion.ToBoolean(dr["IsGlobal"]);
            if (!(dr["Stream"] is DBNull))
            {
                this.m_Stream = (byte[]) dr["Stream"];
            }
            else
            {
                this.m_Stream = null;
            }
            if (!(dr["XML"] is DBNull))
            {
                this.m_XML = (string) dr["XML"];
            }
            else
            {
                this.m_XML = null;
            }
            if (!(dr["IDXMLDefinition"] is DBNull))
            {
                this.m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            }
            else
            {
                this.m_IDXMLDefinition = Guid.Empty;
            }
            if (!(dr["XMLObjectRef"] is DBNull))
            {
                this.m_XMLObjectRef = (string) dr["XMLObjectRef"];
            }
            else
            {
                this.m_XMLObjectRef = null;
            }
            if (!(dr["IDXMLObjectDefinition"] is DBNull))
            {
                this.m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr["IDXMLObjectDefinition"]);
            }
            else
            {
                this.m_IDXMLObjectDefinition = Guid.Empty;
            }
            if (!(dr["OwnerID"] is DBNull))
            {
                this.m_OwnerID = (string) dr["OwnerID"];
            }
            else
            {
                this.m_OwnerID = null;
            }
            if (!(dr["OldName"] is DBNull))
            {
                this.m_OldName = (string) dr["OldName"];
            }
            else
            {
                this.m_OldName = null;
            }
            if (!(dr["IDStringHierarchy"] is DBNull))
            {
                this.m_IDStringHierarchy = DWConvertion.ToGuid(dr["IDStringHierarchy"]);
            }
            else
            {
                this.m_IDStringHierarchy = Guid.Empty;
            }
            if (!(dr["IDProjectContent"] is DBNull))
            {
                this.m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
            }
            else
            {
                this.m_IDProjectContent = Guid.Empty;
            }
            // Convert.ToInt32 accepts any numeric or numeric-string value, e.g. a long 3 or the
            // string "3" both give 3. No range check is made.
            this.m_ProjectContentState = Convert.ToInt32(dr["ProjectContentState"]);
        }

        /// <summary>
        /// Lazy-load pattern shared by every column property. While base.Loaded is false, the
        /// getter calls base.GetMembers before returning the field. Once Loaded is true, reads are
        /// plain field returns, so the first read may trigger data access.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDProjectListType
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDProjectListType;
            }
        }

        public Guid IDProject
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDProject;
            }
        }

        public string Name
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_Description;
            }
        }

        public bool IsGlobal
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IsGlobal;
            }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller's changes to it show up in
        /// later reads.
        /// </summary>
        public byte[] Stream
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_Stream;
            }
        }

        public string XML
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_XML;
            }
        }

        public Guid IDXMLDefinition
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDXMLDefinition;
            }
        }

        public string XMLObjectRef
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_XMLObjectRef;
            }
        }

        public Guid IDXMLObjectDefinition
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDXMLObjectDefinition;
            }
        }

        public string OwnerID
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_OwnerID;
            }
        }

        public string OldName
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_OldName;
            }
        }

        public Guid IDStringHierarchy
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDStringHierarchy;
            }
        }

        public Guid IDProjectContent
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDProjectContent;
            }
        }

        public int ProjectContentState
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_ProjectContentState;
            }
        }

        /// <summary>
        /// Does not consult Loaded. A new PropertiesHistory is created and initialised on every
        /// read, tied to this entry's parent and StampVersion, so a caller that needs it repeatedly
        /// should keep one instance.
        /// </summary>
        public PropertiesHistory Properties
        {
            get
            {
                PropertiesHistory history = new PropertiesHistory(base.Root());
                history.Init(base.Parent(), base.StampVersion);
                return history;
            }
        }
    }
}
