/*
 * Holds the script members of a report as a keyed collection whose members are built from data
 * rows or created new through the root's factory. CreateMember turns a loaded row into a member
 * and applies its stored status. Add creates an inserted member and links it to the parent report.
 * RummageTrashcan gathers deleted members into a separate read-only collection; it reuses the
 * trash cache and fills that cache from the data source only when it is empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{    
    public class ReportingReportScripts : DataCollectionBase<ReportingReportScript>
    {

        protected internal ReportingReportScripts(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns a read-only trash collection that shares this collection's root and filter, or
        /// null when nothing is found. Cached trash entries are used first. Only when none are
        /// cached does it query, and the loaded items are written back into TrashCan so the next
        /// call skips the query. Example: two non-null cached entries give a two-item result with
        /// no query.
        /// </summary>
        public ReportingReportScripts RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            
            ReportingReportScripts ac = new ReportingReportScripts(null, true);
            ac.IsTrash = true;
            ac.Root(Root());
            ac.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ReportingReportScript> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    ac.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }

            if (ac.Count == 0)
            {
                try
                {
                    ac.Refresh(true);
                    foreach (ReportingReportScript item in ac)
                    {
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception ex)
                {
                    // A failed query is logged and leaves the result empty, so the caller gets
                    // null instead of an exception.
                    ApplicationContext.Log.Error(GetType(), ex, null);
                }
            }

            if (ac.Count == 0)
            {
                return null;
            }
            return ac;
        }

        public override string ObjectType()
        {
            return "ReportingReportScript";
        }

        internal override string IdentificationColumn()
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

        protected internal override ReportingReportScript CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            ReportingReportScript retVal = this.Root().Factory.CreateReportingReportScript(ID, this, IsReadOnly);

            // A member that is already valid or checked out keeps its in-memory values; only other
            // members are overwritten from the row.
            if ((retVal != null) && (!retVal.IsValid) && (!retVal.IsCheckedout))
            {
                retVal.Refresh(dr);
            }
            // If StampStatus is missing or not numeric, the exception is discarded and the member
            // is returned without this status or PostInitialize.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(status, false);
                retVal.PostInitialize();
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        public ReportingReportScript Add()
        {
            return Add(Guid.NewGuid());
        }

        public ReportingReportScript Add(System.Guid id)
        {
            OnAccess();
            ReportingReportScript retVal = null;
            if (!IsReadOnly)
            {
                ReportingReportScript item = this.Root().Factory.CreateReportingReportScript(id, this, IsReadOnly);
                if (item != null)
                {
                    item.InitStatus(EObjectStatus.Inserted, true);
        if (ParentObject is ReportingReport)
        {
            item.ReportingReport = (ReportingReport)ParentObject;
                    
        }
                    item.PostInitialize();
                    AddMemberToCollection(item);
                    retVal = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return retVal;
        }
    }
}
