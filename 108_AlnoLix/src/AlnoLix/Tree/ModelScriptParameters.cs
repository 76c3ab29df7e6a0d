/*
 * Typed collection of ModelScriptParameter members that belong to a ModelScript parent. It creates
 * members from database rows through the root factory and adds new inserted members stamped with
 * the parent's id. It looks members up by name without regard to case. RummageTrashcan returns
 * deleted members, taking them from the in-memory TrashCan when possible and otherwise from a
 * database refresh whose results it caches in TrashCan. Fixed overrides give the base class the
 * key column "ID", no SSO membership, multiple parent types and checkout enabled.
 */
using System;
using System.Data;
using System.Configuration.Provider;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public partial class ModelScriptParameters : DataCollectionBase<ModelScriptParameter>
    {
        protected internal ModelScriptParameters(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Returns null rather than an empty list when no trashed member is found. A database error
        /// during the fallback refresh is only logged, so it also ends in null.
        /// </summary>
        public ModelScriptParameters RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            ModelScriptParameters tmpList = new ModelScriptParameters(null, true);
            tmpList.IsTrash = true;
            tmpList.Root( Root() );
            tmpList.WhereClause = WhereClause;
            foreach(KeyValuePair<Guid, ModelScriptParameter> item in TrashCan) {
                if(item.Value != null)
                    tmpList.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }
            if(tmpList.Count == 0) {
                try {
                    tmpList.Refresh(true);
                    foreach(ModelScriptParameter item in tmpList) {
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
        /// Access-checked name lookup. A miss either throws
        /// MemberDoesNotExistOrIsNotAccessibleException or returns null, depending on
        /// Root().IndexerThrowsException.
        /// </summary>
        public ModelScriptParameter this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                ModelScriptParameter retVal = Name(memberName);
                if(retVal == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return retVal;
            }
        }

        /// <summary>
        /// Runs without CheckTimeStamp or OnAccess and reports a miss as false instead of throwing.
        /// </summary>
        public Boolean ContainsName(string name) {
            return (Name(name) != null);
        }
        private ModelScriptParameter Name (string membername)
        {
            // A null name returns null. Otherwise the first member whose upper-cased Name equals
            // the upper-cased argument is returned, so "Timeout" matches "TIMEOUT".
            if(membername == null)
                return null;
            foreach (ModelScriptParameter item in this) {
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
            return "ModelScriptParameter";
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
        /// Casting ParentObject to ModelScript throws InvalidCastException when the collection
        /// belongs to another parent type, and yields null for a parentless collection.
        /// </summary>
        internal ModelScript Parent  
        {
            get {
                return (ModelScript) ParentObject;
            }
        }


        protected internal override ModelScriptParameter CreateMember(DataRow dr)
        {
             
            Guid id;
            id = new Guid(dr[IdentificationColumn()].ToString());
            ModelScriptParameter retVal = Root().Factory.CreateModelScriptParameter(id, this, IsReadOnly);
            // A member that is valid or checked out keeps its current values and is not refreshed
            // from the row.
            if (retVal != null && !retVal.IsValid && !retVal.IsCheckedout) 
                retVal.Refresh(dr);
            try {
                // Errors while reading StampStatus, setting status or post-initializing are
                // swallowed.
                EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(stampStatus, false);
                retVal.PostInitialize();
            } catch (Exception) {
            }
            return retVal;
        }
        public ModelScriptParameter Add() 
        {
            return Add(Guid.NewGuid());
        }
        public ModelScriptParameter Add(Guid id) 
        {
            OnAccess();
            ModelScriptParameter retVal = null;
            // A read-only collection throws CollectionIsReadOnlyException instead of adding.
            if (!IsReadOnly) {
                ModelScriptParameter newItem = Root().Factory.CreateModelScriptParameter(id, this, IsReadOnly);
                if (newItem != null) {
                    newItem.InitStatus(EObjectStatus.Inserted, true);
                    // Adding needs a parent object, because the parent's Identification is copied
                    // into IDModelScript unconditionally.
                    newItem.IDModelScript = ParentObject.Identification();

                    newItem.PostInitialize();
                    // The member joins the collection only after its status and parent id are set
                    // and it is post-initialized.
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
