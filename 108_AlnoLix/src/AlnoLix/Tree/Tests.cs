using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of Test objects. Lookup by name ignores case, and deleted members are held in the
	/// trash can.
	/// </summary>
	public class Tests : DataCollectionBase<Test>
	{
		protected internal Tests(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {
		}
        #region RummageTrashcan
        /// <summary>
        /// Return a collection of objects that are deleted this session.
        /// </summary>
        /// <remarks>If the collection doesnt exist in the trash catch, the first
        /// object will be lazy loaded from the server.</remarks>
        /// <returns>The collection of deleted object.  Null if none exist.
        /// </returns>
        public AlnoLix.Tree.Tests RummageTrashcan()
        {
            // The timestamp is checked and access is confirmed before the trash can is read.
            this.CheckTimeStamp();
            //check that the object is accessible
            this.OnAccess();

            // The temporary collection is read-only and has no parent. It is attached to this root
            // and takes this collection's where clause, so a server refresh brings back deleted
            // rows under the same filter.
            AlnoLix.Tree.Tests tmp = new Tests(null, true);
            tmp.IsTrash = true;
            tmp.Root(this.Root());
            tmp.WhereClause = WhereClause;

            //pull existing trash objects into temp collection
            foreach (System.Collections.Generic.KeyValuePair<Guid, AlnoLix.Tree.Test> kvp in TrashCan)
            {
                // Null slots are skipped. A duplicate Identification from Add would throw, but the
                // trash can is keyed by that same guid.
                if (kvp.Value != null)
                    tmp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }

            //eager load
            //if object doesnt exist, fetch the collection from the server
            //filling the trash catch
            if (tmp.Count == 0)
            {
                // The server is asked only when the trash can held nothing for this session.
                try
                {
                    // Items fetched from the server are copied into the trash can, so the next
                    // call does not go to the server again.
                    tmp.Refresh(true);
                    //pull all created members into the trashcatch
                    foreach (AlnoLix.Tree.Test obj in tmp)
                        TrashCan[obj.Identification()] = obj;
                }
                catch (Exception exc)
                {
                    // A failed fetch is logged and swallowed, and the caller gets null as if
                    // nothing had been deleted.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), exc);
                }
            }

            //if cachetype doesnt exist --doesnt matter.
            if (tmp.Count == 0)
                return null;

            // Never returns an empty collection; the result is either null or holds at least one
            // item.
            return tmp;
        }
        #endregion

        #region this[object]
        /// <summary>
        /// Provides indexer into current collection.
        /// </summary>
        /// <param name="memberName">exact member name of object to retrieve.</param>
        /// <remarks>
        /// If the indexed object is not retrieved it will continue to attempt to search 
        /// datastore for placeholder object that have to be lazy loaded before returning.
        /// For this reason the calling client needs to be prepared to handle exceptions 
        /// thrown by the underlying architecture during remote calls.
        /// </remarks>
        public AlnoLix.Tree.Test this[string memberName]
        {
            // Returns null for a missing name unless the root sets IndexerThrowsException.
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                AlnoLix.Tree.Test tmp = Name(memberName);
                if (tmp == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return tmp;
            }
        }
        #endregion

        /// <summary>
        /// Determine if the collection contains object with given member name
        /// </summary>
        /// <param name="name">name of member to find</param>
        /// <returns>true if an object matches the Name member, otherwise false</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// A linear scan that ignores case by upper-casing both sides. A null name, or members
        /// whose Name is null, never match. The first match wins.
        /// </summary>
        private AlnoLix.Tree.Test Name(string membername)
        {
            if (membername != null)
            {
                foreach (AlnoLix.Tree.Test obj in this)
                {
                    if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }


        public override string ObjectType()
        {
            return "Test";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }


        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }


        /// <summary>
        /// Processes the data row creating new Test, populating via Refresh
        /// </summary>
        /// <param name="dr">Data row describing tree object.</param>
        protected internal override Test CreateMember(DataRow dr)
        {
            // A missing or malformed ID column throws here, before the factory is called.
            Guid newid = new Guid(dr[IdentificationColumn()].ToString());
            Test tmp = this.Root().Factory.
					CreateTest(newid, this, IsReadOnly);
			// The row is applied only to a fresh object. One that is already valid or checked out
			// keeps its state, so local edits are not overwritten.
			if (tmp != null && !tmp.IsValid && !tmp.IsCheckedout)
			{
                tmp.Refresh(dr);	
			}
			
			// A missing or non-numeric StampStatus column is ignored without notice, and
			// PostInitialize is skipped too.
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				tmp.InitStatus(status, false);
				tmp.PostInitialize();
			}
			catch
			{}
			return tmp;
		}

		/// <summary>
		/// Creates a member with a new random guid.
		/// </summary>
		public AlnoLix.Tree.Test Add()
		{
			return Add(Guid.NewGuid());
		}

		public AlnoLix.Tree.Test Add(System.Guid id)
		{
			this.OnAccess();
            AlnoLix.Tree.Test tmp = null;
            // Adding to a read-only collection throws. A factory that returns null gives back null
            // without adding anything.
            if (!this.IsReadOnly)
            {
                //construct new object
                Tests col = this;

				AlnoLix.Tree.Test obj = this.Root().Factory.
					CreateTest(id, col, IsReadOnly);
                if (obj != null)
                {
                    //set as new if initialization was successful,
                    //we are going to skip the postinitialization, since 
                    //the object itself is new.
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    //call virtual member for postinitialize
                    obj.PostInitialize();

                    AddMemberToCollection(obj);
                    tmp = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return tmp;
		}		
	}
}
