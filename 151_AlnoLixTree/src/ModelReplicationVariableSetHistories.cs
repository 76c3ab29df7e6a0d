/*
 * Collects the history records of a replication variable set for one parent object in a
 * Hashtable-backed DictionaryBase keyed by StampVersion. Loading happens in Init, and only while
 * the collection is empty. The root's data layer returns the parent's history rows, the root
 * factory creates one record per row, and RefreshStamp reads each record's stamp. Position,
 * time-stamp and version lookups scan the entries through a typed enumerator.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    [Serializable()]
	public class ModelReplicationVariableSetHistories : DictionaryBase
	{
		/// <summary>
		/// The same object as this, typed as IDictionary so that Add and Contains reach
		/// DictionaryBase's inner Hashtable.
		/// </summary>
		private IDictionary m_diction;
        private Root m_Root;
		private DataObjectBase  m_Parent; //Table, ModelTable ist hier gemeint!

		internal ModelReplicationVariableSetHistories() 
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
		/// The root is always taken, but Parent only when it is not null; GetMembers needs a parent
		/// to be set.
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
		/// Count is zero before the first load and also when the parent had no history rows; in
		/// that case every Init queries again.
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
                // Rows are selected by the parent's object type and its upper-case Guid string.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ModelReplicationVariableSetHistory _ModelReplicationVariableSetHistory = CreateMember(dr);
                    if (_ModelReplicationVariableSetHistory != null)
                    {
                        AddMemberToCollection(_ModelReplicationVariableSetHistory);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
		}

        internal void  AddMemberToCollection(ModelReplicationVariableSetHistory Obj)
		{
			// The key is the record's StampVersion; a duplicate throws ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>
		/// Walks the enumerator counting from -1, so index 0 is the first entry enumerated; if no
		/// entry sits at the index, the result is null.
		/// </summary>
		public ModelReplicationVariableSetHistory this[int index]
		{
			get 
			{
				int i = - 1;
				ModelReplicationVariableSetHistory _ModelReplicationVariableSetHistory = null;
				ModelReplicationVariableSetHistoriesEnumerator enumerator = GetEnumerator();
				while (enumerator.MoveNext()) 
				{
					i++;
					_ModelReplicationVariableSetHistory = enumerator.Current;
					if (i == index)
					{
                        return _ModelReplicationVariableSetHistory;
					}
				}
				return null;
			}
		}

        private ModelReplicationVariableSetHistoriesEnumerator GetEnumerator()
        {
            return new ModelReplicationVariableSetHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Casts each DictionaryEntry value to the record type.
        /// </summary>
        [Serializable()]
        public class ModelReplicationVariableSetHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ModelReplicationVariableSetHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}
			public ModelReplicationVariableSetHistory Current 
			{
				get 
				{
					object _o = baseEnumerator.Current;
					return (ModelReplicationVariableSetHistory) (((DictionaryEntry) _o).Value);
				}
			}
			public void  Reset() 
			{
				baseEnumerator.Reset();
			}
		}

		public ModelReplicationVariableSetHistory this[DateTime Index]
		{
			get 
			{
				return TimeStamp(Index);
			}
		}
        /// <summary>
        /// Returns the first entry whose StampTime equals the argument to the tick, or null.
        /// </summary>
        private ModelReplicationVariableSetHistory TimeStamp(DateTime TimeStamp)
		{
            ModelReplicationVariableSetHistory _ModelReplicationVariableSetHistory = null;
            ModelReplicationVariableSetHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                _ModelReplicationVariableSetHistory = enumerator.Current;
				if (_ModelReplicationVariableSetHistory != null)
				{
                    if (_ModelReplicationVariableSetHistory.StampTime.Equals(TimeStamp))
					{
                        return _ModelReplicationVariableSetHistory;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Liefert ein ModelReplicationVariableSetHistory zu einer bestimmte Version
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ModelReplicationVariableSetHistory GetHistoryByVersion(int Version)
		{
            // Matches StampVersion by walking the entries; returns null when the version is
            // absent.
            ModelReplicationVariableSetHistory _ModelReplicationVariableSetHistory = null;
            ModelReplicationVariableSetHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                _ModelReplicationVariableSetHistory = enumerator.Current;
                if (_ModelReplicationVariableSetHistory.StampVersion == Version)
				{
                   return _ModelReplicationVariableSetHistory;
				}
			}
			return null;
		}

        /// <summary>
        /// Erzeugt eine ModelReplicationVariableSetHistory, abhängig ob eine RootHandler-Objekt vorhanden ist.
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        /// <returns>das erzeugte DataObjectBase-Objekt</returns>
        protected internal ModelReplicationVariableSetHistory CreateMember(DataRow dr)
        {
            // A null from the factory is returned as it is and skipped by GetMembers.
            ModelReplicationVariableSetHistory Member = m_Root.Factory.CreateModelReplicationVariableSetHistory(m_Root, m_Parent);
            if(Member != null)
            {
                Member.RefreshStamp(dr);
            }
            return Member;
        }
	}
}
