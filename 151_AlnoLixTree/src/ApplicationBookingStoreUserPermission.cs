/*
 * Maps one table row that links a permission, an authorization object and an application booking
 * store to an in-memory tree object. RefreshMember fills four Guid fields from a DataRow, and
 * UpdateMember writes the same fields back into a row array; both use the MEMBER_* column names
 * that DataMembers lists. Each reference property turns its stored Guid into an object by checking
 * the root cache first and, on a miss, loading a one-item collection filtered by that Guid.
 * Setters check that the object can change and that the value shares this object's root, then
 * store the Guid and mark the object changed.
 */
#pragma warning disable 1591
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml.Serialization;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ApplicationBookingStoreUserPermission : DataObjectBase
    {
        #region base
         #region DB mapping
         // database mapping
         internal  const  string CLASSNAME = "ApplicationBookingStoreUserPermission";
         /// <summary>
         /// ObjectType and ObjectName both return this value, not CLASSNAME.
         /// </summary>
         internal  const  string OBJECT_TYPE = "ProjectOrModelUserPermission";
         internal  const  bool OBJECTGROUP_SSO = false;
         /// <summary>
         /// These four column names are the keys used by DataMembers, RefreshMember and
         /// UpdateMember, and the static Property_* accessors return them.
         /// </summary>
         internal const string MEMBER_ID = "ID";
         internal const string MEMBER_IDPERMISSION = "IDPermission";
         internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
         internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
         /// <summary>
         /// m_ID is set only through Identification(Guid) or RefreshMember; the public ID property
         /// has no setter.
         /// </summary>
         private Guid m_ID;
         private Guid m_IDPermission;
         private Guid m_IDAuthorizationObject;
         /// <summary>
         /// This field backs both ApplicationBookingStoreID and ApplicationBookingStore, yet it is
         /// read and written under the IDProjectOrModel column.
         /// </summary>
         private Guid m_IDProjectOrModel;
        public static String Property_ID { get { return MEMBER_ID; } }
       public static String Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
       public static String Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
       public static String Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
        #endregion
        #region basic construct destruct
        /// <summary>
        /// The same four names appear in RefreshMember and UpdateMember, so a new column would need
        /// a matching line in both.
        /// </summary>
        internal override StringCollection DataMembers()
         {
             return new StringCollection() {MEMBER_ID,MEMBER_IDPERMISSION,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_IDPROJECTORMODEL};
         }
        /// <summary>
        ///  Constructor
        /// </summary>
        protected internal ApplicationBookingStoreUserPermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion
        #region identification
        public override Guid Identification() { return m_ID; }
        internal override void Identification(Guid ID) { m_ID = ID; }
        internal override string IdentificationColumn() { return MEMBER_ID; }

        internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
        /// <summary>
        /// Returns true, unlike IsSsoMember, which returns the false OBJECTGROUP_SSO constant.
        /// </summary>
        internal override bool MultipleParentType() { return true; }
        #endregion
        #region object names
        /// <summary>
        /// The object has no display name, which matches MakeNameUnique returning false.
        /// </summary>
        public override string IdentificationName() { return string.Empty; }
        public override string ObjectType() { return OBJECT_TYPE; }
        public static string ObjectName() { return OBJECT_TYPE; }
        #endregion
        #region object methods
        #endregion

        #region DataObjectBase abstract functions
        /// <summary>
        /// Neither branch does any work, so a refresh reloads no collections for this type.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
            {  // refresh of default member from user profile is possible
            }
        }
        #endregion
        #region make name unique mainatinance
        protected override bool MakeNameUnique() { return false; }
        #endregion
        #region clear values
        /// <summary>
        /// Only the three reference Guids are reset after base.Clear, and m_ID is left as it was.
        /// Once cleared, each reference getter throws EmptyMemberPropertyException until that
        /// reference is set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDPermission = System.Guid.Empty;
            m_IDAuthorizationObject = System.Guid.Empty;
            m_IDProjectOrModel = System.Guid.Empty;
        }
        #endregion
        #region lazy loading mechanism
        /// <summary>
        /// Lazy loading is off, so RefreshMember reads every column at once, and LoadLazy and
        /// FreeUnchangedLazyProperties have nothing to load or free.
        /// </summary>
        internal override bool SupportLazyLoading() { return false; }
        internal override void RefreshMember(DataRow dr)
         {
             // Each cell passes through its string form before DWConvertion.ToGuid, so the column
             // may hold either a Guid or text.
             m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
             m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
             m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
             m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
         }
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
                // Slots are found by column name, so the table's column order does not matter. If
                // a column is missing, IndexOf returns -1 and the array write throws
                // IndexOutOfRangeException.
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
            if (IsValid)
            {
            }
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        #endregion
        #region update with child collections
        // this presupposes that property object has been validated before by a editing object property window
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // The row is written only when the object is valid and is either checked out or new;
            // every other case returns true without writing. False comes back only when Update
            // itself returns false.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }
         #endregion
        #endregion
        #region members
        public Guid ID { get { return m_ID; } }
        /// <summary>
        /// OnAccess runs before the parent is returned, and the parent is cast to the plural
        /// collection type.
        /// </summary>
        public ApplicationBookingStoreUserPermissions Parent { get { OnAccess(); return (ApplicationBookingStoreUserPermissions)m_Parent; } }
        /// <summary>
        /// Each read asks the factory for a new history collection for this object, so callers
        /// should keep the result rather than read the property again.
        /// </summary>
        public ApplicationBookingStoreUserPermissionHistories History { get { ApplicationBookingStoreUserPermissionHistories h = Root().Factory.CreateApplicationBookingStoreUserPermissionHistories(Root(), this); return h; } }
        /// <summary>
        ///  ID of Permission
        /// </summary>
        public Guid PermissionID
        {
            get { return m_IDPermission; }
            internal set { m_IDPermission = value; }
        }
        /// <summary>
        /// Permission aggregated by this Project or model user permission
        /// </summary>
        public Permission Permission
        {
            get
            {
                // An empty Guid throws instead of returning null. For ID 3f2a…, a cache miss
                // builds a filter of WC_PREFIX + "ID='3F2A…'" with the Guid uppercased, and the
                // collection's indexer then picks the entry by Guid.
                if (m_IDPermission != System.Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDPermission);      // try finding in cache
                    if (o is Permission) return (Permission)o;
                    // The lookup collection has a null parent and takes this object's read-only
                    // flag.
                    Permissions oc = Root().Factory.CreatePermissions(null, IsReadOnly);     // not in cache ?
                    oc.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return oc[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                // If CanChange(true) returns false, the setter does nothing and does not throw. A
                // null value or a value from another root throws before any field changes.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDPermission = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("Permission");
                    // SetChanged is reached only after the Guid has been stored, because both
                    // failure paths throw first.
                    SetChanged();
                }
            }
        }
        /// <summary>
        ///  ID of AuthorizationObject
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            internal set { m_IDAuthorizationObject = value; }
        }
        /// <summary>
        /// AuthorizationObject aggregated by this Project or model user permission
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // Same resolution path as Permission: cache first, then a filtered one-item
                // AuthorizationObjects load.
                if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDAuthorizationObject);      // try finding in cache
                    if (o is AuthorizationObject) return (AuthorizationObject)o;
                    AuthorizationObjects oc = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);     // not in cache ?
                    oc.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return oc[m_IDAuthorizationObject];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    // The object is marked changed only after a successful assignment.
                    SetChanged();
                }
            }
        }
        /// <summary>
        ///  ID of ApplicationBookingStore
        /// </summary>
        public Guid ApplicationBookingStoreID
        {
            // The internal setter writes the Guid directly and skips the CanChange, root and
            // SetChanged steps that the object setter performs.
            get { return m_IDProjectOrModel; }
            internal set { m_IDProjectOrModel = value; }
        }
        /// <summary>
        /// ApplicationBookingStore aggregated by this Project or model user permission
        /// </summary>
        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                // Resolves through the cache, then through a filtered ApplicationBookingStores
                // load; the exception names the property ApplicationBookingStore.
                if (m_IDProjectOrModel != System.Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDProjectOrModel);      // try finding in cache
                    if (o is ApplicationBookingStore) return (ApplicationBookingStore)o;
                    ApplicationBookingStores oc = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);     // not in cache ?
                    oc.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return oc[m_IDProjectOrModel];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationBookingStore");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectOrModel = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ApplicationBookingStore");
                    // As in the other setters, a rejected value leaves both m_IDProjectOrModel and
                    // the changed state untouched.
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
