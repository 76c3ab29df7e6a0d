using ZalneZa.Common;
using AlnoLix.ServerAPI.Collections;
using AlnoLix.ServerAPI.Database;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Security.Permissions;
// your own namespaces
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Xml.Serialization;
using System.Xml.Schema;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This object represents the properties and methods of a ProjectPreferredRole.
    /// </summary>
    public class ProjectPreferredRole : DataObjectBase
    {


        /// <summary>
        /// The object type string differs from the class name, so code that looks objects up by
        /// type must use OBJECT_TYPE, not CLASSNAME.
        /// </summary>
        internal const string CLASSNAME = "ProjectPreferredRole";
        internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";

        /// <summary>
        /// False, so this object is not an SSO member and MakeNameUnique returns false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        #region Member Variables
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDRole;

        #endregion

        #region Property Methods

        /// <summary>
        /// String with the name of the ID Property
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// String with the name of the IDProjectOrModel Property
        /// </summary>
        public static string Property_IDProjectOrModel
        {
            get { return MEMBER_IDPROJECTORMODEL; }
        }
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        /// <summary>
        /// String with the name of the IDAuthorizationObject Property
        /// </summary>
        public static string Property_IDAuthorizationObject
        {
            get { return MEMBER_IDAUTHORIZATIONOBJECT; }
        }
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        /// <summary>
        /// String with the name of the IDRole Property
        /// </summary>
        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }
        internal const string MEMBER_IDROLE = "IDRole";

        #endregion

        #region Class Methods



        /// <summary>
        /// The names must match the column names of the backing table, because RefreshMember and
        /// UpdateMember index rows and columns by these strings.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID, 
                MEMBER_IDPROJECTORMODEL, 
                MEMBER_IDAUTHORIZATIONOBJECT,
                MEMBER_IDROLE
            };
        }
        #endregion

        #region Constructor

        protected internal ProjectPreferredRole(DataCollectionBase<ProjectPreferredRole> Parent, bool ReadOnly
            )
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Implementations

        /// <summary>
        /// Returns the unique ID of the ProjectPreferredRole.
        /// </summary>
        /// <returns>The unique ID of the ProjectPreferredRole, a GUID. May not the empty GUID (see Guid.Empty).</returns>
        /// <remarks>
        /// This is an implementation of the abstract method
        /// <see cref="DataObjectBase.Identification">DataObjectBase.Identification</see>. Use this
        /// method, to get the unique ID of the ProjectPreferredRole<see langword="this."/> The
        /// ID is also available through the property
        /// <see cref="ID"><c>Identification</c></see>.
        /// </remarks>
        public override Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Only for internal use by the framework when it assigns or loads an ID; it does not mark
        /// the object as changed.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public override string IdentificationName()
        {
            // The object has no name column, so no internal name can be given.
            return "";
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
        /// Returns the type of the ProjectPreferredRole as a string.
        /// </summary>
        /// <returns>The type of the ProjectPreferredRole as a string.</returns>
        /// <remarks>
        /// This is an implementation of the abstract method
        /// <see cref="DataObjectBase.ObjectType"/>. Use this method, to get the type of the
        /// ProjectPreferredRole.
        /// </remarks>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Returns the type of the ProjectPreferredRole as a string.
        /// </summary>
        /// <returns>The type of the ProjectPreferredRole as a string.</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// There are no child collections to refresh, so this only guards against an object without
        /// an ID.
        /// </summary>
        protected override void RefreshCollections()
        {
            // this method refreshes associated collections only when they have been loaded
            // before
            if (ID.Equals(Guid.Empty)) return;
        }

        protected override bool MakeNameUnique()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// The base class is cleared first, and then the three reference IDs are set to Guid.Empty,
        /// which makes the typed getters throw until the IDs are set again.
        /// </summary>
        protected internal override void Clear()
        {
            // Always clear the superclass
            base.Clear();
            this.m_IDProjectOrModel = System.Guid.Empty;
            this.m_IDAuthorizationObject = System.Guid.Empty;
            this.m_IDRole = System.Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// All four columns are read through ToString and then converted, so the row must hold
        /// non-null values that DWConvertion.ToGuid can parse.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        /// <summary>
        /// The value positions are looked up by column name, so the order of columns in the table
        /// does not matter, but every member must exist as a column.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Reading IsValid has no effect, because there are no lazy members to load.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool bProjectorModel = IsValid; // right now no lazy member properties exist
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // right now no lazy member properties exist
        }

        /// <summary>
        /// This object is written only when it is checked out or new, and since it owns no child
        /// collections the recursive flag is ignored.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object is skipped and still counts as success.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException)) return false;
                }
            }
            return true;
        }
        #endregion

        #region Access To Members

        /// <summary>
        /// Returns the unique identification as Guid of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public Guid ID
        {
            get { return m_ID; }
        }
        /// <summary>
        /// Returns the unique identification as ObjectId of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public ObjectId Oid
        {
            get
            {
                // The ObjectId is built once, on first access, so a later internal change to m_ID
                // is not reflected in Oid.
                return this._id ?? (this._id = new ObjectId(this.m_ID));
            }
        }
        /// <summary>
        /// Access the History of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Read]</b></remarks>
        public ProjectPreferredRoleHistories History
        {
            get
            {
                // A new history collection is created on every access and is never cached.
                ProjectPreferredRoleHistories objHistories = this.Root().Factory.CreateProjectPreferredRoleHistories(this.Root(), this);
                return objHistories;
            }
        }
        /// <summary>
        /// Sets or gets the ProjectID of the ProjectPreferredRole.
        /// </summary>
        /// <remarks> <b>[Member Property Access: Internal]</b></remarks>
        public Guid ProjectID
        {
            get
            {
                return this.m_IDProjectOrModel;
            }
            // The internal setter only assigns the field, with no CanChange check and no
            // SetChanged call, so the change is not flagged for update.
            internal set
            {
                this.m_IDProjectOrModel = value;
            }
        }
        /// <summary>
        /// Sets or gets the Project of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Set/Get]</b></remarks>
        public Project Project
        {
            get
            {
                // The cache is checked first; on a miss a read-only or writable collection is
                // filtered by ID, and the indexer result is returned, which may be null or throw
                // depending on the collection.
                if (m_IDProjectOrModel != System.Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel);
                    if (obj is Project)
                        return (Project)obj;
                    Projects coll = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
                    // The ID is upper-cased to match the stored text form that is used in the
                    // where clause.
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return coll[m_IDProjectOrModel];
                }
                else
                {
                    // An empty ID throws instead of returning null, unlike ModelTable.Model.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Project");
                }
            }
            set
            {
                // Refreshing before the set means that CanChange sees the current state of the
                // object.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                // When CanChange returns false the value is silently ignored and no exception is
                // thrown.
                if (CanChange(true))
                {
                    if (value == null)
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Project");
                    // The object must come from the same repository root, because IDs are only
                    // meaningful within one root.
                    if (this.Root() == value.Root())
                        this.m_IDProjectOrModel = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    // SetChanged runs only after the ID has been assigned successfully.
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Sets or gets the AuthorizationObjectID of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public Guid AuthorizationObjectID
        {
            get
            {
                return this.m_IDAuthorizationObject;
            }
            internal set
            {
                this.m_IDAuthorizationObject = value;
            }
        }
        /// <summary>
        /// Sets or gets the AuthorizationObject of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Set/Get]</b></remarks>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // This follows the same cache-then-query pattern as Project, and throws when the
                // ID is empty.
                if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj is AuthorizationObject)
                        return (AuthorizationObject)obj;
                    AuthorizationObjects coll = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return coll[m_IDAuthorizationObject];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
                }
            }
            set
            {
                // The setter rules are the same as for Project: it refreshes first, ignores the
                // value if the object cannot change, rejects null, and requires the same root.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    if (value == null)
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
                    if (this.Root() == value.Root())
                        this.m_IDAuthorizationObject = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Sets or gets the ProjectRoleID of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public Guid ProjectRoleID
        {
            get
            {
                return this.m_IDRole;
            }
            internal set
            {
                this.m_IDRole = value;
            }
        }
        /// <summary>
        /// Sets or gets the ProjectRole of the ProjectPreferredRole.
        /// </summary>
        /// <remarks><b>[Member Property Access: Set/Get]</b></remarks>
        public ProjectRole ProjectRole
        {
            get
            {
                // This follows the same lookup pattern, with the role ID as the key.
                if (m_IDRole != System.Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDRole);
                    if (obj is ProjectRole)
                        return (ProjectRole)obj;
                    ProjectRoles coll = this.Root().Factory.CreateProjectRoles(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return coll[m_IDRole];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectRole");
                }
            }
            set
            {
                // The setter rules are the same as for Project.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    if (value == null)
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectRole");
                    if (this.Root() == value.Root())
                        this.m_IDRole = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    this.SetChanged();
                }
            }
        }

        #endregion

        #region Custom Code
        #endregion
    }
}
