/*
 * Maps one row of four GUID columns onto an in-memory object built on DataObjectBase: its own ID
 * plus references to a reporting book folder, a reporting role and a permission. RefreshMember
 * reads a DataRow into the private fields, and UpdateMember writes them back into a row array by
 * looking up each column's index. The MEMBER_ constants are therefore the column names shared by
 * both directions and by DataMembers. Each reference property resolves its GUID first through the
 * root's cache, otherwise by loading a one-item collection filtered on that ID, and its setter
 * stores only the referenced object's Identification(). UpdateWithChildCollections writes the row
 * only for a valid object that is checked out or new.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    /// <summary>
    /// Business Object: OBJECTS
    /// </summary>
    public class ReportingBookFolderRolePermission:DataObjectBase
    {
        #region Internal members
        internal const string CLASSNAME = "ReportingBookFolderRolePermission";
        /// <summary>
        /// OBJECT_TYPE differs from CLASSNAME and is what ObjectType() reports; the collection
        /// class reuses it for its own ObjectType(), and the setters' exceptions carry it.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
        /// <summary>
        /// Returned by IsSsoMember().
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        #endregion


        #region Public constants
        /// <summary>
        /// Public read-only views of the internal MEMBER_ column names, for use outside the
        /// assembly.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDModelRole { get { return MEMBER_IDMODELROLE; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
        #endregion






        #region Interface for DataCollectionBase<DataObjectBase> members implementation
        /// <summary>
        /// These strings must match the DataTable column names: RefreshMember indexes the DataRow
        /// by them and UpdateMember looks them up with Columns.IndexOf, which yields -1 for an
        /// unknown name and so makes the array write throw.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDMODELROLE = "IDModelRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        /// <summary>
        /// A new list is built on every call, in the order ID, IDFolderReport, IDModelRole,
        /// IDPermission.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection retValue = new StringCollection();
            retValue.Add(MEMBER_ID);
            retValue.Add(MEMBER_IDFOLDERREPORT);
            retValue.Add(MEMBER_IDMODELROLE);
            retValue.Add(MEMBER_IDPERMISSION);
            return retValue;
        }
        #endregion
        #region Interface for DataObjectBase<DataObjectBase> implementation
        /// <summary>
        /// Created lazily by Oid from m_ID and then reused.
        /// </summary>
        private ObjectId _id;

        /// <summary>
        /// The identity; Identification(Guid) sets it and Clear leaves it untouched.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty in any of these three references means "not set" and makes the matching
        /// object-valued getter throw EmptyMemberPropertyException.
        /// </summary>
        private Guid m_IDFolderReport;
        private Guid m_IDModelRole;
        private Guid m_IDPermission;

        #region Constructor
        /// <summary>
        /// This constructor is required for support of a simple factory pattern 
        /// and to allow a business logic to instatiate this class
        /// </summary>
        protected internal ReportingBookFolderRolePermission(DataCollectionBase<ReportingBookFolderRolePermission> Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Properties rewritten from base class
        /// <summary>
        /// Returns the field directly, without calling OnAccess.
        /// </summary>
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
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// There is no name column, so the identification name is always the empty string.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;   // constant masks a virtual function                       
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region Methods that must be implemented in DataObjectBase class
        protected override void RefreshCollections()
        {
            Boolean IsNew = ((ID == Guid.Empty) ? true : false);
        }
        // this functions assures a unique name for this object, if makeUniqueName = true
        protected override bool MakeNameUnique()
        {
            // Name uniqueness is never enforced for this type.
            return false;
        }

        /// <summary>
        /// After base.Clear the three references go back to Guid.Empty while m_ID is kept, so the
        /// object keeps its identity.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear(); // sets child collections to IsValid = false;
            // ID - no clear
            this.m_IDFolderReport = Guid.Empty;
            this.m_IDModelRole = Guid.Empty;
            this.m_IDPermission = Guid.Empty;
        }
        internal override bool SupportLazyLoading()
        {
            // Lazy loading is off; accordingly LoadLazy and FreeUnchangedLazyProperties change no
            // state.
            return false;
        }
        /// <summary>
        /// Every column goes through ToString and then DWConvertion.ToGuid, including ID, so a
        /// refresh also overwrites m_ID.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDFolderReport = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            this.m_IDModelRole = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
            this.m_IDPermission = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// Method updates object into datatable after insert or update objects.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="arr"></param>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // Values land at the DataTable's own column positions, so the order of arr follows
            // dt.Columns and not DataMembers.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = this.m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = this.m_IDModelRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
        }

        /// <summary>
        /// This function is called after successfuly updating database.
        /// </summary>
        protected override void UpdateMemberFinished()
        {

        }
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            Boolean isValid = IsValid;
        }
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
        }

        #endregion

        #region External Interface needed by all business objects to support PersistenceBO
        /// <summary>
        /// Update object and call update on collections, if they have been changed - recursive  update
        /// </summary>
        /// <returns>true if success</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only this object is written. An invalid object returns true without writing, as does
            // a valid one that is neither checked out nor new; otherwise the result of
            // Update(throwException) decides.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

            }
            return true;
        }
        #endregion
        #endregion
        #region BO Members


        public Guid ID
        {
            get { return this.m_ID; }
        }
        public ObjectId Oid
        {
            // The ObjectId is built on first access from the current m_ID; later calls return the
            // same instance.
            get { return _id ?? (_id = new ObjectId(this.m_ID)); }
        }
        public ReportingBookFolderRolePermissionHistories History
        {
            get
            {
                // A new history collection is requested from the root's factory on every access,
                // with the root and this object as arguments.
                ReportingBookFolderRolePermissionHistories friendCollection = this.Root().Factory.CreateReportingBookFolderRolePermissionHistories(this.Root(), this);
                return friendCollection;
            }
        }
        public Guid ReportingBookFolderID
        {
            get { return m_IDFolderReport; }
            // Unlike the ReportingBookFolder setter, this writes the field without CanChange, the
            // root check or SetChanged.
            internal set { this.m_IDFolderReport = value; }
        }
        public ReportingBookFolder ReportingBookFolder
        {
            get
            {
                if (m_IDFolderReport != Guid.Empty)
                {
                    // Any object the cache returns that is not a ReportingBookFolder, including
                    // none, leads to the database lookup below.
                    ITreeBase innerObject = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (innerObject is ReportingBookFolder)
                    {
                        return (ReportingBookFolder)innerObject;
                    }
                    else
                    {
                        ReportingBookFolders tmpCollection = Root().Factory.CreateReportingBookFolders(null, this.IsReadOnly);
                        // The filter is WC_PREFIX followed by ID='<GUID>', with the GUID in upper
                        // case, e.g. ID='1B4E28BA-2FA1-11D2-883F-0016D3CCA427'. The temporary
                        // collection has no parent and this object's read-only flag.
                        tmpCollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper()+"'");
                        return tmpCollection[m_IDFolderReport];
                    }
                }
                else
                {
                    // An unset folder reference throws rather than returning null.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingBookFolder");
                }
            }
            set
            {
                // Order in every reference setter: an optional OnAccess, then CanChange(true),
                // then the null check, then the same-root check, then assignment and SetChanged.
                // When CanChange returns false the value is dropped without any exception, even a
                // null one.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();  //refresh member variable if is invalid
                }
                if (CanChange(true))  //  true automatic valid  execution of SetChanged() function
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDFolderReport = value.Identification();
                        }
                        else
                        {
                            // Objects from different roots cannot be linked; both roots' CosID
                            // values go into the exception.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingBookFolder");
                    }

                    // Reached only after the new ID has been stored.
                    SetChanged();
                }
            }
        }
        public Guid ReportingRoleID
        {
            get { return m_IDModelRole; }
            // Writes the raw ID with no change tracking, as for ReportingBookFolderID.
            internal set { this.m_IDModelRole = value; }
        }
        public ReportingRole ReportingRole
        {
            get
            {
                if (m_IDModelRole != Guid.Empty)
                {
                    ITreeBase innerObject = this.Root().Cache.GetObject(m_IDModelRole);
                    // Falls through to a database lookup when the cache entry is missing or of
                    // another type.
                    if (innerObject is ReportingRole)
                    {
                        return (ReportingRole)innerObject;
                    }
                    else
                    {
                        ReportingRoles tmpCollection = Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
                        tmpCollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper()+"'");
                        // The lookup by GUID goes through DataCollectionBase<ReportingRole>'s
                        // indexer because of the cast.
                        return ((DataCollectionBase<ReportingRole>)tmpCollection)[m_IDModelRole];
                    }
                }
                else
                {
                    // An unset role reference throws.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingRole");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();  //refresh member variable if is invalid
                }
                if (CanChange(true))  //  true automatic valid  execution of SetChanged() function
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDModelRole = value.Identification();
                        }
                        else
                        {
                            // Thrown when the role belongs to a different root than this object.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingRole");
                    }

                    SetChanged();
                }
            }
        }
        public Guid PermissionID
        {
            get { return m_IDPermission; }
            // Writes the raw ID with no change tracking, as for ReportingBookFolderID.
            internal set { this.m_IDPermission = value; }
        }
        public Permission Permission
        {
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase innerObject = this.Root().Cache.GetObject(m_IDPermission);
                    // Falls through to a one-row query on the ID when the cache has no Permission
                    // under that ID.
                    if (innerObject is Permission)
                    {
                        return (Permission)innerObject;
                    }
                    else
                    {
                        Permissions tmpCollection = Root().Factory.CreatePermissions(null, this.IsReadOnly);
                        tmpCollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper()+"'");
                        return tmpCollection[m_IDPermission];
                    }
                }
                else
                {
                    // An unset permission reference throws.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();  //refresh member variable if is invalid
                }
                if (CanChange(true))  //  true automatic valid  execution of SetChanged() function
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDPermission = value.Identification();
                        }
                        else
                        {
                            // Thrown when the permission belongs to a different root than this
                            // object.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Permission");
                    }

                    SetChanged();
                }
            }
        }
        #endregion
    }

} //namespace AlnoLix.Tree 
