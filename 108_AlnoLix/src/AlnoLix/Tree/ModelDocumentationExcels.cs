/*
 * Holds the ModelDocumentationExcel items of one model and adds name lookup, trash recovery and
 * item creation on top of DataCollectionBase. CreateMember builds each item from a DataRow through
 * the root's factory. Add creates an inserted item tied to the parent model's ID. RummageTrashcan
 * returns the items in the local TrashCan or, when that is empty, the items a trash-mode refresh
 * finds, as a separate read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for ModelDocumentationExcel.
    /// </summary>
    public class ModelDocumentationExcels : DataCollectionBase<ModelDocumentationExcel>
    {

        protected internal ModelDocumentationExcels(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Handles the item (including childs) in the TrashCan and tries to retrieve them.
        /// </summary>
        /// <returns>Returns this collection packaging items that were found in the TrashCan. Return is <c>null</c> if none were found.</returns>
        public ModelDocumentationExcels RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result is a separate read-only collection with no parent; it shares this
            // collection's root and where clause and is marked as trash.
            ModelDocumentationExcels collection = new ModelDocumentationExcels(null, true);
            collection.IsTrash = true;
            collection.Root(this.Root());
            collection.WhereClause = this.WhereClause;
            foreach (KeyValuePair<Guid, ModelDocumentationExcel> keyval in this.TrashCan)
            {
                if (keyval.Value != null)
                {
                    collection.InnerDictionary.Add(keyval.Value.Identification(), keyval.Value);
                }
            }
            // The server is queried only when the local TrashCan held no items, and any failure is
            // logged and treated as finding nothing.
            if (collection.Count == 0)
            {
                // Try to locate them on the server
                try
                {
                    collection.Refresh(true);
                    // Found items are copied into this collection's TrashCan, so the next call
                    // finds them locally.
                    foreach (ModelDocumentationExcel item in collection)
                    {
                        // Update our own trashcan, so others do not have to discover it becoming empty
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception x)
                {
                    ApplicationContext.Log.Error(this.GetType(), x);
                }
            }
            // Return the result
            if (collection.Count == 0)
            {
                // An empty result is reported as null, never as an empty collection.
                return null;
            }
            else
            {
                return collection;
            }
        }

        /// <summary>
        /// Returns the member that have the name indicated
        /// </summary>
        public ModelDocumentationExcel this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ModelDocumentationExcel item = Name(memberName);
                // A name that is not found gives null, unless the root asks indexers to throw;
                // then MemberDoesNotExistOrIsNotAccessibleException is raised.
                if (item == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return item;
            }
        }

        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        private ModelDocumentationExcel Name(string membername)
        {
            // Compares upper-cased names, so the lookup ignores case. A null argument or a null
            // item name never matches, and when names repeat the first item in enumeration order
            // wins.
            if (membername == null)
            {
                return null;
            }
            foreach (ModelDocumentationExcel item in this)
            {
                if (item != null)
                {
                    if (item.Name != null)
                    {
                        if (item.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        #region Base methods

        /// <summary>
        /// Returns the object as string
        /// </summary>
        public override string ObjectType()
        {
            return "ModelDocumentationExcel";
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
        #endregion

        internal Model Parent
        {
            get
            {
                // A direct cast, so an owner that is not a Model throws InvalidCastException,
                // while a null ParentObject gives null.
                return (Model)this.ParentObject;
            }
        }

        /// <summary>
        /// Creates all members in the collection, invoked by the initialization process
        /// </summary>
        protected internal override ModelDocumentationExcel CreateMember(DataRow dr)
        {
            // new Guid throws FormatException when the key column does not hold a Guid string.
            Guid memberId = new Guid(dr[this.IdentificationColumn()].ToString());
            ModelDocumentationExcel newObject = this.Root().Factory.CreateModelDocumentationExcel(memberId, this, IsReadOnly);

            // Row data is applied only to an item that is neither valid nor checked out, so an
            // item already loaded or checked out keeps its current values.
            if (newObject != null && !newObject.IsValid && !newObject.IsCheckedout)
            {
                newObject.Refresh(dr);
            }
            try
            {
                // A missing or unreadable StampStatus column, or a failure in InitStatus or
                // PostInitialize, is swallowed, and the item is still returned.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                newObject.InitStatus(status, false);
                newObject.PostInitialize();
            }
            catch (Exception)
            {
                // no status indicator found
            }
            return newObject;
        }

        public ModelDocumentationExcel Add()
        {
            // Each call gives the new item a fresh Guid as its ID.
            return this.Add(Guid.NewGuid());
        }

        public ModelDocumentationExcel Add(Guid id)
        {
            OnAccess();
            ModelDocumentationExcel newDocument = null;
            // A read-only collection throws CollectionIsReadOnlyException instead of adding.
            if (!this.IsReadOnly)
            {
                newDocument = this.Root().Factory.CreateModelDocumentationExcel(id, this, IsReadOnly);
                if (newDocument != null)
                {
                    // The item is marked Inserted, tied to the parent model's ID and
                    // post-initialized before it is added to the collection. ParentObject must be
                    // set, because reading its Identification on null throws
                    // NullReferenceException.
                    newDocument.InitStatus(EObjectStatus.Inserted, true);
                    newDocument.IDModel = ParentObject.Identification();

                    newDocument.PostInitialize();
                    AddMemberToCollection(newDocument);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return newDocument;
        }

    }
}
