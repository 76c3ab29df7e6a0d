/*
 * Represents one stored row that ties a reporting folder, a reporting role and a permission
 * together through three GUID keys plus its own ID. RefreshMember copies the four columns from a
 * DataRow into the fields, UpdateMember writes the same fields back into a row array by column
 * name, and DataMembers lists those four column names. The ReportingFolder, ReportingRole and
 * Permission properties turn each key into an object, first from the root's cache and otherwise by
 * loading a collection filtered on that ID. Their setters accept only objects from the same root
 * and mark the object changed.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    [CLSCompliant(true)]
    public class ReportingFolderRolePermission : DataObjectBase
    {
        // begin attributes

        internal const string CLASSNAME = "ReportingFolderRolePermission";
        /// <summary>
        /// ObjectType and ObjectName both return this string rather than CLASSNAME, so exceptions
        /// raised here and anything keyed on the object type see this name.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
        /// <summary>
        /// Returned by IsSsoMember, so objects of this type are reported as not belonging to that
        /// group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        #region MEMBERNAMES
        /// <summary>
        /// These names serve both as DataRow keys in RefreshMember and as DataTable column names in
        /// UpdateMember, so each must match a column of the stored table exactly.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDMODELROLE = "IDModelRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        #endregion

        /// <summary>
        /// Built from m_ID on the first read of Oid and then reused on later reads.
        /// </summary>
        ObjectId _id;
        #region MEMBER
        /// <summary>
        /// Own key, set by RefreshMember or Identification(Guid); Clear resets the three other keys
        /// but leaves this one in place.
        /// </summary>
        Guid m_ID;
        /// <summary>
        /// Foreign keys where Guid.Empty means unset; the matching navigation getter then throws
        /// EmptyMemberPropertyException instead of returning null.
        /// </summary>
        Guid m_IDFolderReport;
        Guid m_IDModelRole;
        Guid m_IDPermission;
        #endregion

        // end attributes

        #region MEMBERNAMES
        public static string Property_ID
        {
            // Besides naming this object's key column, the navigation getters reuse this value as
            // the ID column of the referenced collection when they build their filter.
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_IDFolderReport
        {
            get
            {
                return MEMBER_IDFOLDERREPORT;
            }
        }

        public static string Property_IDModelRole
        {
            get
            {
                return MEMBER_IDMODELROLE;
            }
        }

        public static string Property_IDPermission
        {
            get
            {
                return MEMBER_IDPERMISSION;
            }
        }
        #endregion

        /// <summary>
        /// Returns a new collection on each call, holding the four column names in the order ID,
        /// folder, role, permission.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection ret = new StringCollection();
			#region Attribute _Codegen member selection
			ret.Add(MEMBER_ID);
			ret.Add(MEMBER_IDFOLDERREPORT);
			ret.Add(MEMBER_IDMODELROLE);
			ret.Add(MEMBER_IDPERMISSION);
			#endregion
            return ret;
        }

        /// <summary>
        /// The parent collection and the read-only flag go straight to the base; the key fields
        /// stay at Guid.Empty until RefreshMember or a setter fills them.
        /// </summary>
        protected internal ReportingFolderRolePermission(DataCollectionBase<ReportingFolderRolePermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #region FACTORY
        #endregion

        #region OBJECTDECISION
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Stores the key that Identification() and ID return afterwards.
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
        /// There is no name member, so an empty string is returned; MakeNameUnique likewise returns
        /// false.
        /// </summary>
        public override string IdentificationName()
        {
            // begin attribute IdentificationName
			return "";
            // end attribute IdentificationName
        }

        public override string ObjectType()
        {
            // begin attribute ObjectType
			return OBJECT_TYPE;
            // end attribute ObjectType
        }

        /// <summary>
        /// Static form of ObjectType for callers that have no instance.
        /// </summary>
        public static string ObjectName()
        {
            // begin attribute ObjectName
			return OBJECT_TYPE;
            // end attribute ObjectName
        }
        #endregion

        protected override void RefreshCollections()
        {
            if (ID != System.Guid.Empty)
            {
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Base state is cleared first, then the three foreign keys go back to Guid.Empty; after
        /// this the navigation getters throw until new keys are set.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = System.Guid.Empty;
            m_IDModelRole = System.Guid.Empty;
            m_IDPermission = System.Guid.Empty;
        }

        /// <summary>
        /// Every member is read in RefreshMember, so there is nothing left to load later.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each column is turned into a string and then into a Guid by DWConvertion.ToGuid; the
        /// row's ID also overwrites m_ID, so the row decides the object's identity.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// Each value is stored at the index its column has in dt, so arr must be laid out like
        /// dt.Columns; if a column is missing, IndexOf returns -1 and the write throws
        /// IndexOutOfRangeException.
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

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        // begin attribute implementation

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Writes only when the object is valid and either checked out or new; any other state
            // counts as success without a write. False comes back only when Update reports
            // failure.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Created on first read from the current m_ID and cached in _id.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <value>Returns a collection of ReportingFolderRolePermissionHistories.</value>
        public ReportingFolderRolePermissionHistories History
        {
            get
            {
                // A new history collection is built by the factory on each read, with this object
                // as its owner; nothing is cached.
                ReportingFolderRolePermissionHistories collection = Root().Factory.CreateReportingFolderRolePermissionHistories(Root(), this);
                return collection;
            }
        }

        /// <summary>
        /// Raw key access; the internal setter skips the CanChange check and SetChanged that the
        /// ReportingFolder setter performs.
        /// </summary>
        public Guid ReportingFolderID
        {
            get { return m_IDFolderReport; }
            internal set { m_IDFolderReport = value; }
        }

        public ReportingFolder ReportingFolder
        {
            get
            {
                // Lookup order: the cache first; if it holds nothing or an object of another type,
                // a collection with no parent and this object's read-only flag is loaded with
                // WC_PREFIX plus ID='KEY', the GUID in upper case, and then indexed by the key.
                if (m_IDFolderReport != System.Guid.Empty)
                {
                    ITreeBase ret;
                    ret = Root().Cache.GetObject(m_IDFolderReport);
                    if (ret is ReportingFolder)
                    {
                        return (ReportingFolder)ret;
                    }
                    else
                    {
                        ReportingFolders collection = Root().Factory.CreateReportingFolders(null, IsReadOnly);
                        collection.Init(WC_PREFIX + Property_ID + "='" + m_IDFolderReport.ToString().ToUpper() + "'");
                        return collection[m_IDFolderReport];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingFolder");
                }
            }
            set
            {
                // The optional refresh comes before the CanChange check and the assignment, so
                // server state is reloaded first and the new key is applied on top of it.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                if (CanChange(true))
                {
                    // Null throws DWCoreEmptyArgumentException; an object from another root throws
                    // InconsistentMemberPropertyException carrying both roots' CosID values. Only
                    // the key is stored, not the object.
                    if (value != null)
                    {
                        if (ReferenceEquals(Root(), value.Root()))
                        {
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
                    // Reached only after a successful assignment; if CanChange returns false the
                    // key and the change state stay as they were.
                    SetChanged();
                }
            }
        }

        public Guid ReportingRoleID
        {
            get { return m_IDModelRole; }
            internal set { m_IDModelRole = value; }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                // Same cache-then-filtered-load order as ReportingFolder, applied to the role key.
                if (m_IDModelRole != System.Guid.Empty)
                {
                    ITreeBase ret;
                    ret = Root().Cache.GetObject(m_IDModelRole);
                    if (ret is ReportingRole)
                    {
                        return (ReportingRole)ret;
                    }
                    else
                    {
                        ReportingRoles collection = Root().Factory.CreateReportingRoles(null, IsReadOnly);
                        collection.Init(WC_PREFIX + Property_ID + "='" + m_IDModelRole.ToString().ToUpper() + "'");
                        // The cast makes the lookup go through the base collection's Guid indexer.
                        return ((DataCollectionBase<ReportingRole>)collection)[m_IDModelRole];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingRole");
                }
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (ReferenceEquals(Root(), value.Root()))
                        {
                            m_IDModelRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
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
            internal set { m_IDPermission = value; }
        }

        public Permission Permission
        {
            get
            {
                // Same cache-then-filtered-load order as ReportingFolder, applied to the
                // permission key.
                if (m_IDPermission != System.Guid.Empty)
                {
                    ITreeBase ret;
                    ret = Root().Cache.GetObject(m_IDPermission);
                    if (ret is Permission)
                    {
                        return (Permission)ret;
                    }
                    else
                    {
                        Permissions collection = Root().Factory.CreatePermissions(null, IsReadOnly);
                        collection.Init(WC_PREFIX + Property_ID + "='" + m_IDPermission.ToString().ToUpper() + "'");
                        return collection[m_IDPermission];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                // Same rules as the ReportingFolder setter: null and foreign-root values throw,
                // and SetChanged follows only a stored key.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (ReferenceEquals(Root(), value.Root()))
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
                    SetChanged();
                }
            }
        }
        // end attribute implementation


    }

}
