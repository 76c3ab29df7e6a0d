/*
 * Holds the SsoCustomUserManualGroup link objects under a parent object and creates them through
 * the root's factory. CreateMember builds an object from a loaded DataRow and applies the row's
 * StampStatus. Add creates a new object marked Inserted and links it to the parent when the parent
 * is an SsoCustomUser or an SsoManualGroup. RummageTrashcan gathers trashed members from TrashCan,
 * or refreshes them from the store when none are cached and writes them into TrashCan.
 */
using System;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using CommonApplicationContext = ZalneZa.Common.Application.ApplicationContext;

namespace AlnoLix.Tree
{
    ///<summary>
    ///<p>SsoCustomUserManualGroup collection</p>
    ///</summary>

    public class SsoCustomUserManualGroups : DataCollectionBase<SsoCustomUserManualGroup>
    {
        #region Constructors
        protected internal SsoCustomUserManualGroups(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        /// <summary>
        /// Gives null, not an empty collection, when nothing is found in the trash.
        /// </summary>
        public SsoCustomUserManualGroups RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result has no parent and is read-only; it copies this collection's root and
            // WhereClause so that its refresh uses the same root and filter.
            SsoCustomUserManualGroups col = new SsoCustomUserManualGroups(null, true);
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, SsoCustomUserManualGroup> item in TrashCan)
            {
                // Entries whose value is null are left out.
                if (item.Value != null)
                    col.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }

            // The store is read only when the cache gave no members; each loaded member is then
            // stored in TrashCan by its identification, so the next call is served from the cache.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (SsoCustomUserManualGroup dw in col)
                    {
                        TrashCan[dw.Identification()] = dw;
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the refresh are logged and swallowed, so the call ends by
                    // returning null.
                    CommonApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (col.Count == 0)
                return null;
            else
                return col;
        }

        #region Overridables
        public override string ObjectType() { return SsoCustomUserManualGroup.OBJECT_TYPE; }
        internal override string IdentificationColumn() { return SsoCustomUserManualGroup.MEMBER_ID; }
        internal override bool IsSsoMember() { return SsoCustomUserManualGroup.OBJECTGROUP_SSO; }
        internal override bool MultipleParentType() { return true; }
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        internal DataObjectBase Parent
        {
            get
            {
                return base.ParentObject;

            }
        }
        #endregion

        #region Created code pattern
        protected internal override SsoCustomUserManualGroup CreateMember(DataRow dr)
        {
            // The identification column text is parsed as a Guid; DBNull or bad text throws before
            // any object is created.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoCustomUserManualGroup dw = this.Root().Factory.CreateSsoCustomUserManualGroup(id, this, IsReadOnly);
            // The row is applied only when the object is neither valid already nor checked out,
            // which keeps a cached or edited object's state intact.
            if (dw != null && !dw.IsValid && !dw.IsCheckedout)
                dw.Refresh(dr);

            // Store stamp status
            try
            {
                // If StampStatus is missing or not convertible, or dw is null, the exception is
                // ignored; InitStatus and PostInitialize are then skipped for this object.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                dw.InitStatus(status, false);
                dw.PostInitialize();
            }
            catch (Exception)
            {
            }
            return dw;
        }

        public SsoCustomUserManualGroup Add()
        {
            // The new member gets a random Guid as its identification.
            return Add( System.Guid.NewGuid() );
        }

        public SsoCustomUserManualGroup Add( System.Guid id )
        {
            // A read-only collection throws CollectionIsReadOnlyException; a null factory result
            // is returned without being added.
            OnAccess();
            SsoCustomUserManualGroup dw = null;
            if (!IsReadOnly)
            {
                dw = this.Root().Factory.CreateSsoCustomUserManualGroup(id, this, IsReadOnly);
                if (dw != null)
                {
                    dw.InitStatus(EObjectStatus.Inserted, true);
                    // Each parent type is checked on its own, so only the reference matching the
                    // parent's type is set.
                    if (ParentObject is SsoCustomUser)
                        dw.SsoCustomUser = (SsoCustomUser)ParentObject;
                    if (ParentObject is SsoManualGroup)
                        dw.SsoManualGroup = (SsoManualGroup)ParentObject;
                    // PostInitialize follows the parent link and comes before the object joins the
                    // collection.
                    dw.PostInitialize();
                    AddMemberToCollection(dw);
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());
            return dw;
        }
        #endregion

    }
}
