/*
 * Holds the SsoCustomGroupManualGroup link objects that belong to a parent object, and builds
 * those objects through the root's factory. Members arrive in one of two ways. CreateMember turns
 * a loaded DataRow into an object and applies the row's stored StampStatus. Add makes a new object
 * marked Inserted and ties it to the parent when the parent is an SsoCustomGroup or an
 * SsoManualGroup. RummageTrashcan returns a read-only collection of trashed members: it reads them
 * from the TrashCan dictionary, or reloads them and writes them back into TrashCan when the
 * dictionary yields none.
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
    ///<p>SsoCustomGroupManualGroup collection</p>
    ///</summary>

    public class SsoCustomGroupManualGroups : DataCollectionBase<SsoCustomGroupManualGroup>
    {
        #region Constructors
        protected internal SsoCustomGroupManualGroups(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        /// <summary>
        /// Returns null rather than an empty collection when no trashed member is found, so callers
        /// must test for null.
        /// </summary>
        public SsoCustomGroupManualGroups RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash collection has no parent and is read-only, but it shares this collection's
            // root and WhereClause, so its refresh runs against the same root and filter.
            SsoCustomGroupManualGroups col = new SsoCustomGroupManualGroups(null, true);
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, SsoCustomGroupManualGroup> item in TrashCan)
            {
                // Null entries in TrashCan are skipped.
                if (item.Value != null)
                    col.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }

            // The store is consulted only when the cached trash gave nothing; the refreshed
            // members are then kept in TrashCan under their identification, so a later call finds
            // them in the cache.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (SsoCustomGroupManualGroup dw in col)
                    {
                        TrashCan[dw.Identification()] = dw;
                    }
                }
                catch (Exception ex)
                {
                    // A failed refresh is logged and not rethrown; col stays empty and the method
                    // returns null.
                    CommonApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (col.Count == 0)
                return null;
            else
                return col;
        }

        #region Overridables
        public override string ObjectType() { return SsoCustomGroupManualGroup.OBJECT_TYPE; }
        internal override string IdentificationColumn() { return SsoCustomGroupManualGroup.MEMBER_ID; }
        internal override bool IsSsoMember() { return SsoCustomGroupManualGroup.OBJECTGROUP_SSO; }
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
        protected internal override SsoCustomGroupManualGroup CreateMember(DataRow dr)
        {
            // The identification column is read as text and parsed into a Guid; a DBNull or
            // malformed value throws here, before the factory is called.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoCustomGroupManualGroup dw = this.Root().Factory.CreateSsoCustomGroupManualGroup(id, this, IsReadOnly);
            // Row data is applied only to an object that is not yet valid and not checked out, so
            // a cached or edited object keeps its current state.
            if (dw != null && !dw.IsValid && !dw.IsCheckedout)
                dw.Refresh(dr);

            // Store stamp status
            try
            {
                // A missing or unconvertible StampStatus (or a null dw) throws inside this block
                // and is ignored; InitStatus and PostInitialize are then skipped and the object is
                // returned as it stands.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                dw.InitStatus(status, false);
                dw.PostInitialize();
            }
            catch (Exception)
            {
            }
            return dw;
        }

        public SsoCustomGroupManualGroup Add()
        {
            // Uses a fresh random Guid as the new member's identification.
            return Add( System.Guid.NewGuid() );
        }

        public SsoCustomGroupManualGroup Add( System.Guid id )
        {
            // Returns null without adding anything when the factory returns null; a read-only
            // collection throws CollectionIsReadOnlyException instead.
            OnAccess();
            SsoCustomGroupManualGroup dw = null;
            if (!IsReadOnly)
            {
                dw = this.Root().Factory.CreateSsoCustomGroupManualGroup(id, this, IsReadOnly);
                if (dw != null)
                {
                    dw.InitStatus(EObjectStatus.Inserted, true);
                    // The two type checks are independent, so the parent fills whichever reference
                    // matches its type and the other reference stays unset.
                    if (ParentObject is SsoCustomGroup)
                        dw.SsoCustomGroup = (SsoCustomGroup)ParentObject;
                    if (ParentObject is SsoManualGroup)
                        dw.SsoManualGroup = (SsoManualGroup)ParentObject;
                    // PostInitialize runs after the parent link is set and before the object is
                    // placed in the collection.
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
