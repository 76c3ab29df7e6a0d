/*
 * Holds application booking types and finds them by Guid, by case-insensitive name or by
 * EApplicationBookingType key. CreateMember turns each DataRow into an object from the root
 * factory and gives it Normal status. Add creates a fresh object in Inserted status.
 * RummageTrashcan builds a read-only trash view from the in-memory TrashCan. When that view is
 * empty, it refreshes from the store and writes the results back into TrashCan.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AppCtx = ZalneZa.Common.Application.ApplicationContext;

namespace AlnoLix.Tree
{
    public class ApplicationBookingTypes : DataCollectionBase<ApplicationBookingType>
    {
        protected internal ApplicationBookingTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Returns null, not an empty collection, when no trashed entries are found in memory or
        /// after a refresh; a refresh exception is logged and also ends in null.
        /// </summary>
        public ApplicationBookingTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The view has no parent and is read-only; it copies the root and WhereClause so that
            // its own Refresh uses the same filter.
            ApplicationBookingTypes ret = new ApplicationBookingTypes(null, true);
            ret.IsTrash = true;
            ret.Root(Root());
            ret.WhereClause = this.WhereClause;

            // Null entries in TrashCan are skipped.
            foreach (KeyValuePair<Guid, ApplicationBookingType> de in this.TrashCan)
            {
                if (de.Value != null)
                {
                    ret.InnerDictionary.Add(de.Value.Identification(), de.Value);
                }
            }

            if (ret.Count == 0)
            {
                try
                {
                    ret.Refresh(true);

                    foreach (ApplicationBookingType member in ret)
                    {
                        // Members found by the refresh are stored in TrashCan by ID, so the next
                        // call is served from memory.
                        TrashCan[member.Identification()] = member;
                    }
                }
                catch (Exception ex)
                {
                    AppCtx.Log.Error(GetType(), ex);
                }
            }

            if (ret.Count == 0)
            {
                return null;
            }

            return ret;
        }

        public ApplicationBookingType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();

                // A missing name gives null unless the root's IndexerThrowsException is set, in
                // which case it throws instead.
                ApplicationBookingType val = Name(memberName);
                if (val == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

                return val;
            }
        }

        /// <summary>Liefert true, falls das Element mit dem übergebenen Namen
        /// für den Zugriff zur Verfügung steht.</summary>
        /// <returns>Gefundenes Objekt oder null</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) == null ? false : true);
        }

        /// <summary>
        /// Scans linearly and compares upper-cased names, so "invoice" matches "Invoice". Null
        /// members and null names are skipped, a null argument returns null at once, and the first
        /// match wins.
        /// </summary>
        private ApplicationBookingType Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ApplicationBookingType member in this)
            {
                if (member != null)
                    if (member.Name != null)
                        if (member.Name.ToUpper().Equals(membername.ToUpper()))
                            return member;
            }
            return null;
        }

        /// <summary>Liefert das Element der durch Key angegebenen ID</summary>
        public ApplicationBookingType this[EApplicationBookingType enumKey]
        {
            get
            {
                // Maps the enum value to its fixed Guid with ApplicationBookingType.GetEnumID,
                // then uses the base indexer by ID.
                Guid ID = ApplicationBookingType.GetEnumID(enumKey);
                return base[ID];
            }
        }

        public override string ObjectType()
        {
            return "ApplicationBookingType";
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
            return false;
        }

        protected internal override ApplicationBookingType CreateMember(DataRow dr)
        {
            // The ID column's text must parse as a Guid, or the Guid constructor throws
            // FormatException.
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationBookingType obj = Root().Factory.CreateApplicationBookingType(ID, this, IsReadOnly);

            if (obj != null)
            {
                // The row is copied only into an object that is neither valid nor checked out, so
                // a checked-out object is not overwritten.
                if (!obj.IsValid && !obj.IsCheckedout)
                {
                    obj.Refresh(dr);
                }
                try
                {
                    // ObjectStatus
                    EObjectStatus Status = EObjectStatus.Normal;

                    obj.InitStatus(Status, false);
                    obj.PostInitialize();
                }
                catch (Exception)
                {
                }
            }
            return obj;
        }

        /// <summary>Fügt ein Element in der Auflistung hinzu.</summary>
        public ApplicationBookingType Add()
        {
            // A new random Guid becomes the ID of the added element.
            return Add(Guid.NewGuid());
        }

        /// <summary>Fügt ein neues Element mit der ID ein.</summary>
        public ApplicationBookingType Add(Guid id)
        {
            OnAccess();

            ApplicationBookingType ret = null;

            // A read-only collection throws CollectionIsReadOnlyException. A null from the factory
            // returns null and adds nothing.
            if (!IsReadOnly)
            {
                ApplicationBookingType member = Root().Factory.CreateApplicationBookingType(id, this, IsReadOnly);
                if (member != null)
                {
                    // Inserted status is set before PostInitialize and before the member joins the
                    // collection.
                    member.InitStatus(EObjectStatus.Inserted, true);
                    member.PostInitialize();

                    AddMemberToCollection(member);

                    ret = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }

            return ret;
        }
    }
}
