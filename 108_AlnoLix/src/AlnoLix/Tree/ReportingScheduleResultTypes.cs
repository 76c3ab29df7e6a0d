/*
 * Holds ReportingScheduleResultType objects keyed by Guid and adds lookups by case-insensitive
 * name and by enum value. New members are created through the root's factory, either with a fresh
 * Guid in Add or from a database row in CreateMember, and in both cases they are given a status
 * and post-initialised before use. RummageTrashcan returns deleted members by first using the
 * in-memory TrashCan and then, if that is empty, loading them from the database and storing them
 * back into TrashCan.
 */
using System;
using AlnoLix.ServerAPI.Database;
using System.Data;
using AlnoLix.Tools;
using System.Collections.Generic;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ReportingScheduleResultTypes : DataCollectionBase<ReportingScheduleResultType>
	{
        protected internal ReportingScheduleResultTypes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        /// <summary>
        /// The result is a separate read-only collection marked as trash that shares this
        /// collection's root and where clause, so a database refresh of it applies the same filter.
        /// Null entries in TrashCan are skipped, and members are keyed by their own Identification.
        /// </summary>
        public ReportingScheduleResultTypes RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            ReportingScheduleResultTypes tmp = new ReportingScheduleResultTypes(null, true);
            tmp.IsTrash = true;
            tmp.Root(this.Root());
            tmp.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ReportingScheduleResultType> kvp in TrashCan)
            {
                if (kvp.Value != null)
                {
                    tmp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }
            // Only an empty in-memory trash triggers the database read; the loaded members are
            // stored in TrashCan so a later call can find them without querying again.
            if (tmp.Count == 0)
            {
                try
                {
                    // nothing in the trashcan, refresh it from database
                    tmp.Refresh(true);
                    foreach (ReportingScheduleResultType current in tmp)
                    {
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (System.Exception tre)
                {
                    // A failure while loading is logged and swallowed, so the caller receives null
                    // instead of an exception.
                    ApplicationContext.Log.Error(GetType(), tre);
                }
            }
            // An empty result is reported as null rather than as an empty collection, so callers
            // must check for null.
            if (tmp.Count == 0)
            {
                return null;
            }
            return tmp;
        }

        /// <summary> 
        /// Gets a specific item by its member 'Name'.
        /// </summary>
		/// <param name="memberName">The value of the key that identifies the item to get..</param>
        public ReportingScheduleResultType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ReportingScheduleResultType tmp = Name(memberName);
                if (tmp == null)
                {
                    // A missing or null name returns null unless the root is set to make indexers
                    // throw, in which case MemberDoesNotExistOrIsNotAccessibleException is raised
                    // with the object type and the requested name.
                    if (Root().IndexerThrowsException)
                    {
                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                    }
                }
                return tmp;
            }
        }

		/// <summary> 
        /// Determines whether the collection contains the given object identified by its member 'Name'.
        /// </summary>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Linear search over the members that compares both names in upper case, so "daily"
        /// matches "Daily". The first match in enumeration order wins, and members with a null Name
        /// are skipped.
        /// </summary>
        private ReportingScheduleResultType Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (ReportingScheduleResultType cur in this)
            {
                if (
                    cur != null) 
                {
                    if (cur.Name != null)
                    {
                        if (cur.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                            return cur;
                        }
                    }
                }
            }
            return null;
        }
        





		/// <summary> 
        /// Gets a specific item identified by its enum key ReportingScheduleResultType.EReportingScheduleResultType.
        /// </summary>
		/// <param name="enumKey">The value of the enum key.</param>
        public ReportingScheduleResultType this[EReportingScheduleResultType enumKey]
        {
            get
            {
                // GetEnumID maps the enum value to its Guid, and the lookup then goes through the
                // base Guid indexer, so this path does not run the CheckTimeStamp and OnAccess
                // calls of the name indexer itself.
                Guid idEnum = ReportingScheduleResultType.GetEnumID(enumKey);
                return base[idEnum];
            }
        }

        public override string ObjectType()
        {
            return ReportingScheduleResultType.OBJECT_TYPE;
        }

        internal override string IdentificationColumn()
        {
            return ReportingScheduleResultType.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ReportingScheduleResultType.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Checkout is reported as disabled for members of this collection.
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return false;
        }

        protected internal override ReportingScheduleResultType CreateMember(DataRow dr)
        {
            // The ID is parsed from the identification column's text; text that is not a valid
            // Guid makes the Guid constructor throw FormatException.
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());

            ReportingScheduleResultType tmp = Root().Factory.CreateReportingScheduleResultType(ID, this, this.IsReadOnly);
            // The row is applied only when the factory's object is neither valid nor checked out,
            // so an instance that is already loaded or being edited keeps its current values.
            if ((tmp != null) && !tmp.IsValid && !tmp.IsCheckedout)
            {
                tmp.Refresh(dr);
            }

            // Set initalized for this member
            try
            {
                // Errors from InitStatus and PostInitialize are ignored; if the factory returned
                // null, the first call inside the try throws, that exception is ignored, and null
                // is returned.
                EObjectStatus status = EObjectStatus.Normal;
                tmp.InitStatus(status, false);
                tmp.PostInitialize();
                
            }
            catch (Exception)
            {
                // Ignore
            }
            return tmp;
        }
		
		/// <summary>
        /// Add a ReportingScheduleResultType object to the collection with a new ID. 
        /// </summary>
        /// <returns>The new added ReportingScheduleResultType object</returns>
		public ReportingScheduleResultType Add()
        {
            // Uses a fresh random Guid, so each call adds a new member under a new key.
            return Add(Guid.NewGuid());
        }

		/// <summary>
        /// Add a ReportingScheduleResultType object to the collection  
        /// </summary>
        /// <param name="id">The given ID of the object</param>
        /// <returns>The new added ReportingScheduleResultType object</returns>
        
        public ReportingScheduleResultType Add(Guid id)
        {
            this.OnAccess();
            ReportingScheduleResultType tmp = null;
            // A read-only collection throws CollectionIsReadOnlyException; if the factory returns
            // null, nothing is added and null is returned.
            if (!this.IsReadOnly)
            {
                ReportingScheduleResultType newMember = Root().Factory.CreateReportingScheduleResultType(id, this, this.IsReadOnly);
                if (newMember != null)
                {
				    // The member is marked Inserted so that a later save treats it as a new row,
				    // and it is post-initialised before it is put into the collection.
				    newMember.InitStatus(EObjectStatus.Inserted, true);

                    // Set initalized for this member
                    newMember.PostInitialize();

                    AddMemberToCollection(newMember);
                    tmp = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return tmp;
        }
	}
}
