using System;
using ZalneZa.Common.Application;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree {
    /// <summary>
    /// Registered role permissions of a model
    /// </summary>
    public class ModelRegisterredRolePermissions : DataCollectionBase<ModelRegisterredRolePermission> {
        /// <summary>
        /// Class constructor
        /// </summary>
        protected internal ModelRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Returns a collection of objects that have been removed
        /// </summary>
        /// <returns>null if trashbin is empty</returns>
        public new ModelRegisterredRolePermissions RummageTrashcan()
        {
            // Checks the timestamp and access state before reading TrashCan.
            CheckTimeStamp();
            OnAccess();
            ModelRegisterredRolePermissions tempCol;
            // A read-only, parentless trash collection that shares this root and filter, so a
            // refresh reads removed rows for the same scope.
            tempCol = new ModelRegisterredRolePermissions(null, true);
            tempCol.IsTrash = true;
            tempCol.Root(this.Root());
            tempCol.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ModelRegisterredRolePermission> pair in TrashCan) {
                // Null trash entries are skipped.
                if (pair.Value != null)
                    tempCol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }
            // When nothing is held in memory, the database is asked for removed rows.
            if (tempCol.Count == 0) {
                try {
                    tempCol.Refresh(true);
                    //Remember the objects that are empty, or we will reload all of them next time method is invoked
                    foreach (ModelRegisterredRolePermission obj in tempCol) {
                        // Loaded objects are written back into TrashCan, so the next call finds
                        // them in memory.
                        TrashCan[obj.Identification()] = obj;
                    }
                } catch (Exception ex) {
                    // A failed load is logged and swallowed; the caller then gets null.
                    ApplicationContext.Log.Error(GetType(), ex, null);
                }
            }
            // An empty trash gives null, not an empty collection.
            return (tempCol.Count > 0 ? tempCol : null);
        }

        /// <summary>  Returns the object type of the objects hold by this collection </summary>
        public override string ObjectType() {
            // Object type name used for the members of this collection.
            return "RegisterredModelRolePermission";
        }

        /// <summary>
        /// Returns the name of the attribute that is used for identifying members
        /// </summary>
        internal override string IdentificationColumn()
        {
            return ModelRegisterredRolePermission.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ModelRegisterredRolePermission.OBJECTGROUP_SSO;
        }


        /// <summary>
        /// Returns True if the object can be a member in multiple collections
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// Retrieves a new object based on a row in a datatable.
        /// The datarow contains the attribute values for the object
        /// </summary>
        /// <param name="dr">with data for constructing the object</param>
        /// <returns>A new object is initialized and returned</returns>
        protected internal override ModelRegisterredRolePermission CreateMember(DataRow dr)
        {
            // The row's ID column must hold a parseable Guid, otherwise the Guid constructor
            // throws.
            Guid Id = new Guid((dr[this.IdentificationColumn()]).ToString());
            ModelRegisterredRolePermission obj = this.Root().Factory.CreateModelRegisterredRolePermission(Id, this, IsReadOnly);
            // Only an object that is not yet valid and not checked out is refilled from the row,
            // so local edits are not overwritten.
            if (obj != null && !obj.IsValid && !obj.IsCheckedout)
                obj.Refresh(dr);
            // Rows without a StampStatus column, or with a bad value, throw here; the exception is
            // swallowed and the object is returned without a status or PostInitialize.
            try {
                // If the factory returned null, obj is null here and the NullReferenceException is
                // swallowed as well, so null is returned.
                EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(objStatus, false);
                obj.PostInitialize();
            }
            catch(Exception) {}       

            return obj;
        }

        /// <summary>
        /// Method that instanciates a new object and adds it to the collection
        /// </summary>
        public ModelRegisterredRolePermission Add() {
            // Every new object gets a fresh random Guid as its ID.
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Method that instanciates a new object and adds it to the collection
        /// </summary>
        public ModelRegisterredRolePermission Add(Guid id) {
            OnAccess();
            ModelRegisterredRolePermission obj = null;

            // A read-only collection throws instead of adding.
            if (!IsReadOnly) {
                ModelRegisterredRolePermission tempObj = this.Root().Factory.CreateModelRegisterredRolePermission(id, this, IsReadOnly);
                if (tempObj != null) {
                    // Marked as inserted before any property is set.
                    tempObj.InitStatus(EObjectStatus.Inserted, true);

                    // When the owning object is a ModelRolePermission, the new permission is
                    // linked to it.
                    if ( this.ParentObject != null && this.ParentObject is ModelRolePermission )
                        tempObj.ModelRolePermission = (ModelRolePermission) this.ParentObject;

                    // PostInitialize runs after the link is set and before the object joins the
                    // collection.
                    tempObj.PostInitialize();
                    AddMemberToCollection(tempObj);
                    obj = tempObj;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            // Null when the factory returns null.
            return obj;
        }
    }//End Of Collection Class
}
