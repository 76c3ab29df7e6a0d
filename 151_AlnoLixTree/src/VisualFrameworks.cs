/*
 * Manages the VisualFramework records that belong to a Project, stored in m_diction by Guid and
 * reachable by Guid, by position or by case-insensitive name. CreateMember turns data rows into
 * members, and Add creates new ones with the parent project's id in IDProject. Both rely on the
 * root's factory and then call InitStatus and PostInitialize. Public reads go through
 * CheckTimeStamp and OnAccess. RummageTrashcan returns deleted frameworks as a separate read-only
 * collection, or null.
 */
using System;

namespace AlnoLix.Tree {
    public class VisualFrameworks : DataCollectionBase {
        protected internal VisualFrameworks(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
        }

        /// <summary>
        /// A missing key returns null, or throws when the root's IndexerThrowsException is set.
        /// </summary>
        public VisualFramework this[Guid key] {
            get {
                CheckTimeStamp();
                OnAccess();
                object obj1 = m_diction[key];
                if (obj1 == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (VisualFramework)obj1;
            }
        }

        /// <summary>
        /// Without m_orderlist, this is a linear walk to the Index-th member, so the cost grows
        /// with Index. With it, the position maps to a Guid that the Guid indexer resolves.
        /// </summary>
        public VisualFramework this[int Index] {
            get {
                int index1 = -1;
                if (m_orderlist == null) {
                    VisualFrameworksEnumerator visualFrameworksEnumerator = GetEnumerator();
                    while (visualFrameworksEnumerator.MoveNext()) {
                        ++index1;
                        VisualFramework visualFramework2 = visualFrameworksEnumerator.Current;
                        if (index1 == Index) {
                            return visualFramework2;
                        }
                    }
                }
                else {
                    // Catch-up step: members not yet in the order are appended at the next
                    // positions before the range check below. With 4 listed and 1 unlisted, Index
                    // 4 now resolves, while Index 5 still gives null.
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

        public VisualFrameworksEnumerator GetEnumerator() {
            CheckTimeStamp();
            OnAccess();
            return new VisualFrameworksEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// The result is parentless and read-only, and inherits this collection's root and where
        /// clause.
        /// </summary>
        public VisualFrameworks RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            VisualFrameworks visualFrameworks1 = new VisualFrameworks(null, true);
            visualFrameworks1.m_isTrash = true;
            visualFrameworks1.Root(Root());
            visualFrameworks1.m_WhereClause = m_WhereClause;
            // Copies the non-null deleted items already held in m_trashcan.
            foreach (object entry in m_trashcan) {
                VisualFramework visualFramework1 = (VisualFramework)((System.Collections.DictionaryEntry)entry).Value;
                if (visualFramework1 != null) {
                    visualFrameworks1.m_diction.Add(visualFramework1.Identification(), visualFramework1);
                }
            }
            // With an empty cache, this reloads from storage and then fills m_trashcan so later
            // calls reuse it; a failure is only logged.
            if (visualFrameworks1.Count == 0) {
                try {
                    visualFrameworks1.Refresh(true);
                    foreach (DataObjectBase dataObjectBase in visualFrameworks1) {
                        m_trashcan[dataObjectBase.Identification()] = dataObjectBase;
                    }
                }
                catch (Exception ex) {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            if (visualFrameworks1.Count == 0) {
                return null;
            }
            return visualFrameworks1;
        }

        public VisualFramework this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                VisualFramework visualFramework = Name(memberName);
                if (visualFramework == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return visualFramework;
            }
        }

        public bool ContainsName(string name) {
            return Name(name) != null;
        }

        /// <summary>
        /// Upper-cases both names before comparing and returns the first match in enumeration
        /// order. A null name returns null straight away.
        /// </summary>
        private VisualFramework Name(string membername) {
            if (membername == null) {
                return null;
            }
            VisualFrameworksEnumerator frameworksEnumerator = GetEnumerator();
            while (frameworksEnumerator.MoveNext()) {
                VisualFramework visualFramework2 = frameworksEnumerator.Current;
                if (visualFramework2 != null && visualFramework2.Name != null && visualFramework2.Name.ToUpper().Equals(membername.ToUpper())) {
                    return visualFramework2;
                }
            }
            return null;
        }

        public override string ObjectType() {
            return "VisualFramework";
        }

        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        internal override bool CheckoutEnabled() {
            return true;
        }

        /// <summary>
        /// A plain cast of m_Parent with no OnAccess call.
        /// </summary>
        internal Project Parent => (Project)(object)m_Parent;

        /// <summary>
        /// The key is parsed from the ID column. Row values are applied only to a framework that is
        /// not valid and not checked out, so checked-out edits stay in place.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr) {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            VisualFramework visualFramework = Root().Factory.CreateVisualFramework(key, this, IsReadOnly);
            if (visualFramework != null && !visualFramework.IsValid && !visualFramework.IsCheckedout) {
                visualFramework.Refresh(dr);
            }
            // Errors reading StampStatus or initializing are caught, and the framework is returned
            // without its status or PostInitialize.
            try {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                visualFramework.InitStatus(status, false);
                visualFramework.PostInitialize();
                return visualFramework;
            }
            catch (Exception) {
                return visualFramework;
            }
        }

        public VisualFramework Add() {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws for a read-only collection. The project id from m_Parent is set before
        /// PostInitialize and before the member is added, so m_Parent must be set. If the factory
        /// returns null, the result is null.
        /// </summary>
        public VisualFramework Add(Guid id) {
            OnAccess();
            VisualFramework obj = null;
            if (!IsReadOnly) {
                VisualFramework visualFramework = Root().Factory.CreateVisualFramework(id, this, IsReadOnly);
                if (visualFramework != null) {
                    visualFramework.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    visualFramework.IDProject = m_Parent.Identification();
                    visualFramework.PostInitialize();
                    AddMemberToCollection(visualFramework);
                    obj = visualFramework;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }

        /// <summary>
        /// Forwards MoveNext and Reset to the base enumerator and exposes each DictionaryEntry's
        /// Value as a VisualFramework.
        /// </summary>
        public class VisualFrameworksEnumerator {
            public VisualFrameworksEnumerator(System.Collections.IEnumerator baseEnum) {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            public VisualFramework Current {
                get {
                    object o = baseEnumerator.Current;
                    return (VisualFramework)((System.Collections.DictionaryEntry)o).Value;
                }
            }

            public void Reset() {
                baseEnumerator.Reset();
            }

            private readonly System.Collections.IEnumerator baseEnumerator;
        }
    }
}
