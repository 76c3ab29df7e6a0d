/*
 * Holds the POV members of a task report as a keyed collection. CreateMember builds a member from
 * a data row and applies its stored status. Add creates an inserted member tied to the parent's
 * ID. RummageTrashcan collects deleted members into a separate read-only collection, reading the
 * trash cache first and querying only when it is empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{    
    public class ReportingTaskPOVs : DataCollectionBase<ReportingTaskPOV>
    {

        protected internal ReportingTaskPOVs(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns null rather than an empty collection when no trash exists. Cached TrashCan
        /// entries are copied first; only if none are non-null does it call Refresh(true) and store
        /// each loaded item back in TrashCan, so later calls reuse them. A query error is logged
        /// and treated as empty.
        /// </summary>
        public ReportingTaskPOVs RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            
            ReportingTaskPOVs ac = new ReportingTaskPOVs(null, true);
            ac.IsTrash = true;
            ac.Root(Root());
            ac.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ReportingTaskPOV> pair in TrashCan)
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
                    foreach (ReportingTaskPOV item in ac)
                    {
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception ex)
                {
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
            return "ReportingTaskPOV";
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

        /// <summary>
        /// Casts the parent to ReportingTaskReport, so a parent of another type throws
        /// InvalidCastException on read.
        /// </summary>
        internal ReportingTaskReport Parent
        {
            get
            {
                return (ReportingTaskReport)ParentObject;
            }
        }

        protected internal override ReportingTaskPOV CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            ReportingTaskPOV retVal = this.Root().Factory.CreateReportingTaskPOV(ID, this, IsReadOnly);

            if ((retVal != null) && (!retVal.IsValid) && (!retVal.IsCheckedout))
            {
                retVal.Refresh(dr);
            }
            // If the StampStatus column is missing or not numeric, the exception is discarded and
            // the member is returned without this status or PostInitialize.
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

        public ReportingTaskPOV Add()
        {
            return Add(Guid.NewGuid());
        }

        public ReportingTaskPOV Add(Guid id)
        {
            OnAccess();
            ReportingTaskPOV retVal = null;
            if (!IsReadOnly)
            {
                ReportingTaskPOV item = this.Root().Factory.CreateReportingTaskPOV(id, this, IsReadOnly);
                if (item != null)
                {
                    item.InitStatus(EObjectStatus.Inserted, true);
                    // Requires a parent object, since the new POV takes the parent's ID as its
                    // task report ID before PostInitialize runs.
                    item.IDReportingTaskReport = ParentObject.Identification();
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
