/*
 * Maps one data row with the columns ID, IDBookingStore and Company onto an object in the tree.
 * RefreshMember copies a row into the fields, and UpdateMember writes the fields back into a row
 * array by column name. Getters and setters go through OnAccess, CanChange and SetChanged from
 * DataObjectBase, so an edit is kept only when CanChange(true) allows it. The booking store and
 * the change collection are reached through the root's Cache and Factory. The change collection is
 * created on first access and kept in a field, and is then refreshed, unloaded and saved along
 * with this object by RefreshCollections, FreeUnchangedLazyProperties and
 * UpdateWithChildCollections.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerConnect;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
/// <summary>
///ApplicationParticipation
/// </summary>
    public class ApplicationParticipation : DataObjectBase
    {

        #region CONSTANT
        
            internal const string CLASSNAME = "ApplicationParticipation";
            internal const string OBJECT_TYPE = "ApplicationParticipation";
            internal const bool OBJECTGROUP_SSO = false;
            /// <summary>
            /// Column names shared by DataMembers, RefreshMember, UpdateMember and the Property_
            /// getters; renaming one changes which DataRow column is read and written.
            /// </summary>
            internal const string MEMBER_ID = "ID";
            internal const string MEMBER_IDBOOKINGSTORE = "IDBookingStore";
            internal const string MEMBER_COMPANY = "Company";
            
        #endregion
        
        #region ATTRIBUTE
        
            /// <summary>
            /// Created on the first read of Properties and not reset by Clear; UpdateProperties
            /// does nothing while it is still null.
            /// </summary>
            private Properties m_Properties = null;
            private Guid m_ID = Guid.Empty;
            private Guid m_IDBookingStore = Guid.Empty;
            private string m_Company = string.Empty;
            
        #endregion
        
        #region CHANGELIST
            //Changesets
            private ApplicationParticipationChanges m_ApplicationParticipationChanges = null;
            
        #endregion
        
        #region PROPERTYNAMES
        /// <summary>
        /// Static accessors hand out the column names, so callers can name a property without
        /// reaching the internal constants.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return ApplicationParticipation.MEMBER_ID;
            }
        }
        public static string Property_IDBookingStore
        {
            get
            {
                return ApplicationParticipation.MEMBER_IDBOOKINGSTORE;
            }
        }
        public static string Property_Company
        {
            get
            {
                return ApplicationParticipation.MEMBER_COMPANY;
            }
        }
        #endregion

        #region OVERIDE
        /// <summary>
        /// Lists the three columns in the order ID, IDBookingStore, Company; a new collection is
        /// built on each call, so callers may change it freely.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() 
			{ 
				MEMBER_ID
				,MEMBER_IDBOOKINGSTORE
				,MEMBER_COMPANY
			};
        }
        #endregion
        
        #region CONSTRUCTOR
        protected internal ApplicationParticipation(DataCollectionBase Parent,bool ReadOnly) : base(Parent,ReadOnly){}
        #endregion

        #region ABSTRACT INTERFACE 

        /// <summary>
        /// Identification returns the raw m_ID, and the Identification(Guid) overload overwrites it
        /// without CanChange or SetChanged, unlike the public setters below.
        /// </summary>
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
            return ApplicationParticipation.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        { 
            return true;
        }

        /// <summary>
        /// This type has no name column, so the identification name is always the empty string.
        /// </summary>
        public override string IdentificationName()
        { 
            return string.Empty;
        }

		public override string ObjectType()
		{
			return "ApplicationParticipation";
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
        /// With an empty ID it returns at once; otherwise only a change collection that has already
        /// been created is refreshed, and one never accessed stays null until its property builds
        /// it.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID==Guid.Empty)
            {
                return;
            }
			
				if (m_ApplicationParticipationChanges != null)
				{
					m_ApplicationParticipationChanges.ForceRefresh();
				}
			
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the data fields and drops the cached change collection, so the next access
        /// rebuilds it with a fresh filter; m_ID and m_Properties are not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            
            m_IDBookingStore = Guid.Empty;
            m_Company = string.Empty;
			
            m_ApplicationParticipationChanges = null;
            
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Reads the row into the fields without CanChange or SetChanged. ID and IDBookingStore go
        /// through their string form into DWConvertion.ToGuid; Company is cast directly, so that
        /// column must hold a string, since a DBNull would throw InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDBOOKINGSTORE].ToString());
            m_Company = (string)dr[MEMBER_COMPANY];
			
        }

        /// <summary>
        /// Writes each field into the slot of arr that matches its column name in dt, so arr must
        /// be sized to dt's columns and dt must contain all three names; IndexOf returns -1 for a
        /// missing name and the write then throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDBOOKINGSTORE)] = m_IDBookingStore;
            arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = m_Company;
			
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// SupportLazyLoading returns false, so nothing is loaded lazily; the body only evaluates
        /// IsValid and discards the result.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool bDummy =this.IsValid;
        }

        /// <summary>
        /// Only a recursive call reaches the change collection, and only if it was already created;
        /// a non-recursive call does nothing here.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            
            if (recursive)
            {
				if (m_ApplicationParticipationChanges != null) 
				{
					m_ApplicationParticipationChanges.UnloadLazyProperties(true);
				}
            }
        }
        
        /// <summary>
        /// Returns true without saving when the object is not valid. Otherwise it first saves
        /// itself, but only if checked out or new, and returns false if that Update fails. Then,
        /// when recursive and the change collection exists, the children are saved and a failure
        /// there also yields false. Example: a valid, unchanged object with recursive=false returns
        /// true and writes nothing.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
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

                if (recursive 
															&& m_ApplicationParticipationChanges != null
							&& !m_ApplicationParticipationChanges.UpdateChilds(recursive,throwException)
															)
                {
                    return false;
                }
                
            }
            return true;
        }
        
        #endregion

        #region PROPERTY
        public System.Guid ID
        { 
            get
            {
                return m_ID;
            }
        }
        
        /// <summary>
        /// Casts the stored base-class parent to the typed collection after OnAccess.
        /// </summary>
        public ApplicationParticipations Parent
        { 
            get
            {
                OnAccess();
                return (ApplicationParticipations)m_Parent;
            }
        }
        
        /// <summary>
        /// Asks the factory for a fresh history collection on each read; the result is not cached,
        /// so keep the reference if it is used more than once.
        /// </summary>
        public ApplicationParticipationHistories History
        { 
            get
            {
                ApplicationParticipationHistories oHis = this.Root().Factory.CreateApplicationParticipationHistories(this.Root(),this);
                return oHis;
            }
        }
        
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
        
          /// <summary>
          /// The setter calls OnAccess only when the root's AllowSetterToRefreshMember is set, then
          /// stores the value and calls SetChanged only if CanChange(true) allows it; otherwise the
          /// field keeps its old value. Company below follows the same pattern.
          /// </summary>
          public System.Guid IDBookingStore
        { 
            get
            {
                OnAccess();
                return m_IDBookingStore;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_IDBookingStore = value;
                        SetChanged();
                }
            }
            
        }
        
        /// <summary>
        /// Resolves the booking store by ID. An empty ID gives null, and an ApplicationBookingStore
        /// found in the root cache is returned as is. In any other case a new collection is
        /// filtered on the ID and indexed by it; the GUID is upper-cased, so
        /// 0f8fad5b-d9cb-469f-a165-70867728950e becomes ID='0F8FAD5B-D9CB-469F-A165-70867728950E'
        /// after WC_PREFIX. That collection is not kept, so every cache miss builds and initializes
        /// a new one.
        /// </summary>
        public ApplicationBookingStore BookingStore
        { 
            get
            {
                if (m_IDBookingStore != Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDBookingStore);
                    if(obj is ApplicationBookingStore)
                    {
                        return (ApplicationBookingStore)obj;	
                    }
                    else
                    {
                        ApplicationBookingStores oApplicationBookingStores = this.Root().Factory.CreateApplicationBookingStores(null,this.IsReadOnly);
						oApplicationBookingStores.Init(WC_PREFIX + "ID='" + m_IDBookingStore.ToString().ToUpper() + "'");

                        return oApplicationBookingStores[m_IDBookingStore];
                    }
                }
                return null;
            }
        }
        
          public string Company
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
        /// Built once on first access and kept in the field, filtered on IDParticipation equal to
        /// this ID; returns null while the ID is empty. Init gets !IsNew as its second argument, so
        /// a participation that is still new passes false.
        /// </summary>
        public ApplicationParticipationChanges ApplicationParticipationChanges
        {
            get
            {
                if (m_ApplicationParticipationChanges==null&&Identification()!=Guid.Empty) 
                {
                    m_ApplicationParticipationChanges=this.Root().Factory.CreateApplicationParticipationChanges(this,IsReadOnly);
					m_ApplicationParticipationChanges.Init(WC_PREFIX + "IDParticipation='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                
                return m_ApplicationParticipationChanges;
            }
        }
        /// <summary>
        /// Passes no order, so a null filter here yields the cached
        /// ApplicationParticipationChanges.
        /// </summary>
        public ApplicationParticipationChanges SelectApplicationParticipationChanges(SelectionFilters filters)
		{
			return this.SelectApplicationParticipationChanges(filters,null);
		}
		/// <summary>
		/// With both arguments null it returns the cached child collection. Otherwise it builds a
		/// new collection with no parent, which is not stored and so is never reached by
		/// RefreshCollections, FreeUnchangedLazyProperties or UpdateWithChildCollections.
		/// </summary>
		public ApplicationParticipationChanges SelectApplicationParticipationChanges(SelectionFilters filters,SelectionOrders orders)
		{
			if (filters==null && orders==null)
			{
				return this.ApplicationParticipationChanges;
			}
			ApplicationParticipationChanges apChilds = this.Root().Factory.CreateApplicationParticipationChanges(null,IsReadOnly);
			string strFilter = WC_PREFIX + "IDParticipation='" + Identification().ToString().ToUpper() + "'";
			string strFilterExplicit;
			// An explicit filter is ANDed in brackets after the ID condition, so a filter text X
			// gives IDParticipation='<ID>' AND (X); an empty filter text adds nothing.
			if (filters != null)
			{
				strFilterExplicit = filters.ToString();
				if (strFilterExplicit.Length > 0)
				{
					strFilter += " AND (" + strFilterExplicit + ")";
				}
			}

			// Without orders the order string stays empty; with orders it is the comma-joined text
			// from SelectionOrders.ToString.
			string strOrder = string.Empty;
			if (orders != null)
			{
				strOrder = orders.ToString();
			}
			apChilds.Init(strFilter, strOrder);
			
			return apChilds;
		}
        #endregion
    }
}
