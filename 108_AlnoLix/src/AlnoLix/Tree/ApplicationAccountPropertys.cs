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
    public class ApplicationAccountPropertys: DataCollectionBase<ApplicationAccountProperty> {

        #region collection
        /// <summary>
        /// Is used to create a new collection.
        /// </summary>
        /// <param name="Parent">The owner of this collection</param>
        /// <param name="ReadOnly">Is it loaded as readonly</param>
        protected internal ApplicationAccountPropertys(DataObjectBase Parent,bool ReadOnly) : base(Parent,ReadOnly) {
        }
        

	/// <summary>
	/// You can fetch all objects from the trashcan.
	/// </summary>
	/// <returns>A collection with all objects or null if there are no objects</returns>
	public ApplicationAccountPropertys RummageTrashcan(){
	// Checks the timestamp and access first, so a stale or unloaded collection is refreshed before
	// the trash is read.
	CheckTimeStamp();
	
        OnAccess();
		// The result is a detached, read-only collection flagged as trash. It shares this root and
		// this where clause, so it loads the deleted items of the same scope.
		ApplicationAccountPropertys coll = new ApplicationAccountPropertys (null ,true);
        coll.IsTrash = true;
		coll.Root(this.Root());
		coll.WhereClause = WhereClause;
	    
		foreach(KeyValuePair<System.Guid,ApplicationAccountProperty> item in this.TrashCan){
			if (item.Value != null){
			// Add throws on a duplicate key. The trash dictionary is keyed by ID, so each entry is
			// unique here.
			coll.InnerDictionary.Add(item.Value.Identification(), item.Value);
			}

		}
        
        			    
		    // If the in-memory trash is empty, deleted rows are loaded from the database. The
		    // trash is then filled with them so the next call skips this query.
		    if (coll.Count == 0){
				try {
                   coll.Refresh(true);

				   foreach(ApplicationAccountProperty item in coll){
					TrashCan[item.Identification()] = item;
				   }

                
                
                } catch (Exception e) {
                    // A load failure is logged, not rethrown, and the caller sees null as if the
                    // trash were empty.
                    global::ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
                   
            if (coll.Count == 0)
            {
                // Returns null rather than an empty collection, so callers must check for null.
                return null;
            }
            return coll;
            

		}

        #endregion

        /// <summary>
        /// Overide Of Indexer BY Name
        /// </summary>
        public ApplicationAccountProperty this[string memberName]{
		     get { 
                  CheckTimeStamp();
				    OnAccess();		  
                    // Looks the member up by name, ignoring case. A missing name gives null unless
                    // the root is set to throw.
                    ApplicationAccountProperty res= Name(memberName); 
                    if (res == null && Root().IndexerThrowsException)
                    {
                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                    }
					return res;
				  }
						                          
		}


        /// <summary>
        /// Contains Member item. Indexer ONLY for lazy loading collection
        /// </summary>
        /// <param name="name">The name of the member</param>
        /// <returns>The requested member or null, if the member does not exist</returns>
        public bool ContainsName(string name)
        {
          return (Name(name) != null);
        }

        private ApplicationAccountProperty Name(string membername){

			if (membername == null) {
				 return null;
				}
			
				
			foreach (ApplicationAccountProperty member in this) {
				// Both sides are upper-cased, so "abc" and "ABC" match. Members with a null Name
				// are skipped.
				if (member != null &&   member.Name  != null && member.Name.ToUpper().Equals(membername.ToUpper())) {
					return member;
				 }
			}
			
			return null;

		}

        /// <summary>
        /// Overide Of Indexer BY ENUM
        /// </summary>
        public ApplicationAccountProperty this[EApplicationAccountProperty enumKey]{
		     get { 
                    // Maps the enum value to its fixed Guid and then looks it up by ID.
                    Guid id = ApplicationAccountProperty.GetEnumID(enumKey);
					return this[id];
				  }
						                          
		}

        /// <summary>
        /// Returns the name of objectType
        /// </summary>
        /// <returns>the name of objectType</returns>
        public override string ObjectType()
        {
            return "ApplicationAccountProperty";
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
            return false;
        }

        protected internal override ApplicationAccountProperty CreateMember(DataRow dr){

		    // The ID column must hold a valid Guid string, or the Guid constructor throws.
		    System.Guid idLoad = new System.Guid (dr[this.IdentificationColumn()].ToString());  
           ApplicationAccountProperty member = Root().Factory.CreateApplicationAccountProperty(idLoad ,this ,IsReadOnly);
            if (member != null)
            {
                // Row data is applied only to an object that is not yet valid and not checked out,
                // so local edits in a cached instance are never overwritten.
                if (!member.IsValid)
                {
                    if (!member.IsCheckedout)
                    {
                        member.Refresh(dr);
                    }
                }
            }


        try{
                // Members of this collection always start in Normal status, because the collection
                // does not use checkout.
                EObjectStatus status = EObjectStatus.Normal;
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
        public ApplicationAccountProperty Add()
        {
            return Add(System.Guid.NewGuid());
        }
        
        /// <summary>
        /// This adds a new element to the collection.
        /// </summary>
        /// <param name="id">The id of the new element</param>
        /// <returns></returns>
        public ApplicationAccountProperty Add(System.Guid id)
        {
            OnAccess();
            ApplicationAccountProperty result=null;
            
            if (!this.IsReadOnly)
            {
                ApplicationAccountProperty member = Root().Factory.CreateApplicationAccountProperty(id ,this ,IsReadOnly);
                if (member != null)
                {
  
                    // A new member is marked Inserted before it is added, so the next save inserts
                    // it.
                    member.InitStatus(EObjectStatus.Inserted, true);
                    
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
