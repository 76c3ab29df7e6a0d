/*
 * Holds a read-only record of one model set step, which RefreshMember copies from a DataRow into
 * private fields. Each property calls GetMembers while Loaded is false and then returns its field;
 * none has a setter. Nullable columns are turned into null, Guid.Empty or a null IntValue, and the
 * required columns are converted with no DBNull check.
 */
namespace AlnoLix.Tree
{
    #region Using Directives
    using AlnoLix.Resource;

    using System;
    #endregion // Using Directives

    public class ModelSetStepHistory : HistoryBase
    {

        #region Private member variables
        private Guid m_ID;
        private int m_Ordinal;
        private Guid m_IDModelSet;
        private Guid m_IDProjectCommand;
        private string m_MDXCube;
        private string m_MDXDimension;
        private string m_MDXHierarchy;
        private string m_MDXProperty;
        /// <summary>
        /// A single IntValue instance belongs to each history object. RefreshMember changes it in
        /// place, and the property returns that same instance, so a caller holding it sees later
        /// refreshes.
        /// </summary>
        private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);
        #endregion // Private member variables

        #region Constructor
        internal ModelSetStepHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion // Constructor

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            // Convert.ToInt32 on a DBNull throws InvalidCastException, so Ordinal must never be
            // null in the row.
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
            m_IDModelSet = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModelSet"]);

            // A DBNull IDProjectCommand becomes Guid.Empty, so callers should treat Guid.Empty as
            // "no project command".
            if (!(dr["IDProjectCommand"] is System.DBNull))
            {
                m_IDProjectCommand = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectCommand"]);
            }
            else
            {
                m_IDProjectCommand = Guid.Empty;
            }

            // The four MDX text columns each map DBNull to null rather than to an empty string.
            if (!(dr["MDXCube"] is System.DBNull))
            {
                m_MDXCube = (string)dr["MDXCube"];
            }
            else
            {
                m_MDXCube = null;
            }

            if (!(dr["MDXDimension"] is System.DBNull))
            {
                m_MDXDimension = (string)dr["MDXDimension"];
            }
            else
            {
                m_MDXDimension = null;
            }

            if (!(dr["MDXHierarchy"] is System.DBNull))
            {
                m_MDXHierarchy = (string)dr["MDXHierarchy"];
            }
            else
            {
                m_MDXHierarchy = null;
            }

            if (!(dr["MDXProperty"] is System.DBNull))
            {
                m_MDXProperty = (string)dr["MDXProperty"];
            }
            else
            {
                m_MDXProperty = null;
            }

            // When the value is present it is written through Value with Convert.ToInt32. When it
            // is DBNull, SetNull is called and no number is stored.
            if (!(dr["MDXElementSource"] is System.DBNull))
            {
                m_MDXElementSource.Value = Convert.ToInt32(dr["MDXElementSource"]);
            }
            else
            {
                m_MDXElementSource.SetNull();
            }

        }

        #region Public properties

        /// <summary>
        /// Every getter below calls GetMembers first while Loaded is false; reading any one of them
        /// is enough to trigger it.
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

        public int Ordinal
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_Ordinal;
            }
        }

        public Guid IDModelSet
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_IDModelSet;
            }
        }

        public Guid IDProjectCommand
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_IDProjectCommand;
            }
        }

        public string MDXCube
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_MDXCube;
            }
        }

        public string MDXDimension
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_MDXDimension;
            }
        }

        public string MDXHierarchy
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_MDXHierarchy;
            }
        }

        public string MDXProperty
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_MDXProperty;
            }
        }

        /// <summary>
        /// Returns the shared field instance itself, so changes a caller makes to it affect the
        /// value the next reader gets.
        /// </summary>
        public IntValue MDXElementSource
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }

                return m_MDXElementSource;
            }
        }

        #endregion
    }
}
