/*
 * Collection of SettingType members keyed by Guid. It offers a case-insensitive name search,
 * lookup by ESettingType value, and a trash view. RummageTrashcan builds a separate read-only
 * collection flagged IsTrash; the collection shares this root and where clause, is seeded from the
 * TrashCan dictionary, and is loaded from storage only when that seeding yields nothing.
 * CreateMember turns a fetched DataRow into a member through the root's factory with Normal
 * status. Add creates members with Inserted status.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class SettingTypes : DataCollectionBase<SettingType>
    {
        protected internal SettingTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        public SettingTypes RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            // The trash collection is created with no parent, so the root and where clause are
            // copied over before any refresh uses them.
            SettingTypes types = new SettingTypes(null, true) {
                IsTrash = true
            };
            types.Root(this.Root());
            types.WhereClause = base.WhereClause;
            foreach (KeyValuePair<Guid, SettingType> pair in base.TrashCan)
            {
                if (pair.Value != null)
                {
                    // Entries are keyed by each member's own Identification rather than by the
                    // TrashCan key.
                    types.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            // Storage is queried only when the cached trash is empty. Loaded members are written
            // back into TrashCan so the next call finds them without a refresh. An exception is
            // logged and swallowed, leaving the collection empty.
            if (types.Count == 0)
            {
                try
                {
                    types.Refresh(true);
                    foreach (SettingType type in types)
                    {
                        base.TrashCan[type.Identification()] = type;
                    }
                }
                catch (Exception exception)
                {
                    ApplicationContext.Log.Error(base.GetType(), exception, null);
                }
            }
            // An empty trash gives null rather than an empty collection, so callers must check for
            // null.
            if (types.Count == 0)
            {
                return null;
            }
            return types;
        }

        public SettingType this[string memberName]
        {
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                SettingType type = this.Name(memberName);
                // With IndexerThrowsException off, an unknown name returns null instead of
                // throwing.
                if ((type == null) && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return type;
            }
        }

        /// <summary>
        /// Uses the same search as the indexer, but skips CheckTimeStamp and OnAccess and never
        /// throws.
        /// </summary>
        public bool ContainsName(string name) =>
            !(this.Name(name) == null);

        /// <summary>
        /// A null name returns null, and members with a null Name are skipped. Both sides are
        /// upper-cased with the current culture, so "default" matches a member named "Default". The
        /// first match in enumeration order wins.
        /// </summary>
        private SettingType Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (SettingType type in this)
            {
                if (((type != null) && (type.Name != null)) && type.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return type;
                }
            }
            return null;
        }

        public SettingType this[ESettingType enumKey]
        {
            get
            {
                // An enum value without a mapped Guid yields Guid.Empty, which is then passed to
                // the base Guid indexer unchanged.
                Guid enumID = SettingType.GetEnumID(enumKey);
                return base[enumID];
            }
        }

        public override string ObjectType() =>
            "SettingType";

        internal override string IdentificationColumn() =>
            "ID";

        internal override bool IsSsoMember() =>
            false;

        internal override bool MultipleParentType() =>
            true;

        internal override bool CheckoutEnabled() =>
            false;

        protected internal override SettingType CreateMember(DataRow dr)
        {
            // The ID column is parsed with the Guid constructor, so a value that is not a Guid
            // string throws FormatException before any member is created.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            SettingType type = this.Root().Factory.CreateSettingType(id, this, base.IsReadOnly);
            // The row is applied only when the factory returned a member that is neither valid nor
            // checked out; a valid or checked-out member is not overwritten by this row.
            if (((type != null) && !type.IsValid) && !type.IsCheckedout)
            {
                type.Refresh(dr);
            }
            try
            {
                // Members read from storage start with Normal status. Any exception from
                // InitStatus or PostInitialize is swallowed, including the one raised when the
                // factory returned null, and that member is still returned.
                EObjectStatus stampStatus = EObjectStatus.Normal;
                type.InitStatus(stampStatus, false);
                type.PostInitialize();
            }
            catch (Exception)
            {
            }
            return type;
        }

        /// <summary>
        /// Each call uses a new random Guid as the member's ID.
        /// </summary>
        public SettingType Add() => 
            this.Add(Guid.NewGuid());

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. When the factory returns
        /// null, nothing is added and null is returned. Otherwise the member is marked Inserted and
        /// initialised before it joins the collection.
        /// </summary>
        public SettingType Add(Guid id)
        {
            this.OnAccess();
            SettingType item = null;
            if (!base.IsReadOnly)
            {
                SettingType member = this.Root().Factory.CreateSettingType(id, this, base.IsReadOnly);
                if (member != null)
                {
                    member.InitStatus(EObjectStatus.Inserted, true);
                    member.PostInitialize();
                    base.AddMemberToCollection(member);
                    item = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return item;
        }
    }
}
