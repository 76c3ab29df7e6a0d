using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Simple collection of ModelReplicationItems
    /// </summary>
    public class ModelReplicationItems : DataCollectionBase<ModelReplicationItem>
    {
        /// <summary>
        /// Creates a collection of ModelReplicationItem, only utilized by the factory when creating a valid object
        /// based on the current state of the database
        /// </summary>
        protected internal ModelReplicationItems(DataObjectBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Returns all members in the trashcan for this collection
        /// </summary>
        /// <returns>A refreshed changeabled collection of ModelReplicationItem objects, null if nothing exist in the trashcan</returns>
        public ModelReplicationItems RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // Built read-only with no parent, and marked IsTrash so a refresh looks for trash
            // candidates rather than live rows.
            ModelReplicationItems fresh = new ModelReplicationItems(null, true);
            //temporary mark this collection as a trash refresh collection, since you cannot ask for a logon 
            //trash collection in SQL I have to create a collection with all possible trash candidates
            fresh.IsTrash = true;

            fresh.Root(Root());
            fresh.WhereClause = WhereClause;
            // Entries already in the trash can are reused first, and null entries are skipped.
            foreach (KeyValuePair<Guid,ModelReplicationItem> o in TrashCan)
            {
                if (o.Value != null)
                    fresh.InnerDictionary.Add(o.Value.Identification(), o.Value); 
            }                

            // The database is asked only when the trash can is empty, and what it returns is
            // cached back into TrashCan.
            if (fresh.Count == 0)
            {
                try
                {
                    fresh.Refresh(true);
                    foreach (ModelReplicationItem o in fresh)
                        TrashCan[o.Identification()] =  o;
                }
                catch (Exception e)
                {
                    // A failed refresh is only logged, so the caller then gets null, as for an
                    // empty trash can.
                    ApplicationContext.Log.Error(GetType(), e, null);
                }
            }
            if (fresh.Count == 0)
                return null;

            return fresh;
        }

        #region Indexers
        /// <summary>
        /// Returns the first occourance of a ModelReplicationItem with the specified name 
        /// indexer, unchecked version (Not type safe)
        /// </summary>
        public ModelReplicationItem this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ModelReplicationItem retval = this.Name(memberName);

                // A missing name gives null, or an exception only when the root's
                // IndexerThrowsException is set.
                if (retval == null)
                    if (Root().IndexerThrowsException)
                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
               
                return retval;
            }
        }

        /// <summary>
        /// Returns true if a ModelReplicationItem with the specified name is present in the collection
        /// </summary>
        /// <param name="name">ModelReplicationItem Name</param>
        /// <returns>True if ModelReplicationItem with specified name exists</returns>
        public Boolean ContainsName(string name)
        {
            if (this.Name(name) == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns the first occourance of ModelReplicationItem with specified name
        /// </summary>
        private ModelReplicationItem Name(string membername)
        {
            // Names are compared without regard to case and the first match wins, so duplicate
            // names hide each other.
            if (membername == null)
                return null;
            foreach (ModelReplicationItem o in this)
                if (o != null)
                    if (o.Name != null)
                        if (o.Name.ToUpper().Equals(membername.ToUpper()))
                            return o;
            return null;
        }
        #endregion Indexers
        internal override string IdentificationColumn()
        {
            return "ID";
        }

        /// <summary>
        /// Determines whether or not this object type is member of the SSO trees
        /// </summary>
        /// <returns>True if this object type is member of the SSO trees</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Determines whether or not this object type is inherited
        /// </summary>
        /// <returns>True if this object type is inherited</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns the object type in string format
        /// </summary>
        public override string ObjectType()
        {
            return "ModelReplicationItem";
        }

        /// <summary>
        /// Determines whether or not this object type may be checked out. Implementation
        /// only needed for inherited object types
        /// </summary>
        /// <returns>True if this object type may be checked out</returns>
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// Returns the parent DataObject (always call through the root)
        /// </summary>
        internal ModelReplication Parent
        {
            get
            {
                return (ModelReplication)ParentObject;
            }
        }

        #region ObjectCreation, OTS Handling

        /// <summary>
        /// Creates a ModelReplicationItem from the current position of the DataReader, only intended
        /// to be used when refreshing collections.
        /// </summary>
        protected internal override ModelReplicationItem CreateMember(DataRow dr)
        {
            // The ID column must hold a valid GUID string; anything else throws here before the
            // object is created.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ModelReplicationItem o = this.Root().Factory.CreateModelReplicationItem(id, this, IsReadOnly);
            if (o != null)
            {
                // An object already valid or checked out keeps its state; only the others are
                // reloaded from the row.
                if (!(o.IsValid || o.IsCheckedout))
                    o.Refresh(dr);
            }
            // A missing or unreadable StampStatus column is ignored, which also skips
            // PostInitialize for that object.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                o.InitStatus(status, false);
                o.PostInitialize();
            }
            catch (Exception) { };    // Intentially supresses exceptions
            return o;
        }

        #endregion
        /// <summary>
        /// Adds a new ModelReplicationItem to the collection, The unique Identification is
        /// generated automatically. Exceptions may be by thrown for functions relying on
        /// name being unique.
        /// </summary>
        /// <returns>Newly created object</returns>
        public ModelReplicationItem Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Adds a ModelReplicationItem to the collection and assigns the specified unique id. This function
        /// should only be utilized by the system when it is absolutely necesarry.
        /// </summary>
        /// <param name="id">No validation is made that this is in fact a unique id</param>
        /// <returns>Newly created object</returns>
        public ModelReplicationItem Add(Guid id)
        {
            OnAccess();
            ModelReplicationItem member = null;
            // A read-only collection throws instead of adding, while a failed factory call returns
            // null.
            if (!IsReadOnly)
            {
                ModelReplicationItem o = this.Root().Factory.CreateModelReplicationItem(id, this, IsReadOnly);
                if (o != null)
                {
                    o.InitStatus(EObjectStatus.Inserted, true);

                    // The foreign key is set before PostInitialize and before the item enters the
                    // collection.
                    o.IDModelReplication = this.ParentObject.Identification();

                    o.PostInitialize();
                    AddMemberToCollection(o);
                    member = o;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());
            return member;
        }
    }
}
