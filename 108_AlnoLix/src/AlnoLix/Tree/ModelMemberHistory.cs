namespace AlnoLix.Tree
{
    using System;
    using System.Data;

    using AlnoLix.Tools;

    /// <summary>
    /// Class representing a historic Model SDK object.
    /// *** This code is generated ***
    /// </summary>
    public class ModelMemberHistory : HistoryBase
    {
        #region Instance Data
        private System.Guid m_ID;
        private System.Guid m_IDModelDimension;
        private string m_Name;
        private string m_Description;
        private int m_Ordinal;
        private string m_Type;
        #endregion
        #region Constructors

        /// <summary>
        /// Create a ModelMember History Object
        /// </summary>
        /// <param name="Parent">Parent</param>
        internal ModelMemberHistory(DataObjectBase Parent)
            : base(Parent) { }
        #endregion
        #region DataObjectBase Implementation

        /// <summary>
        /// Initialize the object from the database
        /// </summary>
        /// <param name="dr">DataRow</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Unlike ModelReplicationItem, the raw row value is passed to ToGuid without ToString.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
            // Type is cast without a DBNull check, so a NULL in that column throws
            // InvalidCastException.
            if (!(dr["Name"] is System.DBNull))
                this.m_Name = (string)dr["Name"];
            else
                this.m_Name = string.Empty;
            if (!(dr["Description"] is System.DBNull))
                this.m_Description = (string)dr["Description"];
            else
                this.m_Description = null;
            // DBNull in Ordinal yields the default int value.
            if (!(dr["Ordinal"] is System.DBNull))
                this.m_Ordinal = System.Convert.ToInt32(dr["Ordinal"]);
            else
                this.m_Ordinal = default(int);
            this.m_Type = (string)dr["Type"];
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
        /// IDModelDimension  NotNull true Guid.Empty if unknown
        /// </summary>
        public System.Guid IDModelDimension
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_IDModelDimension;
            }
        }

        /// <summary>
        /// Name  NotNull false string.Empty if unknown Maximum Length 100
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
        /// Description  NotNull false null if unknown Maximum Length 2147483646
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
        /// Ordinal  NotNull false
        /// </summary>
        public int Ordinal
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_Ordinal;
            }
        }

        /// <summary>
        /// Type  NotNull true string.Empty if unknown Maximum Length 50
        /// </summary>
        public string Type
        {
            get
            {
                // If not retrieved
                if (!Loaded)
                    GetMembers();
                return m_Type;
            }
        }
        #endregion
    }
}
