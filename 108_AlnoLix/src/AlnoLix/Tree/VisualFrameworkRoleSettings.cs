using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing VisualFrameworkRoleSetting objects, containing functions for loading and storing data.
    /// </summary>
    public class VisualFrameworkRoleSettings : DataCollectionBase<VisualFrameworkRoleSetting>
    {
        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new collection objects.
        /// </summary>
        /// <param name="Parent">The parent object of the collection of objects.</param>
        /// <param name="ReadOnly">Whether this collection is created read-write.</param>
		protected internal VisualFrameworkRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This function will rebuild a new collection of VisualFrameworkRoleSetting objects that have been deleted.
        /// </summary>
        /// <returns></returns>
		public VisualFrameworkRoleSettings RummageTrashcan()
		{
			// The timestamp check and access hook run on this live collection before the trash
			// copy borrows its root, where clause and trash can.
			CheckTimeStamp();
			OnAccess();

			// Create new member of this collection
			VisualFrameworkRoleSettings newTrash = new VisualFrameworkRoleSettings(null, true);
			// The copy is read-only and flagged as trash, so a refresh on it loads deleted rows,
			// and Add on it throws.
			newTrash.IsTrash = true;
			newTrash.Root(Root());
			// We should maintain the sql used in this collection's filtration
			newTrash.WhereClause = this.WhereClause;			

			// Deleted objects already held in this collection's trash can are reused first, and
			// null entries are skipped.
			foreach (KeyValuePair<Guid, VisualFrameworkRoleSetting> current in this.TrashCan)
			{
				if (current.Value != null) newTrash.InnerDictionary.Add(current.Value.Identification(), current.Value);
			}

            // The database is read only when the trash can was empty; the results are cached back
            // into the trash can for later calls.
            if (newTrash.Count == 0)
            {
                try
                {
                    // Load all the objects in this collection
                    newTrash.Refresh(true);

                    foreach (VisualFrameworkRoleSetting current in newTrash)
                    {
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (Exception ex)
                {
                    // A load failure is logged and swallowed, so it looks to the caller the same
                    // as an empty trash.
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }
			
			// An empty trash is reported as null, so callers must test for null.
			if (newTrash.Count == 0)
			{
				// Nothing in the RecycleBin			
				return null;
			}

			return newTrash;
		}

        /// <summary>
        /// Gets the type of the object as string contained in a collection of VisualFrameworkRoleSetting objects.
        /// </summary>
        /// <returns></returns>
		public override string ObjectType()
		{
			// This type name differs from the class name and is also the name used in the
			// read-only exception.
			return "ProjectOrModelRoleSetting";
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

        internal VisualFrameworkRole Parent
        {
            // This cast throws InvalidCastException if the collection hangs under any parent other
            // than a role.
            get { return (VisualFrameworkRole)ParentObject; }
        }

        protected internal override VisualFrameworkRoleSetting CreateMember(DataRow dr)
        {
			Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            

            // Only a member the factory returns neither valid nor checked out is filled from this
            // row.
            VisualFrameworkRoleSetting member = Root().Factory.CreateVisualFrameworkRoleSetting(ID, this, IsReadOnly);
            
            if (member != null && !member.IsValid && !member.IsCheckedout)
                member.Refresh(dr);

            try
            {
                // A missing or non-numeric StampStatus is swallowed, which leaves the member
                // without status initialisation or PostInitialize.
                DWCore.ServerAPI.Database.EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(objectStatus, false);
                member.PostInitialize();
            }
            catch (Exception) { }

			return member;	
		}

        /// <summary>
        /// Add a new VisualFrameworkRoleSetting object to this collection. The Identification of the new object will be a new Guid
        /// </summary>
        /// <returns>The added VisualFrameworkRoleSetting object.</returns>
		public VisualFrameworkRoleSetting Add()
		{
           return this.Add(Guid.NewGuid());
		}

        /// <summary>
        /// Add a new VisualFrameworkRoleSetting object to this collection.
        /// </summary>
        /// <param name="id">The identification, which the new member will have.</param>
        /// <returns>The added VisualFrameworkRoleSetting object.</returns>
		public VisualFrameworkRoleSetting Add(Guid id) 
		{
			OnAccess();
			
			VisualFrameworkRoleSetting newMember = null;
			
			if (!IsReadOnly) 
			{				
                VisualFrameworkRoleSetting newObject = Root().Factory.CreateVisualFrameworkRoleSetting(id, this, IsReadOnly);
                if (newObject != null)
                {
                    newObject.InitStatus(EObjectStatus.Inserted, true);
                    // Unlike the sibling collections, the role ID is copied from any parent
                    // without a type check, so a null parent throws here.
                    newObject.IDRole = ParentObject.Identification();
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
