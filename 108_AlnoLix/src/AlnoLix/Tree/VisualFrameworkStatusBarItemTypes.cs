/*
 * Holds status-bar item type objects in a DataCollectionBase and adds lookup by name and by enum
 * value, a trash-can view, and creation of new members. Rows become members through CreateMember,
 * which asks the root's factory for the object and fills it from the row unless it is already
 * valid or checked out. Add creates members in Inserted status with a new or given Guid and
 * refuses on a read-only collection. RummageTrashcan returns a separate read-only collection of
 * trashed members and loads them from the store when the in-memory trash is empty.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    public class VisualFrameworkStatusBarItemTypes : DataCollectionBase<VisualFrameworkStatusBarItemType>
    {
        protected internal VisualFrameworkStatusBarItemTypes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public VisualFrameworkStatusBarItemTypes RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            // The trash view has no parent and is read-only; it shares this collection's root and
            // where clause but holds its own dictionary.
            VisualFrameworkStatusBarItemTypes myDes = new VisualFrameworkStatusBarItemTypes(null, true);
            myDes.IsTrash = true;
            myDes.Root(this.Root());
            myDes.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, VisualFrameworkStatusBarItemType> kvp in TrashCan)
            {
                if (kvp.Value != null)
                    myDes.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }
            // The store is queried only when the in-memory trash is empty, and loaded members are
            // copied back into TrashCan so the next call finds them; a failure is logged and
            // leaves the view empty.
            if (myDes.Count == 0)
                try
                {
                    myDes.Refresh(true);
                    foreach (VisualFrameworkStatusBarItemType member in myDes)
                        TrashCan[member.Identification()] = member;
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex);
                }
            // Returns null rather than an empty collection when nothing is in the trash.
            if (myDes.Count == 0) return null;
            return myDes;
        }

        public VisualFrameworkStatusBarItemType this[string memberName]
        {
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                VisualFrameworkStatusBarItemType member = Name(memberName);
                // An unknown name yields null unless the root's IndexerThrowsException flag is
                // set.
                if (member == null)
                    if (this.Root().IndexerThrowsException)
                        throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return member;
            }
        }
        public bool ContainsName(String name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Compares case-insensitively by upper-casing both sides, skips null members and null
        /// names, and returns the first match when names repeat. Example: "clock" matches a member
        /// named "CLOCK".
        /// </summary>
        private VisualFrameworkStatusBarItemType Name(string membername)
        {
            if (membername == null) return null;

            foreach (VisualFrameworkStatusBarItemType member in this)
            {
                if (member != null)
                {
                    if (member.Name != null)
                        if (member.Name.ToUpper().Equals(membername.ToUpper()))
                            return member;
                }
            }
            return null;
        }
        public VisualFrameworkStatusBarItemType this[EVisualFrameworkStatusBarItemType enumKey]
        {
            get
            {
                // Maps the enum value to its Guid through GetEnumID, then defers to the Guid
                // indexer.
                Guid id = VisualFrameworkStatusBarItemType.GetEnumID(enumKey);
                return this[id];
            }
        }


        public override string ObjectType()
        {
            return "VisualFrameworkStatusBarItemType";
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

        protected internal override VisualFrameworkStatusBarItemType CreateMember(DataRow dr)
        {
            // new Guid(string) throws FormatException when the ID cell's text is not a Guid.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            VisualFrameworkStatusBarItemType dco = this.Root().Factory.CreateVisualFrameworkStatusBarItemType(id, this, this.IsReadOnly);
            // An object that is already valid or checked out keeps its in-memory values instead of
            // taking them from the row.
            if (dco != null && !dco.IsValid && !dco.IsCheckedout)
            {
                dco.Refresh(dr);
            }


            try
            {
                // Each member built from a row gets Normal status; an exception during status
                // set-up is caught and the member is returned as it is.
                EObjectStatus os = EObjectStatus.Normal;
                dco.InitStatus(os, false);
                dco.PostInitialize();
            }
            catch (System.Exception) { }

            return dco;
        }


        public VisualFrameworkStatusBarItemType Add()
        {
            return Add(Guid.NewGuid());
        }

        public VisualFrameworkStatusBarItemType Add(Guid id)
        {
            OnAccess();
            VisualFrameworkStatusBarItemType dco = null;
            // A read-only collection throws CollectionIsReadOnlyException; otherwise a null from
            // the factory returns null and nothing is added.
            if (!IsReadOnly)
            {
                dco = this.Root().Factory.CreateVisualFrameworkStatusBarItemType(id, this, IsReadOnly);
                if (dco != null)
                {
                    // The new member is marked Inserted and post-initialised before it joins the
                    // collection.
                    dco.InitStatus(EObjectStatus.Inserted, true);
                    dco.PostInitialize();
                    this.AddMemberToCollection(dco);
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());
            return dco;
        }
    }
}
