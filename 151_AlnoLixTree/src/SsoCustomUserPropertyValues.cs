/*
 * Holds the SsoCustomUserPropertyValue members that belong to one SSO custom user, keyed by Guid
 * and reachable by key or by position. Reads go through CheckTimeStamp and OnAccess before
 * m_diction is consulted. Members are created from rows by CreateMember or through Add, always via
 * Root().Factory. Add ties each new value to the owning parent through its IDCombAuthObj.
 * RummageTrashcan returns deleted values as a detached read-only collection.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    public class SsoCustomUserPropertyValues : DataCollectionBase
    {
        protected internal SsoCustomUserPropertyValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }
        
        #region Collection helpers
        
        /// <summary>
        /// A missing key returns null or throws, depending on the root's IndexerThrowsException
        /// flag.
        /// </summary>
        public SsoCustomUserPropertyValue this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                object obj = m_diction[key];
                if (obj == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserPropertyValue)obj;
            }
        }
        /// <summary>
        /// Without an order list, the position is found by counting through the enumerator.
        /// Out-of-range or negative positions give null.
        /// </summary>
        public SsoCustomUserPropertyValue this[int Index]
        {
            get
            {
                int i = -1;
                SsoCustomUserPropertyValue member = null;
                if (m_orderlist == null)
                {
                    SsoCustomUserPropertyValuesEnumerator enumerator = GetEnumerator();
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
                    // Before it resolves a position past the listed ones, the method appends every
                    // held key missing from the order list at consecutive positions. Example: if 2
                    // keys are listed and 4 values are held, Index 3 lists the other two at 2 and
                    // 3 and returns the value at 3.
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
                        return this[key];
                    }
                }
                return null;
            }
        }
        
        public SsoCustomUserPropertyValuesEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoCustomUserPropertyValuesEnumerator(base.GetEnumerator());
        }
        
        /// <summary>
        /// Builds a parentless read-only trash collection under the same root and where clause. It
        /// fills it from m_trashcan and, if that is empty, from the store.
        /// </summary>
        public SsoCustomUserPropertyValues RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            SsoCustomUserPropertyValues values = new SsoCustomUserPropertyValues(null, true);
            IDictionaryEnumerator ienum = m_trashcan.GetEnumerator();
            values.m_isTrash = true;
            values.Root(Root());
            values.m_WhereClause = this.m_WhereClause;
            SsoCustomUserPropertyValue item;
            while (ienum.MoveNext())
            {
                item = (SsoCustomUserPropertyValue)ienum.Value;
                if (item != null)
                {
                    values.m_diction.Add(item.Identification(), item);
                }
            }
            // Values fetched from the store are cached back into m_trashcan. Errors are logged,
            // not raised, and an empty result returns null.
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
        
        #endregion
        
        #region DataCollection helpers

        public override string ObjectType()
        { return "SsoPropertyValue"; }

        #endregion
                         
        internal override string IdentificationColumn()
        { return "ID"; }
        
        /// <summary>
        /// Unlike the settings collection, this one reports itself as an SSO member.
        /// </summary>
        internal override bool IsSsoMember()
        { return true; }
        
        internal override bool MultipleParentType()
        { return true; }
        
        internal override bool CheckoutEnabled()
        { return true; }
        
        internal SsoCustomUser Parent { get { return (SsoCustomUser)m_Parent; } }
        /// <summary>
        /// Turns a row into a member. It reuses the factory instance and refreshes it from the row
        /// only if it is neither valid nor checked out.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            Guid key = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoCustomUserPropertyValue member = Root().Factory.CreateSsoCustomUserPropertyValue(key, this, IsReadOnly);
            if (member != null)
            {
                if (!member.IsValid && !member.IsCheckedout)
                {
                    member.Refresh(dr);
                }
                // Problems reading StampStatus or initialising the status are swallowed, so the
                // member is returned anyway.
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
        public SsoCustomUserPropertyValue Add()
        {
            return this.Add(Guid.NewGuid());
        }
        /// <summary>
        /// Adds a value marked Inserted. A read-only collection throws
        /// CollectionIsReadOnlyException, and a null from the factory gives a null result.
        /// </summary>
        public SsoCustomUserPropertyValue Add(Guid id)
        {
            OnAccess();
            SsoCustomUserPropertyValue addedMember = null;
            if (!IsReadOnly)
            {
                SsoCustomUserPropertyValue member = Root().Factory.CreateSsoCustomUserPropertyValue(id, this, IsReadOnly);
                if (member != null)
                {
                    member.InitStatus(EObjectStatus.Inserted, true);
                    // The new value is linked to the parent's identity, so this call needs a
                    // non-null parent.
                    member.IDCombAuthObj = m_Parent.Identification();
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
        /// Exposes the base enumerator's DictionaryEntry items as typed values by casting each
        /// entry's Value.
        /// </summary>
        public class SsoCustomUserPropertyValuesEnumerator
        {
            private IEnumerator baseEnumerator;

            public SsoCustomUserPropertyValuesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            { return this.baseEnumerator.MoveNext(); }

            public SsoCustomUserPropertyValue Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return (SsoCustomUserPropertyValue)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            { baseEnumerator.Reset(); }
        }
    }
}
