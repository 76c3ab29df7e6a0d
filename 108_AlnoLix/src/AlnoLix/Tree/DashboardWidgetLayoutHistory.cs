using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DashboardWidgetLayout history class
    /// </summary>
    public class DashboardWidgetLayoutHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDDashboardLayout;
        private Guid m_IDDashboardWidget;
        private int m_Left;
        private int m_Top;
        private int m_Width;
        private int m_Height;
        private bool m_FillHorizontally;
        private bool m_FillVertically;
        private string m_Properties;

        /// <summary>
        /// DashboardWidgetLayoutHistory Constructor
        /// </summary>
        /// <param name="Parent">The owner of this history object</param>
        internal DashboardWidgetLayoutHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Overwrites every field from the row. Convert.ToInt32 and the string cast throw on a
        /// DBNull value, so a row with a null Left, Top, Width, Height or Properties column fails
        /// here rather than loading a default.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Primary key
            m_ID = DWConvertion.ToGuid(dr["ID"]);

            // Foreign keys
            m_IDDashboardLayout = DWConvertion.ToGuid(dr["IDDashboardLayout"]);
            // Both keys are read as they are stored. Neither the layout nor the widget is resolved
            // here, so a key that points at a deleted object still loads.
            m_IDDashboardWidget = DWConvertion.ToGuid(dr["IDDashboardWidget"]);

            // Other data members
            m_Left = Convert.ToInt32(dr["Left"]);
            m_Top = Convert.ToInt32(dr["Top"]);
            m_Width = Convert.ToInt32(dr["Width"]);
            m_Height = Convert.ToInt32(dr["Height"]);
            m_FillHorizontally = DWConvertion.ToBoolean(dr["FillHorizontally"]);
            m_FillVertically = DWConvertion.ToBoolean(dr["FillVertically"]);
            // A direct cast, unlike the converters above: it needs the column to hold a string and
            // throws on DBNull.
            m_Properties = (String)dr["Properties"];
        }

        /// <summary>
        /// Gets the ID property as GUID type
        /// </summary>
        public Guid ID
        {
            get
            {
                // Every getter loads on first access. All fields come from one row, so the first
                // property read fills the others and later reads skip the load.
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
        /// <summary>
        /// Gets the IDDashboardLayout property as GUID type
        /// </summary>
        public Guid IDDashboardLayout
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_IDDashboardLayout;
            }
        }
        /// <summary>
        /// Gets the IDDashboardWidget property as GUID type
        /// </summary>
        public Guid IDDashboardWidget
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_IDDashboardWidget;
            }
        }
        /// <summary>
        /// Gets the Left property as int type
        /// </summary>
        public int Left
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Left;
            }
        }
        /// <summary>
        /// Gets the Top property as int type
        /// </summary>
        public int Top
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Top;
            }
        }
        /// <summary>
        /// Gets the Width property as int type
        /// </summary>
        public int Width
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Width;
            }
        }
        /// <summary>
        /// Gets the Height property as int type
        /// </summary>
        public int Height
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Height;
            }
        }
        /// <summary>
        /// Gets the FillHorizontally property as bool type
        /// </summary>
        public bool FillHorizontally
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_FillHorizontally;
            }
        }
        /// <summary>
        /// Gets the FillVertically property as bool type
        /// </summary>
        public bool FillVertically
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_FillVertically;
            }
        }
        /// <summary>
        /// Gets the Properties property as String type
        /// </summary>
        public String Properties
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Properties;
            }
        }
    }
}
