using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of DatabaseProviderAuthentication objects
    /// </summary>
    public class DatabaseProviderAuthentications : DataCollectionBase<DatabaseProviderAuthentication>
    {
        // Constructor
        protected internal DatabaseProviderAuthentications(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This instance of this collectionclass does not contain all the removed objects only the removed objects excactly as they did before they were removed.
        /// </summary>
        /// <returns>A new collection object that containes all the "removed" objects only.</returns>
        public DatabaseProviderAuthentications RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash collection is read-only and has no parent; it takes its root and where
            // clause from this collection.
            DatabaseProviderAuthentications newColl = new DatabaseProviderAuthentications(null, true);
            newColl.IsTrash = true;
            newColl.Root(this.Root());
            newColl.WhereClause = this.WhereClause;

            foreach (KeyValuePair<Guid, DatabaseProviderAuthentication> item in this.TrashCan)
            {
                if (item.Value != null)
                    newColl.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }

            // When the trash can is empty, the trash is reloaded from the database and cached in
            // the trash can.
            if (newColl.Count == 0)
            {
                try
                {
                    // Nothing found! Reload from the Framework
                    newColl.Refresh(true);

                    // Add new object to the trashcan
                    foreach (DatabaseProviderAuthentication item in newColl)
                    {
                        this.TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception e) { ApplicationContext.Log.Error(this.GetType(), e, null);  }
            }

            // Callers get null, never an empty collection, when there is nothing in the trash.
            if (newColl.Count == 0)
                return null;

            return newColl;
        }


        // Indicates which type of objects are stored in this collection
        public override string ObjectType()
        {
            return DatabaseProviderAuthentication.OBJECT_TYPE;
        }

        // This method returns the Identification column of the object in the database
        internal override string IdentificationColumn()
        {
            return DatabaseProviderAuthentication.MEMBER_ID;
        }

        // This method returns true if item is part of an Security Object-Group
        internal override bool IsSsoMember()
        {
            return DatabaseProviderAuthentication.OBJECTGROUP_SSO;
        }

        // Return true if object can have several locations in its parent
        internal override bool MultipleParentType()
        {
            return true;
        }

        // Return true if checkout can be used
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        // Create and refreshes the object from a DataRow
        protected internal override DatabaseProviderAuthentication CreateMember(System.Data.DataRow dr)
        {
            // The ID column must hold a GUID string, otherwise this throws outside the try block.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            DatabaseProviderAuthentication newObject = this.Root().Factory.CreateDatabaseProviderAuthentication(id, this, this.IsReadOnly);
            if (newObject != null)
            {
                // Refresh only if host factory has created a new object and not a cached one
                if (!newObject.IsValid && !newObject.IsCheckedout)
                    newObject.Refresh(dr);
            }

            // A missing StampStatus column is swallowed, which also skips PostInitialize; a null
            // object is also swallowed here and null is returned.
            try
            {
                EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                newObject.InitStatus(objStatus, false);
                newObject.PostInitialize();
            }
            catch (Exception) { }
            return newObject;
        }

        /// <summary>
        /// Adds a new object to this collection. Returns null if the ReadOnly is true
        /// </summary>
        /// <returns>True if the new object can be returned.</returns>
        public DatabaseProviderAuthentication Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Adds a new object to this collection with the given ID. Returns null if the ReadOnly is true
        /// </summary>
        /// <returns>True if the new object can be returned.</returns>
        public DatabaseProviderAuthentication Add(Guid id)
        {
            OnAccess();
            DatabaseProviderAuthentication newObj = null;
            
            // Only Add if user has write access. Else return null
            if (!IsReadOnly)
            {
                newObj = this.Root().Factory.CreateDatabaseProviderAuthentication(id, this, IsReadOnly);
                if (newObj != null)
                {
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    // The provider link is set only when the parent is a DatabaseProvider;
                    // otherwise the new login has no provider.
                    if (ParentObject is DatabaseProvider)
                        newObj.DatabaseProvider = (DatabaseProvider) ParentObject;
                    newObj.PostInitialize();
                    AddMemberToCollection(newObj);
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            // A read-only collection throws an exception rather than returning null.
            return newObj;
        }
    }
}
