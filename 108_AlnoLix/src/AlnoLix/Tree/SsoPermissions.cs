/*
 * Collection of SsoPermission members keyed by Guid, with a case-insensitive name search and a
 * trash view. Unlike SettingTypes, it reports IsSsoMember and CheckoutEnabled as true, and
 * CreateMember takes each member's status from the row's StampStatus column. RummageTrashcan
 * builds a read-only IsTrash collection that shares this root and where clause. The collection is
 * seeded from TrashCan and refreshed from storage only when empty. Add creates new members marked
 * Inserted.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class SsoPermissions : DataCollectionBase<SsoPermission>
    {
        protected internal SsoPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        public SsoPermissions RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            // Because the trash collection has no parent, its root and where clause are set
            // explicitly before Refresh can use them.
            SsoPermissions @this = new SsoPermissions(null, true) {
                IsTrash = true
            };
            @this.Root(this.Root());
            @this.WhereClause = base.WhereClause;
            foreach (KeyValuePair<Guid, SsoPermission> pair in base.TrashCan)
            {
                if (pair.Value != null)
                {
                    @this.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            // Storage is queried only when TrashCan supplied nothing. Fetched members are cached
            // back into TrashCan for the next call. Failures are logged and swallowed, so the
            // result is then null.
            if (@this.Count == 0)
            {
                try
                {
                    @this.Refresh(true);
                    foreach (SsoPermission permission in @this)
                    {
                        base.TrashCan[permission.Identification()] = permission;
                    }
                }
                catch (Exception exception)
                {
                    ApplicationContext.Log.Error(base.GetType(), exception, null);
                }
            }
            // Callers get null, not an empty collection, when there is no trash.
            if (@this.Count == 0)
            {
                return null;
            }
            return @this;
        }

        public SsoPermission this[string memberName]
        {
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                SsoPermission obj2 = this.Name(memberName);
                // An unknown name returns null unless the root's IndexerThrowsException is set.
                if ((obj2 == null) && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return obj2;
            }
        }

        /// <summary>
        /// Shares the indexer's search but does not call CheckTimeStamp or OnAccess and never
        /// throws.
        /// </summary>
        public bool ContainsName(string name) =>
            !(this.Name(name) == null);

        /// <summary>
        /// A null argument gives null and members without a Name are skipped. The comparison
        /// upper-cases both strings with the current culture, so "read" matches "Read". The first
        /// hit in enumeration order is returned.
        /// </summary>
        private SsoPermission Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (SsoPermission permission in this)
            {
                if (((permission != null) && (permission.Name != null)) && permission.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return permission;
                }
            }
            return null;
        }

        public override string ObjectType() =>
            "SsoPermission";

        internal override string IdentificationColumn() =>
            "ID";

        internal override bool IsSsoMember() =>
            true;

        internal override bool MultipleParentType() =>
            true;

        internal override bool CheckoutEnabled() =>
            true;

        protected internal override SsoPermission CreateMember(DataRow dr)
        {
            // A value in the ID column that is not a Guid string makes the Guid constructor throw
            // FormatException.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoPermission permission = this.Root().Factory.CreateSsoPermission(id, this, base.IsReadOnly);
            // Only a member that is neither valid nor checked out receives this row's data.
            if (((permission != null) && !permission.IsValid) && !permission.IsCheckedout)
            {
                permission.Refresh(dr);
            }
            try
            {
                // The integer in StampStatus is cast to EObjectStatus without a range check. A
                // missing or DBNull column throws inside the try; the exception is swallowed,
                // InitStatus and PostInitialize do not run, and the member is still returned.
                EObjectStatus stampStatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
                permission.InitStatus(stampStatus, false);
                permission.PostInitialize();
            }
            catch (Exception)
            {
            }
            return permission;
        }

        /// <summary>
        /// A new random Guid becomes the member's ID.
        /// </summary>
        public SsoPermission Add() => 
            this.Add(Guid.NewGuid());

        public SsoPermission Add(Guid id)
        {
            this.OnAccess();
            SsoPermission item = null;
            // A read-only collection throws CollectionIsReadOnlyException. A null result from the
            // factory makes Add return null without adding anything.
            if (!base.IsReadOnly)
            {
                SsoPermission member = this.Root().Factory.CreateSsoPermission(id, this, base.IsReadOnly);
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
