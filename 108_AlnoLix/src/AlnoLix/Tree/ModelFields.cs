using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of ModelField objects
    /// </summary>
    public class ModelFields : DataCollectionBase<ModelField>
    {
        // Constructor
        protected internal ModelFields(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This instance of this collectionclass does not contain all the removed objects only the removed objects excactly as they did before they were removed.
        /// </summary>
        /// <returns>A new collection object that containes all the "removed" objects only.</returns>
        public ModelFields RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ModelFields newColl = new ModelFields(null, true);
            newColl.IsTrash = true;
            newColl.Root(this.Root());
            newColl.WhereClause = this.WhereClause;

            // Only removed objects still held in the trash can are copied, under their current
            // IDs.
            foreach (KeyValuePair<Guid, ModelField> item in this.TrashCan)
            {
                if (item.Value != null)
                    newColl.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }

            // When the trash can is empty, the trash is reloaded from the database and remembered
            // in the trash can for later calls.
            if (newColl.Count == 0)
            {
                try
                {
                    // Nothing found! Reload from the Framework
                    newColl.Refresh(true);

                    // Add new object to the trashcan
                    foreach (ModelField item in newColl)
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


        /// <summary>
        /// This property returns the ModelField with the given membername in this collection.
        /// </summary>
        /// <returns>ModelField.</returns>
        public ModelField this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ModelField obj = Name(memberName);
                // obj == null check required to support tree traversal
                if (obj == null && this.Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return obj;
            }
        }

        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        private ModelField Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (ModelField obj in this)
            {
                // Names are compared with ToUpper, so "Sales" and "SALES" match; the first match
                // in enumeration order wins.
                if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                    return obj;
            }
            return null;
        }


        // Indicates which type of objects are stored in this collection
        public override string ObjectType()
        {
            return ModelField.OBJECT_TYPE;
        }

        // This method returns the Identification column of the object in the database
        internal override string IdentificationColumn()
        {
            return ModelField.MEMBER_ID;
        }

        // This method returns true if item is part of an Security Object-Group
        internal override bool IsSsoMember()
        {
            return ModelField.OBJECTGROUP_SSO;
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


        internal ModelTable Parent
        {
            get { return (ModelTable)this.ParentObject; }
        }

        // Create and refreshes the object from a DataRow
        protected internal override ModelField CreateMember(System.Data.DataRow dr)
        {
            // The ID column must hold a GUID string; any other value throws here, before any error
            // handling.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            ModelField newObject = this.Root().Factory.CreateModelField(id, this, this.IsReadOnly);
            if (newObject != null)
            {
                // Refresh only if host factory has created a new object and not a cached one
                if (!newObject.IsValid && !newObject.IsCheckedout)
                    newObject.Refresh(dr);
            }

            // A missing or non-numeric StampStatus column is swallowed, which also skips
            // PostInitialize.
            try
            {
                EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                // If the factory returned null, this throws a NullReferenceException that the
                // empty catch below hides, and null is returned.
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
        public ModelField Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Adds a new object to this collection with the given ID. Returns null if the ReadOnly is true
        /// </summary>
        /// <returns>True if the new object can be returned.</returns>
        public ModelField Add(Guid id)
        {
            OnAccess();
            ModelField newObj = null;
            
            // Only Add if user has write access. Else return null
            if (!IsReadOnly)
            {
                newObj = this.Root().Factory.CreateModelField(id, this, IsReadOnly);
                if (newObj != null)
                {
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    // The parent must be the owning table; its ID becomes the field's IDTable
                    // before the field joins the collection.
                    newObj.IDTable = this.ParentObject.Identification();
                    newObj.PostInitialize();
                    AddMemberToCollection(newObj);
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return newObj;
        }
    }
}
