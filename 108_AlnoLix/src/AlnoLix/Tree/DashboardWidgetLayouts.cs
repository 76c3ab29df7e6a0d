using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// class holding a collection of DashboardWidgetLayouts
    /// </summary>
    public class DashboardWidgetLayouts : DataCollectionBase<DashboardWidgetLayout>
	{
        ///<summary>
        /// constructor for internal use
        /// </summary>
        protected internal DashboardWidgetLayouts(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

        /// <summary>
        /// fills the collection with previously deleted objects from TrashCan
        /// </summary>
        /// <returns></returns>
        public DashboardWidgetLayouts RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            
            // The result is a separate read-only collection with no parent, marked as trash, so
            // restoring from it never touches this collection's members.
            DashboardWidgetLayouts tmpresult = new DashboardWidgetLayouts(null, true);
            tmpresult.IsTrash = true;
            tmpresult.Root(Root());
            tmpresult.WhereClause = this.WhereClause;

            // Cached trash entries are used first; null slots are skipped so they cannot reach the
            // dictionary.
            foreach (KeyValuePair<Guid, DashboardWidgetLayout> pair in TrashCan)
                if (pair.Value != null)
                    tmpresult.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

            // if trashcan empty then fill it
            if (tmpresult.Count == 0)
            {
                // A failed reload is only logged, so the caller sees null rather than an
                // exception.
                try
                {
                    // Reloaded rows are written back into the trash can so the next call is served
                    // from the cache.
                    tmpresult.Refresh(true);
                    foreach (DashboardWidgetLayout tmpitem in tmpresult)
                        TrashCan[tmpitem.Identification()] = tmpitem;
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex, null);
                }
            }

            // An empty result is reported as null, not as an empty collection; callers must test
            // for null.
            if (tmpresult.Count == 0) return null;
            return tmpresult;
        }

        public override string  ObjectType()
        {
            return "DashboardWidgetLayout";
        }

        internal override string IdentificationColumn() { return "ID"; }
        internal override bool IsSsoMember() { return false; }
        internal override bool MultipleParentType() { return true; }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        #region Parent object

        internal DataObjectBase Parent
        {
            get { return ParentObject; }
        }
        #endregion Parent Object

        // Create a new member totaly on our own
        // this has to happen if the our collection inherit from a basecollection
        // of a given type e.g DWNode etc...
        // IMPORTANT:
        // ALWAYS call PostInitialize() on the member after initializing it!
        protected internal override DashboardWidgetLayout CreateMember(DataRow dr)
        {
            // The identification column must hold a GUID string; a null or malformed value throws
            // here, before any member exists.
            Guid tmpid = new Guid(dr[IdentificationColumn()].ToString());
            DashboardWidgetLayout tmpobj = Root().Factory.CreateDashboardWidgetLayout(tmpid, this, IsReadOnly);
            // Only a fresh, non-checked-out object is loaded from the row, so local edits on a
            // checked-out cached instance are not overwritten.
            if ((tmpobj != null) && (tmpobj.IsValid == false) && (tmpobj.IsCheckedout == false))
                tmpobj.Refresh(dr);   // initial load

            // some cache optimisation
            try
            {
                // A missing or non-numeric StampStatus column is swallowed, and then
                // PostInitialize is skipped for this member as well.
                EObjectStatus tmpstatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                tmpobj.InitStatus(tmpstatus, false);
                tmpobj.PostInitialize();
            }
            catch (Exception) { }

            return tmpobj;
        }

        /// <summary>
        /// Adding a new DashboardWidgetLayout to the collection
        /// </summary>
        /// <returns></returns>
        public DashboardWidgetLayout Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Adding a new DashboardWidgetLayout to the collection
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DashboardWidgetLayout Add(System.Guid id)
        {
            OnAccess();
            DashboardWidgetLayout tmpresult = null;

            // New members may only be added to a writable collection; otherwise the call throws
            // instead of returning null.
            if (IsReadOnly == false)
            {
                DashboardWidgetLayout tmpobj = Root().Factory.CreateDashboardWidgetLayout(id, this, IsReadOnly);
                if (tmpobj != null)
                {
                    // The member is marked Inserted before the inverse keys are set, so it is
                    // saved as a new row.
                    tmpobj.InitStatus(EObjectStatus.Inserted, true);
                    // Fill the Inverse Members
                    if (this.ParentObject is DashboardLayout)
                        tmpobj.DashboardLayout = (DashboardLayout)this.ParentObject;
                    // Both checks run independently, so the parent fills whichever of the two
                    // foreign keys matches its type.
                    if (this.ParentObject is DashboardWidget)
                        tmpobj.DashboardWidget = (DashboardWidget)this.ParentObject;

                    tmpobj.PostInitialize();
                    AddMemberToCollection(tmpobj);
                    tmpresult = tmpobj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return tmpresult;
        }

    }	// end of DashboardWidgetLayouts 
}	// endof namespace AlnoLix.Tree 
