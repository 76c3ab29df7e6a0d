using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.Common;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System.ServiceModel;
using AlnoLix.Tree;


namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of SsoRolePermission. You can use this class to find and return collection of SsoRolePermission.
    /// </summary>
    public class SsoRolePermissions : DataCollectionBase<SsoRolePermission>
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// <param name="Parent">The parent data object of this collection (otherwise null)</param>
        /// <param name="ReadOnly">True: only give readonly access</param>
        /// </summary>
        protected internal SsoRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Trashcan

        /// <summary>
        /// Returns all SsoRolePermissions with IsTrash = true, taken from the trashcan or otherwise selected from the server (null if there are none).
        /// Example:
        /// SsoRolePermissions tos = theTreeObjects.RummageTrashcan()
        /// </summary>
        public SsoRolePermissions RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            // The result is a detached, read-only collection with no parent, so members listed in
            // it cannot be edited through it and it is not linked back into the tree.
            SsoRolePermissions collNew = new SsoRolePermissions(null, true);
            collNew.IsTrash = true;
            collNew.Root(this.Root());

            // The same filter is reused so that a server refresh selects trash for the same subset
            // this collection covers.
            collNew.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, SsoRolePermission> kv in TrashCan)
            {
                if (kv.Value != null)
                {
                    // Keys come from each object's own identification, so two trash entries with
                    // the same ID would make Add throw here.
                    collNew.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
                }
            }

            // An empty trashcan is taken to mean nothing has been fetched yet, so the server is
            // asked once and the results are cached in TrashCan for later calls.
            if (collNew.Count == 0)
            {
                // no trash objects selected yet
                try
                {
                    // Refresh runs against the trash flag set above, so only deleted entries are
                    // selected.
                    collNew.Refresh(true);
                    foreach (SsoRolePermission to in collNew)
                    {
                        TrashCan[to.Identification()] = to;
                    }
                }
                catch (Exception e)
                {
                    // A failed server call is logged and swallowed; the caller then sees null, the
                    // same as when there is no trash.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            // Callers must check for null rather than for an empty collection.
            if (collNew.Count == 0) return null;
            return collNew;
        }

        #endregion

        #region Abstract implementations

        public override string ObjectType()
        {
            return "SsoRolePermission";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return true;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        #endregion

        #region Working with collections

        #region Non-static methods/members

        internal DataObjectBase Parent
        {
            get { return this.ParentObject; }
        }

        /// <summary>
        /// Is called by refresh to create and refresh the objects in collection
        /// </summary>
        protected internal override SsoRolePermission CreateMember(System.Data.DataRow dr)
        {
            // The ID column value is converted through its string form, so a DBNull or a non-GUID
            // value throws FormatException here and stops the refresh.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            SsoRolePermission objNew =
                this.Root().Factory.CreateSsoRolePermission(id, this, IsReadOnly);
            // An object that is already valid or checked out is left as it is, so local edits are
            // not overwritten by the server row.
            if (objNew != null && !objNew.IsValid && !objNew.IsCheckedout)
                objNew.Refresh(dr);
            try
            {
                // The StampStatus column is only present in some result sets; when it is missing,
                // the exception skips both status setup and PostInitialize.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                objNew.InitStatus(status, false);
                objNew.PostInitialize();
            }
            catch (Exception e)
            {
                // no status here (ok). eg for asynchronous calls
            }
            return objNew;
        }


        /// <summary>
        /// Add a new SsoRolePermission to the collection.
        /// </summary>
        public SsoRolePermission Add()
        {
            // Each call produces a fresh GUID, so repeated calls never collide on the key.
            return this.Add(Guid.NewGuid());
        }


        /// <summary>
        /// Add a new SsoRolePermission to the collection.
        /// </summary>
        public SsoRolePermission Add(System.Guid id)
        {
            this.OnAccess();
            SsoRolePermission newMember = null;
            if (!this.IsReadOnly)
            {
                // The read-only check comes first, so a read-only collection throws instead of
                // returning null.
                SsoRolePermission obj = this.Root().Factory.CreateSsoRolePermission(id, this, IsReadOnly);
                // A null from the factory makes Add return null without throwing.
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // The back-reference is set from whichever parent type owns this collection;
                    // with any other parent, or none, both stay unset.
                    if (this.ParentObject is SsoPermission) obj.SsoPermission = (SsoPermission)this.ParentObject;
                    if (this.ParentObject is SsoRole) obj.SsoRole = (SsoRole)this.ParentObject;
                    // PostInitialize runs after the parent links are set and before the object
                    // joins the collection.
                    obj.PostInitialize();
                    this.AddMemberToCollection(obj);
                    newMember = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());
            return newMember;
        }

        #endregion

        #endregion

    }

}
