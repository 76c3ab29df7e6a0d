/*
 * Holds the SsoPropertyDefinition members of one parent, which Parent exposes as an
 * SsoPropertyDefinitionSet. Members come from DataRows through the Root's Factory or from Add, and
 * Add stamps each new one with the parent's Identification. A string indexer and ContainsName find
 * members by name without regard to case. RummageTrashcan returns a read-only trash view that is
 * served from TrashCan when possible and otherwise refreshed and cached there.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class SsoPropertyDefinitions : DataCollectionBase<SsoPropertyDefinition>
    {
        protected internal SsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns null when both the TrashCan copy and the fallback refresh are empty.
        /// </summary>
        public SsoPropertyDefinitions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash view has no parent and is read-only. Root and WhereClause are copied onto
            // it before it can refresh.
            SsoPropertyDefinitions retval = new SsoPropertyDefinitions(null, true);
            retval.IsTrash = true;
            retval.Root(this.Root());
            retval.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, SsoPropertyDefinition> pair in TrashCan)
            {
                if (pair.Value != null)
                    retval.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            if (retval.Count == 0)
            {
                try
                {
                    // Refreshes only when TrashCan held nothing usable. The loaded members are
                    // then cached in TrashCan, keyed by Identification.
                    retval.Refresh(true);

                    foreach (SsoPropertyDefinition objectinfo in retval)
                        TrashCan[objectinfo.Identification()] = objectinfo;
                }
                catch (Exception e)
                {
                    // A refresh failure is only logged, so the caller sees null rather than an
                    // exception.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            if (retval.Count == 0) return null;

            return retval;
        }

        /// <summary>
        /// Looks members up by name after CheckTimeStamp and OnAccess. When no member matches, it
        /// throws only if Root's IndexerThrowsException is set and otherwise returns null.
        /// </summary>
        public SsoPropertyDefinition this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();

                SsoPropertyDefinition retval = Name(memberName);

                if ((retval == null) && (Root().IndexerThrowsException))
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

                return retval;
            }
        }

        /// <summary>
        /// Calls Name directly, so unlike the indexer it skips CheckTimeStamp and OnAccess.
        /// </summary>
        public bool ContainsName(string name) { return (Name(name) != null); }

        /// <summary>
        /// Scans members in enumeration order and returns the first one whose Name equals
        /// membername once both are upper-cased. For example, "Email" matches a member named
        /// "EMAIL". A null name, or a member with a null Name, never matches.
        /// </summary>
        SsoPropertyDefinition Name(string membername)
        {
            if (membername == null) return null;

            foreach (SsoPropertyDefinition objectinfo in this)
            {
                if ((objectinfo != null) && (objectinfo.Name != null)
                    && (objectinfo.Name.ToUpper().Equals(membername.ToUpper())))
                    return objectinfo;
            }

            return null;
        }

        public override string ObjectType() { return "SsoPropertyDefinition"; }

        internal override string IdentificationColumn() { return "ID"; }

        internal override bool IsSsoMember() { return true; }

        internal override bool MultipleParentType() { return true; }

        internal override bool CheckoutEnabled() { return true; }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the parent object is of any other type.
        /// </summary>
        internal SsoPropertyDefinitionSet Parent
        {
            get { return (SsoPropertyDefinitionSet)ParentObject; }
        }

        protected internal override SsoPropertyDefinition CreateMember(DataRow dr)
        {
            // The ID column must hold Guid text; a null or malformed value makes this throw to the
            // caller.
            Guid Id = new Guid(dr[IdentificationColumn()].ToString());

            SsoPropertyDefinition SsoPropertyDefinition = Root().Factory.CreateSsoPropertyDefinition(Id, this, IsReadOnly);

            if (SsoPropertyDefinition != null)
            {
                // Row data is applied only to a member that is neither valid nor checked out.
                if ((!SsoPropertyDefinition.IsValid) && (!SsoPropertyDefinition.IsCheckedout))
                    SsoPropertyDefinition.Refresh(dr);

                try
                {
                    // If StampStatus cannot be read, the swallowed exception also skips
                    // PostInitialize.
                    EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    SsoPropertyDefinition.InitStatus(stampStatus, false);

                    //Inform the Indexer that the Object is ready to use!
                    SsoPropertyDefinition.PostInitialize();
                }
                catch (Exception) { } //This column is not a mandatory column!
            }
            return SsoPropertyDefinition;
        }

        public SsoPropertyDefinition Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws when the collection is read-only, and returns null when the Factory produces
        /// nothing.
        /// </summary>
        public SsoPropertyDefinition Add(Guid id)
        {
            OnAccess();

            SsoPropertyDefinition retval = null;

            if (!IsReadOnly)
            {
                SsoPropertyDefinition SsoPropertyDefinition = Root().Factory.CreateSsoPropertyDefinition(id, this, IsReadOnly);

                if (SsoPropertyDefinition != null)
                {
                    SsoPropertyDefinition.InitStatus(EObjectStatus.Inserted, true);
                    // The new member takes ParentObject's Identification as its set ID, so
                    // ParentObject must be non-null when Add runs.
                    SsoPropertyDefinition.IDSsoPropertyDefinitionSet = ParentObject.Identification();
                    SsoPropertyDefinition.PostInitialize();
                    // The member is added last, after its status, set ID and PostInitialize are in
                    // place.
                    AddMemberToCollection(SsoPropertyDefinition);
                    retval = SsoPropertyDefinition;
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());
            return retval;
        }
    }
}
