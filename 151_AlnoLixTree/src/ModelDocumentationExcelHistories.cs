/*
 * Keeps the stamped history records of one parent object in a dictionary keyed by each record's
 * StampVersion. Init stores the root and parent and then fills the collection if it is still
 * empty. To fill it, the data layer returns one row per history entry for the parent's object type
 * and upper-cased identification. The root's factory builds a record for each row, RefreshStamp
 * fills in its stamp, and the record is added. Lookups by position, stamp time or version walk the
 * entries through a typed wrapper over the dictionary enumerator.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection Class for ModelDocumentationExcelHistory.
	/// </summary>
	public class ModelDocumentationExcelHistories : DictionaryBase
	{
		#region Required Vars

		/// <summary>
		/// Holds this instance as IDictionary, because DictionaryBase exposes Add and Contains only
		/// through that interface.
		/// </summary>
		private IDictionary m_diction;
		private Root		m_Root;		
		private DataObjectBase m_Parent;
		#endregion

		#region Internal Constructor

		internal ModelDocumentationExcelHistories() 
		{
			m_diction = this;
		}

		#endregion

		#region Members

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		/// <summary>
		/// A null Parent keeps any parent stored by an earlier call. Loading reads the parent's
		/// type and identification, so the first call needs a non-null one.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root;
			if (Parent != null) 
			{
				this.m_Parent = Parent;
			}
			this.InitializeCollection();
		}

		/// <summary>
		/// Loads only into an empty collection and reports whether it did, so a second Init leaves
		/// existing entries as they are.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if (this.Count == 0)
			{
				//Get members from database (if any)
				this.GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ModelDocumentationExcelHistory o;
				foreach (DataRow dr in dt.Rows)
				{
					o = CreateMember(dr);
					if (o != null) 
					{
						//Add to collection.
						AddMemberToCollection(o);
					}
				}
			}
			catch (Exception exp)
			{
				throw (exp);
			}
		}

		internal void AddMemberToCollection(ModelDocumentationExcelHistory Obj)
		{
			// Hashtable keys must be unique, so two records with the same StampVersion make Add
			// throw ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		#endregion

		#region Indexers

		/// <summary>
		/// Counts entries in enumeration order, which a hashtable does not tie to insertion order.
		/// Index 2 is the third entry the enumerator yields, and an index below zero or past the
		/// last entry returns null.
		/// </summary>
		public ModelDocumentationExcelHistory this[int index]
		{
			get
			{
				int n = -1;
				ModelDocumentationExcelHistory itm = null;
				ModelDocumentationExcelHistories.ModelDocumentationExcelHistoriesEnumerator it = this.GetEnumerator();
				while (it.MoveNext())
				{
					n++;
					itm = it.Current;
					if(n == index)
					{
						return itm;
					}
				}
				return null;
			}
		}

		private ModelDocumentationExcelHistories.ModelDocumentationExcelHistoriesEnumerator GetEnumerator()
		{
			return (new ModelDocumentationExcelHistories.ModelDocumentationExcelHistoriesEnumerator(base.GetEnumerator()));
		}

		public ModelDocumentationExcelHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// A linear scan that returns the first record whose StampTime equals the argument exactly,
		/// or null.
		/// </summary>
		private ModelDocumentationExcelHistory TimeStamp(DateTime TimeStamp)
		{
			ModelDocumentationExcelHistory itm = null;
			ModelDocumentationExcelHistories.ModelDocumentationExcelHistoriesEnumerator it = this.GetEnumerator();
			while (it.MoveNext())
			{
				itm = it.Current;
				if (itm != null)
				{
					if (itm.StampTime.Equals(TimeStamp))
					{
						return itm;
					}
				}
			}
			return null;
		}

		public ModelDocumentationExcelHistory GetHistoryByVersion(int Version)
		{
			ModelDocumentationExcelHistory itm = null;
			ModelDocumentationExcelHistories.ModelDocumentationExcelHistoriesEnumerator it = this.GetEnumerator();
			while (it.MoveNext())
			{
				itm = it.Current;
				if (itm.StampVersion == Version)
				{
					return itm;
				}
			}
			return null;
		}

		#endregion

		public class ModelDocumentationExcelHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ModelDocumentationExcelHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ModelDocumentationExcelHistory Current
			{
				get
				{
					object o = this.baseEnumerator.Current;
					// Each base item is a DictionaryEntry whose Value is the stored record and
					// whose Key is its version.
					return (ModelDocumentationExcelHistory)((DictionaryEntry)o).Value;
				}
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
		
		
		protected internal ModelDocumentationExcelHistory CreateMember(DataRow dr)
		{
			// A null from the factory is passed through unchanged, and GetMembers then skips that
			// row.
			ModelDocumentationExcelHistory tmp = m_Root.Factory.CreateModelDocumentationExcelHistory(m_Root, m_Parent);
			if (tmp != null)
			{
				tmp.RefreshStamp(dr);
			}
			return tmp;
		}
	}
}
