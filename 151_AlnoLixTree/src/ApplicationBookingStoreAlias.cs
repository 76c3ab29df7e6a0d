/*
 * Models one record that links an application booking store to a project alias through three
 * Guids: its own ID, the parent store's ID and the referenced alias's ID. RefreshMember reads
 * these from a DataRow, and UpdateMember writes them into an object array, both using the MEMBER_
 * constants as column names. The ApplicationBookingStore and ProjectAlias properties turn a Guid
 * into an object, trying the root's cache first and otherwise loading a collection filtered on
 * that ID. Their setters store only the target's Guid, after checking that it shares this object's
 * root, and then mark the object changed. No lazy loading or child-collection refresh is done
 * here.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using QuateTo.Tools;
    
    public class ApplicationBookingStoreAlias : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text. OBJECT_TYPE is what ObjectType and
        /// ObjectName report.
        /// </summary>
        internal const string CLASSNAME = "ApplicationBookingStoreAlias";
        internal const string OBJECT_TYPE = "ApplicationBookingStoreAlias";
        internal const bool OBJECTGROUP_SSO = false;
        
        // property
        // Data member
        internal const string MEMBER_ID = "ID";
        // Data member
        internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
        // Data member
        internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
    
        // Properties
        private System.Guid m_ID;
    
        // Parent Members
        private System.Guid m_IDApplicationBookingStore;
    
        // Members
        // ID of referenced object
        private System.Guid m_IDProjectAlias;
    
    
        /// <summary>
        /// These static accessors return the column names, so outside code can name columns without
        /// reaching the internal constants.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        
        public static string Property_IDApplicationBookingStore
        {
            get
            {
                return MEMBER_IDAPPLICATIONBOOKINGSTORE;
            }
        }
        
        public static string Property_IDProjectAlias
        {
            get
            {
                return MEMBER_IDPROJECTALIAS;
            }
        }
        
        /// <summary>
        /// Builds a new collection on each call, in the order ID, store ID, alias ID.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection ret = new StringCollection();
            ret.Add(MEMBER_ID);
            ret.Add(MEMBER_IDAPPLICATIONBOOKINGSTORE);
            ret.Add(MEMBER_IDPROJECTALIAS);
            return ret;
        }
    
        protected internal ApplicationBookingStoreAlias(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
    
        public override System.Guid Identification()
        {
            return m_ID;
        }
    
        internal override void Identification(System.Guid ID)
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
        /// Returns an empty string because this type has no name column.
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
        }
    
        protected override bool MakeNameUnique()
        {
            return false;
        }
    
        /// <summary>
        /// After the base clear, both reference IDs are reset to Guid.Empty. Both navigation
        /// getters then throw EmptyMemberPropertyException until the IDs are set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDApplicationBookingStore = System.Guid.Empty;
            m_IDProjectAlias = System.Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }
        
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each column is read as text and converted to a Guid.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
            m_IDProjectAlias = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
        }
    
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Each value is placed at the index of its column name in dt, so the array must be
            // sized to dt's columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
        }
    
        protected override void UpdateMemberFinished()
        {
        }
    
        /// <summary>
        /// Returns whether valid or not, because SupportLazyLoading is false and nothing here loads
        /// lazily.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            // check validation
            if (!IsValid)
            {
                return ;
            }
        }
        
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
    
        /// <summary>
        /// Writes only when valid and either checked out or new, and returns false only when Update
        /// fails. Invalid or untouched objects count as success. The recursive flag is not used.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if ((IsCheckedout || IsNew))
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        //= property implementation
        //= Properties
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }
    
        public ApplicationBookingStoreAliass Parent
        {
            get
            {
                this.OnAccess();
                
                return ((ApplicationBookingStoreAliass)(m_Parent));
            }
        }
    
        // child collection
        public ApplicationBookingStoreAliasHistories History
        {
            get
            {
                
                ApplicationBookingStoreAliasHistories _item = this.Root().Factory.CreateApplicationBookingStoreAliasHistories(this.Root(), this);
                return _item;
            }
        }
    
        // Parent
        public System.Guid ApplicationBookingStoreID
        {
            get
            {
                return m_IDApplicationBookingStore;
            }
            // The internal setter bypasses the CanChange and SetChanged steps that the object
            // setter performs.
            internal set
            {
                m_IDApplicationBookingStore = value;
            }
        }
    
        // Parent-Object
        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                // A cache hit is returned only if it is an ApplicationBookingStore. Otherwise a
                // collection with this object's read-only state is filtered by ID in upper case,
                // for example ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
                if (m_IDApplicationBookingStore != System.Guid.Empty)
                {
                    ITreeBase _treeitem = this.Root().Cache.GetObject(m_IDApplicationBookingStore);
                    if (_treeitem is ApplicationBookingStore)
                    {
                        return ((ApplicationBookingStore)(_treeitem));
                    }
                    ApplicationBookingStores _item = this.Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
                    _item.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDApplicationBookingStore.ToString().ToUpper() + "\'"))));
                    // The lookup goes through the Guid indexer, so a row that was not found gives
                    // null or throws, depending on IndexerThrowsException.
                    return _item[m_IDApplicationBookingStore];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ApplicationBookingStore");
                }
            }
            set
            {
                // OnAccess runs before a change only when the root allows setters to refresh the
                // member.
                if (this.Root().AllowSetterToRefreshMember)
                {
					this.OnAccess();
                }
                // When CanChange(true) returns false, the setter changes nothing and does not mark
                // the object changed.
                if (CanChange(true))
                {
                    if ((value != null))
                    {
                        // Objects from different roots are rejected, and the exception reports
                        // both roots' CosIDs.
                        if ((this.Root() == value.Root()))
                        {
                            m_IDApplicationBookingStore = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStore");
                    }
                    // The object is marked changed only after a successful assignment; a null or
                    // foreign value throws first.
                    SetChanged();
                }
            }
        }
        
        // ID of referenced object
        public System.Guid ProjectAliasID
        {
            get
            {
                return m_IDProjectAlias;
            }
            internal set
            {
                m_IDProjectAlias = value;
            }
        }
        
        /// <summary>
        /// Resolves the alias the same way the store getter does: cache first, then an ID-filtered
        /// collection, and it throws if the ID is empty.
        /// </summary>
        public ProjectAlias ProjectAlias
        {
            get
            {
                if (m_IDProjectAlias != System.Guid.Empty)
                {
                    ITreeBase _cachedProjectAlias = this.Root().Cache.GetObject(m_IDProjectAlias);
                    if (_cachedProjectAlias is ProjectAlias)
                    {
                        return ((ProjectAlias)(_cachedProjectAlias));
                    }
                    ProjectAliass  _item = this.Root().Factory.CreateProjectAliass(null, IsReadOnly);
                    _item.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDProjectAlias.ToString().ToUpper() + "\'"))));
                    return _item[m_IDProjectAlias];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ProjectAlias");
                }
            }
            set
            {
                // The setter follows the same rules as the store setter: optional OnAccess, a
                // CanChange guard, a null check, a same-root check, then SetChanged.
                if (this.Root().AllowSetterToRefreshMember)
                {
					this.OnAccess();
                }
                if (CanChange(true))
                {
                    if ((value != null))
                    {
                        if ((this.Root() == value.Root()))
                        {
                            m_IDProjectAlias = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ProjectAlias");
                    }
                    SetChanged();
                }
            }
        }
    }
}
