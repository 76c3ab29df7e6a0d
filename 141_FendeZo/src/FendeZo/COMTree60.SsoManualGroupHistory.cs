/*
 * Exposes a stored earlier version of a manual group to COM clients as a read-only object with six
 * values. Each property getter loads lazily: while the inherited Loaded flag is false it calls the
 * inherited GetMembers, then returns its backing field. RefreshMember copies one DataRow's columns
 * into those fields, turning database nulls into null strings or Guid.Empty. Any exception raised
 * in a getter reaches the caller wrapped in a COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
    [
    ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    Guid("89a1e031-ef1e-485e-9981-b3b3f0e7d725"),
    Description("SsoManualGroupHistory containing an old version of SsoManualGroup ")
    ]
    public class SsoManualGroupHistory : HistoryBase
    {
        #region Properties
        #region Private members
        private Guid m_ID;
        private string m_Name;
        private String m_Description;
        /// <summary>
        /// Set to Guid.Empty when the row's column is DBNull, so "no parent" shows up as
        /// Guid.Empty's string form rather than as null.
        /// </summary>
        private Guid m_IDParentManualGroup;
        private bool m_AccountDisabled;
        /// <summary>
        /// Holds the row's Validity text, or null when the column is DBNull.
        /// </summary>
        private String m_Validity;
        #endregion
        #region Public properties
        /// <summary>
        /// ID of the object
        /// </summary>
        [
        Description("ID of the object"),
        DispId(100)
        ]
        public string ID
        {
            get
            {
                // The try/catch wraps both the lazy load and the read, so a failure inside
                // GetMembers also surfaces as a COMTreeException.
                try
                {
                    // Checked on every read; once Loaded is true, later reads return the cached
                    // field without calling GetMembers again.
                    if (Loaded == false)
                        GetMembers();
                    // Guid.ToString() with no format gives 32 hex digits in hyphenated 8-4-4-4-12
                    // groups.
                    return m_ID.ToString();
                }
                catch (Exception ex) { throw new COMTreeException(ex); }

            }

        }
        /// <summary>
        /// Unique Name of the manual group 
        /// </summary>
        [
        DispId(110),
        Description("Unique Name of the manual group ")
        ]
        public string Name
        {
            get
            {
                try
                {
                    if (Loaded == false)
                        GetMembers();
                    return m_Name;
                }
                catch (Exception ex) { throw new COMTreeException(ex); }
            }

        }
        /// <summary>
        /// Description of the manual group
        /// </summary>
        [
        Description("Description of the manual group"),
        DispId(120)
        ]
        public string Description
        {
            get
            {
                try
                {
                    if (Loaded == false)
                        GetMembers();
                    return m_Description;
                }
                catch (Exception ex) { throw new COMTreeException(ex); }
            }

        }
        /// <summary>
        /// Referenced ID of  the parent group if available, otherwise not set
        /// </summary>
        [
        DispId(130),
        Description("Referenced ID of  the parent group if available, otherwise not set")
        ]
        public string IDParentManualGroup
        {
            get
            {
                try
                {
                    if (Loaded == false)
                        GetMembers();
                    // Returns a string even when no parent is set, because the field holds
                    // Guid.Empty rather than null in that case.
                    return m_IDParentManualGroup.ToString();
                }
                catch (Exception ex) { throw new COMTreeException(ex); }
            }

        }
        /// <summary>
        /// If set to true, the account is disabled.
        /// </summary>
        [
        Description("If set to true, the account is disabled."),
        DispId(140)
        ]
        public bool AccountDisabled
        {
            get
            {
                try
                {
                    if (Loaded == false)
                        GetMembers();
                    return m_AccountDisabled;
                }
                catch (Exception ex) { throw new COMTreeException(ex); }
            }

        }
        /// <summary>
        /// Contains Xml structure defining the validity of the object, otherwise null.
        /// </summary>
        [
        DispId(150),
        Description("Contains Xml structure defining the validity of the object, otherwise null.")
        ]
        public string Validity
        {
            get
            {
                try
                {
                    if (Loaded == false)
                        GetMembers();
                    return m_Validity;
                }
                catch (Exception ex) { throw new COMTreeException(ex); }
            }

        }
        #endregion
        #endregion
        #region Private methods
        /// <summary>
        /// Internal, so COM clients can only get instances handed to them and cannot create them.
        /// </summary>
        internal SsoManualGroupHistory(Root root, DataObjectBase Parent)
            : base(root, Parent)
        { }
        /// <summary>
        /// Reads the ID, Name, Description, IDParentManualGroup, AccountDisabled and Validity
        /// columns; a row missing any of them makes the indexer throw.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Refreshing principal data type members
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);

            // Name has no DBNull check, so the row must carry a non-null Name; a DBNull value
            // makes this cast throw an InvalidCastException.
            this.m_Name = (string)dr["Name"];

            // Nullable text columns map DBNull to null, so the Description and Validity getters
            // can return null.
            if (dr["Description"] is System.DBNull)
                this.m_Description = null;
            else
                this.m_Description = (string)dr["Description"];

            // The DBNull check comes before the conversion so the helper is never handed a
            // database null.
            if (dr["IDParentManualGroup"] is System.DBNull)
                this.m_IDParentManualGroup = Guid.Empty;
            else
                this.m_IDParentManualGroup = DWConvertion.ToGuid(dr["IDParentManualGroup"]);

            this.m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);

            if (dr["Validity"] is System.DBNull)
                this.m_Validity = null;
            else
                this.m_Validity = (string)dr["Validity"];
        }
        #endregion
    }

}
