namespace AlnoLix.Tree
{

    using System;
    using System.Collections.Generic;
    using System.Data;
    using ZalneZa.Common.Application;

    /// <summary>
    /// A collection of ReportingReportRoleSetting objects.
    /// </summary>
    [Serializable]
    public class ReportingReportRoleSettings : DataCollectionBase<ReportingReportRoleSetting>
    {
        /// <summary>
        /// Create a new instance of <see cref="Tree.ReportingReportRoleSettings"/>
        /// </summary>
        protected internal ReportingReportRoleSettings(DataObjectBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// Retrieves deleted members of the collection
        /// </summary>
        /// <returns>collection of deleted readonly members</returns>
        /// <remarks> this collection will only contain deleted objects</remarks>
        public ReportingReportRoleSettings RummageTrashcan()
        {
            //Check for TimeStamp to see if the object
            //needs to be reloaded from the database
            CheckTimeStamp();
            //Check if the container needs to be loaded.
            OnAccess();

            // The trash view has no parent and is read-only.
            ReportingReportRoleSettings coll = new ReportingReportRoleSettings(null, true);
            coll.IsTrash = true;
            coll.Root(Root());
            coll.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ReportingReportRoleSetting> de in TrashCan)
            {
                if (de.Value != null)
                {
                    // Null slots in the trash are skipped.
                    coll.InnerDictionary.Add(de.Value.Identification(), de.Value);
                }
            }
            // The database is asked only when no deleted members are in memory; results are kept
            // in TrashCan.
            if (coll.Count == 0)
                try
                {
                    coll.Refresh(true);

                    foreach (ReportingReportRoleSetting m in coll)
                    {
                        TrashCan[m.Identification()] = m;
                    }
                }
                catch (Exception ex) { ApplicationContext.Log.Error(this.GetType(), ex); }

            // An empty trash returns null.
            if (coll.Count == 0)
                return null;
            else
                return coll;
        }

        public override string ObjectType()
        {
            // The type string differs from the class name.
            return "ReportingObjectRoleSetting";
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

        protected internal override ReportingReportRoleSetting CreateMember(DataRow dr)
        {
            // The ID column must hold a Guid string or this throws.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingReportRoleSetting obj = Root().Factory.CreateReportingReportRoleSetting(id, this, IsReadOnly);
            if (obj != null)
            {
                // Loaded or checked-out members keep their in-memory values.
                if (!obj.IsValid && !obj.IsCheckedout)
                    obj.Refresh(dr);
                // StampStatus failures are swallowed, skipping status setup and PostInitialize.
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
        /// <returns>ReportingReportRoleSetting member</returns>
        public ReportingReportRoleSetting Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create and add new member with specific Guid. Use carefully!
        /// </summary>
        /// <param name="id">ID to use</param>
        /// <returns>ReportingReportRoleSetting member</returns>
        public ReportingReportRoleSetting Add(Guid id)
        {
            OnAccess();
            ReportingReportRoleSetting mo = null;

            // Read-only collections throw rather than add.
            if (!IsReadOnly)
            {
                ReportingReportRoleSetting m = Root().Factory.CreateReportingReportRoleSetting(id, this, IsReadOnly);
                if (m != null)
                {
                    // Marked inserted so the next save writes a new row.
                    m.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The role setting is tied to its report through the parent's ID.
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
