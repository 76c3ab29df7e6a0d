/*
 * Represents one database row that links a permission, an authorization object and an application
 * booking store by their Guids, alongside the row's own ID. RefreshMember copies these four values
 * out of a DataRow. UpdateMember writes them back into an object array laid out in the DataTable's
 * column order. The object-valued properties resolve a stored Guid through the root's cache first,
 * and on a miss through a newly initialized collection filtered on that ID. Their setters store
 * only the target's Identification and then call SetChanged. There is no lazy data and there are
 * no child collections, so UpdateWithChildCollections reduces to at most one Update call.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.SharedInfo;
using AlnoLix.Tools;
using AppCtx = ZalneZa.Common.Application.ApplicationContext;
using ObjectId = ZalneZa.Common.ObjectId;

namespace AlnoLix.Tree
{
    public class ApplicationBookingStoreUserPermission : DataObjectBase
    {
        #region Member
        internal const string CLASSNAME = "ApplicationBookingStoreUserPermission";
        /// <summary>
        /// ObjectType and ObjectName both return this value, not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names shared by DataMembers, RefreshMember and UpdateMember, so each must match a
        /// real column. A name unknown to the row makes the DataRow indexer throw, and a name
        /// unknown to the table makes IndexOf return -1, which fails the array write.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

        /// <summary>
        /// Guid.Empty in a reference field means "not set", and the matching object getter throws
        /// EmptyMemberPropertyException for it.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDPermission;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDProjectOrModel;
        #endregion
        #region Properties

        public static string Property_ID => MEMBER_ID;
        public static string Property_IDPermission => MEMBER_IDPERMISSION;
        public static string Property_IDAuthorizationObject => MEMBER_IDAUTHORIZATIONOBJECT;
        public static string Property_IDProjectOrModel => MEMBER_IDPROJECTORMODEL;
        /// <summary>
        /// A new StringCollection is built on each call, listing all four mapped columns.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDPERMISSION, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPROJECTORMODEL };
        }

        /// <summary>
        /// Parent and ReadOnly go unchanged to the base; only this assembly or a subclass can
        /// construct an instance.
        /// </summary>
        protected internal ApplicationBookingStoreUserPermission(DataCollectionBase<ApplicationBookingStoreUserPermission> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>Liefert Guid der ID</summary>
        /// <returns>Ein Guid korrespondierend zur Member ID</returns>
        public override Guid Identification()
        { return m_ID; }

        /// <summary>
        /// Assigns the identity directly, without CanChange or SetChanged; RefreshMember also
        /// overwrites m_ID from each row it reads.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        { return MEMBER_ID; }

        internal override bool IsSsoMember()
        { return OBJECTGROUP_SSO; }

        internal override bool MultipleParentType()
        { return true; }

        /// <summary>Liefert den Namen der ID Property</summary>
        public override string IdentificationName()
        { return ""; }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>Aktualisiert Collections</summary>
        protected override void RefreshCollections()
        {
            // Returns early when the ID is still Guid.Empty; with no child collections there is
            // nothing else to refresh either way.
            if (ID == Guid.Empty)
                return;
        }

        /// <summary>
        /// The type has no name member, so there is never anything to make unique.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary> Setzt den Inhalt auf Initialwerte zurück.
        /// Referenzen in das Repository werden dabei gelöst.</summary>
        protected internal override void Clear()
        {
            // The base reset runs first, then the three reference IDs go back to Guid.Empty; m_ID
            // is not touched here.
            base.Clear();

            m_IDPermission = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDProjectOrModel = Guid.Empty;
        }
        /// <summary>
        /// Because every column is read eagerly in RefreshMember, LoadLazy and
        /// FreeUnchangedLazyProperties have no work to do.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>Aktualisiert Members</summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Each cell is converted through its string form before DWConvertion.ToGuid, so the
            // column can hold either a Guid value or its text.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
        }

        /// <summary>Erstellt den Datensatz Member</summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each slot is found by column name rather than position, so the column order of dt
            // does not matter, but arr must be at least dt.Columns.Count long.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>Aktulisiert alle Collections in Objekt, wenn es bereits in der Datenbank liegt oder eingecheckt
        /// ist</summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only a valid object that is checked out or new reaches Update; any other state
            // returns true without calling it.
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
        /// <summary>ID der Funktion</summary>
        public Guid ID => m_ID;

        private ObjectId _id = null;
        /// <summary>
        /// Built from the current m_ID on the first read and reused on every later read.
        /// </summary>
        public ObjectId Oid => _id ?? (_id = new ObjectId(m_ID));

        /// <summary> Liefert die Historietabelle für das Handling des verteilten Updates.</summary>
        public ApplicationBookingStoreUserPermissionHistories History
        {
            get
            {
                ApplicationBookingStoreUserPermissionHistories ret = default(ApplicationBookingStoreUserPermissionHistories);
                // Every read of History creates a new history collection through the root factory,
                // with this object as its parent.
                ret = Root().Factory.CreateApplicationBookingStoreUserPermissionHistories(Root(), this);

                return ret;
            }
        }
        /// <summary>
        /// The internal setter writes the raw ID without CanChange or SetChanged, unlike the
        /// Permission setter below.
        /// </summary>
        public Guid PermissionID
        {
            get { return m_IDPermission; }
            internal set { m_IDPermission = value; }
        }

        public Permission Permission
        {
            get
            {
                // Resolution order is as follows: Guid.Empty throws; otherwise the root cache is
                // tried; on a miss, a Permissions collection is initialized with WC_PREFIX plus
                // ID='…' holding the ID as upper-case text, and then indexed by that Guid. For
                // example, a stored ID with lower-case hex letters is sent upper-case.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase Interim = Root().Cache.GetObject(m_IDPermission);
                    // A cached object of a different type is not returned; the lookup falls
                    // through to the database query.
                    if (Interim is Permission)
                        return (Permission)Interim;

                    // The lookup collection gets no parent and takes over this object's read-only
                    // flag.
                    Permissions col = Root().Factory.CreatePermissions(null, IsReadOnly);
                    col.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return col[m_IDPermission];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                // OnAccess runs before the change check only when the root allows setters to
                // refresh members.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                // When CanChange(true) is false, the value is neither stored nor marked changed.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only an object from the same root is accepted. A foreign root throws
                        // with both roots' CosID values, and null throws
                        // DWCoreEmptyArgumentException.
                        if (Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Permission");

                    // Reached only after the ID is stored, so either exception above leaves the
                    // change flag untouched.
                    SetChanged();
                }
            }
        }
        public Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            internal set { m_IDAuthorizationObject = value; }
        }

        /// <summary>
        /// The lookup and setter rules are the same as for Permission, applied to the
        /// AuthorizationObjects collection.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase Interim = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (Interim is AuthorizationObject)
                        return (AuthorizationObject)Interim;

                    AuthorizationObjects col = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return col[m_IDAuthorizationObject];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDAuthorizationObject = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");

                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Exposes the IDProjectOrModel column under the ApplicationBookingStore name; the object
        /// property below resolves it through ApplicationBookingStores.
        /// </summary>
        public Guid ApplicationBookingStoreID
        {
            get { return m_IDProjectOrModel; }
            internal set { m_IDProjectOrModel = value; }
        }

        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase Interim = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (Interim is ApplicationBookingStore)
                        return (ApplicationBookingStore)Interim;

                    ApplicationBookingStores col = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
                    col.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return col[m_IDProjectOrModel];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationBookingStore");
            }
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
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStore");

                    SetChanged();
                }
            }
        }
        #endregion
    }
}
