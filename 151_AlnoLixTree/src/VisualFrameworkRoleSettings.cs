/*
 * Collects VisualFrameworkRoleSetting records under a VisualFrameworkRole parent, keyed by Guid in
 * m_diction, with access by Guid or by position but not by name. Loaded settings come from data
 * rows in CreateMember, and new ones from Add, which stamps the parent's id into IDRole. Both
 * paths go through the root's factory followed by InitStatus and PostInitialize. RummageTrashcan
 * offers deleted settings as a separate read-only collection, and the nested enumerator yields
 * typed settings from the base enumeration.
 */
using System;

namespace AlnoLix.Tree {
    public class VisualFrameworkRoleSettings : DataCollectionBase {
        protected internal VisualFrameworkRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Returns null for an unknown key, unless the root's IndexerThrowsException makes it
        /// throw.
        /// </summary>
        public VisualFrameworkRoleSetting this[Guid key] {
            get {
                CheckTimeStamp();
                OnAccess();
                object obj1 = m_diction[key];
                if (obj1 == null && Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (VisualFrameworkRoleSetting)obj1;
            }
        }

        /// <summary>
        /// Without m_orderlist, the Index-th item of the enumeration is returned. With it, the
        /// position becomes a Guid key for the Guid indexer. Out-of-range positions give null.
        /// </summary>
        public VisualFrameworkRoleSetting this[int Index] {
            get {
                int index1 = -1;
                if (m_orderlist == null) {
                    VisualFrameworkRoleSettingsEnumerator settingsEnumerator = GetEnumerator();
                    while (settingsEnumerator.MoveNext()) {
                        ++index1;
                        VisualFrameworkRoleSetting visualFrameworkRoleSetting2 = settingsEnumerator.Current;
                        if (index1 == Index) {
                            return visualFrameworkRoleSetting2;
                        }
                    }
                }
                else {
                    // Settings absent from the order are first appended at consecutive positions.
                    // For example, an order of length 1 plus one unlisted setting puts that
                    // setting at position 1.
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

        public VisualFrameworkRoleSettingsEnumerator GetEnumerator() {
            CheckTimeStamp();
            OnAccess();
            return new VisualFrameworkRoleSettingsEnumerator(base.GetEnumerator());
        }

        public VisualFrameworkRoleSettings RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();
            // A parentless, read-only collection that shares the root and where clause, so a
            // reload queries the same rows.
            VisualFrameworkRoleSettings settings1 = new VisualFrameworkRoleSettings(null, true);
            settings1.m_isTrash = true;
            settings1.Root(Root());
            settings1.m_WhereClause = m_WhereClause;
            foreach (object entry in m_trashcan) {
                VisualFrameworkRoleSetting visualFrameworkRoleSetting1 = (VisualFrameworkRoleSetting)((System.Collections.DictionaryEntry)entry).Value;
                if (visualFrameworkRoleSetting1 != null) {
                    settings1.m_diction.Add(visualFrameworkRoleSetting1.Identification(), visualFrameworkRoleSetting1);
                }
            }
            // With no cached deleted items, storage is queried and the results are cached in
            // m_trashcan. Errors are logged and leave the collection empty.
            if (settings1.Count == 0) {
                try {
                    settings1.Refresh(true);
                    foreach (DataObjectBase dataObjectBase in settings1) {
                        m_trashcan[dataObjectBase.Identification()] = dataObjectBase;
                    }
                }
                catch (Exception ex) {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            // An empty result is reported as null.
            if (settings1.Count == 0) {
                return null;
            }
            return settings1;
        }

        public override string ObjectType() {
            // The reported type name differs from the class name; it appears in this collection's
            // exceptions.
            return "ProjectOrModelRoleSetting";
        }

        internal override string IdentificationColumn() { return "ID"; }

        internal override bool IsSsoMember() { return false; }

        internal override bool MultipleParentType() { return true; }

        internal override bool CheckoutEnabled() { return true; }

        /// <summary>
        /// A plain cast of m_Parent; unlike the indexers, no access check runs.
        /// </summary>
        internal VisualFrameworkRole Parent {
            get { return (VisualFrameworkRole)(object)m_Parent; }
        }

        /// <summary>
        /// The ID column gives the key. The factory's object takes row values only if it is not yet
        /// valid and not checked out.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr) {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            VisualFrameworkRoleSetting frameworkRoleSetting = Root().Factory.CreateVisualFrameworkRoleSetting(key, this, IsReadOnly);
            if (frameworkRoleSetting != null && !frameworkRoleSetting.IsValid && !frameworkRoleSetting.IsCheckedout) {
                frameworkRoleSetting.Refresh(dr);
            }
            // A failure to read StampStatus or to initialize is swallowed, and the setting is
            // returned without a status or PostInitialize.
            try {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                frameworkRoleSetting.InitStatus(status, false);
                frameworkRoleSetting.PostInitialize();
                return frameworkRoleSetting;
            }
            catch (Exception) {
                return frameworkRoleSetting;
            }
        }

        public VisualFrameworkRoleSetting Add() {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Requires a writable collection and a non-null m_Parent. The parent's id becomes IDRole
        /// before PostInitialize and before the setting enters the collection. If the factory
        /// returns null, the result is null.
        /// </summary>
        public VisualFrameworkRoleSetting Add(Guid id) {
            OnAccess();
            VisualFrameworkRoleSetting obj = null;
            if (!IsReadOnly) {
                VisualFrameworkRoleSetting frameworkRoleSetting = Root().Factory.CreateVisualFrameworkRoleSetting(id, this, IsReadOnly);
                if (frameworkRoleSetting != null) {
                    frameworkRoleSetting.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    frameworkRoleSetting.IDRole = m_Parent.Identification();
                    frameworkRoleSetting.PostInitialize();
                    AddMemberToCollection(frameworkRoleSetting);
                    obj = frameworkRoleSetting;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }

        /// <summary>
        /// Casts each DictionaryEntry Value from the base enumerator to the setting type.
        /// </summary>
        public class VisualFrameworkRoleSettingsEnumerator {
            public VisualFrameworkRoleSettingsEnumerator(System.Collections.IEnumerator baseEnum) {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            public VisualFrameworkRoleSetting Current {
                get {
                    object o = baseEnumerator.Current;
                    return (VisualFrameworkRoleSetting)((System.Collections.DictionaryEntry)o).Value;
                }
            }

            public void Reset() {
                baseEnumerator.Reset();
            }

            private readonly System.Collections.IEnumerator baseEnumerator;
        }
    }
}
