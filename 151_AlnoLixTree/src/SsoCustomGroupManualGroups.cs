/*
 * Typed collection of SsoCustomGroupManualGroup objects on DataCollectionBase, keyed by Guid in
 * m_diction with an optional positional m_orderlist. Reads through the indexers or GetEnumerator
 * call CheckTimeStamp and OnAccess first. CreateMember builds members from data rows through the
 * factory. Add creates an Inserted member and links it to whichever SsoCustomGroup or
 * SsoManualGroup owns the collection. RummageTrashcan returns deleted members as a read-only trash
 * collection, or null when there are none.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    #region Collection Class

    public class SsoCustomGroupManualGroups : DataCollectionBase
    {
        #region Constructors & indexer

        protected internal SsoCustomGroupManualGroups(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        // Indexer
        public new SsoCustomGroupManualGroup this[Guid key]
        {
            // Returns null for a missing key unless Root().IndexerThrowsException is set, in which
            // case it throws.
            get
            {
                CheckTimeStamp();
                OnAccess();
                object r = m_diction[key];
                if (r == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                return (SsoCustomGroupManualGroup)r;
            }
        }
        // Indexer
        public new SsoCustomGroupManualGroup this[int Index]
        {
            // With no order list, the getter counts along the enumerator from -1 and returns null
            // past the end. Otherwise a too-large index first appends unlisted members at
            // positions Count, Count+1 and so on. Example: 2 listed and 4 stored, Index 3 appends
            // two members, then looks up position 3 through the Guid indexer.
            get
            {
                int i = -1;
                SsoCustomGroupManualGroup r = null;
                if (m_orderlist == null)
                {
                    SsoCustomGroupManualGroupsEnumerator enumerator = GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        i++;
                        r = enumerator.Current;
                        if (i == Index)
                            return r;
                    }
                }
                else
                {
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry en in m_diction)
                        {
                            DataObjectBase obj = (DataObjectBase)en.Value;
                            Guid objId = obj.Identification();
                            if (!m_orderlist.ContainsValue(objId))
                                m_orderlist.Add(m_orderlist.Count, obj.Identification());
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid id = m_orderlist[Index];
                        return this[id];
                    }
                }
                return null;
            }
        }

        #endregion

        #region Other methods 

        /// <summary>
        /// Each base item is a DictionaryEntry, which the nested enumerator unwraps.
        /// </summary>
        public new SsoCustomGroupManualGroupsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoCustomGroupManualGroupsEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Trashcan members are copied into a parentless read-only trash collection that shares
        /// this root and where clause. If none are found, Refresh(true) loads them and stores them
        /// back in m_trashcan; errors are only logged. An empty result gives null.
        /// </summary>
        public SsoCustomGroupManualGroups RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            SsoCustomGroupManualGroups trash = new SsoCustomGroupManualGroups(null, true);
            trash.m_isTrash = true;
            trash.Root(Root());
            trash.m_WhereClause = m_WhereClause;

            foreach (SsoCustomGroupManualGroup o in m_trashcan.Values)
                if (o != null)
                    trash.m_diction.Add(o.Identification(), o);

            if (trash.Count == 0)
                try
                {
                    trash.Refresh(true);
                    foreach (DataObjectBase o in trash)
                        m_trashcan[o.Identification()] = o;
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }

            if (trash.Count == 0)
                return null;
            else
                return trash;
        }

        #endregion

        #region Interfaced methods
        public override string ObjectType()
        {
            return "SsoCustomGroupManualGroup";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        /// <summary>
        /// Unlike the other collections here, this type reports itself as an SSO member.
        /// </summary>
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

        #endregion

        /// <summary>
        /// Exposes the untyped owner for internal callers, since the owner may be either group
        /// type.
        /// </summary>
        internal DataObjectBase Parent
        {
            get { return m_Parent; }
        }

        // This member creation refreshes all columns
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // A member that is already valid or checked out is not refreshed from the row, which
            // keeps pending edits.
            Guid memid = new Guid(dr[IdentificationColumn()].ToString());
            DataObjectBase m = Root().Factory.CreateSsoCustomGroupManualGroup(memid, this, IsReadOnly);

            if (m != null && (!m.IsValid && !m.IsCheckedout))
                m.Refresh(dr);

            // We set the status only if it is a stamp-able object and the member is NOT new
            // The status cannot be set to EObjectStatus.Inserted, as the object is already existing
            try
            {
                // If StampStatus is missing or not numeric, the exception is swallowed and both
                // InitStatus and PostInitialize are skipped.
                EObjectStatus st = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                m.InitStatus(st, false);
                m.PostInitialize();
            }
            catch (Exception)
            {
            }
            return m;
        }

        // Add(), to create a new member of the collection
        public SsoCustomGroupManualGroup Add()
        {
            // Uses a fresh random Guid as the new member's ID.
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// A read-only collection throws. The owner's type decides which link is set; both checks
        /// run, so an owner of either group type is handled. PostInitialize runs before
        /// AddMemberToCollection.
        /// </summary>
        public SsoCustomGroupManualGroup Add(Guid id)
        {
            SsoCustomGroupManualGroup mbr = null;
            OnAccess();
            if (!IsReadOnly)
            {
                mbr = Root().Factory.CreateSsoCustomGroupManualGroup(id, this, IsReadOnly);
                if (mbr != null)
                {
                    mbr.InitStatus(EObjectStatus.Inserted, true);
                    if (m_Parent is SsoCustomGroup)
                        mbr.SsoCustomGroup = (SsoCustomGroup)m_Parent;
                    if (m_Parent is SsoManualGroup)
                        mbr.SsoManualGroup = (SsoManualGroup)m_Parent;
                    mbr.PostInitialize();
                    AddMemberToCollection(mbr);
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());
            return mbr;
        }

        #region Enumerator Class

        /// <summary>
        /// Current casts the wrapped DictionaryEntry.Value; MoveNext and Reset forward to the base
        /// enumerator.
        /// </summary>
        public class SsoCustomGroupManualGroupsEnumerator
        {
            private IEnumerator baseEnumerator;

            public SsoCustomGroupManualGroupsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoCustomGroupManualGroup Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return ((SsoCustomGroupManualGroup)((DictionaryEntry)o).Value);
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
    }
    #endregion
}
