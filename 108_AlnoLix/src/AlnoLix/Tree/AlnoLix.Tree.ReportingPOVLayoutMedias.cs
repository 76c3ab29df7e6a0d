/*
 * Keeps the ReportingPOVLayoutMedia members of one parent object, turns DataRows into members
 * through the Root's Factory, and creates new members with Add. RummageTrashcan builds a separate
 * collection marked as trash. It fills that collection first from the in-memory TrashCan, and only
 * if that yields nothing does it refresh from the store and copy the results back into TrashCan.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ReportingPOVLayoutMedias : DataCollectionBase<ReportingPOVLayoutMedia>
    {
        protected internal ReportingPOVLayoutMedias(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns null rather than an empty collection when neither TrashCan nor the refresh
        /// yields a member, so callers must test for null.
        /// </summary>
        public ReportingPOVLayoutMedias RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The result has no parent and is created with the read-only flag set; it takes this
            // collection's Root and WhereClause before any Refresh runs on it.
            ReportingPOVLayoutMedias retval = new ReportingPOVLayoutMedias(null, true);
            retval.IsTrash = true;
            retval.Root(this.Root());
            retval.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingPOVLayoutMedia> pair in TrashCan)
            {
                if (pair.Value != null)
                    retval.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            if (retval.Count == 0)
            {
                try
                {
                    // Reached only when the cache gave nothing; the refreshed members are stored
                    // back into TrashCan by key, so the next call can be served from the cache.
                    retval.Refresh(true);

                    foreach (ReportingPOVLayoutMedia objectinfo in retval)
                        TrashCan[objectinfo.Identification()] = objectinfo;
                }
                catch (Exception e)
                {
                    // A failed refresh is logged and not rethrown; control then falls through to
                    // the count check below.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            if (retval.Count == 0) return null;

            return retval;
        }

        public override string ObjectType() { return "ReportingPOVLayoutMedia"; }

        internal override string IdentificationColumn() { return "ID"; }

        internal override bool IsSsoMember() { return false; }

        internal override bool MultipleParentType() { return true; }

        internal override bool CheckoutEnabled() { return true; }

        /// <summary>
        /// Gets the member for one row from the Factory. The row is copied in only when the member
        /// is neither valid nor checked out, so a checked-out object keeps its current values.
        /// </summary>
        protected internal override ReportingPOVLayoutMedia CreateMember(DataRow dr)
        {
            // A null or non-Guid ID value makes the Guid constructor throw here, outside any try.
            Guid Id = new Guid(dr[IdentificationColumn()].ToString());

            ReportingPOVLayoutMedia ReportingPOVLayoutMedia = Root().Factory.CreateReportingPOVLayoutMedia(Id, this, IsReadOnly);

            if (ReportingPOVLayoutMedia != null)
            {
                if ((!ReportingPOVLayoutMedia.IsValid) && (!ReportingPOVLayoutMedia.IsCheckedout))
                    ReportingPOVLayoutMedia.Refresh(dr);

                try
                {
                    // If StampStatus is absent or not convertible to an int, the exception is
                    // swallowed and both InitStatus and PostInitialize are skipped for this
                    // member.
                    EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    ReportingPOVLayoutMedia.InitStatus(stampStatus, false);

                    //Inform the Indexer that the Object is ready to use!
                    ReportingPOVLayoutMedia.PostInitialize();
                }
                catch (Exception) { } //This column is not a mandatory column!
            }
            return ReportingPOVLayoutMedia;
        }

        public ReportingPOVLayoutMedia Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection, and returns null if the
        /// Factory gives no object.
        /// </summary>
        public ReportingPOVLayoutMedia Add(Guid id)
        {
            OnAccess();

            ReportingPOVLayoutMedia retval = null;

            if (!IsReadOnly)
            {
                ReportingPOVLayoutMedia ReportingPOVLayoutMedia = Root().Factory.CreateReportingPOVLayoutMedia(id, this, IsReadOnly);

                if (ReportingPOVLayoutMedia != null)
                {
                    // The member is marked Inserted, linked to its parent and post-initialized
                    // before it joins the collection.
                    ReportingPOVLayoutMedia.InitStatus(EObjectStatus.Inserted, true);
                    // The back-link is set only when the parent is a ReportingPOVLayout; under any
                    // other parent type it stays as the Factory left it.
                    if (ParentObject is ReportingPOVLayout)
                        ReportingPOVLayoutMedia.ReportingPOVLayout = (ReportingPOVLayout)ParentObject;
                    ReportingPOVLayoutMedia.PostInitialize();
                    AddMemberToCollection(ReportingPOVLayoutMedia);
                    retval = ReportingPOVLayoutMedia;
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());
            return retval;
        }
    }
}
