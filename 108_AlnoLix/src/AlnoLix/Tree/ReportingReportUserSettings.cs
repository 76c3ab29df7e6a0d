namespace AlnoLix.Tree
{

    using System;
    using System.Collections.Generic;
    using System.Data;
    using ZalneZa.Common.Application;

    /// <summary>
    /// A collection of ReportingReportUserSetting objects.
    /// </summary>
    [Serializable]
    public class ReportingReportUserSettings : DataCollectionBase<ReportingReportUserSetting>
    {
        /// <summary>
        /// Create a new instance of <see cref="Tree.ReportingReportUserSettings"/>
        /// </summary>
        protected internal ReportingReportUserSettings(DataObjectBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// Retrieves deleted members of the collection
        /// </summary>
        /// <returns>collection of deleted readonly members</returns>
        /// <remarks> this collection will only contain deleted objects</remarks>
        public ReportingReportUserSettings RummageTrashcan()
        {
            //Check for TimeStamp to see if the object
            //needs to be reloaded from the database
            CheckTimeStamp();
            //Check if the container needs to be loaded.
            OnAccess();

            // The trash view has no parent and is read-only, so deleted settings cannot be changed
            // through it.
            ReportingReportUserSettings coll = new ReportingReportUserSettings(null, true);
            coll.IsTrash = true;
            coll.Root(Root());
            coll.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ReportingReportUserSetting> de in TrashCan)
            {
                if (de.Value != null)
                {
                    coll.InnerDictionary.Add(de.Value.Identification(), de.Value);
                }
            }
            // The database is asked for deleted rows only when none are in memory; loaded rows are
            // kept in TrashCan.
            if (coll.Count == 0)
                try
                {
                    coll.Refresh(true);

                    foreach (ReportingReportUserSetting m in coll)
                    {
                        TrashCan[m.Identification()] = m;
                    }
                }
                catch (Exception ex) { ApplicationContext.Log.Error(this.GetType(), ex); }

            // Returns null, not an empty collection, when there is nothing deleted.
            if (coll.Count == 0)
                return null;
            else
                return coll;
        }

        public override string ObjectType()
        {
            // The type string differs from the class name and is what callers and errors see.
            return "ReportingObjectUserSetting";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override Boolean IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Used to identify multi Parent type.
        /// </summary>
        /// <returns>True if the derived collection has multi Parent type.</returns>
        internal override Boolean MultipleParentType()
        {
            return true;
        }

        internal override Boolean CheckoutEnabled()
        {
            return true;
        }

        internal ReportingReport Parent
        {
            get
            {
                return (ReportingReport)ParentObject;
            }
        }

        protected internal override ReportingReportUserSetting CreateMember(DataRow dr)
        {
            // The ID column must hold a Guid string or this throws FormatException.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingReportUserSetting obj = Root().Factory.CreateReportingReportUserSetting(id, this, IsReadOnly);
            if (obj != null)
            {
                // Loaded or checked-out members keep their in-memory values.
                if (!obj.IsValid && !obj.IsCheckedout)
                    obj.Refresh(dr);
                // A missing or bad StampStatus is ignored, leaving the default status and skipping
                // PostInitialize.
                try
                {
                    ServerAPI.Database.EObjectStatus e = (ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    obj.InitStatus(e, false);
                    obj.PostInitialize();
                }
                catch (Exception) { }
            }
            return obj;
        }

        /// <summary>
        /// Create and add new member with new Guid.
        /// </summary>
        /// <returns>ReportingReportUserSetting member</returns>
        public ReportingReportUserSetting Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create and add new member with specific Guid. Use carefully!
        /// </summary>
        /// <param name="id">ID to use</param>
        /// <returns>ReportingReportUserSetting member</returns>
        public ReportingReportUserSetting Add(Guid id)
        {
            OnAccess();
            ReportingReportUserSetting mo = null;

            // Read-only collections throw instead of adding.
            if (!IsReadOnly)
            {
                ReportingReportUserSetting m = Root().Factory.CreateReportingReportUserSetting(id, this, IsReadOnly);
                if (m != null)
                {
                    // Marked inserted so the next save writes a new row.
                    m.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The setting is tied to its report through IDFolderReport, taken from the
                    // parent's ID.
                    m.IDFolderReport = ParentObject.Identification();
                    m.PostInitialize();
                    AddMemberToCollection(m);
                    mo = m;
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());

            return mo;
        }
    }
}
