/*
 * Collects the history entries of one parent object in the dictionary that DictionaryBase
 * provides, keyed by StampVersion. Init stores the root and parent, and when the collection is
 * empty, GetMembers asks Root.Data.SelectHistoryIDs for the parent's type and upper-cased ID. Each
 * returned row becomes an entry through the factory and RefreshStamp. Lookups by position,
 * timestamp or version all walk the dictionary with the typed enumerator, so each one is linear in
 * the entry count. Position follows the dictionary's enumeration order, which is not guaranteed to
 * match version order.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary> 
	/// VisualFrameworkMenuItemHistory objects are stored in a Hashtable based collection. 
	/// </summary>
	public class VisualFrameworkMenuItemHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal VisualFrameworkMenuItemHistories(): base()
		{
			// Aliases the collection as its own IDictionary, so Add and Contains reach
			// DictionaryBase's explicit interface members.
			m_diction = this;
		}
		
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}		
			
		new public void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps whatever parent was set by an earlier Init call.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
            InitializeCollection();
		}

        protected virtual bool InitializeCollection()
		{
            // Loads only while the collection is empty and reports whether loading ran. Reloading
            // a filled collection would add the same StampVersion keys again, and Add would throw.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
		}

		private void GetMembers()
		{
			try
			{
				// Rows are selected by the parent's object type and its ID in upper case.
				DataTable dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
				VisualFrameworkMenuItemHistory Obj;
				foreach (DataRow dr in dt.Rows)
				{
					Obj = CreateMember(dr);
					// A null result from the factory is skipped rather than added.
					if (Obj!=null)
					{
						this.AddMemberToCollection(Obj);
					}
				}
			
			}
			catch(Exception err)
			{
				throw err;
			}

		}
	
		internal void AddMemberToCollection(VisualFrameworkMenuItemHistory Obj)
		{
			// StampVersion is the key, so two rows with the same version make Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

			
		public VisualFrameworkMenuItemHistory this[int index]
		{
			get
			{
				// Counts entries in enumeration order. Index 0 returns the first entry enumerated,
				// and a negative or too-large index returns null.
				int indx = -1;
				VisualFrameworkMenuItemHistory Obj = null;

				VisualFrameworkMenuItemHistoriesEnumerator iter = this.GetEnumerator();
				while(iter.MoveNext())
				{
					indx += 1;
					Obj = iter.Current ;
					if (indx==index)
					{
						return Obj;
					}
				}
				
				return null;
			
			}
		}		
		
		
		
		/// <summary>
		/// Wraps the dictionary enumerator, and Current unpacks each DictionaryEntry's Value as a
		/// history object.
		/// </summary>
		private new VisualFrameworkMenuItemHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkMenuItemHistoriesEnumerator(((IDictionary)this).GetEnumerator());
		}
		
		
		public VisualFrameworkMenuItemHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}		
		
		private VisualFrameworkMenuItemHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkMenuItemHistory Obj = null;
			VisualFrameworkMenuItemHistoriesEnumerator iter = GetEnumerator();
			while (iter.MoveNext())
			{
				Obj = iter.Current ;
				if (Obj != null)
				{
					// Uses exact DateTime equality, so a stamp that differs by even one tick does
					// not match.
					if (Obj.StampTime.Equals(TimeStamp))
					{
						return Obj;
					}
					
				}
			}
			return null;
		}
		public class VisualFrameworkMenuItemHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			
			public VisualFrameworkMenuItemHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}


			public bool MoveNext()
			{	
				return baseEnumerator.MoveNext();
			}

			public VisualFrameworkMenuItemHistory Current
			{
				get
				{	
					object Obj;
					Obj = baseEnumerator.Current;
					return (VisualFrameworkMenuItemHistory)((DictionaryEntry)Obj).Value;
				}
			}		

			public void Reset()
			{
				baseEnumerator.Reset();
			}
	    }
		
		/// <summary>
		///This method returns the History stamp object based on the input "Version".
		/// </summary> 
		public VisualFrameworkMenuItemHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkMenuItemHistory Obj = null;
			VisualFrameworkMenuItemHistoriesEnumerator iter = GetEnumerator();
			while (iter.MoveNext())
			{
				Obj = iter.Current ;
				// Returns the first entry whose StampVersion equals Version, or null when none
				// matches.
				if (Obj.StampVersion == Version)
				{
					return Obj;
				}
			}
			return null;
		}

		
		protected internal VisualFrameworkMenuItemHistory CreateMember(DataRow dr)
		{
			VisualFrameworkMenuItemHistory Obj = m_Root.Factory.CreateVisualFrameworkMenuItemHistory(m_Root, this.m_Parent);
			if (Obj != null)
			{
				// RefreshStamp runs only when the factory returned an object, and it fills that
				// entry from the history row.
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}
	}
}
