#pragma warning disable 1591

using System;
using AlnoLix.Tree;
using AlnoLix;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI.Database;
using System.Collections.Specialized;
using AlnoLix.ServerAPI;

using System.Collections;using AlnoLix.Tree;
namespace AlnoLix.Tree {
	
	/// <summary>
    /// 
    /// </summary>
    public class ApplicationBookingLock:AlnoLix.Tree.DataObjectBase{

	internal const string CLASSNAME = "ApplicationBookingLock"; 
	
	internal const string OBJECT_TYPE = "ApplicationBookingLock";
	
	internal const bool OBJECTGROUP_SSO = false;
	
		
	internal const string MEMBER_ID = "ID"; 

	internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore"; 

	internal const string MEMBER_YEAR = "Year"; 

	internal const string MEMBER_PERIOD = "Period"; 

	internal const string MEMBER_SCENARIO = "Scenario"; 

	internal const string MEMBER_COMPANY = "Company"; 

	internal const string MEMBER_CONSOLIDATION = "Consolidation"; 

		/// <summary>
        /// Returns the member name 'ID' of the objects class.
        /// </summary> 
        public static string Property_ID{
			    get{ return MEMBER_ID;}
				}

		/// <summary>
        /// Returns the member name 'IDApplicationBookingStore' of the objects class.
        /// </summary> 
        public static string Property_IDApplicationBookingStore{
			    get{ return MEMBER_IDAPPLICATIONBOOKINGSTORE;}
				}

		/// <summary>
        /// Returns the member name 'Year' of the objects class.
        /// </summary> 
        public static string Property_Year{
			    get{ return MEMBER_YEAR;}
				}

		/// <summary>
        /// Returns the member name 'Period' of the objects class.
        /// </summary> 
        public static string Property_Period{
			    get{ return MEMBER_PERIOD;}
				}

		/// <summary>
        /// Returns the member name 'Scenario' of the objects class.
        /// </summary> 
        public static string Property_Scenario{
			    get{ return MEMBER_SCENARIO;}
				}

		/// <summary>
        /// Returns the member name 'Company' of the objects class.
        /// </summary> 
        public static string Property_Company{
			    get{ return MEMBER_COMPANY;}
				}

		/// <summary>
        /// Returns the member name 'Consolidation' of the objects class.
        /// </summary> 
        public static string Property_Consolidation{
			    get{ return MEMBER_CONSOLIDATION;}
				}

        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection propertyList = new System.Collections.Specialized.StringCollection();

					propertyList.Add(MEMBER_ID);
			
					propertyList.Add(MEMBER_IDAPPLICATIONBOOKINGSTORE);
			
					propertyList.Add(MEMBER_YEAR);
			
					propertyList.Add(MEMBER_PERIOD);
			
					propertyList.Add(MEMBER_SCENARIO);
			
					propertyList.Add(MEMBER_COMPANY);
			
					propertyList.Add(MEMBER_CONSOLIDATION);
			
			            return propertyList;
        }

	private global::ZalneZa.Common.ObjectId _id;

	private System.Guid m_ID = System.Guid.Empty;

	private System.Guid m_IDApplicationBookingStore = System.Guid.Empty;

	private int m_Year = 0;

	private System.String m_Period = "";

	private System.String m_Scenario = "";

	private System.String m_Company = "";

	private System.String m_Consolidation = "";

        /// <summary>
        /// Is to create a new object
        /// </summary>
        /// <param name="Parent">The owner of this collection</param>
        /// <param name="ReadOnly">Was this object load as ReadOnly</param>      
protected internal ApplicationBookingLock(DataCollectionBase<ApplicationBookingLock> Parent,bool ReadOnly) : base(Parent, ReadOnly){


}

       /// <summary>
       /// Returns the ID of this element
       /// </summary>
       /// <returns>ID of this element</returns>
        public override System.Guid Identification(){
       
			return m_ID;
       
        }

              
        /// <summary>
        /// Sets the ID of this element
        /// </summary>   
        /// <param name="ID">ID</param>
        internal override void Identification(System.Guid ID){
       
			m_ID = ID;
       
        }

