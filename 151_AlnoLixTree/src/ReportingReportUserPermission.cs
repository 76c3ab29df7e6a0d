/*
 * Maps one row of the ReportingReportUserPermission table onto a tree object that links a report,
 * an authorization object and a permission by their Guids. The base class drives its lifecycle.
 * RefreshMember copies the four columns of a DataRow into the fields, UpdateMember writes them
 * back into a row array by column name, and Clear resets the link fields. Each link has two
 * properties: a raw Guid property with an internal setter, and an object property. The object
 * getter looks in the root's cache and falls back to loading a one-row collection filtered by ID.
 * The object setter checks CanChange, rejects null or a foreign root, then calls SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /**********************
    Database Table Structure
    CREATE TABLE [ReportingReportUserPermission] (
	    [ID] [uniqueidentifier] NOT NULL ,
	    [IDFolderReport] [uniqueidentifier] NOT NULL ,
	    [IDAuthorizationObject] [uniqueidentifier] NOT NULL ,
	    [IDPermission] [uniqueidentifier] NOT NULL ,
    )	
    **********************/
    #region Member Class

    public class ReportingReportUserPermission : DataObjectBase
    {
        // internal constants
        internal const string CLASSNAME = "ReportingReportUserPermission";
        /// <summary>
        /// Type name returned by both the ObjectType override and the static ObjectName.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectUserPermission";
        /// <summary>
        /// Returned by IsSsoMember, so this type reports itself to the base as not an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names shared by DataMembers, RefreshMember, UpdateMember and the static Property_
        /// accessors, so a renamed column only needs changing here.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        // member variables

        private Guid m_ID;
        /// <summary>
        /// Guids of the linked rows. Guid.Empty means unset, and the matching object getter then
        /// throws EmptyMemberPropertyException instead of loading anything.
        /// </summary>
        private Guid m_IDFolderReport;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;
        #region Properties declaration

        /// <summary>
        /// Static accessors hand out the same column-name constants the mapping uses; `new` hides a
        /// Property_ID declared higher up.
        /// </summary>
        public new static string Property_ID
        {
            get { return ReportingReportUserPermission.MEMBER_ID; }
        }
        public static string Property_IDFolderReport
        {
            get { return ReportingReportUserPermission.MEMBER_IDFOLDERREPORT; }
        }
        public static string Property_IDAuthorizationObject
        {
            get { return ReportingReportUserPermission.MEMBER_IDAUTHORIZATIONOBJECT; }
        }
        public static string Property_IDPermission
        {
            get { return ReportingReportUserPermission.MEMBER_IDPERMISSION; }
        }

        #endregion
        #region "ReportingReportUserPermission" /// ReportingReportUserPermission Constructors


        /// <summary>
        /// Lists the four mapped columns; a new column has to be added here and in RefreshMember
        /// and UpdateMember together.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection Names = new StringCollection();
            Names.Add(MEMBER_ID);
            Names.Add(MEMBER_IDFOLDERREPORT);
            Names.Add(MEMBER_IDAUTHORIZATIONOBJECT);
            Names.Add(MEMBER_IDPERMISSION);
            return Names;
        }
        #endregion
        /// <summary>
        /// Only forwards to the base; the fields stay Guid.Empty until RefreshMember,
        /// Identification(Guid) or a setter fills them.
        /// </summary>
        protected internal ReportingReportUserPermission(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// The object's identity is the ID column value, which is also the key used by the owning
        /// collection's Guid indexer.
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
        /// The table has no name column, so an empty string is reported.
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

        protected override void RefreshCollections()
        {
            if (ID != Guid.Empty) { }
        }

        /// <summary>
        /// With no name column there is nothing to make unique, so false is returned.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Base state is cleared first; this override then resets the three link Guids but leaves
        /// m_ID alone.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDPermission = Guid.Empty;
        }

        /// <summary>
        /// With lazy loading off, RefreshMember reads every column at once, so LoadLazy and
        /// FreeUnchangedLazyProperties have nothing to load or free.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Each value goes through ToString and DWConvertion.ToGuid; the table declares all four
        /// columns NOT NULL.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// Positions come from IndexOf by name, so the column order in dt does not matter; a
        /// missing column gives -1 and the array assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void UpdateMemberFinished(){}

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {}

        /// <summary>
        /// Writes only an object that is valid and either checked out or new. It returns false only
        /// when Update fails; there are no child collections to save.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;
            return true;
        }
        public Guid ID
        {
            get { return m_ID; }
        }


        /// <summary>
        /// Calls OnAccess, then casts the untyped m_Parent held by the base to the typed
        /// collection.
        /// </summary>
        public ReportingReportUserPermissions Parent
        {
            get
            {
                OnAccess();
                return (ReportingReportUserPermissions)m_Parent;
            }
        }
        /// <summary>
        /// A new history collection is built through the factory on every read; nothing is cached
        /// here.
        /// </summary>
        public ReportingReportUserPermissionHistories History
        {
            get
            {
                ReportingReportUserPermissionHistories coll = this.Root().Factory.CreateReportingReportUserPermissionHistories(this.Root(), this);
                return coll;
            }
        }
        /// <summary>
        /// Raw link to the report. The internal setter skips CanChange and SetChanged, unlike the
        /// ReportingReport setter.
        /// </summary>
        public Guid ReportingReportID
        {
            get
            {
                return m_IDFolderReport;
            }
            internal set
            {
                m_IDFolderReport = value;
            }
        }

        /// <summary>
        /// Resolves the report from the cache. If the cache returns something that is not a
        /// ReportingReport, or nothing, it builds a parentless ReportingReports collection filtered
        /// on the upper-case Guid text (for example ID='0A1B…') and returns the entry indexed by
        /// that Guid.
        /// </summary>
        public ReportingReport ReportingReport
        {
            get
            {
                if (m_IDFolderReport != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDFolderReport);
                    if (o is ReportingReport)
                        return (ReportingReport)o;
                    else
                    {
                        ReportingReports objs = this.Root().Factory.CreateReportingReports(null, IsReadOnly);
                        objs.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                        return objs[m_IDFolderReport];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
            }
            // OnAccess runs only when the root allows setters to refresh. When CanChange(true) is
            // false the assignment is skipped silently. Null or a value from another root throws
            // before SetChanged, so a failed set leaves the object unchanged.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDFolderReport = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("ReportingReport");
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw authorization-object link; same rules as ReportingReportID.
        /// </summary>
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

        /// <summary>
        /// Same cache-then-load lookup and guarded setter as ReportingReport, applied to
        /// m_IDAuthorizationObject.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (o is AuthorizationObject)
                        return (AuthorizationObject)o;
                    else
                    {
                        AuthorizationObjects objs = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                        objs.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return objs[m_IDAuthorizationObject];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDAuthorizationObject = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw permission link; the internal setter does not mark the object changed.
        /// </summary>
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

        /// <summary>
        /// Same lookup and setter pattern as ReportingReport, for m_IDPermission and the
        /// Permissions collection.
        /// </summary>
        public Permission Permission
        {
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDPermission);
                    if (o is Permission)
                        return (Permission)o;
                    else
                    {
                        Permissions objs = this.Root().Factory.CreatePermissions(null, IsReadOnly);
                        objs.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return objs[m_IDPermission];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Permission");
                    SetChanged();
                }
            }
        }
    }
    #endregion
}
