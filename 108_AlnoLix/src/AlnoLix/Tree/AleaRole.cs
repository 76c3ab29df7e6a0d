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
    public class AleaRole:AlnoLix.Tree.DataObjectBase{

	internal const string CLASSNAME = "AleaRole"; 
	
	internal const string OBJECT_TYPE = "ProjectOrModelRole";
	
	internal const bool OBJECTGROUP_SSO = false;
	
		
	internal const string MEMBER_ID = "ID"; 

	internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel"; 

	internal const string MEMBER_NAME = "Name"; 

	internal const string MEMBER_DESCRIPTION = "Description"; 

	internal const string MEMBER_CHILDORDER = "ChildOrder"; 

		/// <summary>
        /// Returns the member name 'ID' of the objects class.
        /// </summary> 
        public static string Property_ID{
			    get{ return MEMBER_ID;}
				}

		/// <summary>
        /// Returns the member name 'IDProjectOrModel' of the objects class.
        /// </summary> 
        public static string Property_IDProjectOrModel{
			    get{ return MEMBER_IDPROJECTORMODEL;}
				}

		/// <summary>
        /// Returns the member name 'Name' of the objects class.
        /// </summary> 
        public static string Property_Name{
			    get{ return MEMBER_NAME;}
				}

		/// <summary>
        /// Returns the member name 'Description' of the objects class.
        /// </summary> 
        public static string Property_Description{
			    get{ return MEMBER_DESCRIPTION;}
				}

		/// <summary>
        /// Returns the member name 'ChildOrder' of the objects class.
        /// </summary> 
        public static string Property_ChildOrder{
			    get{ return MEMBER_CHILDORDER;}
				}

        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection propertyList = new System.Collections.Specialized.StringCollection();

					propertyList.Add(MEMBER_ID);
			
					propertyList.Add(MEMBER_IDPROJECTORMODEL);
			
					propertyList.Add(MEMBER_NAME);
			
					propertyList.Add(MEMBER_DESCRIPTION);
			
					propertyList.Add(MEMBER_CHILDORDER);
			
			            return propertyList;
        }

	private global::ZalneZa.Common.ObjectId _id;

	private System.Guid m_ID = System.Guid.Empty;

	private System.Guid m_IDProjectOrModel = System.Guid.Empty;

	private System.String m_Name = "";

	private System.String m_Description = null;

	private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue,false);

        /// <summary>
        /// Is to create a new object
        /// </summary>
        /// <param name="Parent">The owner of this collection</param>
        /// <param name="ReadOnly">Was this object load as ReadOnly</param>      
