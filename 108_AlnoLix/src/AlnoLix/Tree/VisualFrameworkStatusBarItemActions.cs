using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing VisualFrameworkStatusBarItemAction objects, containing functions for loading and storing data.
    /// </summary>
    public class VisualFrameworkStatusBarItemActions : DataCollectionBase<VisualFrameworkStatusBarItemAction>
    {
        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new collection objects.
        /// </summary>
        /// <param name="Parent">The parent object of the collection of objects.</param>
        /// <param name="ReadOnly">Whether this collection is created read-write.</param>
        protected internal VisualFrameworkStatusBarItemActions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This function will rebuild a new collection of VisualFrameworkStatusBarItemAction objects that have been deleted.
        /// </summary>
        /// <returns></returns>
        public VisualFrameworkStatusBarItemActions RummageTrashcan()
        {
            // The timestamp check and access hook run on this live collection before the trash
            // copy borrows its root, where clause and trash can.
            CheckTimeStamp();
            OnAccess();
            // Create new member of this collection
            VisualFrameworkStatusBarItemActions newTrash = new VisualFrameworkStatusBarItemActions(null, true);
            // The copy is read-only and flagged as trash, so a refresh on it loads deleted rows
            // rather than live ones and Add on it throws.
            newTrash.IsTrash = true;
            // The copy has no parent, so the root has to be handed over explicitly for the
            // factory, cache and database access.
            newTrash.Root(Root());
            // We should maintain the sql used in this collection's filtration
            newTrash.WhereClause = WhereClause;
            // Deleted objects already held in this collection's trash can are used first, and null
            // entries are skipped.
            foreach (KeyValuePair<Guid, VisualFrameworkStatusBarItemAction> current in TrashCan)
            {
                if (current.Value != null) newTrash.InnerDictionary.Add(current.Value.Identification(), current.Value);
            }
            // The database is queried only when the trash can held nothing, so repeated calls
            // reuse the cached deleted objects.
            if (newTrash.Count == 0)
            {
                try
                {
                    // Load all the objects in this collection
                    newTrash.Refresh(true);
                    foreach (VisualFrameworkStatusBarItemAction current in newTrash)
                    {
                        // Loaded objects are written back into this collection's trash can by
                        // identification, which makes the next call skip the database.
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (Exception ex)
                {
                    // A failed load is logged and swallowed, so the caller sees the same null
                    // result as when nothing was deleted.
                    ApplicationContext.Log.Error(GetType(), ex);
                }
            }
            // An empty trash is reported as null, never as an empty collection, so callers must
            // test for null.
            if (newTrash.Count == 0)
            {
                // Nothing in the RecycleBin			
                return null;
            }
            return newTrash;
        }

        /// <summary>
        /// Gets the type of the object as string contained in a collection of VisualFrameworkStatusBarItemAction objects.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return "VisualFrameworkStatusBarItemAction";
        }

        /// <summary>
        /// Gets the name of the column needed for identification of the object in the collection.
        /// </summary>
        /// <returns></returns>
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

        protected internal override VisualFrameworkStatusBarItemAction CreateMember(DataRow dr)
        {
            // The ID column is read as text and parsed, so a null or malformed value throws here
            // before any member is created.
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());


            VisualFrameworkStatusBarItemAction member = Root().Factory.CreateVisualFrameworkStatusBarItemAction(ID, this, IsReadOnly);
            
            // A member the factory hands back already valid or checked out keeps its state; only a
            // fresh one is filled from this row.
            if (member != null && !member.IsValid && !member.IsCheckedout)
                member.Refresh(dr);

            try
            {
                // If StampStatus is missing or not numeric, the exception is swallowed and the
                // member is returned without status initialisation or PostInitialize.
                AlnoLix.ServerAPI.Database.EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(objectStatus, false);
                member.PostInitialize();
            }
            catch (Exception) { }

            return member;
        }

        /// <summary>
        /// Add a new VisualFrameworkStatusBarItemAction object to this collection. The Identification of the new object will be a new Guid
        /// </summary>
        /// <returns>The added VisualFrameworkStatusBarItemAction object.</returns>
        public VisualFrameworkStatusBarItemAction Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add a new VisualFrameworkStatusBarItemAction object to this collection.
        /// </summary>
        /// <param name="id">The identification, which the new member will have.</param>
        /// <returns>The added VisualFrameworkStatusBarItemAction object.</returns>
        public VisualFrameworkStatusBarItemAction Add(Guid id)
        {
            OnAccess();

            VisualFrameworkStatusBarItemAction newMember = null;

            if (!IsReadOnly)
            {
                // A null from the factory is not an error here; Add then returns null without
                // adding anything.
                VisualFrameworkStatusBarItemAction newObject = Root().Factory.CreateVisualFrameworkStatusBarItemAction(id, this, IsReadOnly);
                if (newObject != null)
                {
                    // The status is set to Inserted before the parent link and PostInitialize, so
                    // both already see the object as new.
                    newObject.InitStatus(EObjectStatus.Inserted, true);
                    // The parent link is only set when the parent is a status-bar item; under any
                    // other parent the new object stays unlinked.
                    if (ParentObject is VisualFrameworkStatusBarItem)
                    {
                        newObject.VisualFrameworkStatusBarItem = (VisualFrameworkStatusBarItem)ParentObject;
                    }
                    newObject.PostInitialize();
                    this.AddMemberToCollection(newObject);
                    newMember = newObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return newMember;
        }
    }
}
