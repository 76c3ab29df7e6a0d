/*
 * Typed collection of ModelRole members on top of DataCollectionBase. It loads members from
 * database rows through the root factory, creates inserted members linked to a parent Model, and
 * finds members by name without regard to case. RummageTrashcan lists deleted members from the
 * in-memory TrashCan and falls back to a database refresh only when TrashCan holds nothing; rows
 * loaded that way are stored back into TrashCan. The fixed overrides give the base class its key
 * column "ID", disable SSO membership, allow several parent types and enable checkout.
 */
using System;
using System.Data;
using System.Configuration.Provider;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public partial class ModelRoles : DataCollectionBase<ModelRole>
    {
        protected internal ModelRoles(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Returns a read-only trash list with this collection's root and WHERE clause. It returns
        /// null when both TrashCan and the database fallback are empty, including when the refresh
        /// throws, which is only logged.
        /// </summary>
        public ModelRoles RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            ModelRoles tmpList = new ModelRoles(null, true);
            tmpList.IsTrash = true;
            tmpList.Root( Root() );
            tmpList.WhereClause = WhereClause;
            foreach(KeyValuePair<Guid, ModelRole> item in TrashCan) {
                if(item.Value != null)
                    tmpList.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }
            if(tmpList.Count == 0) {
                try {
                    tmpList.Refresh(true);
                    foreach(ModelRole item in tmpList) {
                        // Assigning through the indexer overwrites an existing TrashCan entry with
                        // the same id instead of throwing.
                        TrashCan[item.Identification()] = item;
                    }
                } catch(Exception exc) {
                    ApplicationContext.Log.Error(GetType(), exc, null);
                }
            }
            if(tmpList.Count == 0)
                return null;
            else
                return tmpList;
        }
        /// <summary>
        /// Name lookup with access checks. When no member matches, Root().IndexerThrowsException
        /// decides between throwing MemberDoesNotExistOrIsNotAccessibleException and returning
        /// null.
        /// </summary>
        public ModelRole this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                ModelRole retVal = Name(memberName);
                if(retVal == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return retVal;
            }
        }

        /// <summary>
        /// Calls Name directly and skips CheckTimeStamp and OnAccess, so it never throws for a
        /// missing name, whatever the indexer setting.
        /// </summary>
        public Boolean ContainsName(string name) {
            return (Name(name) != null);
        }
        private ModelRole Name (string membername)
        {
            // A linear scan returns the first match after upper-casing both sides, so "admin"
            // finds a role named "Admin". Null items and items with a null Name are skipped.
            if(membername == null)
                return null;
            foreach (ModelRole item in this) {
                if (item != null && item.Name != null) {
                    if (item.Name.ToUpper().Equals(membername.ToUpper())) {
                        return item;
                    }
                }
            }
            return null;
        }

        public override String ObjectType()
        {
            // This type string is passed into the collection's exceptions and differs from the
            // member class name.
            return "ProjectOrModelRole";
        }
        internal override String IdentificationColumn()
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


        protected internal override ModelRole CreateMember(DataRow dr)
        {
             
            Guid id;
            id = new Guid(dr[IdentificationColumn()].ToString());
            ModelRole retVal = Root().Factory.CreateModelRole(id, this, IsReadOnly);
            // Row values are applied only to a member that is not already valid and not checked
            // out.
            if (retVal != null && !retVal.IsValid && !retVal.IsCheckedout) 
                retVal.Refresh(dr);
            try {
                // Any failure reading or applying StampStatus is swallowed, and the member is
                // still returned.
                EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(stampStatus, false);
                retVal.PostInitialize();
            } catch (Exception) {
            }
            return retVal;
        }
        public ModelRole Add() 
        {
            return Add(Guid.NewGuid());
        }
        public ModelRole Add(Guid id) 
        {
            OnAccess();
            ModelRole retVal = null;
            if (!IsReadOnly) {
                ModelRole newItem = Root().Factory.CreateModelRole(id, this, IsReadOnly);
                if (newItem != null) {
                    // The new member is marked Inserted. It gets its Model only when the
                    // collection's parent is a Model, and is added only when the factory returned
                    // a non-null member.
                    newItem.InitStatus(EObjectStatus.Inserted, true);
                    if (ParentObject is Model) {
                        newItem.Model = (Model) ParentObject;
                    }

                    newItem.PostInitialize();
                    AddMemberToCollection(newItem);
                    retVal = newItem;
                }
            } else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return retVal;
        }
    }
}
