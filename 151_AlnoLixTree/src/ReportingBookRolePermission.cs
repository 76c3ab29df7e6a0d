/*
 * Maps one row of a table with ID, IDFolderReport, IDModelRole and IDPermission Guid columns to an
 * object that links a reporting book, a reporting role and a permission. RefreshMember copies a
 * DataRow into four private Guid fields, and UpdateMember writes them back into a row value array
 * by column index. DataMembers names the columns that both of them rely on. The ReportingBook,
 * ReportingRole and Permission properties resolve those Guids to objects through the root's cache,
 * and if that fails they load a one-object collection through the root's factory. Their setters
 * accept only objects from the same root and then call SetChanged.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;

    using AlnoLix.Tools;

    /// <summary>
    /// Generated strongly-typed object for object type ReportingObjectRolePermission, Model Table ReportingBookRolePermission, 
    /// </summary>
    public class ReportingBookRolePermission : DataObjectBase
    {           
         #region Constants

        /// <summary>
        /// Class name constant; OBJECT_TYPE below has a different value, and it is what ObjectType
        /// and ObjectName report.
        /// </summary>
        internal const string CLASSNAME = "ReportingBookRolePermission";

        internal const string OBJECT_TYPE = "ReportingObjectRolePermission";

        /// <summary>
        /// Returned by IsSsoMember, so this type always reports itself as not an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Information for 'ID'
        /// DataTree: False
        /// </summary>
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Information for 'ReportingBookID'
        /// DataTree: False
        /// </summary>
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        /// <summary>
        /// Information for 'ReportingRoleID'
        /// DataTree: False
        /// </summary>
        internal const string MEMBER_IDMODELROLE = "IDModelRole";
        /// <summary>
        /// Information for 'PermissionID'
        /// DataTree: False
        /// </summary>
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        #endregion // Constants
    
        #region Member Variables
        /// <summary>
        /// Backing fields hold raw Guids rather than object references; Guid.Empty means unset, and
        /// the navigation getters throw for an unset link.
        /// </summary>
        private System.Guid m_ID;

        private System.Guid m_IDFolderReport;

        private System.Guid m_IDModelRole;

        private System.Guid m_IDPermission;

        #endregion // Member Variables
        #region Constructors and factories
        #region Static property definitions
        /// <summary>
        /// Property name for ID
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }            
        }

        /// <summary>
        /// Property name for ReportingBookID
        /// </summary>
        public static string Property_IDFolderReport
        {
            get { return MEMBER_IDFOLDERREPORT; }
        }
    
        /// <summary>
        /// Property name for ReportingRoleID
        /// </summary>
        public static string Property_IDModelRole
        {
            get { return MEMBER_IDMODELROLE; }
        }
    
        /// <summary>
        /// Returns the column name IDPermission, not the public property name PermissionID, in the
        /// same way that Property_IDFolderReport returns IDFolderReport for ReportingBookID.
        /// </summary>
        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }
        #endregion // Static property definitions
    
        /// <summary>
        /// A new collection is built on each call; its four names are the exact column keys that
        /// RefreshMember reads and UpdateMember writes, so adding a column means updating all
        /// three.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection
            {
                MEMBER_ID,
                MEMBER_IDFOLDERREPORT,
                MEMBER_IDMODELROLE,
                MEMBER_IDPERMISSION
            };
        }

        /// <summary>
        /// Reachable only from derived types or this assembly; the parent collection and read-only
        /// flag go straight to the base.
        /// </summary>
        protected internal ReportingBookRolePermission(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion // Constructors and factories

        #region ITreeBase Members
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets only the backing field; unlike the navigation setters it does not call CanChange or
        /// SetChanged.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty string because none of this type's data members holds a name;
        /// MakeNameUnique likewise returns false.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region DataObjectBase Overrides
        /// <summary>
        /// Only checks for an empty ID and returns; in either case there is nothing further to
        /// reload for this type.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
                return;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }
        #endregion

        #region TreeBase Overrides

        /// <summary>
        /// Resets the three link Guids to Guid.Empty, after which the ReportingBook, ReportingRole
        /// and Permission getters throw EmptyMemberPropertyException until the fields are set
        /// again; m_ID is not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            // Clear Base Class Members
            base.Clear();
            
            // Clear Local Members
            m_IDFolderReport = Guid.Empty;
            m_IDModelRole = Guid.Empty;
            m_IDPermission = Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each column lookup by name throws if the row lacks that column; every value is converted
        /// through its string form by DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Id
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());

            m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());

            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// DataColumnCollection.IndexOf returns -1 for a missing column, and the array write would
        /// then throw IndexOutOfRangeException, so the table must contain all four columns and arr
        /// must be sized to its column count. The fields are stored as Guid values, not strings.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;

            arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = m_IDModelRole;

            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }                

        /// <summary>
        /// Returns at once when the object is valid, and otherwise also does nothing;
        /// SupportLazyLoading returns false for this type.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // just used on collections to fill temporary variables
            if (this.IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // no lazy members to free
        }

        /// <summary>
        /// Returns true without saving when the object is invalid, or when it is valid but neither
        /// new nor checked out; it returns false only when Update reports failure. The recursive
        /// flag is not consulted.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                        return false;
                }
            }

            return true;
        }
        #endregion // TreeBase Overrides

        #region Public Overrides

        #endregion

        #region Local Members
        /// <summary>
        /// ID
        /// 
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// OnAccess runs before the cast, and the cast throws InvalidCastException if m_Parent is
        /// not a ReportingBookRolePermissions collection.
        /// </summary>
        public ReportingBookRolePermissions Parent
        {
            get
            {
                this.OnAccess();

                return (ReportingBookRolePermissions)this.m_Parent;
            }
        }

        public ReportingBookRolePermissionHistories History
        {
            get
            {
                // A new history collection is requested from the root's factory on every get, with
                // this object passed in, so a caller should keep the result rather than read the
                // property repeatedly.
                var t = this.Root().Factory.CreateReportingBookRolePermissionHistories(this.Root(), this);

                return t;
            }
        }

        /// <summary>
        /// ReportingBookID
        /// 
        /// </summary>
        public System.Guid ReportingBookID
        {
            get
            {
                return m_IDFolderReport;
            }

            // Writes the column value directly, bypassing the CanChange check, the root check and
            // the SetChanged call that the ReportingBook setter performs.
            internal set
            {
                m_IDFolderReport = value;
            }
        }

        public ReportingBook ReportingBook
        {
            get
            {
                // Example: if m_IDFolderReport is 3f2504e0-4f89-11d3-9a0c-0305e82c3301 and nothing
                // of type ReportingBook is cached under it, the filter passed to Init ends in
                // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301', and the indexer then looks the object
                // up by that same Guid.
                if (m_IDFolderReport != Guid.Empty)
                {
                    // get it from the root cache
                    var t = this.Root().Cache.GetObject(m_IDFolderReport);

                    // A cached object of another type under the same Guid is ignored, and control
                    // falls through to the reload.
                    if (t is ReportingBook)
                        return t as ReportingBook;

                    // can't find it in the cache, re-initialise the collection
                    // created as un-owned
                    var tc = this.Root().Factory.CreateReportingBooks(null, this.IsReadOnly);

                    // initialise it with just the required object (please)
                    tc.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");

                    // access the required object

                    return tc[m_IDFolderReport];
                }
                else
                {
                    // Reached whenever the link is unset, including after Clear; the exception
                    // carries this object's type, its ID and the property name.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingBook");
                }
            }
            set
            {
                // OnAccess is called only when the root allows it, and always before
                // CanChange(true).
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                // If CanChange(true) returns false, the field is left as it is and SetChanged is
                // not called.
                if (this.CanChange(true))
                {
                    // A null value throws DWCoreEmptyArgumentException, and an object from a
                    // different root throws InconsistentMemberPropertyException with the CosID of
                    // both roots; in both cases the field stays unchanged and SetChanged is
                    // skipped.
                    if (value != null)
                    {
                        // Valid Value passed
                        if (this.Root() == value.Root())
                        {
                            // Safe to set the value
                            m_IDFolderReport = value.Identification();
                        }
                        else
                        {
                            // Values are not from the same collection
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // Value cannot be empty
                        throw new DWCoreEmptyArgumentException("ReportingBook");
                    }

                    // Runs even when the assigned object's Guid equals the current one.
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// ReportingRoleID
        /// 
        /// </summary>
        public System.Guid ReportingRoleID
        {
            get
            {
                return m_IDModelRole;
            }

            internal set
            {
                m_IDModelRole = value;
            }
        }

        /// <summary>
        /// Same lookup as ReportingBook: the cache is checked by m_IDModelRole first, then a
        /// one-object ReportingRoles collection is created without an owner and with the current
        /// read-only flag.
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                if (m_IDModelRole != Guid.Empty)
                {
                    // get it from the root cache
                    var t = this.Root().Cache.GetObject(m_IDModelRole);

                    if (t is ReportingRole)
                        return t as ReportingRole;

                    // can't find it in the cache, re-initialise the collection
                    // created as un-owned
                    var tc = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);

                    // initialise it with just the required object (please)
                    tc.Init(WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper() + "'");

                    // access the required object

                    return tc[m_IDModelRole];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingRole");
                }
            }
            // Same checks, in the same order, as the ReportingBook setter, storing
            // value.Identification() into m_IDModelRole.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // Valid Value passed
                        if (this.Root() == value.Root())
                        {
                            // Safe to set the value
                            m_IDModelRole = value.Identification();
                        }
                        else
                        {
                            // Values are not from the same collection
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // Value cannot be empty
                        throw new DWCoreEmptyArgumentException("ReportingRole");
                    }

                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// PermissionID
        /// 
        /// </summary>
        public System.Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }

            // Like the other internal ID setters, this writes without the CanChange check or
            // SetChanged.
            internal set
            {
                m_IDPermission = value;
            }
        }

        /// <summary>
        /// Resolves m_IDPermission through the cache, then through a one-object Permissions
        /// collection; throws EmptyMemberPropertyException when the field is Guid.Empty.
        /// </summary>
        public Permission Permission
        {
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
                    // get it from the root cache
                    var t = this.Root().Cache.GetObject(m_IDPermission);

                    if (t is Permission)
                        return t as Permission;

                    // can't find it in the cache, re-initialise the collection
                    // created as un-owned
                    var tc = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);

                    // initialise it with just the required object (please)
                    tc.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");

                    // access the required object

                    return tc[m_IDPermission];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
            }
            // Mirrors the other navigation setters; only a non-null Permission from the same root
            // is stored.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // Valid Value passed
                        if (this.Root() == value.Root())
                        {
                            // Safe to set the value
                            m_IDPermission = value.Identification();
                        }
                        else
                        {
                            // Values are not from the same collection
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // Value cannot be empty
                        throw new DWCoreEmptyArgumentException("Permission");
                    }

                    this.SetChanged();
                }
            }
        }
        #endregion // Local Members
    }    
}
