#pragma warning disable 1591

using System;

using AlnoLix.Tree;

using AlnoLix.Tools;

using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.Tree {
	/// <summary>
    /// 
    /// </summary>
    public class AleaRolePermissions: DataCollectionBase<AleaRolePermission> {

        #region collection
        /// <summary>
        /// Is used to create a new collection.
        /// </summary>
        /// <param name="Parent">The owner of this collection</param>
        /// <param name="ReadOnly">Is it loaded as readonly</param>
        protected internal AleaRolePermissions(DataObjectBase Parent,bool ReadOnly) : base(Parent,ReadOnly) {
        }
        
		/// <summary>
		/// You can fetch all objects from the trashcan.
		/// </summary>
		/// <returns>A collection with all objects or null if there are no objects</returns>
		public AleaRolePermissions RummageTrashcan(){
		// Same trash logic as the other collections. It returns null when neither the memory nor
		// the database yields any deleted items.
		CheckTimeStamp();
	
        OnAccess();
		AleaRolePermissions coll = new AleaRolePermissions (null ,true);
        coll.IsTrash = true;
		coll.Root(this.Root());
		coll.WhereClause = WhereClause;
	    
		foreach(KeyValuePair<System.Guid,AleaRolePermission> item in this.TrashCan){
			if (item.Value != null){
			coll.InnerDictionary.Add(item.Value.Identification(), item.Value);
			}

		}
        
        			    
		    if (coll.Count == 0){
				try {
                   // Errors here are logged only, and an empty result becomes null.
                   coll.Refresh(true);

				   foreach(AleaRolePermission item in coll){
					TrashCan[item.Identification()] = item;
				   }

                
                
                } catch (Exception e) {
                    global::ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
                   
            if (coll.Count == 0)
            {
                return null;
            }
            return coll;
            

		}

        #endregion

        /// <summary>
        /// Returns the name of objectType
        /// </summary>
        /// <returns>the name of objectType</returns>
        public override string ObjectType()
        {
            return "ProjectOrModelRolePermission";
        }
        
        /// <summary>
        /// Returns the name of Identification column
        /// </summary>
        /// <returns>the name of unique identification column</returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        
        /// <summary>
        /// Determines if its an SSO object
        /// </summary>
        /// <returns>true, if its a ssoObject</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Get if checkout is enabled
        /// </summary>
        /// <returns></returns>
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        protected internal override AleaRolePermission CreateMember(DataRow dr){

		    // A non-Guid value in the ID column throws before any member is created.
		    System.Guid idLoad = new System.Guid (dr[this.IdentificationColumn()].ToString());  
           AleaRolePermission member = Root().Factory.CreateAleaRolePermission(idLoad ,this ,IsReadOnly);
            if (member != null)
            {
                if (!member.IsValid)
                {
                    if (!member.IsCheckedout)
                    {
                        member.Refresh(dr);
                    }
                }
            }


        try{
                // A missing or DBNull StampStatus makes the cast throw. The catch then skips
                // status setup, and the member is returned without it.
                EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
               member.InitStatus(status,false);
               member.PostInitialize();
		}catch(Exception){
             }
	    return member;

		}

        #region collectionmethods
        /// <summary>
        /// This adds a new element to the collection.
        /// </summary>
        /// <returns></returns>
        public AleaRolePermission Add()
        {
            return Add(System.Guid.NewGuid());
        }
        
        /// <summary>
        /// This adds a new element to the collection.
        /// </summary>
        /// <param name="id">The id of the new element</param>
        /// <returns></returns>
        public AleaRolePermission Add(System.Guid id)
        {
            OnAccess();
            AleaRolePermission result=null;
            
            if (!this.IsReadOnly)
            {
                AleaRolePermission member = Root().Factory.CreateAleaRolePermission(id ,this ,IsReadOnly);
                if (member != null)
                {
  
                    member.InitStatus(EObjectStatus.Inserted, true);
                    
                    // Links the new permission to its role only when the collection's parent is an
                    // AleaRole.
                    if (this.ParentObject is AleaRole)
                        {
                        member.AleaRole = (AleaRole)this.ParentObject; 
                        }
                    member.PostInitialize();
                    this.AddMemberToCollection(member);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return result;
        }

       #endregion
    }
}

#pragma warning restore 1591
