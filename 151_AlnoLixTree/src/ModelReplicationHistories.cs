/*
 * Collects the replication history records of one parent object, keyed by their StampVersion. Init
 * stores the root and the parent. While the collection is empty, Init loads the parent's history
 * rows through the root's data layer and builds each record with the root factory and
 * RefreshStamp. Records are then reached by enumeration position, exact stamp time or version,
 * each by a linear walk over the entries.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DictionaryBase backs the entries with a Hashtable, so enumeration order is not version
    /// order.
    /// </summary>
    [Serializable()]
	public class ModelReplicationHistories : DictionaryBase
	{
		private IDictionary m_diction;
        private Root m_Root;
		private DataObjectBase  m_Parent; //Table, ModelTable ist hier gemeint!

		internal ModelReplicationHistories() 
		{
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return(m_diction.Contains(key));
		}

		public void  Clear() 
		{
		}

		/// <summary>
		/// Keeps the previous parent when Parent is null; the first load dereferences m_Parent, so
		/// a parent must be set by then.
		/// </summary>
		public void  Init(Root root, DataObjectBase Parent) 
		{		
			m_Root = root;
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}

		/// <summary>
		/// A filled collection is left as it is; true means a load was run.
		/// </summary>
		protected virtual bool InitializeCollection() 
		{
			if (Count == 0) 
			{				
				GetMembers();
				return true;
			}
            
			return false;
		}

		private void  GetMembers() 
		{
            try
            {
                // Selects rows by the parent's object type and its Guid as an upper-case string.
                // Rows whose record the factory returns as null are not added.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ModelReplicationHistory _ModelReplicationHistory = CreateMember(dr);
                    if (_ModelReplicationHistory != null)
                    {
                        AddMemberToCollection(_ModelReplicationHistory);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
		}

        internal void  AddMemberToCollection(ModelReplicationHistory Obj)
		{
			// A repeated StampVersion throws ArgumentException from the Hashtable, leaving the
			// rows added before it in place.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>
		/// Zero-based position in enumeration order. A negative or too large index returns null:
		/// index 5 with three entries walks all three and returns null.
		/// </summary>
		public ModelReplicationHistory this[int index]
		{
			get 
			{
				int i = - 1;
				ModelReplicationHistory _ModelReplicationHistory = null;
				ModelReplicationHistoriesEnumerator enumerator = GetEnumerator();
				while (enumerator.MoveNext()) 
				{
					i++;
					_ModelReplicationHistory = enumerator.Current;
					if (i == index)
					{
                        return _ModelReplicationHistory;
					}
				}
				return null;
			}
		}

        private ModelReplicationHistoriesEnumerator GetEnumerator()
        {
            return new ModelReplicationHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Typed enumerator that casts each DictionaryEntry value to the record type.
        /// </summary>
        [Serializable()]
        public class ModelReplicationHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ModelReplicationHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}
			public ModelReplicationHistory Current 
			{
				get 
				{
					object _o = baseEnumerator.Current;
					return (ModelReplicationHistory) (((DictionaryEntry) _o).Value);
				}
			}
			public void  Reset() 
			{
				baseEnumerator.Reset();
			}
		}

		public ModelReplicationHistory this[DateTime Index]
		{
			get 
			{
				return TimeStamp(Index);
			}
		}
        /// <summary>
        /// Requires an exact tick match of StampTime; otherwise returns null.
        /// </summary>
        private ModelReplicationHistory TimeStamp(DateTime TimeStamp)
		{
            ModelReplicationHistory _ModelReplicationHistory = null;
            ModelReplicationHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                _ModelReplicationHistory = enumerator.Current;
				if (_ModelReplicationHistory != null)
				{
                    if (_ModelReplicationHistory.StampTime.Equals(TimeStamp))
					{
                        return _ModelReplicationHistory;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Liefert ein ModelReplicationHistory zu einer bestimmte Version
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ModelReplicationHistory GetHistoryByVersion(int Version)
		{
            // Linear search by StampVersion; returns null if the version is absent.
            ModelReplicationHistory _ModelReplicationHistory = null;
            ModelReplicationHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                _ModelReplicationHistory = enumerator.Current;
                if (_ModelReplicationHistory.StampVersion == Version)
				{
                   return _ModelReplicationHistory;
				}
			}
			return null;
		}

        /// <summary>
        /// Erzeugt eine ModelReplicationHistory, abhängig ob eine RootHandler-Objekt vorhanden ist.
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        /// <returns>das erzeugte DataObjectBase-Objekt</returns>
        protected internal ModelReplicationHistory CreateMember(DataRow dr)
        {
            // A null from the factory means no stamp is read and no entry is added.
            ModelReplicationHistory Member = m_Root.Factory.CreateModelReplicationHistory(m_Root, m_Parent);
            if(Member != null)
            {
                Member.RefreshStamp(dr);
            }
            return Member;
        }
	}
}
