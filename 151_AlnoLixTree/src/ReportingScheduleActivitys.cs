/*
 * Keeps a typed collection of ReportingScheduleActivity objects owned by a ReportingSchedule,
 * stored in m_diction under their Guid. The Guid indexer reads m_diction directly. The position
 * indexer either walks the enumerator or uses m_orderlist, which maps positions to Guids.
 * CreateMember builds members from DataRows through the root's factory, and Add creates new
 * checked-out members tied to the parent schedule. RummageTrashcan returns a read-only collection
 * of trashed members taken from m_trashcan. Lookups and enumeration call CheckTimeStamp and then
 * OnAccess first.
 */
using System;
using System.Data;
using System.Collections;
 
 




using AlnoLix.Tools;
using AlnoLix.Tools.Log;

using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    public class ReportingScheduleActivitys : DataCollectionBase
    {
        protected internal ReportingScheduleActivitys(DataObjectBase Parent, bool ReadOnly)
            : 
            base(Parent, ReadOnly)
        {
        }
        
        public AlnoLix.Tree.ReportingScheduleActivity this[System.Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                object returnValue = m_diction[key];
                // A missing key gives null unless the root's IndexerThrowsException is set, in
                // which case MemberDoesNotExistOrIsNotAccessibleException is thrown.
                if ((returnValue == null) && this.Root().IndexerThrowsException)
                {
                    throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (AlnoLix.Tree.ReportingScheduleActivity) returnValue;
            }
        }
        
        public AlnoLix.Tree.ReportingScheduleActivity this[int Index]
        {
            get
            {
                int i = -1;
                AlnoLix.Tree.ReportingScheduleActivity Item = null;
                // Without an order list, items are counted in enumeration order. A negative or too
                // large Index never matches, so null is returned.
                if (m_orderlist == null)
                {
                    ReportingScheduleActivitysEnumerator enumerator = this.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        i++;
                        Item = enumerator.Current;
                        if (i == Index)
                        {
                            return Item;
                        }
                    }
                }
                else
                {
                    // Example: with 3 positions in m_orderlist and 5 members in m_diction, asking
                    // for Index 4 first appends the two unlisted Guids at positions 3 and 4, then
                    // returns the member at position 4. Indexes still beyond the count return
                    // null.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry entry in m_diction)
                        {
                            DataObjectBase item = (DataObjectBase)entry.Value;
                            System.Guid itemkey = item.Identification();
                            if (! m_orderlist.ContainsValue(itemkey))
                            {
                                m_orderlist.Add(m_orderlist.Count, item.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        System.Guid key = m_orderlist[Index];
                        return this[key];
                    }
                }
                return null;
            }
        }
        
        public ReportingScheduleActivitysEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new ReportingScheduleActivitysEnumerator(base.GetEnumerator());
        }
        
        public AlnoLix.Tree.ReportingScheduleActivitys RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result is read-only, has no parent and is marked as trash. It shares this
            // collection's root and where clause, so a refresh applies the same filter.
            AlnoLix.Tree.ReportingScheduleActivitys result = new AlnoLix.Tree.ReportingScheduleActivitys(null, true);
            result.m_isTrash = true;
            result.Root(this.Root());
            result.m_WhereClause = m_WhereClause;
            foreach ( object ip in m_trashcan)
            {
                AlnoLix.Tree.ReportingScheduleActivity i = (AlnoLix.Tree.ReportingScheduleActivity)((DictionaryEntry)ip).Value;
                if (i != null)
                {
                    result.m_diction.Add(i.Identification(), i);
                }
            }
            // When m_trashcan holds nothing, the trash collection is refreshed, and each member
            // found is stored back into m_trashcan so later calls reuse it. Errors are logged, not
            // thrown.
            if (result.Count == 0)
            {
                try
                {
                    result.Refresh(true);
                    foreach(AlnoLix.Tree.ReportingScheduleActivity i in result)
                    {
                        m_trashcan[i.Identification()] = i;
                    }
                }
                catch (Exception x)
                {
                    LOG.WriteError(x);
                }
            }
            // Callers get null rather than an empty collection when no trashed member exists.
            if (result.Count == 0)
            {
                return null;
            }
            return result;
        }
        
        public override string ObjectType()
        {
            return "ReportingScheduleActivity";
        }
        internal override string IdentificationColumn()
        {
            return "ID"; 
        }
        internal override bool IsSsoMember()
        {
            return false; 
        }
        internal override bool MultipleParentType()
        {
            return true; 
        }
        internal override bool CheckoutEnabled()
        {
            return true; 
        }
        internal AlnoLix.Tree.ReportingSchedule Parent
        {
            get
            {
                return (AlnoLix.Tree.ReportingSchedule)m_Parent;
            }
        }
        
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
              System.Guid Id = new System.Guid(dr[IdentificationColumn()].ToString());
              AlnoLix.Tree.ReportingScheduleActivity member = this.Root().Factory.CreateReportingScheduleActivity(Id, this, IsReadOnly);
            // Refresh(dr) runs only for a member that is neither valid nor checked out, so an
            // instance already loaded or being edited keeps its current values.
            if ((member != null) && (member.IsValid == false) && (member.IsCheckedout == false))
            {
                member.Refresh(dr);
            }
            try
            {
                // Any exception here, for example from an absent StampStatus column, skips both
                // InitStatus and PostInitialize for this member.
                AlnoLix.ServerAPI.Database.EObjectStatus stampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(stampStatus, false);
                member.PostInitialize();
            }
            catch (Exception)
            {
                // Do nothing, StampStatus does not exists
            }
            return member;
        }
        
        public AlnoLix.Tree.ReportingScheduleActivity Add()
        {
            return this.Add(System.Guid.NewGuid());
        }
        
        /// <summary>
        /// On a read-only collection this throws CollectionIsReadOnlyException. Otherwise the new
        /// member starts as checked out, is linked to the parent schedule's identity, then is
        /// initialised and added. A null from the factory makes the method return null.
        /// </summary>
        public AlnoLix.Tree.ReportingScheduleActivity Add(System.Guid id)
        {
            OnAccess();
            AlnoLix.Tree.ReportingScheduleActivity added = null;
            if (IsReadOnly == false)
            {
                  AlnoLix.Tree.ReportingScheduleActivity member = this.Root().Factory.CreateReportingScheduleActivity(id, this, IsReadOnly);
                if (member != null)
                {
                    member.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Checkedout, true);
                    member.IDReportingSchedule = this.m_Parent.Identification();;
                    member.PostInitialize();
                    AddMemberToCollection(member);
                    added = member;
                }
            }
            else
            {
                throw new AlnoLix.Tree.CollectionIsReadOnlyException(this.ObjectType());
            }
            return added;
        }
        
        /// <summary>
        /// The wrapped enumerator yields DictionaryEntry items from m_diction, and Current returns
        /// each entry's Value cast to ReportingScheduleActivity.
        /// </summary>
        public class ReportingScheduleActivitysEnumerator 
        {
            private System.Collections.IEnumerator baseEnumerator;
            
            public ReportingScheduleActivitysEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            
            public bool MoveNext()
            {
                return  baseEnumerator.MoveNext();
            }
            
            public AlnoLix.Tree.ReportingScheduleActivity Current
            {
                get
                {
                    object returnValue = baseEnumerator.Current;
                    return (AlnoLix.Tree.ReportingScheduleActivity)((DictionaryEntry)returnValue).Value;
                }
            }
            
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
