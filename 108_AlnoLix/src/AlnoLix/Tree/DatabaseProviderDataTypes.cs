using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Web.Services;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;
using AlnoLix.Tree;
namespace AlnoLix.Tree

{
	/// <summary>
    /// DatabaseProviderDataTypes
	///  represents a list of: 
  	/// DatabaseProviderDataType
    /// </summary>
    public class DatabaseProviderDataTypes : DataCollectionBase<DatabaseProviderDataType>
	{
		#region Constructors and Destructor

        /// <summary>
        /// The parent becomes ParentObject; Add and the Parent property read it, so a collection
        /// built with a null parent cannot be used with them.
        /// </summary>
        protected internal DatabaseProviderDataTypes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
		{	    
		}

		#endregion // Constructors and Destructor
		
		#region IDatabaseCollection

		/// <summary>
        /// Creates a collection of deleted DatabaseProviderDataType objects. 
		/// Beware: this method will actually fetch all deleted objects from the database.
        /// </summary>
        public DatabaseProviderDataTypes RummageTrashcan()
        {
			CheckTimeStamp();
			OnAccess();
			
			// The trash list has no parent and is read-only, so Add on it always throws
			// CollectionIsReadOnlyException.
			DatabaseProviderDataTypes trash = new 
                DatabaseProviderDataTypes(null,true);
            trash.IsTrash =true;
            trash.Root(Root());
			// Copying the where clause makes the trash refresh cover the same rows this collection
			// covers.
			trash.WhereClause = WhereClause; 
			
            // From the temporary worktable, only use valid objects and AddMemberToCollection them
            foreach (KeyValuePair<Guid, DatabaseProviderDataType>  kvp in TrashCan)
            {
                // Null entries in TrashCan are skipped; adding the rest by Identification throws
                // if one key is seen twice.
                if (kvp.Value != null)
                    trash.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }
                
            // if not, fill the collection with data
            if (trash.Count == 0)
            {
                // A failed load is logged and not rethrown, so the caller sees it the same way as
                // an empty trash.
                try
                {
                    trash.Refresh(true);
                    foreach (DatabaseProviderDataType n in trash)
                    {
                        // Loaded members are cached in TrashCan, so later calls are served from
                        // the cache and not from the database.
                        TrashCan[n.Identification()] = n;
                    }
                }
                catch (Exception exc)
                {
					ApplicationContext.Log.Error(GetType(), exc, null);
                }
            }
            
            // Callers get null, not an empty collection, when nothing is deleted, and must check
            // for it.
            if (trash.Count == 0)
                return null;
            
			return trash;
		}

		#endregion // IDatabaseCollection

		#region Indexers

        /// <summary>
        /// By-member-name-indexer, this indexer can be used for custom attributes only
        /// </summary>
        public DatabaseProviderDataType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                DatabaseProviderDataType ret = Name(memberName);

                // Whether a missing name gives null or throws depends on the root setting, so
                // callers must handle both.
                if (ret == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns true if there is an object having the given key attribute
        /// </summary>
        public bool ContainsName(string name)
        {
            return !(Name(name) == null);
        }


		private DatabaseProviderDataType Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			// check all objects that are currently in the collection
			foreach(DatabaseProviderDataType o in this)
			{
				// Names are compared after ToUpper, so "int" and "INT" match; the first match in
				// enumeration order wins, and members with a null name are never found.
				if (o != null && o.Name != null && o.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return o;
				}
			}
            return null;
		}
		#endregion // Indexers
	
		#region Other

        /// <summary>
        /// What type of data object we store here
        /// </summary>
        public override String ObjectType()
        {
            return "DatabaseProviderDataType";
        }

		/// <summary>
		/// Returns the id of the identification column: "ID"
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// Returns if all members of this type are sso members, e.g. managed 
		/// and stored in the sso column instead of being regular records in a table
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Wheter the members of this collection may occur as member of different parent type collections
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Wheter the members of this collection may be checked out
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

        /// <summary>
        /// Returns the parent object of this collection
        /// </summary>
        internal DatabaseProvider Parent
        {
            get
            {
                return(DatabaseProvider) ParentObject;
            }
        }
		
		/// <summary>
		/// Creates a new object which is filled with the given source row
		/// </summary>
        protected internal override DatabaseProviderDataType CreateMember(DataRow dr)
		{
            Guid _id = new Guid(dr[IdentificationColumn()].ToString());
			DatabaseProviderDataType m =
                Root().Factory.CreateDatabaseProviderDataType(_id, this, IsReadOnly);			
			// Members that are already valid or checked out keep their in-memory state and are not
			// overwritten by the row.
			if (m != null && !m.IsValid && !m.IsCheckedout)
			{
				m.Refresh(dr);
			}
			// A missing or non-numeric StampStatus is swallowed, which leaves the member without
			// its status and PostInitialize call.
			try
			{
				EObjectStatus stat =
                    (EObjectStatus) System.Convert.ToInt32(dr["StampStatus"]);
				m.InitStatus(stat,false);
				m.PostInitialize();
			}catch(Exception){}
			return m;
		}

        // shortcut for creating and directly appending a new member to the collection
        public DatabaseProviderDataType Add()
        {
            return Add(Guid.NewGuid());
        }
        // for inherited members
        public DatabaseProviderDataType Add(Guid id)
        {
			OnAccess();
			
			DatabaseProviderDataType ret = null;
			
            
			// The read-only check comes first, so a read-only collection throws before the factory
			// is ever called.
			if (!IsReadOnly)
			{
                DatabaseProviderDataType tmp =
                    Root().Factory.CreateDatabaseProviderDataType(id,this, IsReadOnly);
				// If the factory returns null, nothing is added and Add returns null instead of
				// throwing.
				if (tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted,true);
                    // The new member points back to its provider by id; this needs ParentObject to
                    // be set.
                    tmp.IDDatabaseProvider = this.ParentObject.Identification();
					tmp.PostInitialize();

					AddMemberToCollection(tmp);
					ret = tmp;
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(ObjectType());
			}
			return ret;
        }

		#endregion // Other
	}
}
