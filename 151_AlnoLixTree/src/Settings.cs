/*
 * Keeps a collection of Setting objects keyed by Guid and lets callers reach members by key, by
 * position or by case-insensitive name, and add new ones. Most public accessors call
 * CheckTimeStamp and OnAccess before they read m_diction, so every lookup passes through the base
 * class's freshness and access handling first. New members come from database rows through
 * CreateMember or from Add, and both get the instance from Root().Factory instead of constructing
 * it. RummageTrashcan exposes deleted members as a separate read-only collection that shares this
 * collection's root and where clause.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    public class Settings : DataCollectionBase
    {
        protected internal Settings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
        {  }
        
        #region Collection helpers

        /// <summary>
        /// Returns the member stored under key. When the lookup yields null, the root's
        /// IndexerThrowsException flag decides whether to throw or to return null.
        /// </summary>
        public Setting this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                object member = m_diction[key];
                if (member == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (Setting)member;
            }
        }
        /// <summary>
        /// Finds a member by position. With no order list it walks the enumerator and counts, so an
        /// Index below zero or past the end gives null. With an order list, each position maps to a
        /// key.
        /// </summary>
        public Setting this[int Index]
        {
            get
            {
                int i = -1;
                Setting member = null;
                if (m_orderlist == null)
                {
                    SettingsEnumerator enumerator = GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        ++i;
                        member = enumerator.Current;
                        if (i == Index)
                            return member;
                    }
                }
                else
                {
                    // A position beyond the listed ones first appends every held member whose key
                    // is not yet listed, each at the next free position. Example: if positions 0
                    // to 2 are listed and five members are held, Index 4 appends the two missing
                    // keys at 3 and 4 and then resolves position 4.
                    if (Index >= m_orderlist.Count)
                    {
                        DataObjectBase item;
                        Guid newKey;
                        foreach (DictionaryEntry de in m_diction)
                        {
                            item = (DataObjectBase)de.Value;
                            newKey = item.Identification();
                            if (!m_orderlist.ContainsValue(newKey))
                            {
                                m_orderlist.Add(m_orderlist.Count, item.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid key = m_orderlist[Index];
                        // Going through the key indexer repeats the timestamp check and the
                        // throw-or-null rule for a listed key that is no longer held.
                        return this[key];
                    }
                }
                return null;
            }
        }
        
        public SettingsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SettingsEnumerator(base.GetEnumerator());
        }
        
        /// <summary>
        /// Returns deleted members as a new read-only collection with no parent and the trash flag
        /// set, or null if there are none.
        /// </summary>
        public Settings RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            Settings values = new Settings(null, true);
            IDictionaryEnumerator ienum = m_trashcan.GetEnumerator();
            values.m_isTrash = true;
            values.Root(Root());
            values.m_WhereClause = this.m_WhereClause;
            Setting item;
            while (ienum.MoveNext())
            {
                item = (Setting)ienum.Value;
                if (item != null)
                {
                    values.m_diction.Add(item.Identification(), item);
                }
            }
            // The store is queried only when the in-memory trashcan gave nothing. The fetched
            // members are written back into m_trashcan so a later call can serve them from memory.
            // A failure is logged and leaves the result empty, which then gives null.
            if (values.Count == 0)
            {
                try
                {
                    values.Refresh(true);
                    foreach (DataObjectBase o in values)
                        m_trashcan[o.Identification()] = o;
                }
                catch (Exception e)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(e);
                }
            }
            if (values.Count == 0)
            {
                return null;
            }
            return values;
        }
        
        public Setting this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                Setting member = Name(memberName);
                if (member == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return member;
            }
        }
        public bool ContainsName(string name)
        {
            return (this.Name(name) != null);
        }
        /// <summary>
        /// Compares upper-cased names, so "Color" matches "COLOR". The first match in enumeration
        /// order wins, and a null name or an unnamed member never matches.
        /// </summary>
        private Setting Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            Setting member = null;
            SettingsEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                member = enumerator.Current;
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
            }
            return null;
        }
        
        #endregion
        
        #region DataCollection helpers

        public override string ObjectType()
        { return "Setting"; }

        #endregion
                         
        internal override string IdentificationColumn()
        { return "ID"; }
        
        internal override bool IsSsoMember()
        { return false; }
        
        internal override bool MultipleParentType()
        { return true; }
        
        internal override bool CheckoutEnabled()
        { return true; }
        
        internal Setting Parent { get { return (Setting)m_Parent; } }
        /// <summary>
        /// Builds a member from a row whose ID column holds the Guid as text.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            Guid key = new Guid(dr[this.IdentificationColumn()].ToString());
            Setting member = Root().Factory.CreateSetting(key, this, IsReadOnly);
            if (member != null)
            {
                // A member that is already valid or checked out keeps its current values instead
                // of taking them from the row.
                if (!member.IsValid && !member.IsCheckedout)
                {
                    member.Refresh(dr);
                }
                // A missing or non-numeric StampStatus, or a failure in InitStatus or
                // PostInitialize, is swallowed. The member is still returned but may lack its
                // status.
                try
                {
                    EObjectStatus eos = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    member.InitStatus(eos, false);
                    member.PostInitialize();
                }
                catch (Exception) { }
            }
            return member;
        }
        public Setting Add()
        {
            return this.Add(Guid.NewGuid());
        }
        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. A factory that returns null
        /// makes the result null.
        /// </summary>
        public Setting Add(Guid id)
        {
            OnAccess();
            Setting addedMember = null;
            if (!IsReadOnly)
            {
                Setting member = Root().Factory.CreateSetting(id, this, IsReadOnly);
                if (member != null)
                {
                    member.InitStatus(EObjectStatus.Inserted, true);
                    // When the collection sits under another Setting, the new member records that
                    // setting as its parent, which gives nested settings.
                    if (m_Parent != null && member.GetType() == m_Parent.GetType())
                    {
                        member.IDParentSetting = m_Parent.Identification();
                    }
                    member.PostInitialize();
                    this.AddMemberToCollection(member);
                    addedMember = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return addedMember;
        }

        /// <summary>
        /// Typed wrapper over the base enumerator, whose items are DictionaryEntry pairs. Current
        /// casts each entry's Value to Setting.
        /// </summary>
        public class SettingsEnumerator
        {
            private IEnumerator baseEnumerator;

            public SettingsEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            { return this.baseEnumerator.MoveNext(); }

            public Setting Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return (Setting)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            { baseEnumerator.Reset(); }
        }
    }
}
