/*
 * Represents one VisualFrameworkMenu row as an editable tree object. RefreshMember reads a DataRow
 * into fields, UpdateMember writes them back into a row array by column name, and the setters
 * change a field only when CanChange allows it, then call SetChanged. Member getters call OnAccess
 * before returning a field. Child collections of menu items and menu actions are created on first
 * access from filters on this object's ID, and they are refreshed, unloaded and saved along with
 * it. The referenced VisualFramework is looked up in the root's cache and otherwise selected by
 * ID.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    public class VisualFrameworkMenu : DataObjectBase
    {
        #region constants

        /// <summary>
        /// CLASSNAME and OBJECT_TYPE carry the same text; ObjectType and ObjectName both return
        /// OBJECT_TYPE.
        /// </summary>
        internal const string CLASSNAME = "VisualFrameworkMenu";
        internal const string OBJECT_TYPE = "VisualFrameworkMenu";

		internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These column names serve as the DataMembers list and as DataRow and DataTable keys in
        /// RefreshMember and UpdateMember; the Property_ getters expose them.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
        internal const string MEMBER_IDENTIFIER = "Identifier";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_NAME = "Name";
        #endregion

        #region properties

        public static string Property_ID {
            get { return MEMBER_ID; }
        }
        public static string Property_IDVisualFramework {
            get { return MEMBER_IDVISUALFRAMEWORK; }
        }
        public static string Property_Identifier {
            get { return MEMBER_IDENTIFIER; }
        }
        public static string Property_Description {
            get { return MEMBER_DESCRIPTION; }
        }
        public static string Property_Name {
            get { return MEMBER_NAME; }
        }
       
        #endregion

        internal override StringCollection DataMembers()
        {
            // Lists the same five columns that RefreshMember reads and UpdateMember writes.
            return new StringCollection
	           {
		       MEMBER_ID, 
		       MEMBER_IDVISUALFRAMEWORK, 
		       MEMBER_IDENTIFIER, 
		       MEMBER_DESCRIPTION, 
		       MEMBER_NAME
	           };
        }

        #region private fields
        
        private Guid m_ID;

        private Guid m_IDVisualFramework;
        private int m_Identifier;
        private string m_Description;

        private VisualFrameworkMenuItems m_VisualFrameworkMenuItems;
        private VisualFrameworkMenuActions m_VisualFrameworkMenuActions;
        /// <summary>
        /// Name starts as empty rather than null, and Clear resets it the same way.
        /// </summary>
        private string m_Name = string.Empty;

        #endregion private fields

        #region constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="Parent">Parent collection of the instance</param>
        /// <param name="ReadOnly">Boolean property indicationg if instance is readonly. Readony instances don't support any operation for update.</param>
        protected internal VisualFrameworkMenu(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
  		#endregion

        #region overrides

        /// <summary>
        /// Returns m_ID without calling OnAccess, unlike IdentificationName below.
        /// </summary>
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
            return OBJECT_TYPE;
        }

        #endregion


        protected override void RefreshCollections()
        {
			// A menu with an empty ID skips the refresh. Otherwise only collections already
			// created by their getters are refreshed, and ones never accessed stay null.
			if(ID == Guid.Empty) return;
			
			if(m_VisualFrameworkMenuItems != null)
				m_VisualFrameworkMenuItems.ForceRefresh();
			
			if(m_VisualFrameworkMenuActions != null)
				m_VisualFrameworkMenuActions.ForceRefresh();
			
        }

        protected override bool MakeNameUnique() {
            return false;
        }
        protected internal override void Clear() 
        {
            // m_ID is not reset here. The collections are set to null, so their getters rebuild
            // them with new filters on the next access.
            base.Clear();

            m_IDVisualFramework = Guid.Empty;
            m_Identifier = 0;
			m_Description = null;
            m_Name = string.Empty;
            m_VisualFrameworkMenuItems = null;
            m_VisualFrameworkMenuActions = null;
        }

        internal override bool SupportLazyLoading() {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Both Guid columns are turned into strings before DWConvertion.ToGuid. Name is cast
            // without a DBNull check, so a DBNull Name throws InvalidCastException, while
            // Description maps DBNull to null.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
            m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);
            if(!(dr[MEMBER_DESCRIPTION] is DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            
            m_Name = (string)dr[MEMBER_NAME];
        }
        
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to the index of its column in dt, so every MEMBER_ column must exist
            // there. IndexOf returns -1 for a missing name, and indexing arr with -1 throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
            arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
        }
				
		protected override void UpdateMemberFinished()
		{
			return;
        }
        
        
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
            if (IsValid == false && refresh == false)
				return; // we don't need to refresh already deleted object
        }
        
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// A non-recursive call frees nothing. A recursive call passes true down to whichever
			// item and action collections exist.
			if(recursive == false)
				return; 

			if(m_VisualFrameworkMenuItems != null)
				m_VisualFrameworkMenuItems.UnloadLazyProperties(true);

			if(m_VisualFrameworkMenuActions != null)
				m_VisualFrameworkMenuActions.UnloadLazyProperties(true);

        }
        
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object reports success without saving anything. A valid one saves itself
			// only when checked out or new, then, when recursive, its actions and then its items.
			// The first step that returns false stops the chain and makes the method return false.
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(Update(throwException) == false)
						return false;
				}
				if(recursive && m_VisualFrameworkMenuActions != null)
				{
					if(m_VisualFrameworkMenuActions.UpdateChilds(recursive, throwException) == false)
						return false;
				}
				if(recursive && m_VisualFrameworkMenuItems != null)
				{
					if(m_VisualFrameworkMenuItems.UpdateChilds(recursive, throwException) == false)
						return false;
				}
			}
			return true;
		}
        #region properties
        /// <summary>
        /// Global unique identifier property. Key property.
        /// </summary>
        public Guid ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// Gets the parent collection of this instance. In the case of root instance, its parent collection is null.
        /// </summary>
        public VisualFrameworkMenus Parent
        {
            get { OnAccess(); return (VisualFrameworkMenus)m_Parent; }
        }
        
        /// <summary>
        /// Provides access to the history of this instance.
        /// </summary>
        public VisualFrameworkMenuHistories History
        {
            get 
    		{
                // Bypass load of the data. Client is usually interested only in part of the historical data
                // and deffered loading will save time closing the data connection.
	            VisualFrameworkMenuHistories hist = Root().Factory.CreateVisualFrameworkMenuHistories(Root(), this);
	            return hist; 
	        }
        }

		                    
        /// <summary>
        /// Gets or sets IDVisualFramework
        /// </summary>
        public Guid IDVisualFramework
        {
		    get { 
		        OnAccess();
		        return m_IDVisualFramework; 
		    }
		    set 
		    {
                // OnAccess runs before the write only when the root's AllowSetterToRefreshMember
                // is set. CanChange(true) then decides whether the value is stored and SetChanged
                // called; a refusal leaves the field untouched. The other setters follow the same
                // steps.
                if(Root().AllowSetterToRefreshMember)
                    OnAccess();

                if(CanChange(true)) 
		        {
		            	            m_IDVisualFramework = value;
		            SetChanged();
		        }
	        }
        }
		/// <summary>
		/// Gets the VisualFramework object with matching IDVisualFramework
		/// If there is no matching object in cache tree, this call will perform 
		/// select against server. Calling VisualFramework on disconnected tree,
		/// results in null if the object is not present in cache. 
		/// </summary>
		public VisualFramework VisualFramework 
		{ 
			get 
		    {
				// An empty IDVisualFramework yields null. Otherwise the root's cache is tried
				// first, and only a miss builds a new collection filtered on the upper-case ID and
				// returns its entry for that ID.
				if( m_IDVisualFramework != Guid.Empty)
				{
					ITreeBase  obj = Root().Cache.GetObject(m_IDVisualFramework);
					if(obj is VisualFramework)
						return (VisualFramework)obj;

					VisualFrameworks objLazyCollection = Root().Factory.CreateVisualFrameworks(null, this.IsReadOnly);
					// don't use Init(), it removes reference to itself
					objLazyCollection.Init( WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");
					return objLazyCollection[m_IDVisualFramework];
				}
				return null;
			}
		}                   
        /// <summary>
        /// Gets or sets Identifier
        /// </summary>
        public int Identifier
        {
		    get { 
		        OnAccess();
		        return m_Identifier; 
		    }
		    set 
		    {
                if(Root().AllowSetterToRefreshMember)
                    OnAccess();

                if(CanChange(true)) 
		        {
		            	            m_Identifier = value;
		            SetChanged();
		        }
	        }
        }
		                    
        /// <summary>
        /// Gets or sets Description
        /// </summary>
        public string Description
        {
		    get { 
		        OnAccess();
		        return m_Description; 
		    }
		    set 
		    {
                if(Root().AllowSetterToRefreshMember)
                    OnAccess();

                if(CanChange(true)) 
		        {
		            	            m_Description = value;
		            SetChanged();
		        }
	        }
        }
		                    
        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name
        {
		    get { 
		        OnAccess();
		        return m_Name; 
		    }
		    set 
		    {
                if(Root().AllowSetterToRefreshMember)
                    OnAccess();

                if(CanChange(true)) 
		        {
		            	            m_Name = value;
		            SetChanged();
		        }
	        }
        }
		
		
		
				/// <summary>
		/// Gets the VisualFrameworkMenuItems collection. The collection contains all VisualFrameworkMenuItems objects with matching IDVisualFrameworkMenu property.
		/// </summary>
		public VisualFrameworkMenuItems VisualFrameworkMenuItems
		{
			get 
			{
				// Created at most once, and only for a non-empty ID; before that the getter
				// returns null. The filter keeps this menu's items whose IDParentMenuItem is NULL,
				// and Init gets !IsNew, so a new menu passes false.
				if(m_VisualFrameworkMenuItems == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkMenuItems = Root().Factory.CreateVisualFrameworkMenuItems(this, this.IsReadOnly);
					string filter = "(" + WC_PREFIX + "IDVisualFrameworkMenu='" + Identification().ToString().ToUpper() + "') and (@@IDParentMenuItem is NULL)";
					m_VisualFrameworkMenuItems.Init(filter, !IsNew);
				}
				return m_VisualFrameworkMenuItems;
			}
		}
		
		/// <summary>
		/// Gets the VisualFrameworkMenuActions collection. The collection contains all VisualFrameworkMenuActions objects with matching IDVisualFrameworkMenu property.
		/// </summary>
		public VisualFrameworkMenuActions VisualFrameworkMenuActions
		{
			get 
			{
				// Created lazily like the items, but the filter matches all actions of this menu,
				// with no parent condition.
				if(m_VisualFrameworkMenuActions == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkMenuActions = Root().Factory.CreateVisualFrameworkMenuActions(this, this.IsReadOnly);
					string filter = WC_PREFIX + "IDVisualFrameworkMenu='" + Identification().ToString().ToUpper() + "'";
					m_VisualFrameworkMenuActions.Init(filter, !IsNew);
				}
				return m_VisualFrameworkMenuActions;
			}
		}

 		#endregion
	}
}
