/*
 * A typed collection of DatabaseProvider members built on DataCollectionBase. Members come from
 * data rows through CreateMember, or are created new through Add. Name lookups scan the loaded
 * members and ignore case. RummageTrashcan builds a separate read-only collection of trashed
 * members, filled from the TrashCan cache or from a refresh. Read paths call CheckTimeStamp and
 * then OnAccess before touching members, while Add calls only OnAccess.
 */
#pragma warning disable 1591
using System;
using System.Data;
namespace AlnoLix.Tree
{
    public class DatabaseProviders : DataCollectionBase<DatabaseProvider>
    {
        protected internal DatabaseProviders(DataObjectBase Parent, bool ReadOnly) :
                            base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns a new read-only collection flagged IsTrash that shares this collection's root
        /// and where clause. It is filled first from non-null TrashCan entries. Only when that
        /// yields nothing does it refresh from the store and copy the results back into TrashCan,
        /// so the next call can be served from the cache.
        /// </summary>
        public DatabaseProviders RummageTrashcan()
        {
			CheckTimeStamp();
			OnAccess();
			DatabaseProviders folderList = new DatabaseProviders(null, true);
           	folderList.IsTrash = true;
			folderList.Root(Root());
			folderList.WhereClause = WhereClause;

            foreach (var keyValuePair in TrashCan) {
                if ((keyValuePair.Value != null)) {
                    folderList.InnerDictionary.Add(keyValuePair.Value.Identification(), keyValuePair.Value);
                }

            }

			if ((folderList.Count == 0)) {
                try {
					folderList.Refresh(true);
                    foreach (DatabaseProvider f in folderList) {
                        // The indexer assignment overwrites an entry with the same key instead of
                        // throwing as Dictionary.Add would.
                        TrashCan[f.Identification()] = f;
                    }

                }
                catch (Exception ex) {
                    // A failed refresh is logged and not rethrown, so the caller simply sees the
                    // empty-result path below.
                    global::ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex, null);
                }

            }

			// An empty result is reported as null rather than as an empty collection, so callers
			// must check for null.
			if ((folderList.Count == 0)) {
				return null;
			}

			return folderList;
        }

        /// <summary>
        /// Hides the base indexer with a name lookup. A missing or null name gives null, unless the
        /// root's IndexerThrowsException is set, in which case it throws instead.
        /// </summary>
        public new DatabaseProvider this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                DatabaseProvider returnValue = Name(memberName);
                if (((returnValue == null) && Root().IndexerThrowsException)) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }

                return returnValue;
            }
        }

        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Linear scan that compares upper-cased names, so "sql" matches a member named "SQL".
        /// Members with a null Name are skipped, and with duplicate names the first one in
        /// enumeration order wins.
        /// </summary>
        private DatabaseProvider Name(string membername)
        {
            if ((membername == null)) {
                return null;
            }

            foreach (DatabaseProvider dataObj in this) {
                if (dataObj != null && dataObj.Name != null && dataObj.Name.ToUpper().Equals(membername.ToUpper())) {
                    return dataObj;
                }

            }

            return null;
        }

        public override string ObjectType()
        {
            return "DatabaseProvider";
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
		protected internal override DatabaseProvider CreateMember(DataRow dr)
		{
			// The ID column is parsed with the Guid string constructor, so a value that is not a
			// valid Guid throws FormatException here, outside the try block.
			Guid identification = new Guid(dr[IdentificationColumn()].ToString());
			DatabaseProvider member = Root().Factory.CreateDatabaseProvider(identification, this, IsReadOnly);
			// The row is applied only to a member that is not yet valid and not checked out, so
			// local edits on a checked-out member are not overwritten by stored data.
			if (((member != null)
						&& ((member.IsValid == false)
						&& (member.IsCheckedout == false)))) {
				member.Refresh(dr);
			}
                //init checkout state if any
                try {
                    // If StampStatus is missing or not convertible, or member is null, the
                    // exception is swallowed. In that case PostInitialize is skipped as well,
                    // because it sits after InitStatus in the same try.
                    AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    member.InitStatus(status, false);
                    member.PostInitialize();
                }
                catch (Exception) {
                }
			
			return member;
		}
		
		public DatabaseProvider Add()
        {
			return Add(Guid.NewGuid());
        }
		
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null if the
		/// factory produces no member. Otherwise it marks the member Inserted, initializes it and
		/// adds it to this collection.
		/// </summary>
		public DatabaseProvider Add(Guid id)
		{
			OnAccess();
			DatabaseProvider retValue = null;
			if ((IsReadOnly == false)) {
				DatabaseProvider member = Root().Factory.CreateDatabaseProvider(id, this, IsReadOnly);
				if ((member != null)) {
					member.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					member.PostInitialize();
					
					AddMemberToCollection(member);
					retValue = member;
				}

			}
			else {
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return retValue;
		}
    }
}
#pragma warning restore 1591
