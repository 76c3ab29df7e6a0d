/*
 * Typed collection of ModelStoredProcedureParameter members under a ModelStoredProcedure parent.
 * It creates members from DataRows through the root factory and adds new inserted members that
 * carry the parent's id. It finds members by name without regard to case. RummageTrashcan lists
 * deleted members, first from the in-memory TrashCan and otherwise through a database refresh
 * whose results are written back to TrashCan so that later calls do not query again. The small
 * overrides set the key column "ID", no SSO membership, multiple parent types and checkout
 * enabled.
 */
using System;
using System.Data;
using System.Configuration.Provider;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public partial class ModelStoredProcedureParameters : DataCollectionBase<ModelStoredProcedureParameter>
    {
        protected internal ModelStoredProcedureParameters(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Result is a new read-only list flagged as trash with this collection's root and WHERE
        /// clause. It is null when no trashed member is found, including after a logged refresh
        /// failure.
        /// </summary>
        public ModelStoredProcedureParameters RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            ModelStoredProcedureParameters tmpList = new ModelStoredProcedureParameters(null, true);
            tmpList.IsTrash = true;
            tmpList.Root( Root() );
            tmpList.WhereClause = WhereClause;
            foreach(KeyValuePair<Guid, ModelStoredProcedureParameter> item in TrashCan) {
                if(item.Value != null)
                    tmpList.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }
            // The database is queried only when TrashCan gave no non-null entry.
            if(tmpList.Count == 0) {
                try {
                    tmpList.Refresh(true);
                    foreach(ModelStoredProcedureParameter item in tmpList) {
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
        /// Returns the named member or, on a miss, null or
        /// MemberDoesNotExistOrIsNotAccessibleException, as Root().IndexerThrowsException selects.
        /// </summary>
        public ModelStoredProcedureParameter this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                ModelStoredProcedureParameter retVal = Name(memberName);
                if(retVal == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return retVal;
            }
        }

        /// <summary>
        /// Unlike the indexer, this does not run CheckTimeStamp or OnAccess and cannot throw for a
        /// missing name.
        /// </summary>
        public Boolean ContainsName(string name) {
            return (Name(name) != null);
        }
        private ModelStoredProcedureParameter Name (string membername)
        {
            // Comparison upper-cases both names, so "@Id" and "@ID" match. The scan is linear, the
            // first match wins, and null members or null names are skipped.
            if(membername == null)
                return null;
            foreach (ModelStoredProcedureParameter item in this) {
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
            return "ModelStoredProcedureParameter";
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

        /// <summary>
        /// ParentObject cast to ModelStoredProcedure; a parent of another type makes this getter
        /// throw InvalidCastException.
        /// </summary>
        internal ModelStoredProcedure Parent  
        {
            get {
                return (ModelStoredProcedure) ParentObject;
            }
        }


        protected internal override ModelStoredProcedureParameter CreateMember(DataRow dr)
        {
             
            Guid id;
            // The key is read from the column named by IdentificationColumn and parsed as a Guid
            // from its string form.
            id = new Guid(dr[IdentificationColumn()].ToString());
            ModelStoredProcedureParameter retVal = Root().Factory.CreateModelStoredProcedureParameter(id, this, IsReadOnly);
            // Members that are already valid or checked out are returned without taking the row's
            // values.
            if (retVal != null && !retVal.IsValid && !retVal.IsCheckedout) 
                retVal.Refresh(dr);
            try {
                // StampStatus is converted to an int and cast to EObjectStatus. Any exception in
                // this block is swallowed, and status and post-initialization then stay unapplied.
                EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(stampStatus, false);
                retVal.PostInitialize();
            } catch (Exception) {
            }
            return retVal;
        }
        public ModelStoredProcedureParameter Add() 
        {
            return Add(Guid.NewGuid());
        }
        public ModelStoredProcedureParameter Add(Guid id) 
        {
            OnAccess();
            ModelStoredProcedureParameter retVal = null;
            // A read-only collection throws CollectionIsReadOnlyException instead of returning
            // null.
            if (!IsReadOnly) {
                ModelStoredProcedureParameter newItem = Root().Factory.CreateModelStoredProcedureParameter(id, this, IsReadOnly);
                if (newItem != null) {
                    newItem.InitStatus(EObjectStatus.Inserted, true);
                    // The parent's id is copied into IDModelStoredProcedure without a type check,
                    // so any non-null parent object is accepted here.
                    newItem.IDModelStoredProcedure = ParentObject.Identification();

                    newItem.PostInitialize();
                    // Inserted only after PostInitialize, and only when the factory returned a
                    // member. Otherwise the method returns null.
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
