/*
 * Holds SSO custom users keyed by Guid. Members come from DataRows through CreateMember, or from
 * Add, which creates them through the root's factory with Inserted status. Lookups by name, and by
 * identifier plus SSO type, scan the loaded members case-insensitively. RummageTrashcan builds a
 * separate read-only trash collection from the cached TrashCan entries, refreshing from storage
 * when none are cached and writing the results back into TrashCan.
 */
using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class SsoCustomUsers : DataCollectionBase<SsoCustomUser>
    {
        protected internal SsoCustomUsers(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }


        /// <summary>
        /// Returns null rather than an empty collection when nothing is found. A refresh error is
        /// logged and also ends in null.
        /// </summary>
        public SsoCustomUsers RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash view has no parent, is read-only and flagged as trash, and shares this
            // collection's root and where clause.
            SsoCustomUsers sub = new SsoCustomUsers(null, true);
            sub.IsTrash = true;
            sub.Root(this.Root());
            sub.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<Guid, SsoCustomUser> x in TrashCan)
            {
                if (x.Value != null)
                    sub.InnerDictionary.Add(x.Value.Identification(), x.Value);
            }
            // Only when the cache held nothing is the view refreshed. Its members are then stored
            // in TrashCan so the next call can use them without a refresh.
            if (sub.Count == 0)
            {
                try
                {
                    sub.Refresh(true);
                    foreach (SsoCustomUser x in sub)
                    {
                        TrashCan[x.Identification()] = x;
                    }
                }
                catch (Exception exp)
                {
                    ApplicationContext.Log.Error(GetType(), exp);
                }
            }
            
            if (sub.Count == 0)
                return null;
            return sub;
        }


        /// <summary>
        /// Returns null for an unknown name unless Root().IndexerThrowsException is set.
        /// </summary>
        public SsoCustomUser this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                SsoCustomUser obj = Name(memberName);
                if (obj == null && Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return obj;
            }
        }


        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Compares upper-cased names in enumeration order and returns the first match, so
        /// duplicate names resolve to the earliest item. A null name gives null.
        /// </summary>
        private SsoCustomUser Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (SsoCustomUser item in this)
            {
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// The identifier match ignores case, while SSOType must be equal exactly. Example:
        /// identifier "abc" matches an item with Identifier "ABC" only if its SSOType equals the
        /// argument.
        /// </summary>
        public SsoCustomUser GetByIdentifier(string identifier, Guid SSOType)
        {
            if (identifier == null)
                return null;

            foreach (SsoCustomUser item in this)
            {
                if (item != null && item.Identifier != null && item.Identifier.ToUpper().Equals(identifier.ToUpper()) && item.SSOType.Equals(SSOType))
                    return item;
            }
            return null;
        }

        public bool ContainsIdentifier(string identifier, Guid SSOType)
        {
            return GetByIdentifier(identifier, SSOType) != null;
        }



        public override string ObjectType()
        {
            return "SsoCustomUser";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }
        internal override bool IsSsoMember()
        {
            return true;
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
        /// new Guid throws if the ID column is not a Guid string. The row is applied only to an
        /// item that is neither valid nor checked out, so a checked-out item keeps its local state.
        /// Status is then read from StampStatus as an int; any exception in that block, including a
        /// null item, is swallowed and the item is returned as is.
        /// </summary>
        protected internal override SsoCustomUser CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomUser item = Root().Factory.CreateSsoCustomUser(ID, this, IsReadOnly);
            if (item != null && !item.IsValid && !item.IsCheckedout)  item.Refresh(dr);
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                item.InitStatus(status, false);
                item.PostInitialize();
            }
            catch (Exception)
            {
            }
            return item;
        }

        /// <summary>
        /// Creates the member under a newly generated Guid.
        /// </summary>
        public SsoCustomUser Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection and returns null when the
        /// factory yields no item. Otherwise the item is marked Inserted and post-initialised
        /// before it joins the collection.
        /// </summary>
        public SsoCustomUser Add(Guid id)
        {
            OnAccess();
            SsoCustomUser newitem = null;
            if (!IsReadOnly)
            {
                SsoCustomUser item = Root().Factory.CreateSsoCustomUser(id, this, IsReadOnly);
                if (item != null)
                {
                    item.InitStatus(EObjectStatus.Inserted, true);
                    item.PostInitialize();
                    AddMemberToCollection(item);
                    newitem = item;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());
            return newitem;
        }

    }
}
