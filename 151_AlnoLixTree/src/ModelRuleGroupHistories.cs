/*
 * Keeps the history entries of one parent object in a dictionary keyed by each entry's
 * StampVersion. Init stores the root and the parent, then loads the collection only if it is still
 * empty. To load, the root's data layer returns one row per history, the root's factory builds an
 * entry for each row, and RefreshStamp fills that entry from its row. Lookups by position, by
 * exact time stamp or by version each walk the whole wrapped enumerator in order.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;



namespace AlnoLix.Tree
{
    public class ModelRuleGroupHistories : DictionaryBase
    {
    	#region Field

		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

    	#endregion
    	
    	#region Constructor

		internal ModelRuleGroupHistories()
		{
			// Calls go through DictionaryBase's own IDictionary implementation, which stores
			// entries in its inner Hashtable. Adding a second entry with a StampVersion that is
			// already present throws ArgumentException.
			m_diction = this;
		}

		#endregion

    	#region IDictionary

    	public bool Contains(Int64 key)
    	{
			return (m_diction.Contains(key));
    	}

		public new void Clear()
		{
		}

		#endregion

		#region Initialization

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

			// A null Parent keeps any parent stored by an earlier Init. GetMembers still needs a
			// parent, because it reads the parent's type and identification.
			if (Parent != null)
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			bool sucess = false;
			// A second Init on a filled collection replaces the root and parent but loads nothing.
			if (Count == 0)
			{
				GetMembers();

				sucess = true;
			}
			return sucess;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ModelRuleGroupHistory obj;

				foreach (DataRow dr in dt.Rows)
				{
					obj = CreateMember(dr);
					if (obj != null)
					{
						AddMemberToCollection(obj);
					}
				}
			}
			catch (Exception ex)
			{
				throw(ex);
			}
		}
	
		internal void AddMemberToCollection(ModelRuleGroupHistory Obj)
		{
			m_diction.Add(Obj.StampVersion, Obj); 
		}

		#endregion

		#region Properties

		/// <summary>
		/// Position follows the Hashtable's enumeration order, which does not track version or
		/// insertion order. Index 0 returns the first entry visited, and a negative index or one at
		/// or past Count returns null.
		/// </summary>
		public ModelRuleGroupHistory this[int index]
		{
			get
			{
				int i = -1;
				ModelRuleGroupHistory obj = null;
				ModelRuleGroupHistoriesEnumerator iter = GetEnumerator();
				while (iter.MoveNext())
				{
					i++;
					obj = iter.Current;

					if (i == index)
					{
						return obj;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// The private new method hides the base enumerator only inside this class. Code outside
		/// the class that enumerates it still receives DictionaryEntry items.
		/// </summary>
		private new ModelRuleGroupHistoriesEnumerator GetEnumerator()
		{
			return new ModelRuleGroupHistoriesEnumerator(base.GetEnumerator());
		}

    	#endregion

		#region TimeStamp

		public ModelRuleGroupHistory this[DateTime Index]
		{
			get { return TimeStamp(Index); }
		}

		private ModelRuleGroupHistory TimeStamp(DateTime TimeStamp)
		{
			ModelRuleGroupHistory obj = null;
			ModelRuleGroupHistoriesEnumerator iter = GetEnumerator();
			while (iter.MoveNext())
			{
				obj = iter.Current;
				if (obj != null)
				{
					// DateTime equality is exact, so a stamp that differs by a single tick does
					// not match.
					if (obj.StampTime.Equals(TimeStamp))
					{
						return obj;
					}
				}
			}

			return null;
		}

    	public ModelRuleGroupHistory GetHistoryByVersion(int Version)
		{
			ModelRuleGroupHistory obj = null;
			ModelRuleGroupHistoriesEnumerator iter = GetEnumerator();

			while (iter.MoveNext())
			{
				obj = iter.Current;
				if (obj.StampVersion == Version)
				{
					return obj;
				}
			}
			return null;
		}

		#endregion

		#region CreateMember, Which Override by Descendant

		protected internal ModelRuleGroupHistory CreateMember(DataRow dr)
		{
			ModelRuleGroupHistory obj;
			obj = m_Root.Factory.CreateModelRuleGroupHistory(m_Root, m_Parent);
			if (obj != null)
			{
				obj.RefreshStamp(dr);
			}
			return obj;
		}

		#endregion

		#region Enumerator

		public class ModelRuleGroupHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public ModelRuleGroupHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{ 
				return baseEnumerator.MoveNext();
			}

			public ModelRuleGroupHistory Current
			{ 
				get
				{
					object obj = baseEnumerator.Current;
					return (ModelRuleGroupHistory)((System.Collections.DictionaryEntry)obj).Value;
				}
			}

			public void Reset() 
			{
			    baseEnumerator.Reset();
			}
		}
		#endregion
	}
}
