using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing SsoManualUserRole objects, containing functions for loading and storing data.
    /// </summary>
    public class SsoManualUserRoles : DataCollectionBase<SsoManualUserRole>
    {
        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new collection objects.
        /// </summary>
        /// <param name="Parent">The parent object of the collection of objects.</param>
        /// <param name="ReadOnly">Whether this collection is created read-write.</param>
        protected internal SsoManualUserRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This function will rebuild a new collection of SsoManualUserRole objects that have been deleted.
        /// </summary>
        /// <returns></returns>
        public SsoManualUserRoles RummageTrashcan()
        {
            // The timestamp check and access hook run on the live collection before the trash copy
            // borrows its root, where clause and trash can.
            CheckTimeStamp();
            OnAccess();

            // Create new member of this collection
            SsoManualUserRoles newTrash = new SsoManualUserRoles(null, true);
            // The read-only trash flag makes the refresh load deleted rows and makes Add throw.
            newTrash.IsTrash = true;
            newTrash.Root(Root());
            // We should maintain the sql used in this collection's filtration
            newTrash.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, SsoManualUserRole> current in TrashCan)
            {
                if (current.Value != null) newTrash.InnerDictionary.Add(current.Value.Identification(), current.Value);
            }

            // The database is read only when the cached trash can was empty, and the results are
            // stored back into it.
            if (newTrash.Count == 0)
            {
                try
                {
                    // Load all the objects in this collection
                    newTrash.Refresh(true);

                    foreach (SsoManualUserRole current in newTrash)
                    {
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (Exception ex)
                {
                    // A load failure is logged and swallowed, so the caller sees null.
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
        /// Gets the type of the object as string contained in a collection of SsoManualUserRole objects.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            // This type name differs from the class name and is also the name used in the
            // read-only exception.
            return "SsoRoleAuthenticationObj";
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
            return true;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        internal DataObjectBase Parent
        {
            // The parent is returned untyped because this collection can hang under either a user
            // or a role.
            get { return ParentObject; }
        }

        protected internal override SsoManualUserRole CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());

            SsoManualUserRole member = Root().Factory.CreateSsoManualUserRole(ID, this, IsReadOnly);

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
        /// Add a new SsoManualUserRole object to this collection. The Identification of the new object will be a new Guid
        /// </summary>
        /// <returns>The added SsoManualUserRole object.</returns>
        public SsoManualUserRole Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add a new SsoManualUserRole object to this collection.
        /// </summary>
        /// <param name="id">The identification, which the new member will have.</param>
        /// <returns>The added SsoManualUserRole object.</returns>
        public SsoManualUserRole Add(Guid id)
        {
            OnAccess();

            SsoManualUserRole newMember = null;

            if (!IsReadOnly)
            {
                SsoManualUserRole newObject = Root().Factory.CreateSsoManualUserRole(id, this, IsReadOnly);
                if (newObject != null)
                {
                    newObject.InitStatus(EObjectStatus.Inserted, true);
                    // Only the side matching the parent is set; the other reference has to be
                    // assigned by the caller.
                    if (ParentObject is SsoManualUser)
                    {
                        newObject.SsoManualUser = (SsoManualUser)ParentObject;
                    }
                    if (ParentObject is SsoRole)
                    {
                        newObject.SsoRole = (SsoRole)ParentObject;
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