protected internal AleaRole(DataCollectionBase<AleaRole> Parent,bool ReadOnly) : base(Parent, ReadOnly){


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
            OnAccess();
            return m_Name;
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

		// A role without an ID has no children to reload. Only collections that were already
		// loaded are refreshed.
		if (ID == Guid.Empty){
		      return;
		}
    
                   if (m_AleaRoleSettings != null)
                   {
                       m_AleaRoleSettings.ForceRefresh();
                   } 
    
                   if (m_RolePermissions != null)
                   {
                       m_RolePermissions.ForceRefresh();
                   } 
    
                   if (m_RoleAuthorizationObjects != null)
                   {
                       m_RoleAuthorizationObjects.ForceRefresh();
                   } 
        }

 		/// <summary>
		/// Make a name unique.
		/// </summary>
        protected override bool MakeNameUnique(){
		 return false;
        }
      	
        
      	    protected internal override void Clear(){
        		base.Clear();   

					m_IDProjectOrModel = System.Guid.Empty;

					m_Name = "";

					m_Description = null;

					// ChildOrder is reset to null rather than replaced, so the same DoubleValue
					// instance is kept.
					m_ChildOrder.SetNull();

			// Dropping the child collections makes the next access reload them from the database.
			m_AleaRoleSettings = null; 

			m_RolePermissions = null; 

			m_RoleAuthorizationObjects = null; 
							
			}

	/// <summary>
        /// Determines if this object supports lazy loading
        /// </summary>
        /// <returns>true, if this objects supports lazy loading</returns> 
        internal override bool SupportLazyLoading(){

            return false;
        }
       
        internal override void RefreshMember(DataRow dr){
	
		m_ID =DWConvertion.ToGuid(dr[MEMBER_ID].ToString());		
		
		m_IDProjectOrModel =DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());		
		
		m_Name =(System.String)dr[MEMBER_NAME];		
		
		// Description may be DBNull and then becomes null. Name has no such check and throws on
		// DBNull.
		if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)){
		m_Description =(System.String)dr[MEMBER_DESCRIPTION];		
		}else {
		m_Description = null;
		}
		
		if (!(dr[MEMBER_CHILDORDER] is System.DBNull)){
		m_ChildOrder.Value =Convert.ToDouble(dr[MEMBER_CHILDORDER]);
		}else {
		m_ChildOrder.SetNull();
		}
		
	}
	
	/// <summary>
        /// Overides the UpdateMember method to update all values for the specified datatable row.
        /// </summary>
        /// <param name="dt">The specified datatable</param>
        /// <param name="arr">The row values to fill</param>     
    protected override void UpdateMember(DataTable dt, ref object[] arr){
	
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		
		arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		
		arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		
		// A null Description is written as null, not DBNull.Value; only ChildOrder is converted to
		// DBNull explicitly.
		arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		
			// A null ChildOrder must be written as DBNull, so the column is stored as null and not
			// as a default number.
			if ( m_ChildOrder.Null){
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;	
			}else{
		arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}
		
	}
        
    protected override void UpdateMemberFinished()
    {
     }


	//all private members which are accessable over the lazy loading properties
		  
	private AleaRoleSettings m_AleaRoleSettings=null; 
		  
	private AleaRolePermissions m_RolePermissions=null; 
		  
	private AleaRoleAuthorizationObjects m_RoleAuthorizationObjects=null; 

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

   // Unloading reaches the child collections only when recursive is true. This role's own fields
   // are never freed here.
   if (recursive)
    {
        
        if (m_AleaRoleSettings != null)
        {
            m_AleaRoleSettings.UnloadLazyProperties(true);
        }

        if (m_RolePermissions != null)
        {
            m_RolePermissions.UnloadLazyProperties(true);
        }

        if (m_RoleAuthorizationObjects != null)
        {
            m_RoleAuthorizationObjects.UnloadLazyProperties(true);
        }

    }

}




         /// <summary>
        /// Is used for internal saving operations.
        /// </summary>
        /// <returns>true, if saving was successfull</returns>
        internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
        {
        // The role itself is saved first, then the children, so rows that point at the role
        // through IDRole are written after it. The first failure stops the sequence.
        if (IsValid)
            {
                if ((IsCheckedout) || (IsNew))
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            	
   if (m_RoleAuthorizationObjects != null)
        {
            if (!m_RoleAuthorizationObjects.UpdateChilds(recursive,throwException))
            {
                return false;
            }
        }

   // Settings are saved only in a recursive save. Authorization objects and permissions are saved
   // in every case.
   if (recursive)
        {
            if (m_AleaRoleSettings != null)
            {
                if (!m_AleaRoleSettings.UpdateChilds(recursive,throwException))
                {
                    return false;
                }
            }
        }

   if (m_RolePermissions != null)
        {
            if (!m_RolePermissions.UpdateChilds(recursive,throwException))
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
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
            }
        }


	/// <summary>
	/// The history object to get historic values from the past
	/// </summary>
	public AleaRoleHistories History{    
				get {
     
					AleaRoleHistories hist = this.Root().Factory.CreateAleaRoleHistories(this.Root() ,this);
					return hist;
				}
    }   
		/// <summary>
		/// Returns the AleaID
		/// </summary>

	public System.Guid AleaID{    
				get {
					return m_IDProjectOrModel;
				}
				  // Internal setter that skips CanChange and SetChanged, so this change is not
				  // marked for saving.
				  internal set {
						m_IDProjectOrModel = value;
										}			}
    
		/// <summary>
		/// Returns the reference object Alea
		/// </summary>
		/// <returns>The property object for the current objects reference</returns>
	public Alea Alea { 
				get { 
					if (m_IDProjectOrModel != System.Guid.Empty) {

						ITreeBase item = this.Root().Cache.GetObject(m_IDProjectOrModel);
						if (item is Alea) {
						return (Alea)item;
						} 

					Aleas refColl = this.Root().Factory.CreateAleas(null ,IsReadOnly);

					refColl.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return refColl[m_IDProjectOrModel];
					} 
// An empty project ID throws here, while the lock's store reference returns null in the same case.
throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "Alea" );
								
				}
			          set {
            if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

			if (CanChange(true)){
            if (value != null){
                 // The Alea must belong to the same root, so that a reference into a different
                 // repository is never stored.
                 if (Root() == value.Root()){
            m_IDProjectOrModel = value.Identification();
            }
            else {
          throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
            } else {
          throw new DWCoreEmptyArgumentException("Alea");
            }

				SetChanged();
				}
           }
   } 

		/// <summary>
		/// Returns the Name
		/// </summary>

	public System.String Name{    
				get {
     
					OnAccess();
			
					return m_Name;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Name = value;

					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the Description
		/// </summary>

	public System.String Description{    
				get {
     
					OnAccess();
			
					return m_Description;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_Description = value;

					SetChanged();					

					}
	
				}
				
    }   

		/// <summary>
		/// Returns the ChildOrder
		/// </summary>

	public DoubleValue ChildOrder{    
				get {
     
					OnAccess();
			
					return m_ChildOrder;
				}
				           set {
           
					if (this.Root().AllowSetterToRefreshMember) {OnAccess();}

					if (CanChange(true)){
					m_ChildOrder = value;

					SetChanged();					

					}
	
				}
				
    }   


        /// <summary>
		/// Returns the subobject AleaRoleSettings
		/// </summary>
		/// <returns>The subobject of type AleaRoleSettings</returns>
		public AleaRoleSettings AleaRoleSettings { 
				get { 

					// Loaded on first access and only for a role with an ID. For a new role, Init
					// is told not to load rows, because none exist yet.
					if (m_AleaRoleSettings == null && this.Identification() != Guid.Empty) {
						m_AleaRoleSettings = Root().Factory.CreateAleaRoleSettings( this ,IsReadOnly);
						m_AleaRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
					} 
					return m_AleaRoleSettings;
				}
       }



        /// <summary>
		/// Returns the subobject AleaRolePermissions
		/// </summary>
		/// <returns>The subobject of type AleaRolePermissions</returns>
		public AleaRolePermissions AleaRolePermissions { 
				get { 

					if (m_RolePermissions == null && this.Identification() != Guid.Empty) {
						m_RolePermissions = Root().Factory.CreateAleaRolePermissions( this ,IsReadOnly);
						m_RolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
					} 
					return m_RolePermissions;
				}
       }



        /// <summary>
		/// Returns the subobject AleaRoleAuthorizationObjects
		/// </summary>
		/// <returns>The subobject of type AleaRoleAuthorizationObjects</returns>
		public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects { 
				get { 

					if (m_RoleAuthorizationObjects == null && this.Identification() != Guid.Empty) {
						m_RoleAuthorizationObjects = Root().Factory.CreateAleaRoleAuthorizationObjects( this ,IsReadOnly);
						m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
					} 
					return m_RoleAuthorizationObjects;
				}
       }

    }
	
}

#pragma warning restore 1591
