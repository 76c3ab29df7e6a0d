/*
 * Maps single database rows onto two tree objects, ApplicationParticipation and SsoManualGroup,
 * both built on DataObjectBase. RefreshMember copies a DataRow into private fields, and
 * UpdateMember writes those fields back into an object array by column position. Public setters
 * call OnAccess only when the root's AllowSetterToRefreshMember is set, assign only when
 * CanChange(true) allows it, and then call SetChanged. Child collections are built on first access
 * through the root's Factory, using a filter on this object's upper-cased ID. They exist only once
 * a non-empty ID is set, and the refresh, unload and save cascades touch only collections already
 * loaded.
 */
using System;

namespace AlnoLix.Tree
{
    public class ApplicationParticipation : DataObjectBase
    {
        
        internal const string CLASSNAME = "ApplicationParticipation";
        internal const string OBJECT_TYPE = "ApplicationParticipation";
        /// <summary>
        /// Returned by IsSsoMember, so this type reports that it is not in the SSO object group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        
        /// <summary>
        /// These names serve as DataRow and DataTable column names in RefreshMember and
        /// UpdateMember, and the static Property_ getters expose them to callers.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDBOOKINGSTORE = "IDBookingStore";
        internal const string MEMBER_COMPANY = "Company";
        /// <summary>
        /// Cache behind Oid, built once from m_ID; neither Clear nor RefreshMember resets it, so a
        /// later change of m_ID leaves the cached Oid on the old value.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;

