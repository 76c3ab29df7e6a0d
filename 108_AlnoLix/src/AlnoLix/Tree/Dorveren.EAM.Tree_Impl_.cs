/*
 * Maps dashboard-related database rows to in-memory objects and back. Each collection builds
 * members through Root().Factory. CreateMember fills a member from a DataRow and applies its
 * StampStatus column, and Add creates a member marked Inserted whose parent key points at the
 * owning object. The permission object copies four Guid columns into fields in RefreshMember and
 * writes them back in UpdateMember. Its reference properties look the target up in Root().Cache
 * first and query the database only on a miss. The history types read their row on first property
 * access.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI;
    using AlnoLix.Tree;
    using AlnoLix.Tools;
    using AlnoLix;

    #region DashboardWidgetLayoutHistories class
    public class DashboardWidgetLayoutHistories : HistoryCollectionBase<DashboardWidgetLayoutHistory>
    {
        /// <summary>
        /// Every call asks the factory for a new history object bound to this collection's Root and
        /// Parent; nothing is cached here.
        /// </summary>
        protected override DashboardWidgetLayoutHistory CreateHistory()
        {
            return this.Root.Factory.CreateDashboardWidgetLayoutHistory(this.Root, this.Parent);
        }
    }
    #endregion

    #region DashboardLayouts collection
    /// <summary>
    /// Holds the layouts of one Dashboard, keyed by Guid. Members come from DataRows through
    /// CreateMember or are made new through Add.
    /// </summary>
    public class DashboardLayouts : DataCollectionBase<DashboardLayout>
    {
        protected internal DashboardLayouts(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        /// <summary>
        /// Returns the deleted members as a separate read-only collection, or null when there are
        /// none. Members already held in TrashCan are used as they are; a reload is tried only when
        /// TrashCan has nothing.
        /// </summary>
        public DashboardLayouts RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            // The trash collection has no parent object and is read-only, so Add on it throws. Its
            // root is set explicitly on the next lines because no parent is there to supply it.
            DashboardLayouts deletedCollection = new DashboardLayouts(null, true);
            deletedCollection.IsTrash = true;
            deletedCollection.Root(this.Root());
            // The same filter as the live collection is copied, so a reload of the trash selects
            // the same set of rows.
            deletedCollection.WhereClause = WhereClause;
            // Null entries are skipped, so a TrashCan holding only null values counts as empty and
            // triggers the reload below.
            foreach (KeyValuePair<Guid, DashboardLayout> dpair in this.TrashCan)
            {
                if (dpair.Value != null)
                {
                    deletedCollection.InnerDictionary.Add(dpair.Value.Identification(), dpair.Value);
                }
            }
            if (deletedCollection.Count == 0)
            {
                try
                {
                    // Reloads the trash collection. Whatever it loads is copied back into
                    // TrashCan, so the next call finds the items in memory and skips this reload.
                    deletedCollection.Refresh(true);
                    foreach (DashboardLayout item in deletedCollection)
                    {
                        // The indexer assignment replaces any entry with the same Guid instead of
                        // throwing on a duplicate key, as Add would.
                        this.TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception ex)
                {
                    // A failing reload is only logged. The method then falls through to the count
                    // check and returns null, as if the trash were empty.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }
            // Callers get null rather than an empty collection, so they must test for null.
            if (deletedCollection.Count == 0)
            {
                return null;
            }
            return deletedCollection;
        }
        /// <summary>
        /// This name is also the one passed to CollectionIsReadOnlyException when Add is called on
        /// a read-only collection.
        /// </summary>
        public override string ObjectType()
        {
            return "DashboardLayout";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// Casts the untyped parent. A parent of another type throws InvalidCastException, and a
        /// null parent gives null.
        /// </summary>
        internal Dashboard Parent
        {
            get
            {
                return (Dashboard)ParentObject;
            }
        }
        /// <summary>
        /// Builds one member from a database row. The Guid in the "ID" column keys the new member,
        /// and the StampStatus column sets its status.
        /// </summary>
        protected internal override DashboardLayout CreateMember(DataRow dr)
        {
            // The column is read as a string and parsed. A DBNull or badly formed value throws
            // FormatException before any member is created.
            Guid newOid = new Guid(dr[this.IdentificationColumn()].ToString());
            DashboardLayout newMember = this.Root().Factory.CreateDashboardLayout(newOid, this, IsReadOnly);
            // Only a member that is not yet valid and not checked out is filled from the row. A
            // valid or checked-out member keeps the values it already holds.
            if ((newMember != null) && (newMember.IsValid == false) && (!newMember.IsCheckedout))
            {
                newMember.Refresh(dr);
            }
            try
            {
                // StampStatus is stored as an integer and cast to EObjectStatus. If the column is
                // missing or DBNull, the exception is swallowed and InitStatus and PostInitialize
                // are both skipped. The same happens when the factory returned null, and then null
                // is returned.
                EObjectStatus tmpoStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                newMember.InitStatus(tmpoStatus, false);
                newMember.PostInitialize();
            }
            catch (Exception)
            {
            }
            return newMember;
        }


        /// <summary>
        /// Adds a member under a freshly generated Guid.
        /// </summary>
        public DashboardLayout Add()
        {
            return this.Add(Guid.NewGuid());
        }



        /// <summary>
        /// Creates a new member under the given id, marks it Inserted and links it to the parent
        /// dashboard. It returns null if the factory produced no member.
        /// </summary>
        public DashboardLayout Add(Guid id)
        {
            // OnAccess runs before the read-only check, so it also runs when the call then throws.
            OnAccess();
            DashboardLayout result = null;
            if (!IsReadOnly)
            {
                DashboardLayout newMember = this.Root().Factory.CreateDashboardLayout(id, this, IsReadOnly);
                if (newMember != null)
                {
                    newMember.InitStatus(EObjectStatus.Inserted, true);
                    // The new layout's foreign key is set to the parent's identification before
                    // PostInitialize. A collection built without a parent, such as the trash
                    // collection, never gets here because it is read-only.
                    newMember.IDDashboard = this.ParentObject.Identification();
                    newMember.PostInitialize();
                    // The member joins the collection only after status, foreign key and
                    // PostInitialize are set up.
                    AddMemberToCollection(newMember);
                    result = newMember;                 
                }
            }
            else
            {
                // A read-only collection refuses to add and reports its ObjectType in the
                // exception.
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return result;
        }
    }
    #endregion

    #region DashboardFolderUserPermission class
    public class DashboardFolderUserPermission : DataObjectBase
    {
        /// <summary>
        /// Lists the four column names this object maps. A new StringCollection is built on every
        /// call, so callers may change it freely. The names must match those used by RefreshMember
        /// and UpdateMember.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection()
                                {
                                    MEMBER_ID,
                                    MEMBER_IDFOLDERORDASHBOARD,
                                    MEMBER_IDAUTHORIZATIONOBJECT,
                                    MEMBER_IDPERMISSION,
                                    };
        }
        /// <summary>
        /// Used internally by framework 
        /// </summary>
        protected internal DashboardFolderUserPermission(DataCollectionBase<DashboardFolderUserPermission> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        /// <summary>
        /// Get the Identification of the object
        /// </summary>
        /// <returns>System.Guid identification</returns>
        public override Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Used internally by framework 
        /// </summary>
        internal override void Identification(Guid ID)
        {
            // Only the Guid field changes. The cached ObjectId in _id is not touched here.
            m_ID = ID;
        }
        /// <summary>
        /// Used internally by framework to make changes to the database
        /// </summary>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        /// <summary>
        /// Used internally by framework to make changes to the database
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// Used internally by framework
        /// </summary>
        /// <returns>bool</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }
        public override string IdentificationName()
        {
            return "";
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
        /// CLASSNAME and OBJECT_TYPE hold different strings. ObjectType and ObjectName both return
        /// OBJECT_TYPE, never CLASSNAME.
        /// </summary>
        internal const string CLASSNAME = "DashboardFolderUserPermission";
        internal const string OBJECT_TYPE = "DashboardObjectUserPermission";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERORDASHBOARD = "IDFolderOrDashboard";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        /// <summary>
        /// These static properties expose the column-name constants so code outside the assembly
        /// can build filters or read rows by name.
        /// </summary>
        public static string Property_ID { get {return MEMBER_ID;} }
        public static string Property_IDFolderOrDashboard { get {return MEMBER_IDFOLDERORDASHBOARD;} }
        public static string Property_IDAuthorizationObject { get {return MEMBER_IDAUTHORIZATIONOBJECT;} }
        public static string Property_IDPermission { get {return MEMBER_IDPERMISSION;} }
        /// <summary>
        /// Holds the ObjectId once the Oid property has created it. It stays null until then.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        private Guid m_ID;
        private Guid m_IDFolderOrDashboard;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;

        /// <summary>
        /// This object has no child collections, so there is nothing to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets the three reference Guids to Guid.Empty but keeps m_ID, so the object keeps its
        /// identity. After a clear, the reference getters throw EmptyMemberPropertyException until
        /// new values are set.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDFolderOrDashboard = Guid.Empty;
            this.m_IDAuthorizationObject = Guid.Empty;
            this.m_IDPermission = Guid.Empty;
        }
        /// <summary>
        /// Used internally by framework
        /// </summary>
        /// <returns>bool</returns>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Used internally by framework
        /// </summary>
        internal override void RefreshMember (DataRow dr)
        {
            // Each column is read through ToString and converted with DWConvertion.ToGuid. The row
            // must carry all four columns, or the DataRow indexer throws.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDFolderOrDashboard = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERORDASHBOARD].ToString());
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }
        /// <summary>
        /// Used internally by framework to make changes to the database
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Writes each field into the slot of its column in dt. If a column is missing, IndexOf
            // returns -1 and the array write throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERORDASHBOARD)] = this.m_IDFolderOrDashboard;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }
        /// <summary>
        /// Used internally by framework
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }
		/// <summary>
        /// Used internally by framework
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// UpdateWithChildObjects.
        /// </summary>
        /// <param name="recursive">Boolean.</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // The recursive flag is unused because this object has no children. Update runs only
            // for a valid object that is checked out or new. The method returns false only when
            // Update reports failure, and true when there was nothing to save.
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

		//-----------------------------
		// Implementation of properties

        /// <summary>
        /// Get read-only property ID.
        /// </summary>
        public Guid ID { get { return m_ID; } }

		
        /// <summary>
        /// Oid.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { 
			// The ObjectId is created from m_ID on first read and reused afterwards.
			return _id ?? (_id = new ZalneZa.Common.ObjectId(this.m_ID)); 
		} }

        /// <summary>
        /// Get History of this
        /// </summary>
        public DashboardFolderUserPermissionHistories History
        {
            get
            {
                // Each read builds a new histories object through the factory, so callers that
                // need it repeatedly should keep the reference.
                DashboardFolderUserPermissionHistories tmpHistory = this.Root().Factory.CreateDashboardFolderUserPermissionHistories(this.Root(), this);                
                return tmpHistory;
            }
        }
        /// <summary>
        /// Get/Set property DashboardFolderID.
        /// </summary>
        public Guid DashboardFolderID
        {
            get 
			{ 
				return m_IDFolderOrDashboard; 
			}
            // Unlike the DashboardFolder setter, this internal setter skips CanChange, the root
            // check and SetChanged, so the change is not flagged on the object.
            internal set 
			{ 
				this.m_IDFolderOrDashboard = value; 
			}
        }
        /// <summary>
        /// Get/Set property reference to DashboardFolder.
        /// </summary>
        public DashboardFolder DashboardFolder
        {
            get
            {
                // An empty Guid means no folder is set, and reading the property then throws
                // instead of returning null.
                if (m_IDFolderOrDashboard != Guid.Empty)
                {
                    // The cache is checked first. An object with the same Guid but another type
                    // falls through to the database query instead of being returned.
                    ITreeBase tmpo = this.Root().Cache.GetObject(m_IDFolderOrDashboard);
                    if (tmpo is DashboardFolder) return (DashboardFolder)tmpo;
                    //find in database
                    DashboardFolders col = this.Root().Factory.CreateDashboardFolders(null, IsReadOnly);
                    // Builds a filter from WC_PREFIX and the upper-cased Guid. For
                    // 0f8fad5b-d9cb-469f-a165-70867728950e the text after the prefix is
                    // ID='0F8FAD5B-D9CB-469F-A165-70867728950E'. The loaded collection is then
                    // indexed by the same Guid.
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDFolderOrDashboard.ToString().ToUpper() + "'");
                    return col[m_IDFolderOrDashboard];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardFolder");
                }
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh the member.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // When CanChange returns false, nothing is assigned and SetChanged is not called.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only the Guid of the assigned folder is stored. The folder must belong
                        // to the same root, or the exception reports both roots' CosID values.
                        if (this.Root() == value.Root())
                        {
                            m_IDFolderOrDashboard = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                          ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("DashboardFolder");
                    }
                    // SetChanged is reached only after a successful assignment, because null or a
                    // foreign root has already thrown.
                    SetChanged(); //change parent status if not IsDataMember
                }
            }
        }
        /// <summary>
        /// Get/Set property IDAuthorizationObject.
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get 
			{ 
				return m_IDAuthorizationObject;
			}
            // Assigns the field directly, without CanChange or SetChanged.
            internal set 
			{ 
				this.m_IDAuthorizationObject = value; 
			}
        }
        /// <summary>
        /// Get/Set property reference to AuthorizationObject.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // Same lookup as DashboardFolder: an empty Guid throws, the cache is tried first,
                // and a miss or a wrong-typed cache hit leads to a query on the ID column.
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase tmpo = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (tmpo is AuthorizationObject) return (AuthorizationObject)tmpo;
                    //find in database
                    AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return col[m_IDAuthorizationObject];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
                }
            }
            set
            {
                // The setter follows the same steps as the DashboardFolder setter: an optional
                // OnAccess, the CanChange guard, a null check, the same-root check, and then
                // SetChanged.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                          ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    SetChanged(); //change parent status if not IsDataMember
                }
            }
        }
        /// <summary>
        /// Get/Set property IDPermission.
        /// </summary>
        public Guid PermissionID
        {
            get 
			{ 
				return m_IDPermission; 
			}
            // Assigns the field directly, without CanChange or SetChanged.
            internal set 
			{ 
				this.m_IDPermission = value; 
			}
        }
        /// <summary>
        /// Get/Set property reference to Permission.
        /// </summary>
        public Permission Permission
        {
            get
            {
                // Resolves the permission in the same cache-then-database order. An empty Guid
                // throws EmptyMemberPropertyException naming "Permission".
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase tmpo = this.Root().Cache.GetObject(m_IDPermission);
                    if (tmpo is Permission) return (Permission)tmpo;
                    //find in database
                    Permissions col = this.Root().Factory.CreatePermissions(null, IsReadOnly);
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDPermission.ToString().ToUpper() + "'");
                    return col[m_IDPermission];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // The Guid is stored only when CanChange allows it, the value is not null and it
                // shares this object's root. SetChanged then marks the change.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDPermission = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                          ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Permission");
                    }
                    SetChanged(); //change parent status if not IsDataMember
                }
            }
        }
    }
    #endregion

    #region DashboardFolderRolePermissionHistory class
    /// <summary>
    /// Holds one history row of a folder-or-dashboard role permission. The four Guid fields are
    /// filled by RefreshMember and read through properties that load on demand.
    /// </summary>
    public class DashboardFolderRolePermissionHistory : HistoryBase
    {
        /// <summary>
        /// Used internally by framework 
        /// </summary>
        internal DashboardFolderRolePermissionHistory(DataObjectBase Parent) : base(Parent) { }
        internal override void RefreshMember(DataRow dr)
        {
            // DWConvertion.ToGuid gets the raw column value here, not its ToString result as in
            // DashboardFolderUserPermission.RefreshMember.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDFolderOrDashboard = DWConvertion.ToGuid(dr["IDFolderOrDashboard"]);
            this.m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        private Guid m_ID;
        private Guid m_IDFolderOrDashboard;
        private Guid m_IDModelRole;
        private Guid m_IDPermission;
        /// <summary>
        /// Get read-only property ID.
        /// </summary>
        public Guid ID { get 
		{ 
			// The first read of any property calls GetMembers when Loaded is false. Later reads
			// return the stored field directly.
			if(!Loaded) GetMembers();
			return m_ID; 
		} }
        /// <summary>
        /// Get read-only property IDFolderOrDashboard.
        /// </summary>
        public Guid IDFolderOrDashboard { get 
		{ 
			if(!Loaded) GetMembers();
			return m_IDFolderOrDashboard; 
		} }
        /// <summary>
        /// Get read-only property IDModelRole.
        /// </summary>
        public Guid IDModelRole { get 
		{ 
			if(!Loaded) GetMembers();
			return m_IDModelRole; 
		} }
        /// <summary>
        /// Get read-only property IDPermission.
        /// </summary>
        public Guid IDPermission { get 
		{ 
			if(!Loaded) GetMembers();
			return m_IDPermission; 
		} }
    }
    #endregion

    #region DashboardCatalogUserSettings collection
    /// <summary>
    /// Holds the user settings of one DashboardCatalog. The members' foreign key is
    /// IDProjectOrModel, and ObjectType returns "ProjectOrModelUserSetting".
    /// </summary>
    public class DashboardCatalogUserSettings : DataCollectionBase<DashboardCatalogUserSetting>
    {
        protected internal DashboardCatalogUserSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        /// <summary>
        /// Works like DashboardLayouts.RummageTrashcan: in-memory trash is used first, a reload
        /// runs only when it is empty, and null is returned when nothing is found.
        /// </summary>
        public DashboardCatalogUserSettings RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            DashboardCatalogUserSettings deletedCollection = new DashboardCatalogUserSettings(null, true);
            deletedCollection.IsTrash = true;
            deletedCollection.Root(this.Root());
            deletedCollection.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, DashboardCatalogUserSetting> dpair in this.TrashCan)
            {
                if (dpair.Value != null)
                {
                    deletedCollection.InnerDictionary.Add(dpair.Value.Identification(), dpair.Value);
                }
            }
            if (deletedCollection.Count == 0)
            {
                try
                {
                    // A failing reload is logged and yields null. A successful one also fills
                    // TrashCan for later calls.
                    deletedCollection.Refresh(true);
                    foreach (DashboardCatalogUserSetting item in deletedCollection)
                    {
                        this.TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }
            if (deletedCollection.Count == 0)
            {
                return null;
            }
            return deletedCollection;
        }
        public override string ObjectType()
        {
            return "ProjectOrModelUserSetting";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// The cast throws InvalidCastException when the parent is not a DashboardCatalog.
        /// </summary>
        internal DashboardCatalog Parent
        {
            get
            {
                return (DashboardCatalog)ParentObject;
            }
        }
        protected internal override DashboardCatalogUserSetting CreateMember(DataRow dr)
        {
            Guid newOid = new Guid(dr[this.IdentificationColumn()].ToString());
            DashboardCatalogUserSetting newMember = this.Root().Factory.CreateDashboardCatalogUserSetting(newOid, this, IsReadOnly);
            // Only a member that is neither valid nor checked out takes its values from the row.
            if ((newMember != null) && (newMember.IsValid == false) && (!newMember.IsCheckedout))
            {
                newMember.Refresh(dr);
            }
            try
            {
                // A missing or DBNull StampStatus is swallowed, which leaves status and
                // PostInitialize unset.
                EObjectStatus tmpoStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                newMember.InitStatus(tmpoStatus, false);
                newMember.PostInitialize();
            }
            catch (Exception)
            {
            }
            return newMember;
        }


        public DashboardCatalogUserSetting Add()
        {
            return this.Add(Guid.NewGuid());
        }



        /// <summary>
        /// The read-only check, Inserted status and foreign key follow the same order as
        /// DashboardLayouts.Add.
        /// </summary>
        public DashboardCatalogUserSetting Add(Guid id)
        {
            OnAccess();
            DashboardCatalogUserSetting result = null;
            if (!IsReadOnly)
            {
                DashboardCatalogUserSetting newMember = this.Root().Factory.CreateDashboardCatalogUserSetting(id, this, IsReadOnly);
                if (newMember != null)
                {
                    newMember.InitStatus(EObjectStatus.Inserted, true);
                    // The parent's identification becomes the member's IDProjectOrModel key.
                    newMember.IDProjectOrModel = this.ParentObject.Identification();
                    newMember.PostInitialize();
                    AddMemberToCollection(newMember);
                    result = newMember;                 
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return result;
        }
    }
    #endregion

    #region DashboardCatalogUserPermissionHistories collection
    /// <summary>
    /// Builds each history item through the factory with this collection's Root and Parent.
    /// </summary>
    public class DashboardCatalogUserPermissionHistories : HistoryCollectionBase<DashboardCatalogUserPermissionHistory>
    {
        protected override DashboardCatalogUserPermissionHistory CreateHistory()
        {
            return this.Root.Factory.CreateDashboardCatalogUserPermissionHistory(this.Root, this.Parent);
        }
    }
    #endregion

    #region DashboardCatalogRoleSettings collection
    /// <summary>
    /// Holds the settings of one DashboardCatalogRole. Members link to the role through IDRole, and
    /// ObjectType returns "ProjectOrModelRoleSetting".
    /// </summary>
    public class DashboardCatalogRoleSettings : DataCollectionBase<DashboardCatalogRoleSetting>
    {
        protected internal DashboardCatalogRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        /// <summary>
        /// Returns the deleted settings, reloading them only when none are held in TrashCan. It
        /// gives null when nothing is found or the reload fails.
        /// </summary>
        public DashboardCatalogRoleSettings RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            DashboardCatalogRoleSettings deletedCollection = new DashboardCatalogRoleSettings(null, true);
            deletedCollection.IsTrash = true;
            deletedCollection.Root(this.Root());
            deletedCollection.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, DashboardCatalogRoleSetting> dpair in this.TrashCan)
            {
                if (dpair.Value != null)
                {
                    deletedCollection.InnerDictionary.Add(dpair.Value.Identification(), dpair.Value);
                }
            }
            if (deletedCollection.Count == 0)
            {
                try
                {
                    deletedCollection.Refresh(true);
                    foreach (DashboardCatalogRoleSetting item in deletedCollection)
                    {
                        this.TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }
            if (deletedCollection.Count == 0)
            {
                return null;
            }
            return deletedCollection;
        }
        public override string ObjectType()
        {
            return "ProjectOrModelRoleSetting";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        internal DashboardCatalogRole Parent
        {
            get
            {
                // Casts the untyped parent to DashboardCatalogRole, which throws for any other
                // parent type.
                return (DashboardCatalogRole)ParentObject;
            }
        }
        protected internal override DashboardCatalogRoleSetting CreateMember(DataRow dr)
        {
            Guid newOid = new Guid(dr[this.IdentificationColumn()].ToString());
            DashboardCatalogRoleSetting newMember = this.Root().Factory.CreateDashboardCatalogRoleSetting(newOid, this, IsReadOnly);
            if ((newMember != null) && (newMember.IsValid == false) && (!newMember.IsCheckedout))
            {
                newMember.Refresh(dr);
            }
            try
            {
                // Any failure reading StampStatus is ignored, so the member is returned without
                // InitStatus or PostInitialize.
                EObjectStatus tmpoStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                newMember.InitStatus(tmpoStatus, false);
                newMember.PostInitialize();
            }
            catch (Exception)
            {
            }
            return newMember;
        }


        public DashboardCatalogRoleSetting Add()
        {
            return this.Add(Guid.NewGuid());
        }



        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. Otherwise it returns the
        /// new Inserted member, or null when the factory gives none.
        /// </summary>
        public DashboardCatalogRoleSetting Add(Guid id)
        {
            OnAccess();
            DashboardCatalogRoleSetting result = null;
            if (!IsReadOnly)
            {
                DashboardCatalogRoleSetting newMember = this.Root().Factory.CreateDashboardCatalogRoleSetting(id, this, IsReadOnly);
                if (newMember != null)
                {
                    newMember.InitStatus(EObjectStatus.Inserted, true);
                    // The role's identification is stored as the new setting's IDRole before
                    // PostInitialize runs.
                    newMember.IDRole = this.ParentObject.Identification();
                    newMember.PostInitialize();
                    AddMemberToCollection(newMember);
                    result = newMember;                 
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return result;
        }
    }
    #endregion

    #region DashboardCatalogRolePermissionHistories collection
    public class DashboardCatalogRolePermissionHistories : HistoryCollectionBase<DashboardCatalogRolePermissionHistory>
    {
        /// <summary>
        /// Each call returns a fresh history object from the factory, tied to this collection's
        /// Root and Parent.
        /// </summary>
        protected override DashboardCatalogRolePermissionHistory CreateHistory()
        {
            return this.Root.Factory.CreateDashboardCatalogRolePermissionHistory(this.Root, this.Parent);
        }
    }
    #endregion
}
