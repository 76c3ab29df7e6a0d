/*
 * Collection of ApplicationPlanningRegisterredRolePermission objects with checkout enabled.
 * CreateMember turns a loaded DataRow into an object carrying its stored status. Add creates new
 * inserted members linked to a parent role permission. RummageTrashcan gathers deleted members
 * from the local trash can or, when that is empty, from the store.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using System.Data;
using System;
using AlnoLix.Client;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;
using AlnoLix.Tree;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree {
    #region ApplicationPlanningRegisterredRolePermissions
    public class ApplicationPlanningRegisterredRolePermissions : DataCollectionBase<ApplicationPlanningRegisterredRolePermission> {

        protected internal ApplicationPlanningRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// Obtains all deleted instances of ApplicationPlanningRegisterredRolePermission present in the
        /// local trash can and, if there are none, searches the persistent store for objects present in the
        /// deleted state and puts them into the trash can.
        /// </summary>
        public new ApplicationPlanningRegisterredRolePermissions RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();

            // The result is a separate read-only trash list under the same root and where clause;
            // items found here go into that list, not into this collection.
            ApplicationPlanningRegisterredRolePermissions newlist = new ApplicationPlanningRegisterredRolePermissions(null, true);
            newlist.IsTrash = true;
            newlist.Root(Root());
            newlist.WhereClause = WhereClause;
            // Null trash entries are skipped; the rest are keyed by their Identification.
            foreach (KeyValuePair<Guid, ApplicationPlanningRegisterredRolePermission> pair in TrashCan) {
                if (pair.Value != null) { newlist.InnerDictionary.Add(pair.Value.Identification(), pair.Value); }
            }
            // Only an empty local trash can triggers a store read. Each loaded item is then
            // written into TrashCan by id, replacing any entry with the same key. A failure is
            // logged and treated like finding nothing.
            if (newlist.Count == 0) {
                try {
                    newlist.Refresh(true);
                    foreach (ApplicationPlanningRegisterredRolePermission ApplicationPlanningRegisterredRolePermission in newlist) {
                        TrashCan[ApplicationPlanningRegisterredRolePermission.Identification()] = ApplicationPlanningRegisterredRolePermission;
                    }
                } catch (Exception e) {
                    ApplicationContext.Log.Error(GetType(), e);
                }
            }
            // Finding no deleted items gives null, not an empty list.
            if (newlist.Count == 0) return null;
            return newlist;
        }

        public override string ObjectType() {
            return "RegisterredModelRolePermission";
        }

        internal override string IdentificationColumn() {
            return "ID";
        }


        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }
        internal override bool CheckoutEnabled() {
            return true;
        }

        protected internal override ApplicationPlanningRegisterredRolePermission CreateMember(DataRow dr) {
            // The ID column text is parsed with new Guid, which throws FormatException if the text
            // is not a Guid.
            Guid newid = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationPlanningRegisterredRolePermission newobj = Root().Factory.CreateApplicationPlanningRegisterredRolePermission(newid, this, IsReadOnly);
            // The row is applied only to an object that is not yet valid and not checked out, so a
            // checked-out object keeps its local values.
            if (newobj != null && !newobj.IsValid && !newobj.IsCheckedout) {
                newobj.Refresh(dr);
            }
            // Any exception while reading StampStatus or setting the status, for instance a
            // missing column, is swallowed and the object is returned as it stands.
            try {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                newobj.InitStatus(status, false);
                newobj.PostInitialize();
            } catch (Exception) { }
            return newobj;
        }



        /// <summary>
        /// Adds a new member under a fresh random Guid.
        /// </summary>
        public ApplicationPlanningRegisterredRolePermission Add() {
            return Add(Guid.NewGuid());
        }

        public ApplicationPlanningRegisterredRolePermission Add(Guid id) {
            OnAccess();

            ApplicationPlanningRegisterredRolePermission result = null;
            // A read-only collection throws CollectionIsReadOnlyException. A null from the factory
            // returns null and nothing is added. Otherwise the member is marked Inserted, linked
            // to the parent when that parent is an ApplicationPlanningRolePermission,
            // post-initialized and then added.
            if (!IsReadOnly) {
                ApplicationPlanningRegisterredRolePermission newApplicationPlanningRegisterredRolePermission = Root().Factory.CreateApplicationPlanningRegisterredRolePermission(id, this, IsReadOnly);
                if (newApplicationPlanningRegisterredRolePermission != null) {
                    newApplicationPlanningRegisterredRolePermission.InitStatus(EObjectStatus.Inserted, true);
                    if (ParentObject is ApplicationPlanningRolePermission) {
                        newApplicationPlanningRegisterredRolePermission.ApplicationPlanningRolePermission = ((ApplicationPlanningRolePermission)ParentObject);
                    }
                    newApplicationPlanningRegisterredRolePermission.PostInitialize();
                    this.AddMemberToCollection(newApplicationPlanningRegisterredRolePermission);
                    result = newApplicationPlanningRegisterredRolePermission;
                }
            } else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return result;
        }


    }
    #endregion ApplicationPlanningRegisterredRolePermissions
}
