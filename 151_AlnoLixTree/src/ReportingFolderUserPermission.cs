/*
 * Represents one stored grant that ties a reporting folder, an authorization object and a
 * permission together by their Guids, with its own Guid as identity. RefreshMember loads the four
 * fields from a DataRow, and UpdateMember writes them into a row array at the positions of the
 * MEMBER_ columns, the same names DataMembers returns. The object-typed properties look an id up
 * in the root's cache and, if it is not there, load a collection filtered to that id, upper-casing
 * the id text in the filter. Setters keep only the assigned object's id and call SetChanged.
 * Without lazy loading or child collections, an update writes this object alone.
 */
using System;      
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class ReportingFolderUserPermission : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingFolderUserPermission";
        /// <summary>
        /// This value, not CLASSNAME, is what ObjectType, ObjectName and the thrown exceptions
        /// report.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectUserPermission";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These names drive reading, writing and listing of columns; renaming one moves all three
        /// to another DataRow column.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        /// <summary>
        /// Clear resets the three foreign ids to Guid.Empty but keeps m_ID, which Identification
        /// returns.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDFolderReport;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;

        /// <summary>
        /// Static accessors let callers name a column without an instance.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; }}
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

        internal override StringCollection DataMembers()
        {
            // A fresh StringCollection per call, so changes by a caller don't leak into later
            // calls.
            return new StringCollection() { MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPERMISSION };
        }

        protected internal ReportingFolderUserPermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
    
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
            return ReportingFolderUserPermission.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ReportingFolderUserPermission.OBJECTGROUP_SSO;

        }
        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            // No display name exists for a grant, and MakeNameUnique returns false.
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

        /// <summary>
        /// Nothing to refresh, as the object owns no child collections.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        #region Customer DataObjectBase
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // base.Clear runs before the foreign ids are reset, and the identity is left
            // untouched.
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDPermission = Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            // Lazy loading is off, so LoadLazy and FreeUnchangedLazyProperties do nothing and
            // RefreshMember supplies every field.
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
           // Cells are turned into text first; DBNull becomes an empty string before
           // DWConvertion.ToGuid converts it.
           m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
           m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
           m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
           m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to its column's index in dt; a missing column yields -1 and the
            // write throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // make sure the class is alive (not deleted or moved to the trashcan)
            if (!this.IsValid)
                return;
        }

        //use own implementation if object requires lazy loading - first property access requires full refresh
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        ///<summary>
        ///This method is called by the Update method to allow child collections to update itself.
        ///</summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // make sure the class is alive (not deleted or moved to the trashcan)
            if (this.IsValid && (IsCheckedout || IsNew))
            {
                // Saved only when valid and either checked out or new; with no child collections,
                // recursive plays no part and the result is this Update's.
                if (!this.Update(throwException))
                {
                    return false;
                }
            }
            // Nothing to save is treated as success.
            return true;
        }
        #endregion

        #region ManagementPermission
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ReportingFolderUserPermissions Parent
        {
            get
            {
                // OnAccess runs first; a null parent casts to null, and a parent of another
                // collection type throws InvalidCastException.
                this.OnAccess();
                return (ReportingFolderUserPermissions)m_Parent;
            }
        }

        public ReportingFolderUserPermissionHistories History
        {
            get
            {
                // Every read asks the root's factory for a new history collection for this object,
                // so keep the result to reuse it.
                ReportingFolderUserPermissionHistories histories = this.Root().Factory.CreateReportingFolderUserPermissionHistories(this.Root(), this);
                return histories;
            }
        }

        public Guid ReportingFolderID
        {
            get
            {
                return m_IDFolderReport;
            }
            // Writes the raw id without the CanChange, root or SetChanged steps of the
            // ReportingFolder setter.
            internal set
            {
                m_IDFolderReport = value;
            }
        }

        public ReportingFolder ReportingFolder    
        {
            get
            {
                if (m_IDFolderReport != Guid.Empty)
                {
                    // A cached object is returned only if it is a ReportingFolder; anything else
                    // in the cache under that id leads to a database load.
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (itreebase is ReportingFolder) return (ReportingFolder)itreebase;
                    ReportingFolders ReportingFolders = this.Root().Factory.CreateReportingFolders(null, this.IsReadOnly);
                    // The fallback collection has no parent and this object's read-only flag; the
                    // id text is upper-cased before it goes into the filter, unlike
                    // Guid.ToString's lowercase form.
                    ReportingFolders.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                    // The loaded collection's own indexer decides what a missing row yields.
                    return ReportingFolders[m_IDFolderReport];
                }
                // An unset id, Guid.Empty, throws rather than returning null.
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ReportingFolder");
            }
            set
            {
                // OnAccess runs before a change only when the root allows setters to refresh
                // members.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                // If CanChange(true) returns false, nothing is stored, no exception is raised and
                // nothing is marked changed.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // Objects belonging to another root are refused, and the exception reports
                        // both CosID values.
                        if (this.Root() == value.Root())
                        {
                            // Only the id is kept; the getter resolves it again on every read.
                            m_IDFolderReport = value.Identification();
                        }
                        else
                        {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingFolder");
                    }
                    // Reached only when the id was stored, as the other branches throw.
                    this.SetChanged();
                }
            }
        }

        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }

        public AuthorizationObject AuthorizationObject    
        {
            get
            {
                // Resolved like ReportingFolder: an empty id throws, a cached AuthorizationObject
                // is returned, otherwise a new AuthorizationObjects collection is loaded with the
                // upper-cased id as filter.
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (itreebase is AuthorizationObject) return (AuthorizationObject)itreebase;
                    AuthorizationObjects AuthorizationObjects = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    AuthorizationObjects.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return AuthorizationObjects[m_IDAuthorizationObject];
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "AuthorizationObject");
            }
            set
            {
                // Guards match the ReportingFolder setter: null throws
                // DWCoreEmptyArgumentException, a foreign root throws
                // InconsistentMemberPropertyException, otherwise the id is stored and SetChanged
                // runs.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    this.SetChanged();
                }
            }
        }

        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            internal set
            {
                m_IDPermission = value;
            }
        }

        public Permission Permission    
        {
            get
            {
                // Permission is resolved the same way, through the cache and then a Permissions
                // collection filtered to the upper-cased id.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDPermission);
                    if (itreebase is Permission) return (Permission)itreebase;
                    Permissions Permissions = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);
                    Permissions.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return Permissions[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "Permission");
            }
            set
            {
                // Null, foreign-root and CanChange handling match the other object setters.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDPermission = value.Identification();
                        }
                        else
                        {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Permission");
                    }
                    this.SetChanged();
                }
            }
        }

        #endregion
    }
}
