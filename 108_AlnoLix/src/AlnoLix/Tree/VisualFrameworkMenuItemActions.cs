using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing VisualFrameworkMenuItemAction objects, containing functions for loading and storing data.
    /// </summary>
    public class VisualFrameworkMenuItemActions : DataCollectionBase<VisualFrameworkMenuItemAction>
    {
        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new collection objects.
        /// </summary>
        /// <param name="Parent">The parent object of the collection of objects.</param>
        /// <param name="ReadOnly">Whether this collection is created read-write.</param>
        protected internal VisualFrameworkMenuItemActions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This function will rebuild a new collection of VisualFrameworkMenuItemAction objects that have been deleted.
        /// </summary>
        /// <returns></returns>
        public VisualFrameworkMenuItemActions RummageTrashcan()
        {
            // The timestamp check and access hook run on the live collection before its root,
            // where clause and trash can are shared with the copy.
            CheckTimeStamp();
            OnAccess();
            // Create new member of this collection
            VisualFrameworkMenuItemActions newTrash = new VisualFrameworkMenuItemActions(null, true);
            // The read-only trash flag makes the refresh load deleted rows and makes Add throw.
            newTrash.IsTrash = true;
            newTrash.Root(Root());
            // We should maintain the sql used in this collection's filtration
            newTrash.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, VisualFrameworkMenuItemAction> current in TrashCan)
            {
                if (current.Value != null) newTrash.InnerDictionary.Add(current.Value.Identification(), current.Value);
            }
            // The database is read only when the cached trash can was empty, and the results are
            // then stored back into it.
            if (newTrash.Count == 0)
            {
                try
                {
                    // Load all the objects in this collection
                    newTrash.Refresh(true);
                    foreach (VisualFrameworkMenuItemAction current in newTrash)
                    {
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (Exception ex)
                {
                    // A load failure is logged and swallowed, so the caller gets null just as for
                    // an empty trash.
                    ApplicationContext.Log.Error(GetType(), ex);
                }
            }
            if (newTrash.Count == 0)
            {
                // Nothing in the RecycleBin			
                return null;
            }
            return newTrash;
        }

        /// <summary>
        /// Gets the type of the object as string contained in a collection of VisualFrameworkMenuItemAction objects.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            // The type name, ID column and group flag come from the member class's constants so
            // the two classes cannot drift apart.
            return VisualFrameworkMenuItemAction.OBJECT_TYPE;
        }

        /// <summary>
        /// Gets the name of the column needed for identification of the object in the collection.
        /// </summary>
        /// <returns></returns>
        internal override string IdentificationColumn()
        {
            return VisualFrameworkMenuItemAction.MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return VisualFrameworkMenuItemAction.OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        protected internal override VisualFrameworkMenuItemAction CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());

            VisualFrameworkMenuItemAction member = Root().Factory.CreateVisualFrameworkMenuItemAction(ID, this, IsReadOnly);
            
            // Only a member that is neither valid nor checked out is filled from this row.
            if (member != null && !member.IsValid && !member.IsCheckedout)
                member.Refresh(dr);

            try
            {
                // A missing or non-numeric StampStatus is swallowed, which skips status
                // initialisation and PostInitialize.
                AlnoLix.ServerAPI.Database.EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(objectStatus, false);
                member.PostInitialize();
            }
            catch (Exception) { }

            return member;
        }

        /// <summary>
        /// Add a new VisualFrameworkMenuItemAction object to this collection. The Identification of the new object will be a new Guid
        /// </summary>
        /// <returns>The added VisualFrameworkMenuItemAction object.</returns>
        public VisualFrameworkMenuItemAction Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add a new VisualFrameworkMenuItemAction object to this collection.
        /// </summary>
        /// <param name="id">The identification, which the new member will have.</param>
        /// <returns>The added VisualFrameworkMenuItemAction object.</returns>
        public VisualFrameworkMenuItemAction Add(Guid id)
        {
            OnAccess();

            VisualFrameworkMenuItemAction newMember = null;

            if (!IsReadOnly)
            {
                VisualFrameworkMenuItemAction newObject = Root().Factory.CreateVisualFrameworkMenuItemAction(id, this, IsReadOnly);
                if (newObject != null)
                {
                    newObject.InitStatus(EObjectStatus.Inserted, true);
                    // The menu-item link is only set when the parent is a menu item.
                    if (ParentObject is VisualFrameworkMenuItem)
                    {
                        newObject.VisualFrameworkMenuItem = (VisualFrameworkMenuItem)ParentObject;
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
