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
    public class AleaUserPermissions: DataCollectionBase<AleaUserPermission> {

        #region collection
        /// <summary>
        /// Is used to create a new collection.
        /// </summary>
        /// <param name="Parent">The owner of this collection</param>
        /// <param name="ReadOnly">Is it loaded as readonly</param>
        protected internal AleaUserPermissions(DataObjectBase Parent,bool ReadOnly) : base(Parent,ReadOnly) {
        }
        
		/// <summary>
		/// You can fetch all objects from the trashcan.
		/// </summary>
		/// <returns>A collection with all objects or null if there are no objects</returns>
		public AleaUserPermissions RummageTrashcan(){
		// Same trash logic as the other collections. It loads from the database only when the
		// in-memory trash is empty, and returns null when nothing is found.
		CheckTimeStamp();
	
        OnAccess();
		AleaUserPermissions coll = new AleaUserPermissions (null ,true);
        coll.IsTrash = true;
		coll.Root(this.Root());
		coll.WhereClause = WhereClause;
	    
		foreach(KeyValuePair<System.Guid,AleaUserPermission> item in this.TrashCan){
			if (item.Value != null){
			coll.InnerDictionary.Add(item.Value.Identification(), item.Value);
			}

		}
        
        			    
		    if (coll.Count == 0){
				try {
                   // Refresh errors are logged and swallowed, so a failing query shows up to the
                   // caller as null.
                   coll.Refresh(true);

				   foreach(AleaUserPermission item in coll){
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
            return "ProjectOrModelUserPermission";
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

        protected internal override AleaUserPermission CreateMember(DataRow dr){

		    // The ID column must parse as a Guid, or the load throws.
		    System.Guid idLoad = new System.Guid (dr[this.IdentificationColumn()].ToString());  
           AleaUserPermission member = Root().Factory.CreateAleaUserPermission(idLoad ,this ,IsReadOnly);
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
                // The status comes from the StampStatus column. If the column is missing or
                // DBNull, the catch below skips both InitStatus and PostInitialize, and the member
                // is still returned.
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
        public AleaUserPermission Add()
        {
            return Add(System.Guid.NewGuid());
        }
        
        /// <summary>
        /// This adds a new element to the collection.
        /// </summary>
        /// <param name="id">The id of the new element</param>
        /// <returns></returns>
        public AleaUserPermission Add(System.Guid id)
        {
            OnAccess();
            AleaUserPermission result=null;
            
            if (!this.IsReadOnly)
            {
                AleaUserPermission member = Root().Factory.CreateAleaUserPermission(id ,this ,IsReadOnly);
                if (member != null)
                {
  
                    member.InitStatus(EObjectStatus.Inserted, true);
                    
                    // The parent link is set only when the collection hangs below an Alea.
                    // Otherwise the new permission has no owner yet.
                    if (this.ParentObject is Alea)
                        {
                        member.Alea = (Alea)this.ParentObject; 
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
