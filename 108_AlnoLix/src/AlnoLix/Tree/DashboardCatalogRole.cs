/*
 * Maps one role row of a dashboard catalog to a tree object whose schema type string is
 * ProjectOrModelRole. The row has the columns ID, IDProjectOrModel, Name, Description and
 * ChildOrder. RefreshMember copies a DataRow into the private fields, and UpdateMember writes them
 * back into a row array by column index. Public setters pass through CanChange and SetChanged so
 * the base class can track edits. Three child collections filtered by IDRole are built on first
 * access, refreshed by RefreshCollections, dropped by Clear and saved by
 * UpdateWithChildCollections after the role row. The owning catalog is taken from the root cache
 * or, failing that, queried by its ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Role data object class
    /// </summary> 
    public class DashboardCatalogRole : DataObjectBase
    {

        #region Class attributs (names)

        internal const string CLASSNAME = "DashboardCatalogRole";
        /// <summary>
        /// Returned by both ObjectType() and the static ObjectName(), so the schema type string is
        /// not the same as CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRole";
        /// <summary>
        /// Feeds IsSsoMember(); being false, this type always reports itself as not an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These names are the DataRow and DataTable column keys used by RefreshMember,
        /// UpdateMember and DataMembers, and are what the static Property_ getters return.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_CHILDORDER = "ChildOrder";

        #endregion

        /// <summary>
        /// Cache behind Oid, built from m_ID on first read; neither Identification(Guid) nor Clear
        /// resets it, so it keeps the ID seen at that first read.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id = null;
        #region Properties

        /// <summary>
        /// Primary key, set from the ID column in RefreshMember or through Identification(Guid);
        /// while it is Guid.Empty, RefreshCollections returns early and the three collection
        /// getters return null.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Foreign key of the owning catalog, stored in the IDProjectOrModel column and exposed
        /// through DashboardCatalogID and DashboardCatalog.
        /// </summary>
        private Guid m_IDProjectOrModel;

        /// <summary>
        /// Gets the member name of ID
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        /// <summary>
        /// Gets the member name of IDProjectOrModel
        /// </summary>
        public static string Property_IDProjectOrModel
        {
            get
            {
                return MEMBER_IDPROJECTORMODEL;
            }
        }
        /// <summary>
        /// Starts as an empty string rather than null, and Clear puts it back to an empty string.
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Gets the member name of Name
        /// </summary>
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }
        /// <summary>
        /// Null here stands for a DBNull Description column, both when reading and when writing the
        /// row.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Gets the member name of Description
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }
        /// <summary>
        /// Holds the nullable ChildOrder; its Null flag maps to DBNull in both RefreshMember and
        /// UpdateMember.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        /// <summary>
        /// Gets the member name of ChildOrder
        /// </summary>
        public static string Property_ChildOrder
        {
            get
            {
                return MEMBER_CHILDORDER;
            }
        }

        /// <summary>
        /// Lists the five column names in declaration order; each call builds a new
        /// StringCollection, so a caller that changes the result does not affect later calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection
            {
                    MEMBER_ID,
                    MEMBER_IDPROJECTORMODEL,
                    MEMBER_NAME,
                    MEMBER_DESCRIPTION,
                    MEMBER_CHILDORDER,
            };
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only forwards the owning collection and the read-only flag to DataObjectBase; the
        /// members keep their field defaults until RefreshMember or a setter fills them.
        /// </summary>
        protected internal DashboardCatalogRole(
            DataCollectionBase<DashboardCatalogRole> Parent,
            bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Identification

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
        /// Calls OnAccess before reading m_Name, as the Name getter does.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return this.m_Name;
        }

        #endregion

        #region Class attributs (Schema values)

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Only collections already built by their getters are force-refreshed; a collection that
        /// was never accessed stays null and is built fresh on its next access.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
                return;

            if (m_DashboardCatalogRoleSettings != null)
                m_DashboardCatalogRoleSettings.ForceRefresh();

            if (m_RolePermissions != null)
                m_RolePermissions.ForceRefresh();

            if (m_RoleAuthorizationObjects != null)
                m_RoleAuthorizationObjects.ForceRefresh();

        }

        /// <summary>
        /// Make name unique
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // Returns false unconditionally, so no name adjustment is made for roles.
            return false;
        }

        protected internal override void Clear()
        {
            // The base reset runs first and the member resets follow; m_ID is not touched here.
            base.Clear();
            //set all the object property to nulll and its member to default value
            this.m_IDProjectOrModel = Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            // SetNull changes the DoubleValue already held instead of replacing it.
            this.m_ChildOrder.SetNull();
            //we need also to clear all the collections
            this.m_DashboardCatalogRoleSettings = null;
            this.m_RolePermissions = null;
            this.m_RoleAuthorizationObjects = null;
        }

        #endregion

        #region Loading

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Overwrites every member from a single row. ID and IDProjectOrModel pass through ToString
        /// before DWConvertion.ToGuid. Name is cast directly, so its column must hold a string,
        /// because a DBNull fails that cast with InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            this.m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                this.m_Description = (String)dr[MEMBER_DESCRIPTION];
            else
                this.m_Description = null;
            if (!(dr[MEMBER_CHILDORDER] is System.DBNull))
                this.m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
            else
                this.m_ChildOrder.SetNull();
        }

        /// <summary>
        /// Writes each member into arr at its column's position in dt. DataColumnCollection.IndexOf
        /// returns -1 for a missing column, and arr[-1] throws IndexOutOfRangeException, so dt must
        /// contain all five columns.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] =  m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // A null ChildOrder is written as DBNull.Value; otherwise the plain double is written,
            // for example 3.0.
            if (this.m_ChildOrder.Null)
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] =  m_ChildOrder.Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        /// <summary>
        /// Forwards UnloadLazyProperties(true) to each child collection that is already built, and
        /// only when recursive is true.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_DashboardCatalogRoleSettings != null)
                    m_DashboardCatalogRoleSettings.UnloadLazyProperties(true);
                if (m_RolePermissions != null)
                    m_RolePermissions.UnloadLazyProperties(true);
                if (m_RoleAuthorizationObjects != null)
                    m_RoleAuthorizationObjects.UnloadLazyProperties(true);
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Saves the role row first and then its children, returning false at the first failure so
        /// later collections stay unsaved. The role row itself is written only when IsCheckedout or
        /// IsNew holds. An invalid object returns true without saving anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }

                // Authorization objects and permissions are saved on every call, but role settings
                // only when recursive is true, and null collections are skipped. For example, with
                // recursive false and all three loaded, the order is Update, then authorization
                // objects, then permissions.
                if (m_RoleAuthorizationObjects != null)
                {
                    if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
                        return false;
                }
                if (recursive)
                {
                    if (m_DashboardCatalogRoleSettings != null)
                    {
                        if (!m_DashboardCatalogRoleSettings.UpdateChilds(recursive, throwException))
                            return false;
                    }
                }
                if (m_RolePermissions != null)
                {
                    if (!m_RolePermissions.UpdateChilds(recursive, throwException))
                        return false;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Gets the ID property as a Guid
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }
        public ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }
        /// <summary>
        /// Gets the History property as DashboardCatalogRoleHistories type
        /// </summary>
        public DashboardCatalogRoleHistories History
        {
            get
            {
                // A new histories object is requested from the factory on every read; nothing is
                // cached in this class.
                DashboardCatalogRoleHistories a = Root().Factory.CreateDashboardCatalogRoleHistories(Root(), this);
                return a;
            }
        }
        /// <summary>
        /// Gets or Sets the IDProjectOrModel property as a Guid
        /// </summary>
        public Guid DashboardCatalogID
        {
            get
            {
                return m_IDProjectOrModel;
            }
            // Writes the field directly and skips CanChange and SetChanged, so this code does not
            // mark the change for saving.
            internal set
            {
                m_IDProjectOrModel = value;
            }
        }
        /// <summary>
        /// Gets the DashboardCatalog property or Sets the IDProjectOrModel property.
        /// <see cref="DashboardCatalogID"/> 
        /// </summary>
        public DashboardCatalog DashboardCatalog
        {
            // Looks the catalog up in Root().Cache by ID. If the cache gives nothing or an object
            // of another type, a DashboardCatalogs collection is initialised with a filter on ID
            // equal to the upper-case GUID text and then indexed by that ID. An empty ID throws
            // EmptyMemberPropertyException instead of returning null.
            get
            {
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase a = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (a is DashboardCatalog)
                        return (DashboardCatalog)a;
                    else
                    {
                        // The lookup collection gets a null parent and this role's read-only flag.
                        DashboardCatalogs c = Root().Factory.CreateDashboardCatalogs(null, IsReadOnly);
                        c.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return c[m_IDProjectOrModel];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardCatalog");
                }
            }
            // OnAccess runs first only when the root allows setters to refresh members, and
            // nothing is assigned when CanChange(true) returns false. A null value throws
            // DWCoreEmptyArgumentException, and a catalog from a different root throws
            // InconsistentMemberPropertyException with both CosID values. Otherwise only the
            // catalog's ID is stored and SetChanged marks the role as edited.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDProjectOrModel = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("DashboardCatalog");
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Name property as a String
        /// </summary>
        public String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            // Uses the same guard as the other setters and accepts any string, null included.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or Sets the Description property as a String
        /// </summary>
        public String Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or Sets the ChildOrder property as a DoubleValue
        /// </summary>
        public DoubleValue ChildOrder
        {
            get
            {
                OnAccess();
                return m_ChildOrder;
            }
            // Replaces the DoubleValue instance held, so later calls to Clear, RefreshMember and
            // UpdateMember act on the assigned instance.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ChildOrder = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Null until its getter first runs with a non-empty ID; Clear sets it back to null.
        /// </summary>
        private DashboardCatalogRoleSettings m_DashboardCatalogRoleSettings = null;
        /// <summary>
        /// Gets the DashboardCatalogRoleSettings property as DashboardCatalogRoleSettings type
        /// </summary>
        public DashboardCatalogRoleSettings DashboardCatalogRoleSettings
        {
            get
            {
                // The collection is built once and only while the role has an ID; with Guid.Empty
                // the getter returns null. The filter is WC_PREFIX followed by IDRole='<upper-case
                // ID>'. Init receives !IsNew, which is false while IsNew is true.
                if (m_DashboardCatalogRoleSettings == null
                     && Identification() != Guid.Empty)
                {
                    m_DashboardCatalogRoleSettings = Root().Factory.CreateDashboardCatalogRoleSettings(this, IsReadOnly);
                    m_DashboardCatalogRoleSettings.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_DashboardCatalogRoleSettings;
            }
        }
        private DashboardCatalogRolePermissions m_RolePermissions = null;
        /// <summary>
        /// Gets the DashboardCatalogRolePermissions property as DashboardCatalogRolePermissions type
        /// </summary>
        public DashboardCatalogRolePermissions DashboardCatalogRolePermissions
        {
            get
            {
                // Follows the same lazy, ID-guarded pattern and IDRole filter as
                // DashboardCatalogRoleSettings.
                if (m_RolePermissions == null
                     && Identification() != Guid.Empty)
                {
                    m_RolePermissions = Root().Factory.CreateDashboardCatalogRolePermissions(this, IsReadOnly);
                    m_RolePermissions.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RolePermissions;
            }
        }
        private DashboardCatalogRoleAuthorizationObjects m_RoleAuthorizationObjects = null;
        /// <summary>
        /// Gets the DashboardCatalogRoleAuthorizationObjects property as DashboardCatalogRoleAuthorizationObjects type
        /// </summary>
        public DashboardCatalogRoleAuthorizationObjects DashboardCatalogRoleAuthorizationObjects
        {
            get
            {
                // Follows the same lazy, ID-guarded pattern and IDRole filter as the other two
                // child collections.
                if (m_RoleAuthorizationObjects == null
                     && Identification() != Guid.Empty)
                {
                    m_RoleAuthorizationObjects = Root().Factory.CreateDashboardCatalogRoleAuthorizationObjects(this, IsReadOnly);
                    m_RoleAuthorizationObjects.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RoleAuthorizationObjects;
            }
        }
    }
}
