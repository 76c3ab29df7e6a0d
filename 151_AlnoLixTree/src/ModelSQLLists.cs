using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Auto-generated Class for ModelSQLLists collection. 
    /// </summary>
	public class ModelSQLLists : DataCollectionBase 
	{

		#region Constructor

        /// <summary>
        /// Auto-generated Constructor for ModelSQLLists collection. 
        /// </summary>
        /// <param name="Parent">Pointer to a parent data object.</param>
        /// <param name="ReadOnly">Flag for collection exception.</param>
        protected internal ModelSQLLists(
            DataObjectBase Parent,
            bool ReadOnly) : base (Parent, ReadOnly)
            {}

		#endregion

		#region Properties

        /// <summary>
        /// Auto-generated public properties: Returns reference to ModelSQLList item.
        /// </summary>
        /// <param name="key">ModelSQLList guid.</param>
        public ModelSQLList this[Guid key]
        {
            get
            {
                CheckTimeStamp();

                OnAccess();

                // A missing key gives null. That null is returned unless the root's
                // IndexerThrowsException is set, in which case it throws.
                object o = m_diction[key];

                if (o == null
                    && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

                return (ModelSQLList)o;
            }
        }
        
        /// <summary>
        /// Auto-generated public property: Returns reference to ModelSQLList item.
        /// </summary>
        /// <param name="Index">ModelSQLList index.</param>
        public ModelSQLList this[int Index]
        {
            get
            {
                int arrayIndex = -1;
                ModelSQLList tmp = null;

                // Without an order list, this walks the enumerator and counts, so the cost is
                // linear. An index beyond the count, or a negative one, returns null.
                if (m_orderlist == null)
                {
                    ModelSQLListsEnumerator modelSQLListEnum = GetEnumerator();
                    while (modelSQLListEnum.MoveNext())
                    {
                        arrayIndex ++;
                        tmp = modelSQLListEnum.Current;
                        if (arrayIndex == Index)
                            return tmp;
                    }
                }
                else
                {
                    // Asking past the end appends ids from m_diction that are not yet ordered,
                    // with keys continuing from Count. For example, with 3 ordered and 2 unordered
                    // items, keys 3 and 4 are added in dictionary order.
                    if (Index >= m_orderlist.Count)
                    {
                        DataObjectBase obj;
                        Guid itemGuid;

                        foreach (DictionaryEntry de in m_diction)
                        {
                            obj = (DataObjectBase)de.Value;
                            itemGuid = obj.Identification();

                            if (!m_orderlist.ContainsValue(itemGuid))
                                m_orderlist.Add(m_orderlist.Count, obj.Identification());
                        }
                    }

                    if (Index < m_orderlist.Count)
                    {

                        Guid original = m_orderlist[Index];
                        // Goes through the Guid indexer, so the timestamp check and not-found rule
                        // apply here too.
                        return this[original];
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// Auto-generated public method: Returns enumerator for ModelSQLLists collection.     
        /// </summary>
        public ModelSQLListsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new ModelSQLListsEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Auto-generated public method: Returns deleted items in ModelSQLList collection.     
        /// </summary>
        public ModelSQLLists RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash view is a separate read-only collection. It is marked as trash and shares
            // this root and where clause.
            ModelSQLLists m_trashList = new ModelSQLLists(null, true);
            m_trashList.m_isTrash = true;
            m_trashList.Root(Root());

            // Loop soft delete items in m_trashcan
            m_trashList.m_WhereClause = this.m_WhereClause;
            foreach (DictionaryEntry de in m_trashcan)
            {
                ModelSQLList mp = (ModelSQLList)de.Value;
                if (mp != null)
                    m_trashList.m_diction.Add(mp.Identification(), mp);
            }

            // Only when the in-memory trashcan is empty does it force a database refresh. The rows
            // found are stored in m_trashcan, so the next call skips the query.
            if (m_trashList.Count == 0)
            {
                try
                {
                    m_trashList.Refresh(true); // Force refresh to get data base all
                    // Loop soft delete items in DB and add to m_trashcan for next time use.
                    foreach (DataObjectBase obj in m_trashList)
                        m_trashcan[obj.Identification()] = obj;
                }
                catch (Exception e)
                {
                    // Load errors are logged and swallowed, leaving the result empty.
                    LOG.WriteError(e);
                }
            }

            // The caller gets null rather than an empty collection when nothing is deleted.
            if (m_trashList.Count == 0)
                return null;

            return m_trashList;
        }


        /// <summary>
        /// Auto-generated public property: Returns reference to ModelSQLList item.
        /// </summary>
        /// <param name="memberName">ModelSQLList member name.</param>
        public ModelSQLList this[string memberName]
        {
            get {

                CheckTimeStamp();

                OnAccess();

                ModelSQLList o = Name(memberName);

                if (o == null 
                    && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

                return o;
            }
        }

        /// <summary>
        /// Auto-generated public method: Checks ModelSQLList exists or not by ModelSQLList name.
        /// </summary>
        /// <param name="name">ModelSQLList member name.</param>
        public bool ContainsName(string name)
        {
			return (Name(name) != null);
		}


        /// <summary>
        /// Auto-generated private property: Returns ModelSQLList object by ModelSQLList name.
        /// </summary>
        /// <param name="membername">ModelSQLList name.</param>
        private ModelSQLList Name(string membername)
        {
			if (membername == null)
				return null;
			
			ModelSQLList tmp = null;
            ModelSQLListsEnumerator enm = GetEnumerator();
			while (enm.MoveNext())
			{
                tmp = enm.Current;
                // Matching is case-insensitive through ToUpper and returns the first hit in
                // enumeration order. Items with a null name are skipped.
                if (tmp != null 
                    && tmp.Name != null
                    && tmp.Name.ToUpper().Equals(membername.ToUpper()))
                    return tmp;
			}
			return null;
		}


        #endregion

        #region Method overrideds

        /// <summary>
        /// Children collection type is ModelSQLList
        /// </summary>
        /// <returns>ModelSQLList.</returns>
        public override string ObjectType()
        {
			return "ModelSQLList";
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

        #endregion
        #region Internal Properties

        /// <summary>
        /// Returns reference to the parent object.
        /// </summary>
        internal Model Parent
        {
            get
            {
                return (Model)m_Parent;
            }
        }

        #endregion

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The id column must hold Guid text; otherwise the constructor throws FormatException.
            Guid guid = new Guid(dr[IdentificationColumn()].ToString());
            ModelSQLList ao = Root().Factory.CreateModelSQLList(guid, this, IsReadOnly);

            // Refreshes from the row only when the instance is neither valid nor checked out. One
            // that is already valid or checked out keeps its current member values.
            if (ao != null && !ao.IsValid
                && !ao.IsCheckedout)
                ao.Refresh(dr);

            // A missing or non-numeric StampStatus, or a null ao, is swallowed here. The status is
            // then not set and PostInitialize is not run.
            try
            {
                EObjectStatus eObjSt = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                ao.InitStatus(eObjSt, false);
                ao.PostInitialize();
            }
            catch (System.Exception)
            {
            }

            return ao;
        }
                
        #region Public Method

        /// <summary>
        /// Auto-generated public method: Add new ModelSQLList object with new identification.
        /// </summary>
        public ModelSQLList Add ()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Auto-generated public method: Add new ModelSQLList object with the specific identification.
        /// </summary>
        /// <param name="id">Identification guid of the new object.</param>
        public ModelSQLList Add(Guid id)
        {
            OnAccess();
            ModelSQLList newModelSQLList = null;

            // A read-only collection throws. If the factory returns null, nothing is added and
            // null is returned.
            if (!IsReadOnly)
            {            
                ModelSQLList ao = Root().Factory.CreateModelSQLList(id, this, IsReadOnly);
                if (ao != null)
                {
                    // The item is marked New, linked to the owning model's id, initialized, and
                    // only then placed in the collection.
                    ao.InitStatus(EObjectStatus.Inserted, true);

                    ao.IDModel = m_Parent.Identification();

                    ao.PostInitialize();

                    AddMemberToCollection(ao);

                    newModelSQLList = ao;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return newModelSQLList;

        }
        #endregion

		#region ModelSQLListsEnumerator

        /// <summary>
        /// Auto-generated public class: Enumerator. 
        /// </summary>
        public class ModelSQLListsEnumerator
        {
            /// <summary>
            /// Base Enumerator.
            /// </summary>
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Auto-generated Class Constructor.
            /// </summary>
            public ModelSQLListsEnumerator(
                IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Auto-generated Class Public Method.
            /// </summary>
			public bool MoveNext()
			{
              return baseEnumerator.MoveNext();
			}
            /// <summary>
            /// Auto-generated Class Public Property.
            /// </summary>
			public ModelSQLList Current
			{
				get {
                    // The base enumerator yields DictionaryEntry pairs keyed by id; only the value
                    // is exposed.
                    DictionaryEntry de = (DictionaryEntry) baseEnumerator.Current;
                    return (ModelSQLList)de.Value; 
                }
			}
			
            /// <summary>
            /// Auto-generated Class Public Method.
            /// </summary>
			public void Reset()
			{
               baseEnumerator.Reset();
			}
		}
        #endregion
    }
}