		/// <summary>
		/// Returns the column with the unique members
		/// </summary>
		/// <returns></returns>
        internal override string IdentificationColumn(){

         return MEMBER_ID; 
        }
        
        /// <summary>
        /// Determines if its an SSO Object
        /// </summary>
        /// <returns>true, if its a ssoObject</returns> 
        internal override bool IsSsoMember(){

            return OBJECTGROUP_SSO;

        }

        internal override bool MultipleParentType(){

            return true; 
        }

        /// <summary>
        /// Returns the value of Name property 
        /// </summary>
        /// <returns>value of Name property</returns>
        public override string IdentificationName(){
            return "";
        }
        
        public override string ObjectType(){
             return OBJECT_TYPE;
        }
        public static string ObjectName(){
             return OBJECT_TYPE;
        }
        
        /// <summary>
        ///   
        /// </summary>	
        protected override void RefreshCollections(){

		// A lock has no child collections, so there is nothing to refresh. The Empty check only
		// guards an object whose ID was never set.
		if (ID == Guid.Empty){
		      return;
		}
    
        }

 		/// <summary>
		/// Make a name unique.
		/// </summary>
        protected override bool MakeNameUnique(){
		return false;
        }
      	
        
      	    /// <summary>
      	    /// Resets every member except m_ID, so the object keeps its identity after Clear.
      	    /// </summary>
      	    protected internal override void Clear(){
        		base.Clear();   

					m_IDApplicationBookingStore = System.Guid.Empty;

					m_Year = 0;

					m_Period = "";

					m_Scenario = "";

					m_Company = "";

					m_Consolidation = "";

        						
			}

	/// <summary>
        /// Determines if this object supports lazy loading
        /// </summary>
        /// <returns>true, if this objects supports lazy loading</returns> 
        internal override bool SupportLazyLoading(){

            return false;
        }
       
        /// <summary>
        /// The Guid columns go through ToString before conversion. The string columns are cast
        /// directly, so a DBNull in Period, Scenario, Company or Consolidation throws
        /// InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr){
	
		m_ID =DWConvertion.ToGuid(dr[MEMBER_ID].ToString());		
		
		m_IDApplicationBookingStore =DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());		
		
		// Convert.ToInt32 throws on DBNull, so Year must never be null in the row.
		m_Year =Convert.ToInt32(dr[MEMBER_YEAR]);		
		
		m_Period =(System.String)dr[MEMBER_PERIOD];		
		
		m_Scenario =(System.String)dr[MEMBER_SCENARIO];		
		
		m_Company =(System.String)dr[MEMBER_COMPANY];		
		
		m_Consolidation =(System.String)dr[MEMBER_CONSOLIDATION];		
	}
	
	/// <summary>
        /// Overides the UpdateMember method to update all values for the specified datatable row.
        /// </summary>
        /// <param name="dt">The specified datatable</param>
        /// <param name="arr">The row values to fill</param>     
    protected override void UpdateMember(DataTable dt, ref object[] arr){
	
		// Each value is placed by column name, not by position. The DataTable must contain every
		// member column, or IndexOf returns -1 and the assignment throws.
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		
		arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
		
		arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
		
		arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
		
		arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = m_Scenario;
		
		arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = m_Company;
		
		arr[dt.Columns.IndexOf(MEMBER_CONSOLIDATION)] = m_Consolidation;
		
	}
        
    protected override void UpdateMemberFinished()
    {
     }




	/// <summary>
        /// Lazy loading hook; this object has no lazy loading properties.
        /// </summary>
        /// <param name="dr">A datarow over all lazy loading properties</param>
        /// <param name="refresh">A Value that tells if this object should called with ForceRefresh()</param>
        protected override void LoadLazy(DataRow dr, bool refresh){
            if (this.IsValid)
            {
            }
        }

      	/// <summary>
        ///Free unchanged lazy loading objects
        /// </summary>
        /// <param name="recursive">Recursive call for all subcollections wenn this value is set to true</param>

