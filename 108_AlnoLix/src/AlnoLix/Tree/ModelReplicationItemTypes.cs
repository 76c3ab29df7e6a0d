using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of ModelReplicationItemType objects; members are built from data rows through the
    /// root's factory, and name lookups ignore case.
    /// </summary>
    public class ModelReplicationItemTypes : DataCollectionBase<ModelReplicationItemType>
    {
        protected internal ModelReplicationItemTypes( DataObjectBase Parent, bool ReadOnly ) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns a read-only collection of deleted items, or null when there are none, whether
        /// none were found or retrieval failed.
        /// </summary>
        public ModelReplicationItemTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The result has no parent and is read-only, so trash items cannot be added to it
            // through Add.
            ModelReplicationItemTypes res = new ModelReplicationItemTypes(null, true);

            res.IsTrash = true;
            res.Root(Root());
            res.WhereClause = WhereClause;												// Cache the where-clause that applied when the trashcan was filled

            // Renew the otherwise volatile dictionary from the "persistent" trashcan before
            // trying to retrieve new trash.  This maintains a reference to the objects in the
            // trash at all times and ensures that they will be available at least within the 
            // current process.
            foreach ( KeyValuePair<Guid, ModelReplicationItemType> objpair in this.TrashCan )
            {
                if ( objpair.Value != null )
                {
                    // Add throws on a duplicate key, so this relies on the trashcan holding each
                    // identification only once.
                    res.InnerDictionary.Add(objpair.Value.Identification(), objpair.Value);
                }
            }

            // don't try to retrieve trash from the server multiple times per session, 
            // because the result set is always going to be empty.
            if ( res.Count == 0 )
            {
                // A failed retrieval is logged and swallowed, so the caller sees it the same way
                // as an empty trashcan and gets null.
                try
                {
                    res.Refresh(true);
                    foreach ( ModelReplicationItemType item in res )
                    {
                        // Keeping each retrieved item in TrashCan means a later call finds it
                        // there and skips the server query.
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch ( Exception ex )
                {
                    ApplicationContext.Log.Error( GetType(), ex, null );
                }
            }

            if ( res.Count == 0 )
            {
                return null;
            }
            else
            {
                return res;
            }

        }

        /// <summary>
        /// Returns the first object whose Name property's value equals <paramref name="memberName" />, ignoring case.
        /// </summary>
        /// <param name="memberName">the name to search for</param>    
        /// <returns>query result <see cref="ModelReplicationItemType">ModelReplicationItemTypes</see>.</returns>
        public ModelReplicationItemType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();

                ModelReplicationItemType obj;
                obj = Name(memberName);

                // Whether a missing name yields null or an exception depends on the root's
                // IndexerThrowsException setting.
                if ( obj == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return obj;
            }
        }

        /// <summary>
        /// Returns whether the collection holds an object whose Name property's value equals <paramref name="name" />, ignoring case.
        /// </summary>
        /// <param name="name">the Name to search for</param>    
        public bool ContainsName(string name)
        {
            return !(Name(name) == null);
        }

        private ModelReplicationItemType Name(string membername)
        {
            // A null name never matches, even an object whose Name is null.
            if ( membername == null )
            {
                return null;
            }
            foreach ( ModelReplicationItemType obj in this )
            {
                // Both sides are upper-cased, so for example "Abc" and "aBC" match; the first
                // match in enumeration order wins when names repeat.
                if ( obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()) )
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the object of this collection identified by its <paramref name="enumKey" />.
        /// </summary>
        /// <param name="enumKey">the enum value for the requested object</param>
        public ModelReplicationItemType this[EModelReplicationItemType enumKey]
        {
            get
            {
                // The enum key is mapped to a fixed Guid and looked up by ID, not by name.
                Guid id = ModelReplicationItemType.GetEnumID(enumKey);
                return base[id];
            }
        }

        /// <summary>
        /// Object name of the collection as used in Metadata
        /// </summary>       
        public override String ObjectType()
        {
            return "ModelReplicationItemType";
        }

        internal override String IdentificationColumn()
        {
            return "ID";
        }

        internal override Boolean IsSsoMember()
        {
            return false;
        }

        internal override Boolean MultipleParentType()
        {
            return true;
        }

        internal override Boolean CheckoutEnabled()
        {
            return false;
        }

        protected internal override ModelReplicationItemType CreateMember(DataRow dr)
        {
            Guid objID = new Guid(dr[IdentificationColumn()].ToString());
            ModelReplicationItemType obj = Root().Factory.CreateModelReplicationItemType(objID, this, IsReadOnly);
            // Only objects not yet loaded and not checked out take the row's values; a cached or
            // checked-out instance keeps its current state.
            if ( obj != null && !obj.IsValid && !obj.IsCheckedout )
            {
                obj.Refresh(dr);
            }
            // Status initialization errors are ignored, so a member is returned even if InitStatus
            // or PostInitialize fails.
            try
            {
                EObjectStatus status = EObjectStatus.Normal;

                obj.InitStatus(status, false);
                obj.PostInitialize();
            }
            catch ( Exception )
            {
            }

            return obj;
        }

        /// <summary>
        /// Adds a new ModelReplicationItemType with a new Guid to the collection and returns it. Initializes the status depending on the root object's status. Throws if the collection is read-only.
        /// </summary>
        public ModelReplicationItemType Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Adds a new ModelReplicationItemType with <paramref name="id"/> to the collection and returns it. Initializes the status depending on the root object's status. Throws if the collection is read-only.
        /// </summary>
        public ModelReplicationItemType Add(Guid id)
        {
            OnAccess();
            ModelReplicationItemType obj = null;
            // Adding to a read-only collection throws rather than returning null; null is returned
            // only when the factory gives no object.
            if ( !IsReadOnly )
            {
                // do not lazy load childs and don't touch timestamp
                // this is a new and empty object and the timestamp is initialized later
                // Factory is used directly because the autoload mechanism should not be triggered
                ModelReplicationItemType newObj = Root().Factory.CreateModelReplicationItemType(id, this, IsReadOnly);
                if ( newObj != null )
                {
                    // New members start as Inserted, so a later save writes them as new rows.
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    newObj.PostInitialize();
                    AddMemberToCollection(newObj);
                    obj = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }
    }
}
