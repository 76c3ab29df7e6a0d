/*
 * Typed collection of ReportingReportVariableVar objects on DataCollectionBase, which keeps
 * members in m_diction keyed by Guid and optionally in an m_orderlist of positions. The indexers
 * and GetEnumerator call CheckTimeStamp and OnAccess before reading. CreateMember turns data rows
 * into members through the root's factory. Add creates a new member marked Inserted and links it
 * to the owning ReportingReportVariable. RummageTrashcan returns a read-only collection of deleted
 * members, taken from the in-memory trashcan or else refreshed from storage.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    #region Collection Class

    public class ReportingReportVariableVars : DataCollectionBase
    {
        #region Constructors & indexer

        protected internal ReportingReportVariableVars(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// When no member is stored under the key, null is returned unless
        /// Root().IndexerThrowsException is set, in which case
        /// MemberDoesNotExistOrIsNotAccessibleException is thrown.
        /// </summary>
        public new ReportingReportVariableVar this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                object r = m_diction[key];
                if (r == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                return (ReportingReportVariableVar)r;
            }
        }
        // Indexer
        public new ReportingReportVariableVar this[int Index]
        {
            // Without an order list, the getter walks the enumerator counting from -1 and returns
            // null for an index past the end. With an order list, a too-large index first appends
            // every unlisted member at the next free positions. Example: 3 listed and 5 stored,
            // Index 4 appends two members at 3 and 4, then resolves position 4 through the Guid
            // indexer.
            get
            {
                int current = -1;
                ReportingReportVariableVar r = null;

                if (m_orderlist == null)
                {
                    ReportingReportVariableVarsEnumerator reportingReportVariableVars = GetEnumerator();

                    while (reportingReportVariableVars.MoveNext())
                    {
                        current++;
                        r = reportingReportVariableVars.Current;

                        if (current == Index)
                            return r;
                    }
                }
                else
                {
                    if (Index >= this.m_orderlist.Count)
                    {
                        foreach (DictionaryEntry en in this.m_diction)
                        {
                            DataObjectBase obj = (DataObjectBase)en.Value;
                            Guid objId = obj.Identification();
                            if (!m_orderlist.ContainsValue(objId))
                            {
                                this.m_orderlist.Add(this.m_orderlist.Count, obj.Identification());
                            }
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
        /// Wraps the base enumerator, whose items are DictionaryEntry pairs unwrapped by the nested
        /// enumerator's Current.
        /// </summary>
        public new ReportingReportVariableVarsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new ReportingReportVariableVarsEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Builds a parentless, read-only collection flagged as trash that shares this root and
        /// where clause. It is filled from non-null trashcan entries. If none are found it calls
        /// Refresh(true) and caches the result in m_trashcan for later calls; refresh errors are
        /// logged and swallowed. An empty result returns null, not an empty collection.
        /// </summary>
        public ReportingReportVariableVars RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ReportingReportVariableVars trash = new ReportingReportVariableVars(null, true);
            trash.m_isTrash = true;
            trash.Root(Root());
            trash.m_WhereClause = m_WhereClause;
            foreach (ReportingReportVariableVar o in m_trashcan.Values)
            {
                if (o != null)
                {
                    trash.m_diction.Add(o.Identification(), o);
                }
            }
            if (trash.Count == 0)
            {
                try
                {
                    trash.Refresh(true);
                    foreach (DataObjectBase o in trash)
                    {
                        m_trashcan[o.Identification()] = o;
                    }
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            if (trash.Count == 0)
            {
                return null;
            }
            else {
                return trash;
            }
        }
        
        #endregion

        #region Interfaced methods
        public override string ObjectType()
        {
            return "ReportingReportVariableVar";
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
        #endregion

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        // This member creation refreshes all columns
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // new Guid throws FormatException on text that is not a Guid. Refresh(dr) is skipped
            // for members already valid or checked out, so pending edits are not overwritten.
            Guid memid = new Guid(dr[IdentificationColumn()].ToString());
            DataObjectBase m = Root().Factory.CreateReportingReportVariableVar(memid, this, IsReadOnly);

            if (m != null && (!m.IsValid && !m.IsCheckedout))
                m.Refresh(dr);

            // We set the status only if it is a stamp-able object and the member is NOT new
            // The status cannot be set to EObjectStatus.Inserted, as the object is already existing
            try
            {
                // If StampStatus is missing or not numeric, the exception is swallowed and
                // PostInitialize is skipped along with InitStatus.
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
        public ReportingReportVariableVar Add()
        {
            // Uses a fresh random Guid as the new member's ID.
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Order matters: status becomes Inserted before the parent link is set, and PostInitialize
        /// runs before the member joins the collection. A read-only collection throws, and a null
        /// from the factory returns null without adding anything.
        /// </summary>
        public ReportingReportVariableVar Add(Guid id)
        {
            OnAccess();
            ReportingReportVariableVar mbr = null;
            if (!IsReadOnly)
            {
                mbr = Root().Factory.CreateReportingReportVariableVar(id, this, IsReadOnly);
                if (mbr != null)
                {
                    mbr.InitStatus(EObjectStatus.Inserted, true);
                    if (m_Parent is ReportingReportVariable)
                        mbr.ReportingReportVariable = (ReportingReportVariable)m_Parent;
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
        /// Typed enumerator: Current unwraps DictionaryEntry.Value and casts it; MoveNext and Reset
        /// forward to the base enumerator.
        /// </summary>
        public class ReportingReportVariableVarsEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingReportVariableVarsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingReportVariableVar Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return ((ReportingReportVariableVar)((DictionaryEntry)o).Value);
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
