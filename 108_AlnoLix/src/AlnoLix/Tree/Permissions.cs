/*
 * Typed collection of Permission members on top of DataCollectionBase. It creates members from
 * database rows through the root's factory and adds new inserted permissions. It supports lookup
 * by name without regard to case. RummageTrashcan gathers deleted permissions from the in-memory
 * TrashCan, or, when that is empty, through a database refresh whose results are cached back into
 * TrashCan. Fixed overrides give the base class key column "ID", no SSO membership, multiple
 * parent types and checkout enabled.
 */
using System;
using System.Data;
using System.Configuration.Provider;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public partial class Permissions : DataCollectionBase<Permission>
    {
        protected internal Permissions(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Returns a read-only trash list sharing this collection's root and WHERE clause. It
        /// returns null when nothing is found, and also when the fallback refresh throws, since
        /// that error is only logged.
        /// </summary>
        public Permissions RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            Permissions tmpList = new Permissions(null, true);
            tmpList.IsTrash = true;
            tmpList.Root( Root() );
            tmpList.WhereClause = WhereClause;
            foreach(KeyValuePair<Guid, Permission> item in TrashCan) {
                // Null TrashCan values are skipped, and each copied item is keyed by its own
                // Identification.
                if(item.Value != null)
                    tmpList.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }
            if(tmpList.Count == 0) {
                try {
                    tmpList.Refresh(true);
                    foreach(Permission item in tmpList) {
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
        /// Name lookup after CheckTimeStamp and OnAccess. A miss throws
        /// MemberDoesNotExistOrIsNotAccessibleException only when Root().IndexerThrowsException is
        /// set; otherwise it yields null.
        /// </summary>
        public Permission this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                Permission retVal = Name(memberName);
                if(retVal == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return retVal;
            }
        }

        /// <summary>
        /// Bypasses the indexer's checks, so a miss is always reported as false.
        /// </summary>
        public Boolean ContainsName(string name) {
            return (Name(name) != null);
        }
        private Permission Name (string membername)
        {
            // Both the member name and the argument are upper-cased, so "read" matches "READ". The
            // first match in enumeration order is returned, and members with a null Name never
            // match.
            if(membername == null)
                return null;
            foreach (Permission item in this) {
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
            return "Permission";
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


        protected internal override Permission CreateMember(DataRow dr)
        {
             
            Guid id;
            id = new Guid(dr[IdentificationColumn()].ToString());
            Permission retVal = Root().Factory.CreatePermission(id, this, IsReadOnly);
            // The row is applied only to a member that is neither valid nor checked out, so one
            // already in memory keeps its state.
            if (retVal != null && !retVal.IsValid && !retVal.IsCheckedout) 
                retVal.Refresh(dr);
            try {
                // Failures converting StampStatus or initializing status are swallowed, and the
                // member is returned as is.
                EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(stampStatus, false);
                retVal.PostInitialize();
            } catch (Exception) {
            }
            return retVal;
        }
        public Permission Add() 
        {
            return Add(Guid.NewGuid());
        }
        public Permission Add(Guid id) 
        {
            OnAccess();
            Permission retVal = null;
            // A read-only collection throws CollectionIsReadOnlyException.
            if (!IsReadOnly) {
                Permission newItem = Root().Factory.CreatePermission(id, this, IsReadOnly);
                if (newItem != null) {
                    // Unlike the sibling collections, this sets no parent link or parent id before
                    // the permission is post-initialized and added.
                    newItem.InitStatus(EObjectStatus.Inserted, true);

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
