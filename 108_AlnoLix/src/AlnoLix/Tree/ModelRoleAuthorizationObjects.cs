/*
 * Typed collection of ModelRoleAuthorizationObject members on top of DataCollectionBase. It turns
 * database rows into members through the root's factory and creates new inserted members linked to
 * a parent ModelRole. It can also list deleted members through RummageTrashcan, which serves the
 * in-memory TrashCan first and queries the database only when that yields nothing. The small
 * overrides return fixed settings for the base class: the type name, key column "ID", no SSO
 * membership, several parent types allowed and checkout enabled.
 */
using System;
using System.Data;
using System.Configuration.Provider;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public partial class ModelRoleAuthorizationObjects : DataCollectionBase<ModelRoleAuthorizationObject>
    {
        protected internal ModelRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Builds a separate read-only list flagged as trash that shares this collection's root and
        /// WHERE clause. It returns null when neither the TrashCan nor a database refresh gives any
        /// member.
        /// </summary>
        public ModelRoleAuthorizationObjects RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            ModelRoleAuthorizationObjects tmpList = new ModelRoleAuthorizationObjects(null, true);
            tmpList.IsTrash = true;
            tmpList.Root( Root() );
            tmpList.WhereClause = WhereClause;
            foreach(KeyValuePair<Guid, ModelRoleAuthorizationObject> item in TrashCan) {
                // Null TrashCan entries are skipped, and each entry is keyed by the item's own
                // Identification rather than by its TrashCan key.
                if(item.Value != null)
                    tmpList.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }
            if(tmpList.Count == 0) {
                try {
                    // Rows loaded here are copied back into TrashCan, so the next call is served
                    // from memory. A failure is only logged, and the caller then gets null just as
                    // for an empty trash.
                    tmpList.Refresh(true);
                    foreach(ModelRoleAuthorizationObject item in tmpList) {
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
        public override String ObjectType()
        {
            return "ModelRoleAuthorizationObject";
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


        protected internal override ModelRoleAuthorizationObject CreateMember(DataRow dr)
        {
             
            Guid id;
            // The ID column is parsed from its string form, so a missing or malformed value throws
            // before any member is created.
            id = new Guid(dr[IdentificationColumn()].ToString());
            ModelRoleAuthorizationObject retVal = Root().Factory.CreateModelRoleAuthorizationObject(id, this, IsReadOnly);
            // Row data is applied only to a member that is neither valid nor checked out, so a
            // checked-out member keeps its local state when rows are reloaded.
            if (retVal != null && !retVal.IsValid && !retVal.IsCheckedout) 
                retVal.Refresh(dr);
            try {
                // StampStatus is read as an integer and cast to EObjectStatus. Any failure here,
                // including a missing column, is swallowed, and status and post-initialization are
                // then not applied.
                EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(stampStatus, false);
                retVal.PostInitialize();
            } catch (Exception) {
            }
            return retVal;
        }
        public ModelRoleAuthorizationObject Add() 
        {
            return Add(Guid.NewGuid());
        }
        public ModelRoleAuthorizationObject Add(Guid id) 
        {
            OnAccess();
            ModelRoleAuthorizationObject retVal = null;
            // A read-only collection throws CollectionIsReadOnlyException. Otherwise the factory's
            // member is marked Inserted, linked to the parent when that parent is a ModelRole,
            // post-initialized and then added. Null is returned if the factory gives null.
            if (!IsReadOnly) {
                ModelRoleAuthorizationObject newItem = Root().Factory.CreateModelRoleAuthorizationObject(id, this, IsReadOnly);
                if (newItem != null) {
                    newItem.InitStatus(EObjectStatus.Inserted, true);
                    if (ParentObject is ModelRole) {
                        newItem.ModelRole = (ModelRole) ParentObject;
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
