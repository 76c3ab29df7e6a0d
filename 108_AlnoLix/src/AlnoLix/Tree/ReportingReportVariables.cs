namespace AlnoLix.Tree
{

    using System;
    using System.Collections.Generic;
    using System.Data;
    using ZalneZa.Common.Application;

    /// <summary>
    /// A collection of ReportingReportVariable objects.
    /// </summary>
    [Serializable]
    public class ReportingReportVariables : DataCollectionBase<ReportingReportVariable>
    {
        /// <summary>
        /// Create a new instance of <see cref="Tree.ReportingReportVariables"/>
        /// </summary>
        protected internal ReportingReportVariables(DataObjectBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// Retrieves deleted members of the collection
        /// </summary>
        /// <returns>collection of deleted readonly members</returns>
        /// <remarks> this collection will only contain deleted objects</remarks>
        public ReportingReportVariables RummageTrashcan()
        {
            //Check for TimeStamp to see if the object
            //needs to be reloaded from the database
            CheckTimeStamp();
            //Check if the container needs to be loaded.
            OnAccess();

            // The trash view has no parent and is read-only, so deleted members cannot be changed
            // through it.
            ReportingReportVariables coll = new ReportingReportVariables(null, true);
            coll.IsTrash = true;
            coll.Root(Root());
            // Reusing the where clause keeps the trash limited to the same scope as this
            // collection.
            coll.WhereClause = WhereClause;
            // Deleted members already held in memory are used first; null slots are skipped.
            foreach (KeyValuePair<Guid, ReportingReportVariable> de in TrashCan)
            {
                if (de.Value != null)
                {
                    coll.InnerDictionary.Add(de.Value.Identification(), de.Value);
                }
            }
            // Only when nothing is held in memory is the database asked for deleted rows, and the
            // results are kept in TrashCan for the next call.
            if (coll.Count == 0)
                try
                {
                    coll.Refresh(true);

                    foreach (ReportingReportVariable m in coll)
                    {
                        TrashCan[m.Identification()] = m;
                    }
                }
                catch (Exception ex) { ApplicationContext.Log.Error(this.GetType(), ex); }

            // An empty trash returns null, not an empty collection, so callers must check for
            // null.
            if (coll.Count == 0)
                return null;
            else
                return coll;
        }
        /// <summary>
        /// Gets the member with the given name.
        /// </summary>
        /// <param name="memberName">Name of the Member</param>
        /// <returns>member with the matching name</returns>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Accessing a member results in MemberDoesNotExistOrIsNotAccessibleException</exception>
        public ReportingReportVariable this[string memberName]
        {
            get
            {
                //Check for TimeStamp to see if the object
                //needs to be reloaded from the database
                CheckTimeStamp();
                //Check if the container needs to be loaded.
                OnAccess();
                ReportingReportVariable mo = Name(memberName);
                // A missing name returns null unless the root is set to throw for missing indexer
                // keys.
                if (mo == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return mo;
            }
        }

        /// <summary>
        /// Determines whether this collection contains a specific name
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        /// 	<c>true</c> if [contains name] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Case-insensitive linear search; the first match wins if names repeat, and null names
        /// never match.
        /// </summary>
        private ReportingReportVariable Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (ReportingReportVariable ReportingReportVariable in this)
            {
                if (ReportingReportVariable != null && ReportingReportVariable.Name != null && ReportingReportVariable.Name.ToUpper().Equals(membername.ToUpper()))
                    return ReportingReportVariable;
            }
            return null;
        }

        public override string ObjectType()
        {
            return "ReportingReportVariable";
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

        protected internal override ReportingReportVariable CreateMember(DataRow dr)
        {
            // The ID column must hold a Guid string; anything else throws FormatException here.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingReportVariable obj = Root().Factory.CreateReportingReportVariable(id, this, IsReadOnly);
            if (obj != null)
            {
                // A member already loaded or checked out keeps its in-memory values rather than
                // being overwritten from the row.
                if (!obj.IsValid && !obj.IsCheckedout)
                    obj.Refresh(dr);
                try
                {
                    // StampStatus failures are swallowed, so a row without that column yields a
                    // member with its default status and no PostInitialize.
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
        /// <returns>ReportingReportVariable member</returns>
        public ReportingReportVariable Add()
        {
            // Each call creates a member with a fresh random ID.
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create and add new member with specific Guid. Use carefully!
        /// </summary>
        /// <param name="id">ID to use</param>
        /// <returns>ReportingReportVariable member</returns>
        public ReportingReportVariable Add(Guid id)
        {
            OnAccess();
            ReportingReportVariable mo = null;

            // A read-only collection, including any trash view, throws rather than adding.
            if (!IsReadOnly)
            {
                ReportingReportVariable m = Root().Factory.CreateReportingReportVariable(id, this, IsReadOnly);
                if (m != null)
                {
                    // The member is marked inserted before it is tied to the parent, so the next
                    // save writes it as a new row.
                    m.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The new variable is tied to the owning report by copying the parent's ID.
                    m.IDReportingReport = ParentObject.Identification();
                    m.PostInitialize();

                    // Added only after initialization, so the collection never holds a half-built
                    // member.
                    AddMemberToCollection(m);
                    mo = m;
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());

            return mo;
        }
    }
}
