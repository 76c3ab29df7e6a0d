/*
 * Holds one history snapshot of a record: two Guid keys, a name, an optional description and two
 * nullable integers, Starting and Width. RefreshMember copies a DataRow into the private fields
 * and turns DBNull into null or into IntValue.SetNull. Every public getter first calls the
 * inherited GetMembers while Loaded is false, then returns its field. None of the properties has a
 * setter, so RefreshMember is the only code here that writes these values.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ModelImportExportColumnHistory : HistoryBase
    {
        #region Declarations
        //Root and Parent are in base Object and not visible here
        #region Private

        private Guid m_ID;

        private Guid m_IDModelImportExport;

        private String m_Name;

        private String m_Description;

        /// <summary>
        /// Starting and Width are created when the object is built, so RefreshMember can call
        /// SetNull or assign Value on them without a null check.
        /// </summary>
        private IntValue m_Starting = new IntValue(IntValue.DefaultValue, false);

        private IntValue m_Width = new IntValue(IntValue.DefaultValue, false);

        #endregion Private
        #endregion Declarations

        #region Constructor
        /// <summary>
        /// Constructor ModelImportExportColumnHistory
        /// </summary>
        /// <param name="Parent"></param>
        internal ModelImportExportColumnHistory(DataObjectBase Parent)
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
            m_IDModelImportExport = DWConvertion.ToGuid(dr["IDModelImportExport"]);
            // Name is cast without a DBNull test, so the row must carry a string in this column; a
            // DBNull here throws InvalidCastException.
            m_Name = (String)dr["Name"];
            // Description is optional: a DBNull column becomes null, not an empty string, so
            // callers must test for null.
            if ((dr["Description"] is DBNull))
            {
                m_Description = null;
            }
            else
            {
                m_Description = (String)dr["Description"];
            }
            if ((dr["Starting"] is DBNull))
            {
                m_Starting.SetNull();
            }
            else
            {
                // Convert.ToInt32 accepts any numeric column type. For example, a long 40 gives
                // 40, and a double 12.5 rounds to even and gives 12. A value outside the int range
                // throws OverflowException.
                m_Starting.Value = Convert.ToInt32(dr["Starting"]);
            }
            // Width follows the same rule as Starting: a DBNull column marks the IntValue null
            // through SetNull instead of assigning a number.
            if ((dr["Width"] is DBNull))
            {
                m_Width.SetNull();
            }
            else
            {
                m_Width.Value = Convert.ToInt32(dr["Width"]);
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
                // Each getter loads on first access: while Loaded is false it calls the inherited
                // GetMembers before reading the field, so reading any property can trigger that
                // call.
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
        public Guid IDModelImportExport
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_IDModelImportExport;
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
        /// Starting
        /// </summary>
        public IntValue Starting
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_Starting;
            }
        }

        /// <summary>
        /// Width
        /// </summary>
        public IntValue Width
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_Width;
            }
        }
        #endregion Public Access
    }
}