        /// <summary>
        /// Stays null until the Properties getter builds it; UpdateProperties skips the update
        /// while it is null.
        /// </summary>
        private Properties m_Properties;
        private System.Guid m_ID;
        private System.Guid m_IDBookingStore;
        /// <summary>
        /// Null until the ApplicationParticipationChanges getter loads it; Clear drops it so the
        /// next read rebuilds it.
        /// </summary>
        private ApplicationParticipationChanges m_ApplicationParticipationChanges;
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDBookingStore { get { return MEMBER_IDBOOKINGSTORE; } }
        public static string Property_Company { get { return MEMBER_COMPANY; } }
        /// <summary>
        /// Builds a new collection on each call, listing the three columns in the order ID,
        /// IDBookingStore, Company.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()             { 
            return new System.Collections.Specialized.StringCollection() {
                    MEMBER_ID,
                    MEMBER_IDBOOKINGSTORE,
                    MEMBER_COMPANY
            };
        }
        /// <summary>
        /// Starts as an empty string, and Clear resets it to one, so it is null only when a caller
        /// assigns null.
        /// </summary>
        private string m_Company = "";
        /// <summary>
        /// Passes the owning collection and the read-only flag straight to the base constructor;
        /// fields keep their defaults until RefreshMember or the setters fill them.
        /// </summary>
        protected internal ApplicationParticipation(DataCollectionBase<ApplicationParticipation> Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        public override Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// The only way to assign m_ID from outside, since the public ID property has no setter.
        /// </summary>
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
        /// This type has no name column, so it always returns an empty string.
        /// </summary>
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
            return "ApplicationParticipation";
        }
        protected override void UpdateProperties()
        {
            if (m_Properties != null)
            {
                m_Properties.Update();
            }
        }
        /// <summary>
        /// Child collections can only exist with a non-empty ID, so the early return skips the
        /// cascade; only a collection already loaded is refreshed, never created.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
            // Child components
            if (m_ApplicationParticipationChanges != null) { m_ApplicationParticipationChanges.ForceRefresh(); }
        }
        
        protected override bool MakeNameUnique()
        {
            return false;
        }
        
        /// <summary>
        /// Resets the data fields and drops the child collection; m_ID and m_Properties are private
        /// and not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDBookingStore = Guid.Empty;
            m_Company = "";
            m_ApplicationParticipationChanges = null;
        }
        
        /// <summary>
        /// No member loads lazily, which is why LoadLazy below does nothing beyond its validity
        /// check.
        /// </summary>
        internal override bool SupportLazyLoading() { return false; }
        
        /// <summary>
        /// Guid columns are read through ToString and DWConvertion.ToGuid, while Company is cast
        /// directly, so a DBNull in Company throws InvalidCastException.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDBookingStore = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDBOOKINGSTORE].ToString());
            m_Company = (string) dr[MEMBER_COMPANY];
        }
        
        /// <summary>
        /// Each value goes to the array slot found by looking up its column name, so arr must match
        /// dt's column layout; a missing column gives index -1 and the store throws.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDBOOKINGSTORE)] = m_IDBookingStore;
            arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = m_Company;
        }
        
        protected override void UpdateMemberFinished()
        {
        }
        /// <summary>
        /// Returns early when invalid and otherwise does nothing, because this type has no lazy
        /// members.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
                return;
            }
        }
        
        /// <summary>
        /// Does nothing unless recursive; when it is, the request passes on to the loaded child
        /// collection.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive) 
            {
                if (m_ApplicationParticipationChanges != null) { m_ApplicationParticipationChanges.UnloadLazyProperties(true); }
            }
        }
        
        /// <summary>
        /// Returns true without work when invalid. A checked-out or new object is saved first, and
        /// a false from Update stops before the children. With recursive false, children are
        /// skipped, so only the object itself is saved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                if (recursive) 
                {
                    if ((m_ApplicationParticipationChanges != null) && (!m_ApplicationParticipationChanges.UpdateChilds(recursive, throwException))) { return false; }
                }
            }
            return true;
        }
        public System.Guid ID
        {
            get 
            {
                return m_ID;
            }
        }
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is built on the first read and then reused.
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
            }
        }
        /// <summary>
        /// Asks the factory for a new histories object on every read; nothing is cached.
        /// </summary>
        public ApplicationParticipationHistories History
        {
            get
            {
                ApplicationParticipationHistories result = this.Root().Factory.CreateApplicationParticipationHistories(this.Root(), this);
                return result;
            }
        }
        /// <summary>
        /// Created on the first read and initialised with this object, so UpdateProperties has
        /// something to update only after this getter has run.
        /// </summary>
        public Properties Properties
        {
            get
            {
                if (m_Properties == null)
                {
                    m_Properties = new Properties(this.Root());
                    m_Properties.Init(this);
                }
                return m_Properties;
            }
        }
        public System.Guid IDBookingStore
        {
            get 
            {
                OnAccess(); 
                return m_IDBookingStore;
            }
            // The new ID is stored before BookingStore is read, so the lookup resolves the new
            // store. When that store's ApplicationParticipations is not the current Parent, the
            // object moves into that collection and a debug line is logged. Setting Guid.Empty
            // makes BookingStore null, so Parent stays as it is.
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_IDBookingStore = value;
                    if ((BookingStore != null) && !Parent.Equals(BookingStore.ApplicationParticipations))
                    {
                        global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ApplicationParticipation {0} is changing Parent to {1}", Identification(), BookingStore.Identification());
                        Parent = BookingStore.ApplicationParticipations;
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Resolves m_IDBookingStore without calling OnAccess. The root cache is tried first, and
        /// an object of another type there falls through to a query. That query builds a fresh
        /// ApplicationBookingStores with no parent, filtered on its ID column, and indexes it by
        /// the guid. An empty ID returns null.
        /// </summary>
        public AlnoLix.Tree.ApplicationBookingStore BookingStore
        {
            get
            {
                if (m_IDBookingStore != Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDBookingStore);
                    if (obj is AlnoLix.Tree.ApplicationBookingStore)
                    {
                        return (AlnoLix.Tree.ApplicationBookingStore) obj;
                    }
                    ApplicationBookingStores coll = this.Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
                    // The guid text is upper-cased before it is placed between quotes in the
                    // filter string, the same form used by every child filter in this file.
                    coll.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDBookingStore.ToString().ToUpper() + "'");
                    return coll[m_IDBookingStore];
                }
                return null;
            }
        }
        public String Company 
        {
            get 
            {
                OnAccess(); 
                return m_Company;
            }
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_Company = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Returns null while Identification() is empty; once built, the same instance is returned
        /// until Clear drops it. The second Init argument is !IsNew, so a new object passes false.
        /// </summary>
        public ApplicationParticipationChanges ApplicationParticipationChanges
        {
            get
            {
                if ((m_ApplicationParticipationChanges == null) && (Identification() != Guid.Empty))
                {
                    m_ApplicationParticipationChanges = this.Root().Factory.CreateApplicationParticipationChanges(this, IsReadOnly);
                    m_ApplicationParticipationChanges.Init(WC_PREFIX + "IDParticipation='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ApplicationParticipationChanges;
            }
        }
        /// <summary>
        /// Same as the two-argument overload with no ordering.
        /// </summary>
        public ApplicationParticipationChanges SelectApplicationParticipationChanges(SelectionFilters filters)
        {
            return SelectApplicationParticipationChanges(filters, null);
        }
        
        /// <summary>
        /// With both arguments null it returns the cached child collection itself. Otherwise it
        /// returns a new, uncached collection with no parent. For example, filters rendering as
        /// "Kind=1" produce WC_PREFIX + "IDParticipation='&lt;ID&gt;' AND (Kind=1)". An empty
        /// filter string adds nothing, and orders are passed through as text.
        /// </summary>
        public ApplicationParticipationChanges SelectApplicationParticipationChanges(SelectionFilters filters, SelectionOrders orders)
        {
            if ((filters == null) && (orders == null))
            {
                return this.ApplicationParticipationChanges;
            }
            ApplicationParticipationChanges result = this.Root().Factory.CreateApplicationParticipationChanges(null, IsReadOnly);
            string Filter = WC_PREFIX + "IDParticipation='" + Identification().ToString().ToUpper() + "'";
            string uc_filters;
            if (filters != null)
            {
                uc_filters = filters.ToString();
                if (uc_filters.Length > 0)
                {
                    Filter += " AND (" + uc_filters + ")";
                }
            }
            string Order = "";
            if (orders != null)
            {
                Order = orders.ToString();
            }
            result.Init(Filter, Order);
            return result;
        }
    }
    
    public class SsoManualGroup : DataObjectBase
    {
        
        internal const string CLASSNAME = "SsoManualGroup";
        internal const string OBJECT_TYPE = "SsoManualGroup";
        /// <summary>
        /// Returned by IsSsoMember, marking this type as part of the SSO object group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;
        
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDPARENTMANUALGROUP = "IDParentManualGroup";
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
        internal const string MEMBER_VALIDITY = "Validity";
        /// <summary>
        /// Cache behind Oid, built once from m_ID and not reset by Clear or RefreshMember.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;

        private System.Guid m_ID;
        /// <summary>
        /// Description, IDParentManualGroup and Validity are the nullable columns; DBNull becomes
        /// null or Guid.Empty in RefreshMember.
        /// </summary>
        private string m_Description;
        private System.Guid m_IDParentManualGroup;
        private bool m_AccountDisabled;
        private string m_Validity;
        /// <summary>
        /// Six child collections follow, each null until its getter first runs with a non-empty ID
        /// and reset to null by Clear.
        /// </summary>
        private SsoManualGroups m_SsoManualGroups;
        private SsoManualUserManualGroups m_SsoManualUserManualGroups;
        private SsoCustomGroupManualGroups m_SsoCustomGroupManualGroups;
        private SsoCustomUserManualGroups m_SsoCustomUserManualGroups;
        private SsoManualGroupRoles m_SsoManualGroupRoles;
        private SsoManualGroupPropertyValues m_SsoManualGroupPropertyValues;
        /// <summary>
        /// The getter parses the Validity string into a new ValidityDate on every read, so changes
        /// to the returned object are not stored. The setter serialises the value and assigns it
        /// through Validity, so the same CanChange and SetChanged rules apply.
        /// </summary>
        public AlnoLix.Tools.SSO.ValidityDate ValidityDate
        {
            get
            {
                AlnoLix.Tools.SSO.ValidityDate val = new AlnoLix.Tools.SSO.ValidityDate();
                val.Deserialize(Validity);
                return val;
            }
            set
            {
                AlnoLix.Tools.SSO.ValidityDate val = value;
                Validity = val.Serialize();
            }
        }
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_IDParentManualGroup { get { return MEMBER_IDPARENTMANUALGROUP; } }
        public static string Property_AccountDisabled { get { return MEMBER_ACCOUNTDISABLED; } }
        public static string Property_Validity { get { return MEMBER_VALIDITY; } }
        /// <summary>
        /// Builds a new collection on each call, listing all six columns in the order they are
        /// read.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()             { 
            return new System.Collections.Specialized.StringCollection() {
                    MEMBER_ID,
                    MEMBER_NAME,
                    MEMBER_DESCRIPTION,
                    MEMBER_IDPARENTMANUALGROUP,
                    MEMBER_ACCOUNTDISABLED,
                    MEMBER_VALIDITY
            };
        }
        /// <summary>
        /// Empty rather than null after construction and after Clear.
        /// </summary>
        private string m_Name = "";
        protected internal SsoManualGroup(DataCollectionBase<SsoManualGroup> Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        public override Guid Identification()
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
        /// Unlike ApplicationParticipation, the name here is the Name column, read after OnAccess.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return "SsoManualGroup";
        }
        /// <summary>
        /// Refreshes only the child collections already loaded; a never-read collection stays
        /// unloaded.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
            // Child components
            if (m_SsoManualGroups != null) { m_SsoManualGroups.ForceRefresh(); }
            if (m_SsoManualUserManualGroups != null) { m_SsoManualUserManualGroups.ForceRefresh(); }
            if (m_SsoCustomGroupManualGroups != null) { m_SsoCustomGroupManualGroups.ForceRefresh(); }
            if (m_SsoCustomUserManualGroups != null) { m_SsoCustomUserManualGroups.ForceRefresh(); }
            if (m_SsoManualGroupRoles != null) { m_SsoManualGroupRoles.ForceRefresh(); }
            if (m_SsoManualGroupPropertyValues != null) { m_SsoManualGroupPropertyValues.ForceRefresh(); }
        }
        
        protected override bool MakeNameUnique()
        {
            return false;
        }
        
        /// <summary>
        /// Resets every data field and drops all six child collections; m_ID is private and not
        /// touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = "";
            m_Description = null;
            m_IDParentManualGroup = Guid.Empty;
            m_AccountDisabled = false;
            m_Validity = null;
            m_SsoManualGroups = null;
            m_SsoManualUserManualGroups = null;
            m_SsoCustomGroupManualGroups = null;
            m_SsoCustomUserManualGroups = null;
            m_SsoManualGroupRoles = null;
            m_SsoManualGroupPropertyValues = null;
        }
        
        internal override bool SupportLazyLoading() { return false; }
        
        /// <summary>
        /// Description, IDParentManualGroup and Validity are checked for DBNull, while Name is cast
        /// directly and throws InvalidCastException on DBNull. AccountDisabled goes through
        /// DWConvertion.ToBoolean rather than a cast.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string) dr[MEMBER_NAME];
            if (!( dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string) dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            if (!( dr[MEMBER_IDPARENTMANUALGROUP] is System.DBNull))
            {
                m_IDParentManualGroup = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPARENTMANUALGROUP].ToString());
            }
            else
            {
                m_IDParentManualGroup = Guid.Empty;
            }
            m_AccountDisabled = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
            if (!( dr[MEMBER_VALIDITY] is System.DBNull))
            {
                m_Validity = (string) dr[MEMBER_VALIDITY];
            }
            else
            {
                m_Validity = null;
            }
        }
        
        /// <summary>
        /// Guid.Empty for the parent group is written as DBNull, mirroring RefreshMember, which
        /// turns DBNull back into Guid.Empty; a top-level group therefore stays parentless through
        /// a round trip.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            if (m_IDParentManualGroup == Guid.Empty) { 
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMANUALGROUP)] = System.DBNull.Value;
            }
            else { 
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMANUALGROUP)] = m_IDParentManualGroup;
            }
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
            arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
        }
        
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
                return;
            }
        }
        
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive) 
            {
                if (m_SsoManualGroups != null) { m_SsoManualGroups.UnloadLazyProperties(true); }
                if (m_SsoManualUserManualGroups != null) { m_SsoManualUserManualGroups.UnloadLazyProperties(true); }
                if (m_SsoCustomGroupManualGroups != null) { m_SsoCustomGroupManualGroups.UnloadLazyProperties(true); }
                if (m_SsoCustomUserManualGroups != null) { m_SsoCustomUserManualGroups.UnloadLazyProperties(true); }
                if (m_SsoManualGroupRoles != null) { m_SsoManualGroupRoles.UnloadLazyProperties(true); }
                if (m_SsoManualGroupPropertyValues != null) { m_SsoManualGroupPropertyValues.UnloadLazyProperties(true); }
            }
        }
        
        /// <summary>
        /// After saving itself, the object saves its loaded children in a fixed order: property
        /// values, custom groups, custom users, roles, manual users, then sub groups. Property
        /// values and roles are saved even when recursive is false, but the other four only when it
        /// is true. The first child that returns false stops the rest.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                if ((m_SsoManualGroupPropertyValues != null) && (!m_SsoManualGroupPropertyValues.UpdateChilds(recursive, throwException))) { return false; }
                if (recursive) 
                {
                    if ((m_SsoCustomGroupManualGroups != null) && (!m_SsoCustomGroupManualGroups.UpdateChilds(recursive, throwException))) { return false; }
                }
                if (recursive) 
                {
                    if ((m_SsoCustomUserManualGroups != null) && (!m_SsoCustomUserManualGroups.UpdateChilds(recursive, throwException))) { return false; }
                }
                if ((m_SsoManualGroupRoles != null) && (!m_SsoManualGroupRoles.UpdateChilds(recursive, throwException))) { return false; }
                if (recursive) 
                {
                    if ((m_SsoManualUserManualGroups != null) && (!m_SsoManualUserManualGroups.UpdateChilds(recursive, throwException))) { return false; }
                }
                if (recursive) 
                {
                    if ((m_SsoManualGroups != null) && (!m_SsoManualGroups.UpdateChilds(recursive, throwException))) { return false; }
                }
            }
            return true;
        }
        public System.Guid ID
        {
            get 
            {
                return m_ID;
            }
        }
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
            }
        }
        /// <summary>
        /// Creates a new histories object on every read; nothing is cached.
        /// </summary>
        public SsoManualGroupHistories History
        {
            get
            {
                SsoManualGroupHistories result = this.Root().Factory.CreateSsoManualGroupHistories(this.Root(), this);
                return result;
            }
        }
        public String Name 
        {
            get 
            {
                OnAccess(); 
                return m_Name;
            }
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        public String Description 
        {
            get 
            {
                OnAccess(); 
                return m_Description;
            }
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Unlike IDBookingStore on ApplicationParticipation, changing the parent group here does
        /// not move the object to another Parent collection.
        /// </summary>
        public System.Guid IDParentManualGroup
        {
            get 
            {
                OnAccess(); 
                return m_IDParentManualGroup;
            }
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_IDParentManualGroup = value;
                    SetChanged();
                }
            }
        }
        public Boolean AccountDisabled 
        {
            get 
            {
                OnAccess(); 
                return m_AccountDisabled;
            }
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_AccountDisabled = value;
                    SetChanged();
                }
            }
        }
        public String Validity 
        {
            get 
            {
                OnAccess(); 
                return m_Validity;
            }
            set 
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess(); 
                }
                if (CanChange(true))
                {
                    m_Validity = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Loads the groups whose IDParentManualGroup column equals this group's ID, that is, its
        /// sub groups; the result is null while the ID is empty.
        /// </summary>
        public SsoManualGroups SsoManualGroups
        {
            get
            {
                if ((m_SsoManualGroups == null) && (Identification() != Guid.Empty))
                {
                    m_SsoManualGroups = this.Root().Factory.CreateSsoManualGroups(this, IsReadOnly);
                    m_SsoManualGroups.Init(WC_PREFIX + "IDParentManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualGroups;
            }
        }
        /// <summary>
        /// Filters on the IDManualGroup column, as do the next two collections.
        /// </summary>
        public SsoManualUserManualGroups SsoManualUserManualGroups
        {
            get
            {
                if ((m_SsoManualUserManualGroups == null) && (Identification() != Guid.Empty))
                {
                    m_SsoManualUserManualGroups = this.Root().Factory.CreateSsoManualUserManualGroups(this, IsReadOnly);
                    m_SsoManualUserManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualUserManualGroups;
            }
        }
        public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
        {
            get
            {
                if ((m_SsoCustomGroupManualGroups == null) && (Identification() != Guid.Empty))
                {
                    m_SsoCustomGroupManualGroups = this.Root().Factory.CreateSsoCustomGroupManualGroups(this, IsReadOnly);
                    m_SsoCustomGroupManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoCustomGroupManualGroups;
            }
        }
        public SsoCustomUserManualGroups SsoCustomUserManualGroups
        {
            get
            {
                if ((m_SsoCustomUserManualGroups == null) && (Identification() != Guid.Empty))
                {
                    m_SsoCustomUserManualGroups = this.Root().Factory.CreateSsoCustomUserManualGroups(this, IsReadOnly);
                    m_SsoCustomUserManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoCustomUserManualGroups;
            }
        }
        /// <summary>
        /// Roles and property values are both filtered on the IDCombAuthObj column against this
        /// group's ID.
        /// </summary>
        public SsoManualGroupRoles SsoManualGroupRoles
        {
            get
            {
                if ((m_SsoManualGroupRoles == null) && (Identification() != Guid.Empty))
                {
                    m_SsoManualGroupRoles = this.Root().Factory.CreateSsoManualGroupRoles(this, IsReadOnly);
                    m_SsoManualGroupRoles.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualGroupRoles;
            }
        }
        public SsoManualGroupPropertyValues SsoManualGroupPropertyValues
        {
            get
            {
                if ((m_SsoManualGroupPropertyValues == null) && (Identification() != Guid.Empty))
                {
                    m_SsoManualGroupPropertyValues = this.Root().Factory.CreateSsoManualGroupPropertyValues(this, IsReadOnly);
                    m_SsoManualGroupPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualGroupPropertyValues;
            }
        }
    }
}
