/*
 * Represents one stored link between a folder report, a model role and a permission, each held as
 * a Guid key next to the object's own ID. The base class loads the object by calling RefreshMember
 * with a DataRow and saves it by calling UpdateMember with a value array, and both use the same
 * four column constants. The ReportingReport, ReportingRole and Permission properties turn a
 * stored key into an object: they look in the root cache first and, if that fails, load a one-row
 * collection. Their setters accept only objects from the same Root and then call SetChanged. The
 * object has no child collections, so saving it writes only its own row.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using ZalneZa.Common;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI.Tree;
    using AlnoLix.Tools;
  
    [Serializable]
    public class ReportingReportRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingReportRolePermission";
        /// <summary>
        /// ObjectType and ObjectName return this value, not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
        internal const Boolean OBJECTGROUP_SSO = false;
        /// <summary>
        /// These four column names are shared by DataMembers, RefreshMember and UpdateMember, so
        /// renaming one changes the column that every load and save uses.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDMODELROLE = "IDModelRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        #region PROPERTIES
        /// <summary>
        /// Created from m_ID on the first read of Oid and reused after that.
        /// </summary>
        ObjectId _id;
        private Guid m_ID;
        /// <summary>
        /// A value of Guid.Empty means the reference is unset; the matching object getter then
        /// throws EmptyMemberPropertyException instead of looking anything up.
        /// </summary>
        private Guid m_IDFolderReport;
        private Guid m_IDModelRole;
        private Guid m_IDPermission;
        #endregion

        #region EVENTS
        #endregion

        #region IMPLEMENTED_INTERFACES
        #endregion

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDFolderReport
        {
            get { return MEMBER_IDFOLDERREPORT; }
        }

        public static string Property_IDModelRole
        {
            get { return MEMBER_IDMODELROLE; }
        }

        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }

        /// <summary>
        /// Lists the same columns that RefreshMember reads and UpdateMember writes, so a new column
        /// must be added in all three places.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID
							,MEMBER_IDFOLDERREPORT
							,MEMBER_IDMODELROLE
							,MEMBER_IDPERMISSION
							 };
        }

        protected internal ReportingReportRolePermission(DataCollectionBase<ReportingReportRolePermission> Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// this method is used to get the Id of the member.
        /// </summary>
        /// <returns></returns>
        public override Guid Identification()
        {
            return m_ID;

        }
        /// <summary>
        /// this method is used to Initilize the ID of the Current Member.
        /// </summary>
        /// <param name="ID">ID of the Member</param>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Method to get the Column Name of the Member used as the ID in the underlying database.
        /// </summary>
        /// <returns>Database Column Name that is used as the ID for the Member</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Determines if the underlying database table structure for this member is used by the SSO.
        /// </summary>
        /// <returns>True if the underlying database table structure for this member is used by the SSO else false.</returns>
        internal override Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Used to identify multiple parent type.
        /// </summary>
        /// <returns>True if the derived member has multiple parent type.</returns>
        internal override Boolean MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// There is no name column among DataMembers, and MakeNameUnique below returns false to
        /// match.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        /// <summary>
        /// Returns a string representation of the object type 
        /// </summary>
        /// <returns> object type string value </returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the type of Object.
        /// </summary>
        /// <returns></returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// this method is used to refresh all associated collections.
        /// </summary>
        protected override void RefreshCollections()
        {
            // There are no child collections, so the method ends here whether or not the ID is
            // empty.
            if (ID == Guid.Empty)
                return;
        }        

        protected override bool MakeNameUnique()
        {
            return false;
        }

        #region Base Class DataObjectBase methods
        #endregion
        /// <summary>
        /// Resets the class members to their defaults
        /// </summary>
        protected internal override void Clear()
        {
            // m_ID is not reset here, only the three reference keys.
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDModelRole = Guid.Empty;
            m_IDPermission = Guid.Empty;

        }

        /// <summary>
        /// All four columns are read at once in RefreshMember, so LoadLazy and
        /// FreeUnchangedLazyProperties below have nothing to do.
        /// </summary>
        internal override Boolean SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Each cell is turned into a string and parsed by DWConvertion.ToGuid. The DataRow
            // string indexer throws ArgumentException if the table has no column with that name.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // Slots are found by column name, so column order in the table does not matter. If a
            // column is missing, IndexOf returns -1 and writing arr[-1] throws
            // IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = m_IDModelRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        #region Patterns

        protected override void UpdateMemberFinished() { }

        protected override void LoadLazy(DataRow dr, bool refresh) { if (IsValid) { } }
        protected override void FreeUnchangedLazyProperties(bool recursive) { if (recursive) { } }

        /// <summary>
        /// This function is helpful in updating all the child collections  if exists in the Member.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <returns>true if child collections are updated. otherwise false.</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object returns true without saving. A valid one is saved only when it is
            // checked out or new. recursive is unused because there are no child collections to
            // walk.
            if (IsValid)
            {

                if(IsCheckedout || IsNew)
					if(!Update(throwException))
						return false;
            }
            return true;
        }
		#endregion

        #region PROPERTIES (IDataObject)
        /// <summary>
        /// Get the ID of the member.
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;

            }
        }
        /// <summary>
        /// Get the ObjectId for the current object.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                // The ??= pattern builds the ObjectId once and returns the same instance on later
                // reads.
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }
        /// <summary>
        /// Get the History object holding all of the previous values of the current object.
        /// </summary>
        public ReportingReportRolePermissionHistories History
        {
            get
            {
                ReportingReportRolePermissionHistories hist;
                // Each read asks the root factory for a new histories collection; the result is
                // not kept in a field.
                hist = (ReportingReportRolePermissionHistories)Root().Factory.CreateReportingReportRolePermissionHistories(Root(), this);
                return hist;
            }
        }
        #endregion

        #region PROPERTIES (Member's)
        public Guid ReportingReportID
        {
            get
            {
                return m_IDFolderReport;
            }
            // This setter writes the key directly, without the CanChange check or the SetChanged
            // call that the ReportingReport setter makes.
            internal set
            {
                m_IDFolderReport = value;
            }
        }

        public ReportingReport ReportingReport
        {
            get
            {
                if (m_IDFolderReport != Guid.Empty)
                {
                    // The cache is tried first; an entry that is missing or of another type falls
                    // through to a database load.
                    ITreeBase obj = Root().Cache.GetObject(m_IDFolderReport);
                    if (obj is ReportingReport)
                        return (ReportingReport)obj;
                    
                    ReportingReports tmp = (ReportingReports)Root().Factory.CreateReportingReports(null, IsReadOnly);
                    // Builds a filter on the upper-cased Guid text, for example ID='1A2B…', so the
                    // temporary collection holds at most the matching row, which is then fetched
                    // by key.
                    tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                    return tmp[m_IDFolderReport];
                }
                // Reached only when m_IDFolderReport is Guid.Empty.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
                
                
            }
            set
            {
                // Reloads the object before the change only when the root allows setters to do so.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                // When CanChange returns false, no key is assigned and SetChanged is not called.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Root identity is compared by reference. An object from another root
                        // throws, and the exception carries both CosIDs.
                        if (Root() == value.Root())
                            m_IDFolderReport = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ReportingReport");
                    // Reached only after a key was actually assigned; a null value throws before
                    // this line.
                    SetChanged();
                }
            }
        }

        public Guid ReportingRoleID
        {
            get
            {
                return m_IDModelRole;
            }
            // Like ReportingReportID, this writes the key without CanChange or SetChanged.
            internal set
            {
                m_IDModelRole = value;
            }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                // Same cache-then-load lookup as ReportingReport, keyed by m_IDModelRole.
                if (m_IDModelRole != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDModelRole);
                    if (obj is ReportingRole)
                        return (ReportingRole)obj;
                    
                    ReportingRoles tmp = (ReportingRoles)Root().Factory.CreateReportingRoles(null, IsReadOnly);
                    tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper() + "'");
                    return tmp[m_IDModelRole];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
                
                
            }
            set
            {
                // Same checks as the ReportingReport setter: optional refresh, CanChange, non-null
                // value, same Root, then SetChanged.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDModelRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ReportingRole");
                    SetChanged();
                }
            }
        }

        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            // Writes the key directly, with no change tracking.
            internal set
            {
                m_IDPermission = value;
            }
        }

        public Permission Permission
        {
            get
            {
                // Same cache-then-load lookup, keyed by m_IDPermission and resolved through a
                // Permissions collection.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDPermission);
                    if (obj is Permission)
                        return (Permission)obj;
                    
                    Permissions tmp = (Permissions)Root().Factory.CreatePermissions(null, IsReadOnly);
                    tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return tmp[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
                
                
            }
            set
            {
                // Same checks and order as the other two reference setters.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("Permission");
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
