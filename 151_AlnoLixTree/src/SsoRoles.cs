/*
 * Keeps the SSO roles under one parent in m_diction, keyed by Guid. Roles can be looked up by
 * Guid, by position and by name, created through Add, and loaded from rows through CreateMember.
 * New and loaded roles both come from the root's factory and then receive InitStatus and
 * PostInitialize. The nested SsoRolesEnumerator turns base dictionary entries into SsoRole values,
 * and RummageTrashcan exposes deleted roles as a separate read-only collection.
 */
using System;

namespace AlnoLix.Tree {
    public class SsoRoles : DataCollectionBase {
        protected internal SsoRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Direct dictionary lookup. An absent key gives null, or an exception when the root's
        /// IndexerThrowsException is set.
        /// </summary>
        public SsoRole this[Guid key] {
            get {
                CheckTimeStamp();
                OnAccess();
                object obj1 = m_diction[key];
                if (obj1 == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoRole)obj1;
            }
        }

        /// <summary>
        /// Positional access. With no m_orderlist, a linear walk returns the Index-th role. With
        /// one, the position is translated to a Guid and resolved through the Guid indexer, so the
        /// not-found rule above also applies.
        /// </summary>
        public SsoRole this[int Index] {
            get {
                int index1 = -1;
                if (m_orderlist == null) {
                    SsoRolesEnumerator ssoRolesEnumerator = GetEnumerator();
                    while (ssoRolesEnumerator.MoveNext()) {
                        ++index1;
                        SsoRole ssoRole2 = ssoRolesEnumerator.Current;
                        if (index1 == Index) {
                            return ssoRole2;
                        }
                    }
                }
                else {
                    // Any role present in m_diction but missing from the order gets the next
                    // position. If the order lists 3 ids and two more roles exist, they take
                    // positions 3 and 4 in dictionary order.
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
                return null;
            }
        }

        public SsoRolesEnumerator GetEnumerator() {
            CheckTimeStamp();
            OnAccess();
            return new SsoRolesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// The result has no parent and is read-only, but it shares the root and where clause with
        /// this collection, so a reload queries the same scope.
        /// </summary>
        public SsoRoles RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            SsoRoles ssoRoles1 = new SsoRoles(null, true);
            ssoRoles1.m_isTrash = true;
            ssoRoles1.Root(Root());
            ssoRoles1.m_WhereClause = m_WhereClause;
            // Entries cached in m_trashcan are copied first; null values are skipped.
            foreach (object entry in m_trashcan) {
                SsoRole ssoRole1 = (SsoRole)((System.Collections.DictionaryEntry)entry).Value;
                if (ssoRole1 != null) {
                    ssoRoles1.m_diction.Add(ssoRole1.Identification(), ssoRole1);
                }
            }
            // Only an empty cache triggers a reload from storage, and the loaded roles are written
            // back into m_trashcan. A failure is logged rather than thrown.
            if (ssoRoles1.Count == 0) {
                try {
                    ssoRoles1.Refresh(true);
                    foreach (DataObjectBase dataObjectBase in ssoRoles1) {
                        m_trashcan[dataObjectBase.Identification()] = dataObjectBase;
                    }
                }
                catch (Exception ex) {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            // Callers get null rather than an empty collection.
            if (ssoRoles1.Count == 0) {
                return null;
            }
            return ssoRoles1;
        }

        public SsoRole this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                SsoRole ssoRole = Name(memberName);
                if (ssoRole == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return ssoRole;
            }
        }

        public bool ContainsName(string name) {
            return Name(name) != null;
        }

        /// <summary>
        /// Compares upper-cased names, so "admin" finds a role named "Admin". Returns the first hit
        /// in enumeration order, or null for a null name.
        /// </summary>
        private SsoRole Name(string membername) {
            if (membername == null) {
                return null;
            }
            SsoRolesEnumerator ssoRolesEnumerator = GetEnumerator();
            while (ssoRolesEnumerator.MoveNext()) {
                SsoRole ssoRole2 = ssoRolesEnumerator.Current;
                if (ssoRole2 != null && ssoRole2.Name != null && ssoRole2.Name.ToUpper().Equals(membername.ToUpper())) {
                    return ssoRole2;
                }
            }
            return null;
        }

        public override string ObjectType() {
            return "SsoRole";
        }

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
        /// The key comes from the ID column. Row data is applied only to a role that is neither
        /// valid nor checked out.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr) {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            SsoRole ssoRole = Root().Factory.CreateSsoRole(key, this, IsReadOnly);
            if (ssoRole != null && !ssoRole.IsValid && !ssoRole.IsCheckedout) {
                ssoRole.Refresh(dr);
            }
            // A missing or non-numeric StampStatus leaves the role without a status and without
            // PostInitialize, and the exception is not passed on.
            try {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                ssoRole.InitStatus(status, false);
                ssoRole.PostInitialize();
                return ssoRole;
            }
            catch (Exception) {
                return ssoRole;
            }
        }

        public SsoRole Add() {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// A read-only collection throws. If the factory returns null, the result is null and the
        /// collection is unchanged.
        /// </summary>
        public SsoRole Add(Guid id) {
            OnAccess();
            SsoRole obj = null;
            if (!IsReadOnly) {
                SsoRole ssoRole = Root().Factory.CreateSsoRole(id, this, IsReadOnly);
                if (ssoRole != null) {
                    ssoRole.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    ssoRole.PostInitialize();
                    AddMemberToCollection(ssoRole);
                    obj = ssoRole;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }

        /// <summary>
        /// Current unwraps the DictionaryEntry Value produced by the base enumerator; MoveNext and
        /// Reset are forwarded unchanged.
        /// </summary>
        public class SsoRolesEnumerator {
            public SsoRolesEnumerator(System.Collections.IEnumerator baseEnum) {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            public SsoRole Current {
                get {
                    object o = baseEnumerator.Current;
                    return (SsoRole)((System.Collections.DictionaryEntry)o).Value;
                }
            }

            public void Reset() {
                baseEnumerator.Reset();
            }

            private readonly System.Collections.IEnumerator baseEnumerator;
        }
    }
}
