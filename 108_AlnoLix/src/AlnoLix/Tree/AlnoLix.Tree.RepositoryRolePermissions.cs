/*
 * Manages the RepositoryRolePermission members under one parent. CreateMember turns a DataRow into
 * a member through the Root's Factory, and Add creates a new member linked to a RepositoryRole
 * parent. RummageTrashcan returns a trash-flagged, read-only collection. It copies that collection
 * from TrashCan and refreshes from the store only when the copy is empty, caching whatever the
 * refresh returns.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class RepositoryRolePermissions : DataCollectionBase<RepositoryRolePermission>
    {
        protected internal RepositoryRolePermissions(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// CheckTimeStamp and OnAccess run before TrashCan is read; the method returns null when
        /// nothing is found.
        /// </summary>
        public RepositoryRolePermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The new collection has no parent and shares this collection's Root and WhereClause,
            // which are assigned before any Refresh uses it.
            RepositoryRolePermissions retval = new RepositoryRolePermissions(null, true);
            retval.IsTrash = true;
            retval.Root(this.Root());
            retval.WhereClause = WhereClause;

            // Entries whose value is null are left out of the copy.
            foreach (System.Collections.Generic.KeyValuePair<Guid, RepositoryRolePermission> pair in TrashCan)
            {
                if (pair.Value != null)
                    retval.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            if (retval.Count == 0)
            {
                try
                {
                    // Runs only on an empty copy. Members it loads are stored back into TrashCan
                    // by Identification, overwriting any entry with the same key.
                    retval.Refresh(true);

                    foreach (RepositoryRolePermission objectinfo in retval)
                        TrashCan[objectinfo.Identification()] = objectinfo;
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed, so a failed load ends in the null return
                    // below.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            if (retval.Count == 0) return null;

            return retval;
        }

        public override string ObjectType() { return "RepositoryRolePermission"; }

        internal override string IdentificationColumn() { return "ID"; }

        internal override bool IsSsoMember() { return false; }

        internal override bool MultipleParentType() { return true; }

        internal override bool CheckoutEnabled() { return true; }

        /// <summary>
        /// Row values are applied only to a member that is neither valid nor checked out; a valid
        /// or checked-out member is returned as it is.
        /// </summary>
        protected internal override RepositoryRolePermission CreateMember(DataRow dr)
        {
            // A DBNull or malformed ID makes this conversion throw, and the exception reaches the
            // caller.
            Guid Id = new Guid(dr[IdentificationColumn()].ToString());

            RepositoryRolePermission RepositoryRolePermission = Root().Factory.CreateRepositoryRolePermission(Id, this, IsReadOnly);

            if (RepositoryRolePermission != null)
            {
                if ((!RepositoryRolePermission.IsValid) && (!RepositoryRolePermission.IsCheckedout))
                    RepositoryRolePermission.Refresh(dr);

                try
                {
                    // StampStatus is optional, and the try also covers PostInitialize. A row
                    // without that column yields a member whose status was not set here.
                    EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    RepositoryRolePermission.InitStatus(stampStatus, false);

                    //Inform the Indexer that the Object is ready to use!
                    RepositoryRolePermission.PostInitialize();
                }
                catch (Exception) { } //This column is not a mandatory column!
            }
            return RepositoryRolePermission;
        }

        public RepositoryRolePermission Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Adding to a read-only collection throws, and a null result from the Factory makes this
        /// return null without adding anything.
        /// </summary>
        public RepositoryRolePermission Add(Guid id)
        {
            OnAccess();

            RepositoryRolePermission retval = null;

            if (!IsReadOnly)
            {
                RepositoryRolePermission RepositoryRolePermission = Root().Factory.CreateRepositoryRolePermission(id, this, IsReadOnly);

                if (RepositoryRolePermission != null)
                {
                    RepositoryRolePermission.InitStatus(EObjectStatus.Inserted, true);
                    // RepositoryRole is assigned only when the parent really is one; under another
                    // parent type the member is left unlinked.
                    if (ParentObject is RepositoryRole)
                        RepositoryRolePermission.RepositoryRole = (RepositoryRole)ParentObject;
                    RepositoryRolePermission.PostInitialize();
                    // The member joins the collection only after its status, parent link and
                    // PostInitialize are in place.
                    AddMemberToCollection(RepositoryRolePermission);
                    retval = RepositoryRolePermission;
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());
            return retval;
        }
    }
}
