/*
 * Keeps a typed collection of ReportingRoleAuthorizationObject members on top of
 * DataCollectionBase, keyed by Guid in m_diction, with an optional positional order kept in
 * m_orderlist. Each public reader calls CheckTimeStamp and OnAccess before touching the
 * dictionary, so stale data is refreshed first. Database rows become members through CreateMember,
 * which uses the root factory and the StampStatus column. Add creates new members marked Inserted
 * and links them to a ReportingRole parent. RummageTrashcan builds a separate read-only trash
 * collection from m_trashcan, or from the database when that is empty.
 */
using System;
using System.Collections;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for ReportingRoleAuthorizationObjectCollection.
    /// </summary>
    public class ReportingRoleAuthorizationObjects : DataCollectionBase
    {
        protected internal ReportingRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns a item from a specified index...
        /// </summary>
        public ReportingRoleAuthorizationObject this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();   //refresh if needed...
                object o = m_diction[key];

                // A missing key yields null unless the root is set to make indexers throw.
                if (o == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

                return (ReportingRoleAuthorizationObject)o;
            }
        }

        /// <summary>
        /// Returns a item from a specified index...
        /// </summary>
        public ReportingRoleAuthorizationObject this[int Index]
        {
            get
            {
                int ind = -1;
                ReportingRoleAuthorizationObject m_m = null;

                // Without an order list, the enumerator is walked while counting positions, so
                // Index 2 returns the third member in dictionary enumeration order; a negative or
                // too-large index falls through to null.
                if (m_orderlist == null)
                {
                    ReportingRoleAuthorizationObjects.ReportingRoleAuthorizationObjectsEnumerator m_e = this.GetEnumerator();
                    while (m_e.MoveNext())
                    {
                        ind++;
                        m_m = m_e.Current;
                        if (ind == Index) return m_m;
                    }
                }
                else
                {
                    //make sure that list is up-to-date...
                    if (Index >= m_orderlist.Count)
                    {
                        // When Index is past the list, every dictionary member not yet listed is
                        // appended at position Count; for example, a list of 3 with 5 members
                        // gives the two new IDs positions 3 and 4.
                        foreach (DictionaryEntry dict in m_diction)
                        {
                            DataObjectBase m_o = (DataObjectBase)dict.Value;
                            Guid ID = m_o.Identification();
                            if (!m_orderlist.ContainsValue(ID)) m_orderlist.Add(m_orderlist.Count, m_o.Identification());
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        // Going through the Guid indexer keeps the timestamp check, access refresh
                        // and throwing rule for this path too.
                        Guid ID = m_orderlist[Index];
                        return this[ID];
                    }
                }
                //not found...
                return null;
            }
        }

        /// <summary>
        /// Returns System.Collections.IEnumerator 
        /// </summary>
        /// <returns>System.Collections.IEnumerator</returns>
        public ReportingRoleAuthorizationObjects.ReportingRoleAuthorizationObjectsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new ReportingRoleAuthorizationObjects.ReportingRoleAuthorizationObjectsEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// This can be called from original object to retrieve copy of object list, that has been removed...
        /// </summary>
        /// <returns></returns>
        public ReportingRoleAuthorizationObjects RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash collection has no parent and is read-only. It shares this root and where
            // clause so that its own Refresh loads the matching removed rows.
            ReportingRoleAuthorizationObjects m_ts = new ReportingRoleAuthorizationObjects(null, true);
            m_ts.m_isTrash = true;
            m_ts.Root(this.Root());
            m_ts.m_WhereClause = this.m_WhereClause;

            foreach (DictionaryEntry o in m_trashcan)
            {
                ReportingRoleAuthorizationObject m_o = (ReportingRoleAuthorizationObject)o.Value;
                if (m_o != null)
                    m_ts.m_diction.Add(m_o.Identification(), m_o);
            }

            // The database is queried only when the in-memory trashcan gave nothing. Loaded
            // members are stored in m_trashcan so the next call can use them. Load errors are
            // logged, not rethrown.
            if (m_ts.Count == 0)
            {
                //get objects from database...
                try
                {
                    m_ts.Refresh(true);
                    foreach (DataObjectBase m_o in m_ts)
                        m_trashcan[m_o.Identification()] = m_o;

                }
                catch (Exception ErrorInfo)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(ErrorInfo);
                }
            }

            // An empty trash is reported as null, not as an empty collection.
            if (m_ts.Count == 0)
                return null;  //empty trash...
            return m_ts;
        }
        #region ReportingRoleAuthorizationObjectEnumerator
        /// <summary>
        /// enumerator public class for ReportingRoleAuthorizationObjects... 
        /// </summary>
        public class ReportingRoleAuthorizationObjectsEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ReportingRoleAuthorizationObjectsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ReportingRoleAuthorizationObject Current
            {
                get
                {
                    object value = baseEnumerator.Current;
                    // The base enumerator yields DictionaryEntry pairs, and Current unwraps the
                    // stored member from Value.
                    return (ReportingRoleAuthorizationObject)((System.Collections.DictionaryEntry)value).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
        /// <summary>
        /// This type name is the one passed to the exceptions raised by the Guid indexer and Add.
        /// </summary>
        public override string ObjectType()
        {
            return "ModelRoleAuthorizationObject";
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
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // new Guid throws FormatException if the ID column text is not a valid Guid.
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            ReportingRoleAuthorizationObject m_m = this.Root().Factory.CreateReportingRoleAuthorizationObject(ID, this, IsReadOnly);

            // A row refreshes the member only when it is not yet valid and not checked out, so
            // edits held by a checked-out object are not overwritten.
            if ((m_m != null) && (m_m.IsValid == false) && (m_m.IsCheckedout == false))
            {
                m_m.Refresh(dr);
            }
            // Any failure reading StampStatus or initializing is swallowed, and the member is
            // still returned.
            try
            {
                AlnoLix.ServerAPI.Database.EObjectStatus objStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                m_m.InitStatus(objStatus, false);
                m_m.PostInitialize();
            }
            catch (Exception) { }

            return m_m;

        }

        public ReportingRoleAuthorizationObject Add()
        {
            // Each call gets a fresh random Guid as the new member's key.
            return this.Add(Guid.NewGuid());
        }

        public ReportingRoleAuthorizationObject Add(Guid id)
        {
            OnAccess();
            ReportingRoleAuthorizationObject m_m = null;
            // A read-only collection throws. If the factory returns null, nothing is added and
            // null is returned.
            if (IsReadOnly == false)
            {
                ReportingRoleAuthorizationObject m_r = this.Root().Factory.CreateReportingRoleAuthorizationObject(id, this, IsReadOnly);
                if (m_r != null)
                {
                    m_r.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The role link is set only when this collection's parent is a ReportingRole;
                    // otherwise it stays unset.
                    if (m_Parent is ReportingRole)
                        m_r.ReportingRole = (ReportingRole)m_Parent;
                    m_r.PostInitialize();
                    this.AddMemberToCollection(m_r);
                    m_m = m_r;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }

            return m_m;
        }
    }
}
