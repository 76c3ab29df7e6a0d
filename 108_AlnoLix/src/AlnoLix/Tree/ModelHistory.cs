namespace AlnoLix.Tree
{
    using System;
    using System.Data;

    using AlnoLix.Tools;

    /// <summary>
    /// Class representing a historic Model SDK object.
    /// *** This code is generated ***
    /// </summary>
    public class ModelHistory : HistoryBase
    {

        #region Instance Data
        /// <summary>
        /// Like the other history types, every getter calls GetMembers until Loaded is true.
        /// </summary>
        private System.Guid m_ID;
        private System.Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private System.Guid m_IDDefaultTarget;
        #endregion
        #region Constructors

        /// <summary>
        /// Create a Model History Object
        /// </summary>
        /// <param name="Parent">Parent</param>
        internal ModelHistory(DataObjectBase Parent)
            : base(Parent) { }
        #endregion
        #region Property SubSets

        /// <summary>
        /// Retrieve Object Property collection for History Object Implementation
        /// </summary>
        public AlnoLix.Tree.PropertiesHistory Properties
        {
            get
            {
                var
                    o = new PropertiesHistory(this.Root());
                // Property history is read for the parent object at this record's StampVersion, so
                // it matches this snapshot.
                o.Init(this.Parent(), this.StampVersion);
                return o;
            }
        }
        #endregion
        #region DataObjectBase Implementation

        /// <summary>
        /// Initialize the object from the database
        /// </summary>
        /// <param name="dr">DataRow</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            // Name is cast without a DBNull check; Description and IDDefaultTarget allow NULL.
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
                this.m_Description = (string)dr["Description"];
            else
                this.m_Description = null;
            if (!(dr["IDDefaultTarget"] is System.DBNull))
                this.m_IDDefaultTarget = DWConvertion.ToGuid(dr["IDDefaultTarget"]);
            else
                this.m_IDDefaultTarget = System.Guid.Empty;
            // No Lazy Loading: Always refresh
        }
        #endregion
        #region Instance Property
        /// <summary>
        /// ID  NotNull true Guid.Empty if unknown
        /// </summary>
        public System.Guid ID
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }

        /// <summary>
        /// IDProject  NotNull true Guid.Empty if unknown
        /// </summary>
        public System.Guid IDProject
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_IDProject;
            }
        }

        /// <summary>
        /// Name  NotNull true string.Empty if unknown Maximum Length 150
        /// </summary>
        public string Name
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_Name;
            }
        }

        /// <summary>
        /// Description  NotNull false null if unknown Maximum Length 4000
        /// </summary>
        public string Description
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_Description;
            }
        }

        /// <summary>
        /// IDDefaultTarget  NotNull false Guid.Empty if unknown
        /// </summary>
        public System.Guid IDDefaultTarget
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_IDDefaultTarget;
            }
        }
        #endregion
    }
}
