using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing VisualFrameworkRolePermission objects, containing functions for loading and storing data.
    /// </summary>
    public class VisualFrameworkRolePermissions : DataCollectionBase<VisualFrameworkRolePermission>
    {
        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new collection objects.
        /// </summary>
        /// <param name="Parent">The parent object of the collection of objects.</param>
        /// <param name="ReadOnly">Whether this collection is created read-write.</param>
        protected internal VisualFrameworkRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This function will rebuild a new collection of VisualFrameworkRolePermission objects that have been deleted.
        /// </summary>
        /// <returns></returns>
        public VisualFrameworkRolePermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // Create new member of this collection
            VisualFrameworkRolePermissions newTrash = new VisualFrameworkRolePermissions(null, true);
            newTrash.IsTrash = true;
            newTrash.Root(Root());
            // We should maintain the sql used in this collection's filtration
            newTrash.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, VisualFrameworkRolePermission> current in TrashCan)
            {
                if (current.Value != null) newTrash.InnerDictionary.Add(current.Value.Identification(), current.Value);
            }
            if (newTrash.Count == 0)
            {
                try
                {
                    // Load all the objects in this collection
                    newTrash.Refresh(true);
                    foreach (VisualFrameworkRolePermission current in newTrash)
                    {
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (Exception ex)
                {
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
        /// Gets the type of the object as string contained in a collection of VisualFrameworkRolePermission objects.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            // This type name differs from the class name and is also the name used in the
            // read-only exception.
            return "ProjectOrModelRolePermission";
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

        protected internal override VisualFrameworkRolePermission CreateMember(DataRow dr)
        {
            // The ID column is read as text and parsed, so a null or malformed value throws here.
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());

            VisualFrameworkRolePermission member = Root().Factory.CreateVisualFrameworkRolePermission(ID, this, IsReadOnly);
            
            // A member the factory returns already valid or checked out keeps its state and is not
            // refreshed from the row.
            if (member != null && !member.IsValid && !member.IsCheckedout)
                member.Refresh(dr);

            try
            {
                // A missing or non-numeric StampStatus is swallowed, and the member then skips
                // status initialisation and PostInitialize.
                DWCore.ServerAPI.Database.EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(objectStatus, false);
                member.PostInitialize();
            }
            catch (Exception) { }

            return member;
        }

        /// <summary>
        /// Add a new VisualFrameworkRolePermission object to this collection. The Identification of the new object will be a new Guid
        /// </summary>
        /// <returns>The added VisualFrameworkRolePermission object.</returns>
        public VisualFrameworkRolePermission Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add a new VisualFrameworkRolePermission object to this collection.
        /// </summary>
        /// <param name="id">The identification, which the new member will have.</param>
        /// <returns>The added VisualFrameworkRolePermission object.</returns>
        public VisualFrameworkRolePermission Add(Guid id)
        {
            OnAccess();
            VisualFrameworkRolePermission newMember = null;
            if (!IsReadOnly)
            {
                VisualFrameworkRolePermission newObject = Root().Factory.CreateVisualFrameworkRolePermission(id, this, IsReadOnly);
                if (newObject != null)
                {
                    newObject.InitStatus(EObjectStatus.Inserted, true);
                    // The role link is only set when the parent is a role, so a new permission
                    // under any other parent stays unlinked.
                    if (ParentObject is VisualFrameworkRole)
                    {
                        newObject.VisualFrameworkRole = (VisualFrameworkRole)ParentObject;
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