protected override void FreeUnchangedLazyProperties(bool recursive){

}




         /// <summary>
        /// Is used for internal saving operations.
        /// </summary>
        /// <returns>true, if saving was successfull</returns>
        internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
        {
        // Saves only a valid object that is new or checked out. Any other state counts as success
        // without a write.
        if (IsValid)
            {
                if ((IsCheckedout) || (IsNew))
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            
            return true;
        }

                
    /// <summary>
	/// The ID of this object
	/// </summary>
	public System.Guid ID{    
				get {
     
					return m_ID;
				}
      
				
    }   

	    /// <summary>
        /// Object Id property. 
        /// This id it unique in the whole liberty tree even ACROSS MULTIple repositories
        /// It contains the type and an ID 
		/// To get the string representation you can use the ToString() method
	/// To restore the object, just set its ObjectId.AttachToLocalEnvironment()
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built once from m_ID and then cached. A later change to the ID through
                // Identification(Guid) does not update an Oid that was already created.
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
            }
        }


	/// <summary>
	/// The history object to get historic values from the past
	/// </summary>
	public ApplicationBookingLockHistories History{    
				get {
     
					// A new histories object is created on every read. Callers that reuse it
					// should keep their own reference.
					ApplicationBookingLockHistories hist = this.Root().Factory.CreateApplicationBookingLockHistories(this.Root() ,this);
					return hist;
				}
    }   
		/// <summary>
		/// Returns the IDApplicationBookingStore
		/// </summary>

	public System.Guid IDApplicationBookingStore{    
				get {
     
					OnAccess();
			
					return m_IDApplicationBookingStore;
				}
				           set {
           
					// When the root allows it, the current values are loaded before the new value
					// is written, so the later save works on a fully loaded object.
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_IDApplicationBookingStore = value;
                                    // After the store ID changes, the lock moves into the new
                                    // store's ApplicationBookingLocks collection, so the parent
                                    // always matches the referenced store. This runs only when the
                                    // new store resolves to an object.
                                    if ((this.ApplicationBookingStore != null) && (!Parent.Equals(this.ApplicationBookingStore.ApplicationBookingLocks)))
                                        {
                                                 global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationBookingLock {0} is changing Parent to {1}",new object[] {this.Identification(),this.ApplicationBookingStore.Identification()});
                                                 this.Parent = this.ApplicationBookingStore.ApplicationBookingLocks;
                                         }

					// Marks the object as changed only after the value and any parent switch are
					// in place.
					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the reference object ApplicationBookingStore
		/// </summary>
		/// <returns>The property object for the current objects reference</returns>
	public ApplicationBookingStore ApplicationBookingStore { 
				get { 
					// An empty store ID means no reference, so the getter returns null instead of
					// throwing.
					if (m_IDApplicationBookingStore != System.Guid.Empty) {

						// Tries the cache first. Only on a miss does it load a one-row collection
						// filtered by the upper-cased Guid.
						ITreeBase item = this.Root().Cache.GetObject(m_IDApplicationBookingStore);
						if (item is ApplicationBookingStore) {
						return (ApplicationBookingStore)item;
						} 

					ApplicationBookingStores refColl = this.Root().Factory.CreateApplicationBookingStores(null ,IsReadOnly);

					// The ID is upper-cased so the text matches how Guids are compared in the
					// where clause.
					refColl.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'");
					return refColl[m_IDApplicationBookingStore];
					} 
					return null;				
				}
		}	

		/// <summary>
		/// Returns the Year
		/// </summary>

	public int Year{    
				get {
     
					OnAccess();
			
					return m_Year;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Year = value;

					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the Period
		/// </summary>

	public System.String Period{    
				get {
     
					OnAccess();
			
					return m_Period;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Period = value;

					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the Scenario
		/// </summary>

	public System.String Scenario{    
				get {
     
					OnAccess();
			
					return m_Scenario;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Scenario = value;

					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the Company
		/// </summary>

	public System.String Company{    
				get {
     
					OnAccess();
			
					return m_Company;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Company = value;

					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the Consolidation
		/// </summary>

	public System.String Consolidation{    
				get {
     
					OnAccess();
			
					return m_Consolidation;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Consolidation = value;

					SetChanged();					

					}
	
				}
				
    }   
		
    }
	
}

#pragma warning restore 1591
