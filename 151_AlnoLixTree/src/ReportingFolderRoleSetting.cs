/*
 * Holds one setting value stored for a reporting role: a row with its own ID, three linked IDs
 * (folder report, reporting role, setting) and an optional string value. RefreshMember fills the
 * fields from a DataRow, and UpdateMember writes them back into an object array by the table's
 * column indexes, so the MEMBER_ constants must match the column names. Most getters and the
 * setters call OnAccess first; setters then store the value only when CanChange(true) passes and
 * mark it with SetChanged. The linked objects are looked up in the root cache by ID and, if not
 * found there, loaded through a one-row collection filtered on that ID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
    public class ReportingFolderRoleSetting : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingFolderRoleSetting";
        /// <summary>
        /// Type name returned by both ObjectType and ObjectName; it is a different string from
        /// CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names used for reading, writing, DataMembers and the ID filters built in the
        /// linked-object getters.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";
        
        /// <summary>
        /// Fields start empty (Guid.Empty, null); Clear puts the four data fields back to these
        /// values.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        private Guid m_IDFolderReport = Guid.Empty;
        private Guid m_IDReportingRole = Guid.Empty;
        private Guid m_IDSetting = Guid.Empty;
        private string m_Value = null;

        #region Properties
        /// <summary>
        /// Static accessors expose the column names to callers outside the assembly, since the
        /// constants are internal.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDReportingRole { get { return MEMBER_IDREPORTINGROLE; } }
        public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
        public static string Property_Value { get { return MEMBER_VALUE; } }
        #endregion Properties

        internal override StringCollection DataMembers()
        {
            // Lists all five columns that this object maps, in the same order as the constants.
            return new StringCollection() {MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDREPORTINGROLE, MEMBER_IDSETTING, MEMBER_VALUE};
        }

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        protected internal ReportingFolderRoleSetting(DataCollectionBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {
        }
        #endregion Constructor

        #region Abstract Methods Implementation
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Returns the constant false, so this type is reported as not an SSO member.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            // Has no name column, so an empty string stands in for the name.
            return string.Empty  /* Not named object */;
        }

        public override string ObjectType() { return OBJECT_TYPE; }

        public static string ObjectName() { return OBJECT_TYPE; }

        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Nothing to make unique because the object carries no name.
        /// </summary>
        protected override bool MakeNameUnique() { return false; }

        protected internal override void Clear()
        {
            // The base reset runs first; m_ID is not reset here, only the four data fields are.
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDReportingRole = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
         }

        internal override bool SupportLazyLoading()
        {
            // Lazy loading is off, so LoadLazy and FreeUnchangedLazyProperties have no work to do.
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each Guid column is converted from its string form by DWConvertion.ToGuid.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDReportingRole = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGROLE].ToString());
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            // A DBNull cast to string would throw InvalidCastException, so a database null becomes
            // a null Value instead.
            if (!(dr[MEMBER_VALUE] is DBNull)) 
                m_Value = (string)dr[MEMBER_VALUE];
            else
                m_Value = null;
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Slots are found by column name, so the column order of dt does not matter; a missing
            // column gives index -1 and the assignment throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)] = m_IDReportingRole;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }
        #region LazyLoad
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // Empty block; with lazy loading off nothing is loaded.
            if (!IsValid) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        #endregion LazyLoad

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves only itself, and only when it is valid and checked out or new; a failed Update
            // returns false, and every other path, including invalid or unchanged objects, returns
            // true.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                { if (!Update(throwException)) return false; }
                // No child collections
            }

            return true;
        }

        #endregion Abstract Methods Implementation


        #region Poperties
        /// <summary>
        /// Object Identification
        /// </summary>
        public Guid ID { get { return m_ID; } }
           
        /// <summary>
        /// Collection Object
        /// </summary>
        public ReportingFolderRoleSettings Parent
        {
            // OnAccess runs before the cast; the cast throws if m_Parent is not a
            // ReportingFolderRoleSettings.
            get { OnAccess(); return (ReportingFolderRoleSettings)m_Parent; }
        }

        /// <summary>
        /// History of Collection Object
        /// </summary>
        public ReportingFolderRoleSettingHistories History
        {
            get
            {
                // Builds a new history collection on every access; nothing is cached on this
                // object.
                ReportingFolderRoleSettingHistories objHistories = Root().Factory.CreateReportingFolderRoleSettingHistories(Root(), this);
                return objHistories;
            }
        }


        /// <summary>
        /// Object member IDFolderReport
        /// </summary>
        public Guid IDFolderReport
        {
            get
            {
                OnAccess();

                return m_IDFolderReport;
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh; if CanChange(true)
                // fails, the field is left as it was and nothing is marked changed.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_IDFolderReport = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Object property FolderReport returns the parent object property values
        /// </summary>
        public ReportingFolder FolderReport
        {
            get
            {
                // An empty ID yields null here, whereas ReportingRole and Setting throw in that
                // case; this getter also skips OnAccess.
                if (m_IDFolderReport != Guid.Empty)
                {
                    ITreeBase objParent;
                    // The root cache is checked first; anything cached under this ID that is not a
                    // ReportingFolder falls through to a database load.
                    objParent = Root().Cache.GetObject(m_IDFolderReport);
                    if (objParent is ReportingFolder)
                        return (ReportingFolder)objParent;
                    else
                    {
                        ReportingFolders objCol = Root().Factory.CreateReportingFolders(null, IsReadOnly);
                        // The filter is WC_PREFIX followed by ID='<guid>', with the Guid's usual
                        // lowercase text upper-cased, for example ID='0A1B...' rather than
                        // ID='0a1b...'.
                        objCol.Init(WC_PREFIX + MEMBER_ID +"='" + m_IDFolderReport.ToString().ToUpper() +"'");
                        // Indexes the freshly loaded collection by the same Guid to return the
                        // single match.
                        return objCol[m_IDFolderReport];
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Object member IDReportingRole
        /// </summary>
        public Guid ReportingRoleID
        {
            get 
            { 
                // Reads the field directly without OnAccess.
                return  m_IDReportingRole;
            }

            // Assigns without CanChange or SetChanged, so the change is not recorded by this
            // setter.
            internal set  /* Internal assignment from factory, not for user interface or SetChanged() already called!*/
            {
                 m_IDReportingRole = value;
            }
        }

        /// <summary>
        /// Object property ReportingRole returns the parent object property values
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                OnAccess();
                // An empty ID throws EmptyMemberPropertyException; Substring(2) drops the leading
                // "ID", turning "IDReportingRole" into "ReportingRole".
                if (m_IDReportingRole != Guid.Empty)
                {
                    ITreeBase objParent;
                    objParent = Root().Cache.GetObject(m_IDReportingRole);
                    if (objParent is ReportingRole)
                        return (ReportingRole)objParent;
                    else
                    {
                        // Same fallback as FolderReport: a parentless ReportingRoles collection
                        // with the same read-only flag as this object, filtered on the role ID.
                        ReportingRoles objCol = Root().Factory.CreateReportingRoles(null, IsReadOnly);
                        objCol.Init(WC_PREFIX + MEMBER_ID +"='" + m_IDReportingRole.ToString().ToUpper() +"'");
                        return objCol[m_IDReportingRole];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), MEMBER_IDREPORTINGROLE.Substring(2));
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // A null role throws DWCoreEmptyArgumentException, and a role from another
                    // root throws InconsistentMemberPropertyException with both CosID values; in
                    // either case SetChanged is not reached.
                    if (value != null)
                    {
                        // Only the role's ID is stored, not the object itself, so later reads go
                        // through the cache or database again.
                        if (this.Root() == value.Root())
                            m_IDReportingRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingRole");

                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Object member IDSetting
        /// </summary>
        public Guid SettingID
        {
            get 
            { 
                // Like ReportingRoleID, returns the field without OnAccess.
                return m_IDSetting;
            }

            // Skips CanChange and SetChanged, so the caller is responsible for change tracking.
            internal set /* Internal assignment from factory, not for user interface or SetChanged() called! */
            {
                m_IDSetting = value;
            }
        }

        /// <summary>
        /// Object property Setting returns the parent object property values
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                // Empty ID throws; "IDSetting".Substring(2) gives "Setting" as the property name
                // in the exception.
                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase objParent;
                    objParent = Root().Cache.GetObject(m_IDSetting);
                    if (objParent is Setting)
                        return (Setting)objParent;
                    else
                    {
                        // Falls back to a one-row Settings collection filtered on the setting ID
                        // when the cache does not hold a Setting.
                        Settings objCol = Root().Factory.CreateSettings(null, IsReadOnly);
                        objCol.Init(WC_PREFIX + MEMBER_ID +"='" + m_IDSetting.ToString().ToUpper() +"'");
                        return objCol[m_IDSetting];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), MEMBER_IDSETTING.Substring(2));
            }
            set
            {
               if (Root().AllowSetterToRefreshMember)
                    OnAccess();

               if (CanChange(true))
                {
                    // Same rules as the ReportingRole setter: null and cross-root values throw
                    // before anything is stored or marked changed.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDSetting = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Setting");

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Object member Value
        /// </summary>
        public string Value
        {
            get
            {
                // Value may be null, both when set so and when the column holds DBNull.
                OnAccess();

                return m_Value;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                // Any string, including null or empty, is accepted when CanChange(true) passes;
                // otherwise the assignment is dropped.
                if (CanChange(true))
                {
                     m_Value = value;
                    SetChanged();
                }
            }
        }

        #endregion Poperties
    }
}
