/*
 * Holds the SSO custom user records for one parent in m_diction, keyed by Guid. Callers can find a
 * record by Guid, by position, by name, or by identifier together with SSO type. Members are built
 * from data rows in CreateMember or created new in Add; both paths get the object from the root's
 * factory and then call InitStatus and PostInitialize. Lookups run CheckTimeStamp and OnAccess
 * first, either directly or through GetEnumerator. The nested enumerator unwraps base dictionary
 * entries into typed members, and RummageTrashcan builds a separate read-only collection from
 * m_trashcan.
 */
using System;

namespace AlnoLix.Tree {
    public class SsoCustomUsers : DataCollectionBase {
        protected internal SsoCustomUsers(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Looks the member up directly in m_diction. A missing key returns null, unless the root
        /// is set to throw; the exception then names this collection's ObjectType and the key.
        /// </summary>
        public SsoCustomUser this[Guid key] {
            get {
                CheckTimeStamp();
                OnAccess();
                object obj1 = m_diction[key];
                if (obj1 == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUser)obj1;
            }
        }

        /// <summary>
        /// There are two paths. Without m_orderlist, the Index-th member in enumeration order is
        /// returned (Index 0 is the first item), and a negative or too-large Index falls through to
        /// null. With m_orderlist, the position maps to an id that the Guid indexer then resolves.
        /// </summary>
        public SsoCustomUser this[int Index] {
            get {
                int index1 = -1;
                if (m_orderlist == null) {
                    SsoCustomUsersEnumerator ssoCustomUsersEnumerator = GetEnumerator();
                    while (ssoCustomUsersEnumerator.MoveNext()) {
                        ++index1;
                        SsoCustomUser ssoCustomUser2 = ssoCustomUsersEnumerator.Current;
                        if (index1 == Index) {
                            return ssoCustomUser2;
                        }
                    }
                }
                else {
                    // When the requested position is past the known order, every member of
                    // m_diction not yet listed is appended at the next free position. Example: the
                    // order holds ids at 0 and 1 and m_diction has a third member; asking for
                    // Index 2 appends it at 2 and returns it.
                    if (Index >= m_orderlist.Count) {
                        foreach (System.Collections.DictionaryEntry dictionaryEntry in m_diction) {
                            DataObjectBase dataObjectBase = (DataObjectBase)dictionaryEntry.Value;
                            Guid id = dataObjectBase.Identification();
                            if (!m_orderlist.ContainsValue(id)) {
                                m_orderlist.Add(m_orderlist.Count, dataObjectBase.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count) {
                        Guid key = m_orderlist[Index];
                        return this[key];
                    }
                }
                // Also reached when Index is still beyond the order after the catch-up step.
                return null;
            }
        }

        /// <summary>
        /// Typed wrapper over the base enumerator; it runs the same timestamp and access checks as
        /// the indexers before iteration starts.
        /// </summary>
        public SsoCustomUsersEnumerator GetEnumerator() {
            CheckTimeStamp();
            OnAccess();
            return new SsoCustomUsersEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns a read-only collection of deleted members, with no parent and sharing this
        /// collection's root and where clause, or null when none are found.
        /// </summary>
        public SsoCustomUsers RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            SsoCustomUsers ssoCustomUsers1 = new SsoCustomUsers(null, true);
            ssoCustomUsers1.m_isTrash = true;
            ssoCustomUsers1.Root(Root());
            ssoCustomUsers1.m_WhereClause = m_WhereClause;
            foreach (object entry in m_trashcan) {
                SsoCustomUser ssoCustomUser1 = (SsoCustomUser)((System.Collections.DictionaryEntry)entry).Value;
                if (ssoCustomUser1 != null) {
                    ssoCustomUsers1.m_diction.Add(ssoCustomUser1.Identification(), ssoCustomUser1);
                }
            }
            // Nothing is cached, so this loads from storage and stores what was loaded in
            // m_trashcan; the next call is then served from the cache. Load errors are logged and
            // end in the null result below.
            if (ssoCustomUsers1.Count == 0) {
                try {
                    ssoCustomUsers1.Refresh(true);
                    foreach (DataObjectBase dataObjectBase in ssoCustomUsers1) {
                        m_trashcan[dataObjectBase.Identification()] = dataObjectBase;
                    }
                }
                catch (Exception ex) {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            if (ssoCustomUsers1.Count == 0) {
                return null;
            }
            return ssoCustomUsers1;
        }

        public SsoCustomUser this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                SsoCustomUser ssoCustomUser = Name(memberName);
                if (ssoCustomUser == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return ssoCustomUser;
            }
        }

        /// <summary>
        /// Goes through Name, so the timestamp and access checks still run by way of GetEnumerator.
        /// </summary>
        public bool ContainsName(string name) {
            return Name(name) != null;
        }

        /// <summary>
        /// Matches case-insensitively by calling ToUpper on both sides. The first member in
        /// enumeration order wins, and members with a null Name never match.
        /// </summary>
        private SsoCustomUser Name(string membername) {
            if (membername == null) {
                return null;
            }
            SsoCustomUsersEnumerator customUsersEnumerator = GetEnumerator();
            while (customUsersEnumerator.MoveNext()) {
                SsoCustomUser ssoCustomUser2 = customUsersEnumerator.Current;
                if (ssoCustomUser2 != null && ssoCustomUser2.Name != null && ssoCustomUser2.Name.ToUpper().Equals(membername.ToUpper())) {
                    return ssoCustomUser2;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches Identifier case-insensitively and SSOType exactly, so the same identifier under
        /// another SSO type is not a match. A null identifier returns null without enumerating.
        /// </summary>
        public SsoCustomUser GetByIdentifier(string identifier, Guid SSOType) {
            if (identifier == null) {
                return null;
            }
            SsoCustomUsersEnumerator customUsersEnumerator = GetEnumerator();
            while (customUsersEnumerator.MoveNext()) {
                SsoCustomUser ssoCustomUser2 = customUsersEnumerator.Current;
                if (ssoCustomUser2 != null && ssoCustomUser2.Identifier != null && ssoCustomUser2.Identifier.ToUpper().Equals(identifier.ToUpper()) && ssoCustomUser2.SSOType == SSOType) {
                    return ssoCustomUser2;
                }
            }
            return null;
        }

        public bool ContainsIdentifier(string identifier, Guid SSOType) {
            return GetByIdentifier(identifier, SSOType) != null;
        }

        /// <summary>
        /// Type name used in the exceptions thrown by the indexers and by Add.
        /// </summary>
        public override string ObjectType() {
            return "SsoCustomUser";
        }

        /// <summary>
        /// Column that CreateMember reads to build each member's Guid key.
        /// </summary>
        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return true;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        internal override bool CheckoutEnabled() {
            return true;
        }

        /// <summary>
        /// Builds one member from a row. The factory supplies the object for the key, and the row's
        /// values are loaded only if the object is not yet valid and not checked out, so local data
        /// is not overwritten.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr) {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomUser ssoCustomUser = Root().Factory.CreateSsoCustomUser(key, this, IsReadOnly);
            if (ssoCustomUser != null && !ssoCustomUser.IsValid && !ssoCustomUser.IsCheckedout) {
                ssoCustomUser.Refresh(dr);
            }
            // StampStatus sets the stored status. If reading it or initializing fails, the
            // exception is swallowed and the member is returned without a status set and without
            // PostInitialize having run.
            try {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                ssoCustomUser.InitStatus(status, false);
                ssoCustomUser.PostInitialize();
                return ssoCustomUser;
            }
            catch (Exception) {
                return ssoCustomUser;
            }
        }

        /// <summary>
        /// Creates a new member with a freshly generated Guid.
        /// </summary>
        public SsoCustomUser Add() {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws on a read-only collection. Otherwise the member is marked Inserted and
        /// post-initialized before it is added. If the factory returns null, the result is null and
        /// nothing is added.
        /// </summary>
        public SsoCustomUser Add(Guid id) {
            OnAccess();
            SsoCustomUser obj = null;
            if (!IsReadOnly) {
                SsoCustomUser ssoCustomUser = Root().Factory.CreateSsoCustomUser(id, this, IsReadOnly);
                if (ssoCustomUser != null) {
                    ssoCustomUser.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    ssoCustomUser.PostInitialize();
                    AddMemberToCollection(ssoCustomUser);
                    obj = ssoCustomUser;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }

        /// <summary>
        /// Adapter over the base enumerator, whose items are DictionaryEntry pairs. Current casts
        /// each entry's Value, so order and invalidation follow the base enumerator.
        /// </summary>
        public class SsoCustomUsersEnumerator {
            public SsoCustomUsersEnumerator(System.Collections.IEnumerator baseEnum) {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            public SsoCustomUser Current {
                get {
                    object o = baseEnumerator.Current;
                    return (SsoCustomUser)((System.Collections.DictionaryEntry)o).Value;
                }
            }

            public void Reset() {
                baseEnumerator.Reset();
            }

            private readonly System.Collections.IEnumerator baseEnumerator;
        }
    }
}
