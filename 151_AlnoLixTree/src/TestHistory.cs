/*
 * Exposes one history row of a test object as read-only properties. RefreshMember copies a
 * DataRow's columns into private fields. Every property getter first calls GetMembers whenever
 * Loaded is false, so the first read of any property can trigger the load. Columns ending in 1 are
 * read as required values. Those ending in 2 are nullable: DBNull becomes SetNull on a wrapper
 * value, null for strings and arrays, or Guid.Empty. Properties builds a separate properties
 * history for the same parent and stamp version.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Resource;

namespace AlnoLix.Tree {
    public class TestHistory : HistoryBase {
        internal TestHistory(DataObjectBase Parent)
            : base(Parent) {
        }

        /// <summary>
        /// Each read constructs and initializes a new PropertiesHistory from Root(), Parent() and
        /// this entry's StampVersion, so two reads return two distinct objects rather than a cached
        /// one.
        /// </summary>
        public PropertiesHistory Properties {
            get {
                PropertiesHistory ph = new PropertiesHistory(Root());
                ph.Init(Parent(), StampVersion);
                return ph;
            }
        }
        #region CMSTree.HistoryColumnGenerator.User

        /// <summary>
        /// Copies one history row into the fields by column name; the row must contain every column
        /// named here, because the DataRow indexer throws for an unknown column.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = dr["ID"].ToGuid();
            m_Name = (String)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
                m_Description = (String)dr["Description"];
            else
                m_Description = null;
            m_Int1 = Convert.ToInt32(dr["Int1"]);
            // A nullable integer is stored through Value, and DBNull through SetNull on m_Int2,
            // rather than by replacing m_Int2 with null.
            if (!(dr["Int2"] is System.DBNull))
                m_Int2.Value = Convert.ToInt32(dr["Int2"]);
            else
                m_Int2.SetNull();
            m_Float1 = Convert.ToDouble(dr["Float1"]);
            if (!(dr["Float2"] is System.DBNull))
                m_Float2.Value = Convert.ToDouble(dr["Float2"]);
            else
                m_Float2.SetNull();
            m_Bit1 = dr["Bit1"].ToBoolean();
            if (!(dr["Bit2"] is System.DBNull))
                m_Bit2.Value = dr["Bit2"].ToBoolean();
            else
                m_Bit2.SetNull();
            m_Text1 = (String)dr["Text1"];
            if (!(dr["Text2"] is System.DBNull))
                m_Text2 = (String)dr["Text2"];
            else
                m_Text2 = null;
            // The array the row returns is kept by reference and not copied, so changes made to it
            // later show through Binary1.
            m_Binary1 = (byte[])dr["Binary1"];
            if (!(dr["Binary2"] is System.DBNull))
                m_Binary2 = (byte[])dr["Binary2"];
            else
                m_Binary2 = null;
            m_Date1 = (DateTime)dr["Date1"];
            if (!(dr["Date2"] is System.DBNull))
                m_Date2.Value = (DateTime)dr["Date2"];
            else
                m_Date2.SetNull();
            // Guid2 has no null form, so a DBNull column becomes Guid.Empty, which callers cannot
            // tell apart from a stored empty Guid.
            m_Guid1 = dr["Guid1"].ToGuid();
            if (!(dr["Guid2"] is System.DBNull))
                m_Guid2 = dr["Guid2"].ToGuid();
            else
                m_Guid2 = Guid.Empty;
            m_String1 = (String)dr["String1"];
            if (!(dr["String2"] is System.DBNull))
                m_String2 = (String)dr["String2"];
            else
                m_String2 = null;
        }

        private System.Guid m_ID;
        public System.Guid ID {
            get {
                // Lazy load: GetMembers runs only while Loaded is false, and the same guard opens
                // every getter below.
                if (Loaded == false) GetMembers();
                return m_ID;
            }
        }

        private System.String m_Name;
        public System.String Name {
            get {
                if (Loaded == false) GetMembers();
                return m_Name;
            }
        }

        private System.String m_Description;
        public System.String Description {
            get {
                if (Loaded == false) GetMembers();
                return m_Description;
            }
        }

        private System.Int32 m_Int1;
        public System.Int32 Int1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Int1;
            }
        }

        /// <summary>
        /// Holds the state given by this constructor call until RefreshMember either sets a value
        /// or calls SetNull; Float2, Bit2 and Date2 follow the same pattern with their own wrapper
        /// types.
        /// </summary>
        private IntValue m_Int2 = new IntValue(IntValue.DefaultValue, false);
        public IntValue Int2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Int2;
            }
        }

        private System.Double m_Float1;
        public System.Double Float1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Float1;
            }
        }

        private DoubleValue m_Float2 = new DoubleValue(DoubleValue.DefaultValue, false);
        public DoubleValue Float2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Float2;
            }
        }

        private System.Boolean m_Bit1;
        public System.Boolean Bit1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Bit1;
            }
        }

        private BoolValue m_Bit2 = new BoolValue(BoolValue.DefaultValue, false);
        public BoolValue Bit2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Bit2;
            }
        }

        private System.String m_Text1;
        public System.String Text1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Text1;
            }
        }

        private System.String m_Text2;
        public System.String Text2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Text2;
            }
        }

        private System.Byte[] m_Binary1;
        public System.Byte[] Binary1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Binary1;
            }
        }

        private System.Byte[] m_Binary2;
        public System.Byte[] Binary2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Binary2;
            }
        }

        private System.DateTime m_Date1;
        public System.DateTime Date1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Date1;
            }
        }

        private DateTimeValue m_Date2 = new DateTimeValue(DateTimeValue.DefaultValue, false);
        public DateTimeValue Date2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Date2;
            }
        }

        private System.Guid m_Guid1;
        public System.Guid Guid1 {
            get {
                if (Loaded == false) GetMembers();
                return m_Guid1;
            }
        }

        private System.Guid m_Guid2;
        public System.Guid Guid2 {
            get {
                if (Loaded == false) GetMembers();
                return m_Guid2;
            }
        }

        private System.String m_String1;
        public System.String String1 {
            get {
                if (Loaded == false) GetMembers();
                return m_String1;
            }
        }

        private System.String m_String2;
        public System.String String2 {
            get {
                if (Loaded == false) GetMembers();
                return m_String2;
            }
        }

        #endregion
    }
}
