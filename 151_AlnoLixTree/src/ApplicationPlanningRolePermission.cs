/*
 * Defines two types. ApplicationPlanningRolePermission maps a row linking a role Guid (IDRole) to
 * a permission Guid (IDPermission). It resolves both through the root's cache or a filtered
 * collection and owns a child collection of registered role permissions whose IDRolePerm equals
 * its own ID. That child collection is created on first read and refreshed by RefreshCollections.
 * It is unloaded by FreeUnchangedLazyProperties, saved after the object itself by
 * UpdateWithChildCollections, and dropped by Clear. ApplicationPlanningRoleAuthorizationObjects is
 * a Guid-keyed collection offering lookup by Guid and by position, a typed enumerator, a trash
 * view, and Add, which links new members to a parent role.
 */
using System;
using AlnoLix.Tools;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Only ID, IDRole and IDPermission are persisted. The child collection field is in-memory
    /// state built from the store on demand.
    /// </summary>
    public class ApplicationPlanningRolePermission : DataObjectBase
    {
        #region Static Identification

        internal const string CLASSNAME = "ApplicationPlanningRolePermission";
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;

        #endregion Static Identification

        private Guid m_ID;
        private Guid m_IDRole = Guid.Empty;
        private Guid m_IDPermission = Guid.Empty;
        /// <summary>
        /// This field stays null until the child-collection property is read with a non-empty ID.
        /// Clear sets it back to null, and every method that uses it checks for null first.
        /// </summary>
        private ApplicationPlanningRegisterredRolePermissions m_RegisterredRolePermissions;

        #region Properties

        public static string Property_ID { get { return ApplicationPlanningRolePermission.MEMBER_ID; } }
        public static string Property_IDRole { get { return ApplicationPlanningRolePermission.MEMBER_IDROLE; } }
        public static string Property_IDPermission { get { return ApplicationPlanningRolePermission.MEMBER_IDPERMISSION; } }

        internal const string MEMBER_ID          = "ID";
        internal const string MEMBER_IDROLE      = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        /// <summary>
        /// The child collection is not a data member. Only these three columns go to and from the
        /// row.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDPERMISSION};
        }

        #endregion Properties

        //Constructor
        protected internal ApplicationPlanningRolePermission(DataCollectionBase Parent, Boolean ReadOnly) : 
            base(Parent, ReadOnly)
        {		
		}

        #region Identification

        /// <summary>
        /// Identification
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Identification
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        #endregion Identification

        #region Main Information Report

        /// <summary>
        /// Identification name
        /// </summary>
        public override string IdentificationName()
        {
            // This type has no name column, so its identification name is always the empty string.
            return String.Empty;
        }

        /// <summary>
        /// Object type
        /// </summary>
        public override string ObjectType()
        {
            return ApplicationPlanningRolePermission.OBJECT_TYPE;
        }
        
        /// <summary>
        /// Object type
        /// </summary>
        public static string ObjectName()
        {
            return ApplicationPlanningRolePermission.OBJECT_TYPE;
        }

        #endregion Main Information Report

        #region Children

        /// <summary>
        /// Refresh all collections owned by this object.
        /// </summary>
        protected override void RefreshCollections()
        {
            // An empty ID returns early. Otherwise the child collection is refreshed only if it
            // was already loaded, and is never created here.
            if (ID == Guid.Empty) return;
            if (m_RegisterredRolePermissions != null)
                    m_RegisterredRolePermissions.ForceRefresh();
        }

        #endregion Children

        #region Data Access

        /// <summary>
        /// Make Name Unique
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // There is no name field to make unique, so this override returns false
            // unconditionally.
            return false;
        }

        /// <summary>
        /// CLEAR
        /// </summary>
        protected internal override void Clear()
		{
            // Base state is cleared first, then the two foreign keys. Dropping the child
            // collection makes the next property read rebuild it for the ID current at that time.
            base.Clear();
            m_IDRole = Guid.Empty;
            m_IDPermission = Guid.Empty;

            m_RegisterredRolePermissions = null;
		}

        /// <summary>
        /// Supports LazyLoading
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // Lazy loading is off, so LoadLazy is empty. FreeUnchangedLazyProperties only passes
            // the request on to the child collection.
            return false;
        }

        /// <summary>
        /// REFRESH
        /// Initializes the member from a DataRow.
        /// </summary>
        /// <param name="dr"></param>
        internal override void RefreshMember(DataRow dr)
        {         
            // Each cell is read as text and converted by DWConvertion.ToGuid. All three columns
            // must exist, since the DataRow indexer throws ArgumentException for an unknown column
            // name.
            m_ID =    DWConvertion.ToGuid(dr[ApplicationPlanningRolePermission.MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[ApplicationPlanningRolePermission.MEMBER_IDROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[ApplicationPlanningRolePermission.MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// UPDATEMEMBER
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="arr"></param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // The array positions come from looking up the column names in dt. A missing column
            // gives -1, and indexing arr with -1 throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(ApplicationPlanningRolePermission.MEMBER_ID)] =   m_ID;
            arr[dt.Columns.IndexOf(ApplicationPlanningRolePermission.MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(ApplicationPlanningRolePermission.MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
    
        }

        /// <summary>
        /// LoadLazy
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }

        /// <summary>
        /// FreeUnchangedLazyProperties
        /// </summary>
        /// <param name="recursive"></param>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            // Only a recursive request reaches the child collection. A non-recursive call leaves
            // it loaded.
            if (recursive)
            {
                if (m_RegisterredRolePermissions != null) m_RegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="recursive"></param>
        internal override bool UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            // The object's own row is saved before its children. If that save fails, the method
            // returns false and the child collection is not updated.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }

                // Children are saved whenever the collection is loaded and this object is valid,
                // even if this object itself was unchanged. For example, an untouched permission
                // with one new registered child skips Update and still sends the child through
                // UpdateChilds.
                if (m_RegisterredRolePermissions != null)
                {
                    if (!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)) return false;
                }
            }
            return true;
        }
        #endregion Data Access

#region Public Properties Methods

        public Guid ID
        {
            get {return m_ID;}
        }
        
        public ApplicationPlanningRolePermissions Parent
        {
            get 
            {
                OnAccess();
                // The cast throws InvalidCastException if this object was created under a
                // collection of another type.
                return (ApplicationPlanningRolePermissions)m_Parent; 
            }
        }

        public ApplicationPlanningRolePermissionHistories History
        {
            get
            {
                // The factory is called on every read with the root and this object. No history
                // collection is kept in a field.
                ApplicationPlanningRolePermissionHistories history = Root().Factory.CreateApplicationPlanningRolePermissionHistories(Root(), this);
                return history;
            }
        }

        public Guid ApplicationPlanningRoleID
        {
            get 
            {
                return m_IDRole;
            }
            // The internal setter stores the Guid directly. It bypasses the CanChange check, the
            // root comparison and the SetChanged call that the object-typed setter performs.
            internal set
            {
                m_IDRole = value;
            }
        }

        public ApplicationPlanningRole ApplicationPlanningRole
        {
            get 
            {
                // The cache is checked first. On a miss, or a cache entry of another type, a
                // parentless roles collection is loaded with a where clause of WC_PREFIX followed
                // by ID='<upper-case Guid>', and its Guid indexer gives the result. An empty role
                // Guid throws EmptyMemberPropertyException.
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase cached_object = Root().Cache.GetObject(m_IDRole);
                    if (cached_object is ApplicationPlanningRole)
                        return (ApplicationPlanningRole)cached_object;

                    ApplicationPlanningRoles applicationplanningrole_collection = Root().Factory.CreateApplicationPlanningRoles(null, IsReadOnly);
                    applicationplanningrole_collection.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return applicationplanningrole_collection[m_IDRole];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationPlanningRole");
            }
            set
            {
                // The member is brought up to date by OnAccess only when the root allows setters
                // to do so.
                if (Root().AllowSetterToRefreshMember) OnAccess();

                // When CanChange returns false, the new value is dropped and SetChanged is not
                // called.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Roots are compared by reference. A role from another root throws, with
                        // both CosIDs in the exception.
                        if (Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ApplicationPlanningRole");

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
            // The internal setter stores the Guid directly. It bypasses the CanChange check, the
            // root comparison and the SetChanged call of the Permission setter.
            internal set
            {
                m_IDPermission = value;
            }
        }

        public Permission Permission
        {
            get 
            {
                // This uses the same cache-then-collection lookup as ApplicationPlanningRole,
                // keyed on the permission Guid.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase cached_object = Root().Cache.GetObject(m_IDPermission);
                    if (cached_object is Permission)
                        return (Permission)cached_object;

                    Permissions permission_collection = Root().Factory.CreatePermissions(null, IsReadOnly);
                    permission_collection.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return permission_collection[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                // This setter follows the same rules as the ApplicationPlanningRole setter:
                // optional OnAccess, the CanChange gate, a null check and a same-root check before
                // the Guid is stored.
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

                    SetChanged();
                }
            }
        }

        public ApplicationPlanningRegisterredRolePermissions ApplicationPlanningRoleRegisterredRolePermissions
        {
            get 
            {
                // The collection is built once, on first read, and only when this object has an
                // ID. Before that the property returns null. Its where clause selects rows whose
                // IDRolePerm is this ID in upper case. Init receives !IsNew, which is false for an
                // object that is still new.
                if (m_RegisterredRolePermissions == null && Identification() != Guid.Empty)
                {
                    m_RegisterredRolePermissions = Root().Factory.CreateApplicationPlanningRegisterredRolePermissions(this, IsReadOnly);
                    m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RegisterredRolePermissions;
            }
        }

#endregion Public Properties Methods

    } // end ApplicationPlanningRolePermission

    /// <summary>
    /// Members are held in m_diction, keyed by their Identification Guid. When m_orderlist exists,
    /// it maps positions 0..Count-1 to those Guids.
    /// </summary>
    public class ApplicationPlanningRoleAuthorizationObjects : DataCollectionBase
    {
        //Constructor
        protected internal ApplicationPlanningRoleAuthorizationObjects(DataObjectBase Parent, Boolean ReadOnly) : 
            base(Parent, ReadOnly)
        {	
        }

        //Indexer
        /// <summary>
        /// Key is a Guid
        /// </summary>
        public ApplicationPlanningRoleAuthorizationObject this[Guid key]
        {
            get
            {
                // Every read path here (both indexers, GetEnumerator and RummageTrashcan) runs
                // CheckTimeStamp and OnAccess before the members are touched.
                CheckTimeStamp();
                OnAccess();
                    
                Object obj = m_diction[key];
                // A missing key yields null. The root's IndexerThrowsException setting decides
                // whether that null is returned or an exception is thrown.
                if (obj == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }

                return ((ApplicationPlanningRoleAuthorizationObject)obj);
            }
        }

        /// <summary>
        /// Key is an Index
        /// </summary>
        public ApplicationPlanningRoleAuthorizationObject this[int Index]
        {
            get
            {
                int currindex = -1;

                ApplicationPlanningRoleAuthorizationObject child = null;

                // Without an order list, the position is the enumeration order. A negative or
                // too-large Index never matches, so null is returned.
                if (m_orderlist == null)
                {
                    ApplicationPlanningRoleAuthorizationObjectsEnumerator Enumerator = GetEnumerator();
                    while (Enumerator.MoveNext())
                    {
                        currindex = currindex + 1;
                        child = Enumerator.Current;
                        if (currindex == Index) return child;
                    }
                }
                else
                {
                    // The order list is extended only when Index lies beyond it. Unlisted
                    // dictionary members are appended under key Count. For example, with 1 listed
                    // Guid and 2 members, the second Guid is added at key 1, so Index 1 finds it.
                    if (Index >= m_orderlist.Count)
                    {
                        DataObjectBase dataobjectbase;
                        Guid dataguid;
                        foreach (System.Collections.DictionaryEntry entry in m_diction)
                        {
                            dataobjectbase = (DataObjectBase)entry.Value;
                            dataguid = dataobjectbase.Identification();
                            if (!m_orderlist.ContainsValue(dataguid))
                            {
                                m_orderlist.Add(m_orderlist.Count, dataobjectbase.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid indexguid = m_orderlist[Index];
                        // Resolving through the Guid indexer repeats its checks and its
                        // null-or-throw rule.
                        child = this[indexguid];
                        return child;
                    }
                }
                    
                return null;
                
            }
        }

        public ApplicationPlanningRoleAuthorizationObjectsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            // The wrapper keeps the base enumerator's order, not the order in m_orderlist.
            return new ApplicationPlanningRoleAuthorizationObjectsEnumerator(base.GetEnumerator());
        }

        public ApplicationPlanningRoleAuthorizationObjects RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result is a parentless, read-only collection flagged as trash. It shares this
            // root and where clause, so a refresh of it queries the same scope.
            ApplicationPlanningRoleAuthorizationObjects col = 
                new ApplicationPlanningRoleAuthorizationObjects(null, true);
            col.m_isTrash = true;
            col.Root(Root());
            col.m_WhereClause = m_WhereClause;
            ApplicationPlanningRoleAuthorizationObject datamember;
            foreach (object obj in m_trashcan)
            {
                datamember = (ApplicationPlanningRoleAuthorizationObject)((System.Collections.DictionaryEntry)obj).Value;
                    
                if (datamember != null)
                {
                    col.m_diction.Add(datamember.Identification(), datamember);
                }
            }
            // The store is queried only when the in-memory trashcan gave no members. Loaded
            // members are then cached into this collection's m_trashcan by Guid, so a later call
            // finds them in memory.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (DataObjectBase datamember2 in col)
                    {
                        m_trashcan[datamember2.Identification()] = datamember2;
                    }
                }
                catch (Exception ex)
                {
                    // A failed load is logged and swallowed, and the caller gets null.
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            // An empty result is reported as null, never as an empty collection.
            if (col.Count == 0)
                return null;
            else
                return col;
        }

        //Object Type
        public override string ObjectType()
        {
            // This string identifies the collection in the exceptions thrown by the indexer and by
            // Add.
            return "ModelRoleAuthorizationObject";
        }

        //Member Infos
        internal override string IdentificationColumn()
        {
            return ApplicationPlanningRoleAuthorizationObject.MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
            return ApplicationPlanningRoleAuthorizationObject.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override Boolean CheckoutEnabled()
        {
            return true;
        }

        //Members
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // new Guid throws FormatException for text that is not a Guid. That exception is not
            // caught here.
            Guid memberid = new Guid(dr[IdentificationColumn()].ToString());

            ApplicationPlanningRoleAuthorizationObject child = Root().Factory.CreateApplicationPlanningRoleAuthorizationObject(memberid, this, IsReadOnly);
            // Row values are applied only to a member that is neither valid nor checked out, so an
            // already loaded or checked-out member keeps its in-memory state.
            if (child != null && !child.IsValid && !child.IsCheckedout)
            {
                child.Refresh(dr);
            }
            try 
            {
                // Any exception in this block is ignored, such as a missing or non-numeric
                // StampStatus column. The member is returned even if InitStatus or PostInitialize
                // did not run.
                EObjectStatus memberstatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                child.InitStatus(memberstatus, false);
                child.PostInitialize();
            } 
            catch (Exception) { }     
            return child;
        }

        //Add
        public ApplicationPlanningRoleAuthorizationObject Add()
        {
            return Add(Guid.NewGuid());
        }

        public ApplicationPlanningRoleAuthorizationObject Add(Guid id)
        {
            OnAccess();
            ApplicationPlanningRoleAuthorizationObject datamember = null;

            // A read-only collection throws CollectionIsReadOnlyException without creating
            // anything.
            if (!IsReadOnly)
            {
                datamember = Root().Factory.CreateApplicationPlanningRoleAuthorizationObject(id, this, IsReadOnly);
                if (datamember != null)
                {
                    datamember.InitStatus(EObjectStatus.Inserted, true);
                    // When the collection hangs under an ApplicationPlanningRole, the new member
                    // is given that role after its Inserted status is set and before
                    // PostInitialize. It joins the collection last.
                    if (m_Parent is ApplicationPlanningRole)
                    {
                        datamember.ApplicationPlanningRole = (ApplicationPlanningRole)m_Parent;
                    }
                    datamember.PostInitialize();
                    AddMemberToCollection(datamember);					
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());

            return datamember;
        }

        //Enumerator
        public class ApplicationPlanningRoleAuthorizationObjectsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ApplicationPlanningRoleAuthorizationObjectsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ApplicationPlanningRoleAuthorizationObject Current
            {
                get
                {
                    object Child = baseEnumerator.Current;
                    // Each base item must be a DictionaryEntry whose Value is an authorization
                    // object. Any other shape throws InvalidCastException.
                    return (ApplicationPlanningRoleAuthorizationObject)(((System.Collections.DictionaryEntry)Child).Value);
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

        } // end enumerator class
    }
}
