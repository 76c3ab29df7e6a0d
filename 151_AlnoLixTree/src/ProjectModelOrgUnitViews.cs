namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;

    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools; 
   
    /// <summary>
    /// A role-to-permission assignment. It may have several parents, is not SSO, and does not
    /// require a unique name.
    /// </summary>
    public class ProjectRolePermission : DataObjectBase
    {
        #region Class constants
        internal const string CLASSNAME = "ProjectRolePermission";
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        #endregion

        // Member Name Constants
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
 
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDPermission;
        /// <summary>
        /// Null until first read through ProjectRoleRegisterredRolePermissions, and reset to null
        /// by Clear.
        /// </summary>
        private ProjectRegisterredRolePermissions m_RegisterredRolePermissions = null;
    
        // *********************************
        // ********* STATIC
        // *********************************
        /// <summary>
        /// Name of the column for the ID 
        /// </summary>
        /// <value>String value, which contain the name</value>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        
        /// <summary>
        /// Name of the column for the access object, to which this role has access 
        /// </summary>
        /// <value>String value, which contain the name</value>
        public static string Property_IDRole
        {
            get
            {
                return MEMBER_IDROLE;
            }
        }
        

        /// <summary>
        /// Name of the column for the permission 
        /// </summary>
        /// <value>String value, which contain the name</value>
        public static string Property_IDPermission
        {
            get
            {
                return MEMBER_IDPERMISSION;
            }
        }



        // *********************************
        // ********* PRIVATE
        // *********************************

        internal override StringCollection DataMembers()
        {
            // These names must match the columns read in RefreshMember and written in
            // UpdateMember.
            return new StringCollection { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDPERMISSION };
        }

        // *********************************
        // ******* CTOR AND DTOR
        // *********************************

        protected internal ProjectRolePermission(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        // *********************************
        // **** INTERFACE IMPLEMENTIERUNG
        // *********************************

        /// <summary>
        /// Get the ID of the object
        /// </summary>
        /// <returns>ID of the object</returns>

        public override System.Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Set the ID
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// ID column used to identify this type of object
        /// </summary>
        /// <returns>ID column name</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Check if an object is a SSO Object
        /// </summary>
        /// <returns>Return false</returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Check if this object has multiple parent
        /// </summary>
        /// <returns>Return true, because it has multiple parent</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Name which uniquely identifies the object in the collection 
        /// Note: for project role permission, return empty string - we don't want user to modify permissions 
        /// </summary>
        /// <returns>the name</returns>
        public override string IdentificationName()
        {
            // Every instance returns the same name, so the name cannot tell two assignments apart.
            // Look them up by ID.
            return string.Empty;
        }

        /// <summary>
        /// Name of the type of the object
        /// </summary>
        /// <returns>type name</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        } // Findet sich die Methode nicht in der abgeleiteten Klasse wieder, wird der ObjectType der Basisklasse genommen

        public static string ObjectName(){
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Mark all child collections as out of date.
        /// </summary>
        protected override void RefreshCollections()
        {
            // An object without an ID has no child rows to refresh.
            if (ID == Guid.Empty)
            {
                return;
            }

            if (m_RegisterredRolePermissions != null)
            {
                // Only a collection that is already loaded is marked stale. An unloaded one is
                // read fresh on first access.
                m_RegisterredRolePermissions.ForceRefresh();
            }
        }


        /// <summary>
        /// Verification if the CME name must be unique. Currently, only the name must be unique
        /// </summary>
        /// <returns>true if the name for this CME (only for the CME, not for the other objects),
        /// which has to be unique, otherwise - the name of CME +",the name of additional objects,
        /// which a name that must be unique (meaning that for several objects (like projectlink))
        /// must be additional displayed, unless only one is possible (like role)</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        // *********************************
        // ******* DATA LAYER SECTION ******

        /// <summary>
        /// Clear the internal buffers, invalidating the Guid, so that no
        /// further modifications are possible without explicitly setting the ID
        /// </summary>
        protected internal override void Clear()
        {
            // Dropping the child collection makes the next access build it again for the current
            // ID.
            base.Clear();
            m_IDRole = System.Guid.Empty;
            m_IDPermission = System.Guid.Empty;
            m_RegisterredRolePermissions = null;
        }

        // =================================================================
        // **************** REPLICATION RELATED CODE STARTS HERE ************
        // =================================================================
        

        internal override bool SupportLazyLoading()
        {
            // All three members come from the row in RefreshMember, so LoadLazy has nothing left
            // to load.
            return false;
        }

        /// <summary>
        /// Fill the members from the data row retrieved from the database.
        /// </summary>
        /// <param name="dr">database row to fill from</param>
        internal override void RefreshMember(DataRow dr)
        {
            // The three columns named by the MEMBER_ constants must be present in the row.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// Update the member information according to the data in the member variables,
        /// which are updated during the lifetime of this object.
        /// </summary>
        /// <param name="dt">table definition for update</param>
        /// <param name="arr">array of the row for update</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each column must exist in dt. IndexOf returns -1 for a missing name, which is not a
            // valid array index.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        /// <summary>
        /// Finish the update of the member.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Load the next lazy fill to the data structure.<para/>
        /// Should be the next part of a FIFO queue.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        /// <summary>
        /// For all non-modified properties this method will reset the - thus saving space (recursive free).
        /// </summary>
        /// <param name="recursive">indicator, if the operation should be performed recursively</param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_RegisterredRolePermissions != null)
                {
                    m_RegisterredRolePermissions.UnloadLazyProperties(true);
                }
            }
        }

        /// <summary>
        /// Performs an update on this object, followed by the child lists, thus saving them all.
        /// </summary>
        /// <param name="recursive">indicator, if the operation should be performed recursively</param>
        /// <param name="throwException">indicator, if the operation should throw an exception if it fails</param>
        /// <returns>true, if the child list has been successfully saved</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object saves nothing and still reports success. The object itself is
            // written only when checked out or new, but loaded children are saved in either case.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                // Only a child collection that was already loaded is saved. This call never
                // creates it.
                if (m_RegisterredRolePermissions != null && !m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true;
        }
       
        // =================================================================
        // **************** REPLICATION RELATED CODE ENDS HERE ************
        // =================================================================

        // *********************************
        // **** PROPERTIES
        // *********************************

        /// <summary>
        /// Get the ID of the object
        /// </summary>
        public System.Guid ID
        {
            get {
                return m_ID;
            }

        }

        /// <summary>
        /// Gets the parent object of this object
        /// </summary>
        /// <value>Collection holding this object</value>
        public ProjectRolePermissions Parent
        {
            get
            {
                // OnAccess runs before the parent is returned.
                OnAccess();
                return (ProjectRolePermissions)m_Parent;
            }
        }


        /// <summary>
        /// Provides access to the history information for this object.
        /// </summary>
        public ProjectRolePermissionHistories History
        {
            get {
                // Each read asks the factory for a new history collection. Keep the result if it
                // is used more than once.
                ProjectRolePermissionHistories hist = this.Root().Factory.CreateProjectRolePermissionHistories(this.Root(), this);
                return hist;
            }
        }

        /// <summary>
        /// Get the role id 
        /// </summary>
        public System.Guid ProjectRoleID
        {
            get
            {
                return m_IDRole;
            }
            // This setter skips CanChange and SetChanged, so an ID set this way is not marked as
            // changed.
            internal set
            {
                m_IDRole = value;
            }
        }

        /// <summary>
        /// Get the role 
        /// </summary>
        /// <value>The role the permission belongs to</value>
        public ProjectRole ProjectRole
        {
            get
            {
                // An empty role ID throws instead of returning null.
                if (m_IDRole != System.Guid.Empty)
                {
                    // Try to find this object in the cache first before we fetch it from the DB
                    ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDRole);
                    // A cached object is used only if it really is a ProjectRole. Any other type
                    // under the same Guid falls through to the database read.
                    if (cachedObject is ProjectRole)
                    {
                        return (ProjectRole)cachedObject;
                    }
                    else 
                    {
                        // not in CACHE -> we should fetch it from the DB
                        ProjectRoles list = this.Root().Factory.CreateProjectRoles(null, this.IsReadOnly);                    
                         // The new list has no parent and this object's read-only flag, and it is
                         // filtered on the upper-case Guid text.
                         list.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                         return list[m_IDRole];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectRole");
                }
            }

            set
            {
                // When the root allows it, members are reloaded before the change, so the new ID
                // is not overwritten by a later refresh.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                // When CanChange returns false, the value is ignored and SetChanged is not called.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // The roots are compared by reference, so the role must come from this
                        // same Root. A role from another root throws with both CosIDs.
                        if (value.Root() == this.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // Null is rejected, so this setter cannot clear the role.
                        throw new DWCoreEmptyArgumentException("ProjectRole");
                    }
                    // The object is marked changed only after the new ID is stored.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Get the permission ID 
        /// </summary>
        public System.Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            // This setter skips CanChange and SetChanged, so an ID set this way is not marked as
            // changed.
            internal set
            {
                m_IDPermission = value;
            }
        }

        /// <summary>
        /// Get the permission 
        /// </summary>
        /// <value>The permission the permission object belongs to</value>
        public Permission Permission
        {
            get
            {

                // Empty ID, cache check and database fallback behave as in ProjectRole.
                if (m_IDPermission != System.Guid.Empty)
                {
                    // Try to find this object in the cache first before we fetch it from the DB
                    ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDPermission);
                    if (cachedObject is Permission)
                    {
                        return (Permission)cachedObject;
                    }
                    else
                    {

                        // not in CACHE -> we should fetch it from the DB
                        Permissions list = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);   
                        
                        list.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return list[m_IDPermission];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
            }

            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // As in the ProjectRole setter, the permission must share this object's
                        // Root, and null is rejected.
                        if (value.Root() == this.Root())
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
        
        /// <summary>
        /// Get a collection of the p2r role - permission assignments via which this role permission object is referenced
        /// </summary>
        public ProjectRegisterredRolePermissions ProjectRoleRegisterredRolePermissions
        {
            get
            {
                // The collection is created on first read, and only once the object has an ID.
                // Until then the property returns null.
                if (m_RegisterredRolePermissions == null && Identification() != System.Guid.Empty)
                {
                    m_RegisterredRolePermissions = this.Root().Factory.CreateProjectRegisterredRolePermissions(this, IsReadOnly);
                    // The filter uses the upper-case ID text on IDRolePerm. The second argument is
                    // the inverse of IsNew.
                    m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RegisterredRolePermissions;
            }
        }

    }

    /// <summary>
    /// Represents the state of a ProjectRoleAuthorizationObject history object
    /// </summary>
    /// <remarks>Version Information
    /// The history of a ProjectRoleAuthorizationObject object is a snapshot of the object at the 
    /// time it was inserted or updated.
    /// 
    /// Unidirectional Associations
    /// Navigation to the following associated objects is supported:
    /// ProjectRoleAuthorizationObject.Parent
    /// </remarks>
    public class ProjectRoleAuthorizationObjectHistory : HistoryBase
    {        
        // Datamembers
        private Guid m_ID; 
        private Guid m_IDRole;
        private Guid m_IDAuthorizationObject;
        
        internal ProjectRoleAuthorizationObjectHistory(DataObjectBase Parent)
            : base(Parent)
        {			
        }                

        /// <summary>
        /// Update the member information according to the passed DataRow. <para/>
        /// <remarks>
        /// Implementors must implement this method. For each member with an accessor property in the object, 
        /// the method should assign a value to the accessor's member variable a value with the use of the 
        /// DWConvertion class functions and the column names.
        /// </remarks>
        /// </summary>
        /// <param name="dr">datarow holding the information for the object</param>
        internal override void RefreshMember(DataRow dr)
        {			
            // Unlike ProjectRolePermission, the raw column value is passed to ToGuid without
            // ToString.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }

        /// <summary>
        /// Gets the ID
        /// </summary>
        public Guid ID
        {
            get
            {
                // The first read of any member loads all members through GetMembers.
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_ID;
            }            
        }
        /// <summary>
        /// Gets the role ID
        /// </summary>
        public Guid IDRole
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_IDRole;
            }            
        }
        /// <summary>
        /// Gets the authorization object ID
        /// </summary>
        public Guid IDAuthorizationObject
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return m_IDAuthorizationObject;
            }
        }
    }

    /// <summary>
    /// Represents a collection of ProjectListType objects
    /// </summary>
    public class ProjectListTypes : DataCollectionBase
    {
        protected internal ProjectListTypes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
         
        // Accessors
        /// <summary>
        /// Gets the ProjectListType with the specified ID
        /// </summary>
        /// <value>The ID of the ProjectListType object to get</value>
        public ProjectListType this[System.Guid key]
        {
            get {
                // The time stamp is checked and OnAccess runs before every lookup.
                this.CheckTimeStamp();
                this.OnAccess();
                // A missing ID yields null, unless Root().IndexerThrowsException is set, in which
                // case it throws.
                object res = m_diction[key];
                if ((res == null) && this.Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                else {
                    return (ProjectListType)res;
                }
            }
        } 

        /// <summary>
        /// Gets a member ProjectListType at the specific index.
        /// </summary>
        /// <param name="Index">index into list of objects</param>
        /// <returns>valid project list type if index is in bounds, otherwise null</returns>
        public ProjectListType this[int Index]
        {
            get
            {
                int i = -1;
                ProjectListType mem = null;
                // Without an order list, the position is counted along the enumeration order,
                // which is a linear walk. An index past the end returns null.
                if (m_orderlist == null)
                {
                    ProjectListTypesEnumerator my_list_enum = this.GetEnumerator();
                    while (my_list_enum.MoveNext())
                    {
                        i = i + 1 ;
                        mem = my_list_enum.Current;
                        if (i == Index)
                        { 
                            return mem;
                        }
                    }
                }
                else
                {
                    // Beyond the known positions, any dictionary members not yet listed are
                    // appended under the next free position, so existing positions stay stable.
                    // Example: with 3 positions listed and 5 members, Index 4 appends the two
                    // missing IDs as positions 3 and 4 and then resolves.
                    if (Index >= m_orderlist.Count)
                    {// add new items to the order list
                        DataObjectBase mitemmy;
                        Guid guid;
                        foreach (System.Collections.DictionaryEntry item in m_diction)
                        {
                            mitemmy = (DataObjectBase)item.Value;
                            guid = mitemmy.Identification();
                            if (!m_orderlist.ContainsValue(guid))
                            {
                                m_orderlist.Add(m_orderlist.Count, mitemmy.Identification());
                            }
                        }
                    }

                    if (Index < m_orderlist.Count)
                    {
                        Guid guid = m_orderlist[Index];
                        // The lookup goes through the Guid indexer, so a missing member can throw
                        // when Root().IndexerThrowsException is set.
                        return this[guid];
                    }
                }
                
                return null;

            }
        }

        /// <summary>
        /// Get an enumerator that enumerates the collection.
        /// </summary>
        /// <returns>Returns the enumerator.</returns>
        public ProjectListTypesEnumerator GetEnumerator()
        {
            // Every enumeration checks the time stamp and runs OnAccess first. MoveNext itself
            // does neither.
            this.CheckTimeStamp();
            this.OnAccess();
            
            return new ProjectListTypesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Creates a new ProjectListTypes collection with all objects of this collection
        /// which are marked as deleted and which belong to the same parent object. <para/>
        /// Requirements: This collection is initialized. 
        /// Note: Every previous version of an element will be left out as well.
        /// </summary>
        /// <returns>The trashcan</returns>
        public ProjectListTypes RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
                        
            // The trash collection has no parent and is read-only. It shares this collection's
            // Root and where clause.
            ProjectListTypes coll = new ProjectListTypes(null, true);
            coll.m_isTrash = true;
            coll.Root(this.Root());
            coll.m_WhereClause = this.m_WhereClause;
            
            // we can check if the trashcan was filled already... lets do so!
            ProjectListType mit;
            // Trash objects found by an earlier call are reused from m_trashcan, and null entries
            // are skipped.
            foreach (System.Collections.DictionaryEntry item in m_trashcan)
            {
                mit = (ProjectListType)item.Value;
                if (mit != null)
                {
                    coll.m_diction.Add(mit.Identification(), mit); 
                }
            }
            
            // The database is read only when no cached trash exists. The loaded objects are stored
            // back into m_trashcan, so the next call can skip the refresh.
            if (coll.Count == 0)
            {// do the refresh!
                try
                {
                    coll.Refresh(true);

                    // put all pointer into the trashcan!!!
                    foreach( DataObjectBase item in coll ) 
                    {
                        m_trashcan[item.Identification()] = item;
                    }
                }
                catch (System.Exception ex) {
                    AlnoLix.Tools.Log.LOG.WriteError(ex); }

            }

            // An empty trashcan is reported as null, never as an empty collection.
            if (coll.Count == 0)
            {
                return null;
            }
            else
            {
                return coll;
            }
        }
      
        // Accessors
        /// <summary>
        /// Gets the ProjectListType with the specified name
        /// </summary>
        /// <value>The name of the ProjectListType object to get</value>
        public ProjectListType this[string memberName]
        {
            get {
                this.CheckTimeStamp();
                this.OnAccess();
                // The lookup is case-insensitive and linear, and the first match wins.
                ProjectListType item = this.Name(memberName);
                if ((item == null) && this.Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                else {
                    return item;
                }
            }
        }

        /// <summary>
        /// Check if the provided name exists
        /// </summary>
        /// <param name="name">name to check for existence</param>
        /// <returns>true if name exists in collection</returns>
        public bool ContainsName(string name)
        {
            if (this.Name(name) == null)
            {
                return false;
            }
            
            return true;

        }

        /// <summary>
        /// Method to search for an element by its name
        /// </summary>
        /// <param name="membername">name of the object</param>
        /// <returns>Object with the given name, or null if it doesn't exist</returns>
        private ProjectListType Name(string membername)
        {
            // A null name never matches and returns null.
            if (membername == null)
            {
                return null;
            }            
            
            ProjectListType resultitem = null;

            ProjectListTypesEnumerator myenum = this.GetEnumerator();
            while (myenum.MoveNext())
            {
                resultitem = myenum.Current;
                if( resultitem != null )
                {
                    String key = resultitem.Name;
                    // Members whose name is null are skipped.
                    if (key != null && key.ToUpper().Equals(membername.ToUpper()))
                    {
                        return resultitem;
                    }
                }
            }
       
            return null;
        }

        /// <summary>
        /// Gets the ProjectListType with the specified enum value
        /// </summary>
        /// <value>The Enum value of the ProjectListType object to get</value>
        public ProjectListType this[EProjectListType enumKey]
        {
            get
            {
                // The enum value maps to a fixed ID and then uses the Guid indexer, so a missing
                // member follows the same throw rule.
                Guid id = ProjectListType.GetEnumID(enumKey);
                return this[id];
            }
        }

        public override string ObjectType()
        {
            return "ProjectListType";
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

        /// <summary>
        /// Objects in this collection cannot be checked out.
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return false;
        }

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column is parsed with the Guid constructor, so a value that is not a Guid
            // throws FormatException here.
            Guid insertid = new Guid(dr[IdentificationColumn()].ToString());
            ProjectListType mem = this.Root().Factory.CreateProjectListType(insertid, this, this.IsReadOnly);
            // The object is refreshed from the row only when it is neither valid nor checked out,
            // so local edits on a checked-out buffer are kept.
            if ((mem != null) && (!mem.IsValid && !mem.IsCheckedout))
            {// buffer does not accurately represent database
                mem.Refresh(dr);
            }
            // make sure status will be Normal (as these are old objects)
            try
            {
                // Rows read here are existing objects, so their status is forced to Normal. A
                // failure in InitStatus or PostInitialize is swallowed so the list type is still
                // returned.
                EObjectStatus status = EObjectStatus.Normal;
                mem.InitStatus(status, false);
                mem.PostInitialize();
            }
            catch (System.Exception)
            {// something did not work - maybe the subobjects are not available
                // but then at least the ProjectListType should be retrieved
            }
            return mem;
        }

        public ProjectListType Add()
        {
            // A fresh Guid is generated for each call.
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add a new ProjectListType object to the collection and with a specified ID. 
        /// </summary>
        /// <param name="id">the ID to specify</param>
        /// <returns>return the new created object</returns>
        public ProjectListType Add(Guid id)
        {
            this.OnAccess();
            ProjectListType mem = null;
            // A read-only collection throws CollectionIsReadOnlyException, and nothing is created.
            if (!this.IsReadOnly)
            {
                mem = this.Root().Factory.CreateProjectListType(id, this, this.IsReadOnly);
                if (mem != null)
                {
                    // The status is set to New and PostInitialize runs before the member joins the
                    // collection.
                    mem.InitStatus(EObjectStatus.Inserted, true);
                    mem.PostInitialize();// at this time this object needs also to be added to the collection
                    this.AddMemberToCollection(mem);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return mem;
        }

        /// <summary>
        /// Provides an enumerator for the collection interface.
        /// </summary>
        /// <remarks>The filter is already implemented in the Refresh method. Therefore
        /// the enumeration of the collection can just enumerate the internal dictionary</remarks>
        public class ProjectListTypesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            /// <summary>
            /// Initializes a new instance of the ProjectListTypesEnumerator class with 
            /// the specified base enumerator.
            /// </summary>
            /// <param name="baseEnum">the base collection's enumerator</param>
            public ProjectListTypesEnumerator(System.Collections.IEnumerator baseEnum) {
                baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Move the enumerator index to the next item in the colleciton.
            /// </summary>
            /// <returns>Return true if there is a next item, otherwise return false</returns>
            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Gets the current ProjectListType in the collection being enumerated
            /// </summary>
            public ProjectListType Current
            {
                get{
                    object dict_elem = baseEnumerator.Current;
                    // The base enumerator must yield DictionaryEntry items holding ProjectListType
                    // values. Anything else fails the casts.
                    return (ProjectListType)((System.Collections.DictionaryEntry)dict_elem).Value;
                }
            }

            /// <summary>
            /// Reset the index of this enumerator.
            /// </summary>
            /// <remarks>Always used before iterating through the list</remarks>
            public void Reset() {
                baseEnumerator.Reset();
            }
        }
    }
}
