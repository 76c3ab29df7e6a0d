/*
 * Holds the history entries of one parent data object, filled from the database on first
 * initialisation and keyed by StampVersion in the DictionaryBase store. Init records the root and
 * parent. InitializeCollection loads only into an empty collection, and GetMembers turns each
 * history row into an entry through CreateMember and the root's factory. Position, time-stamp and
 * version lookups share the nested enumerator and check the entries one after another.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object.
	/// </summary>
	public class ModelAttributeHistories : DictionaryBase
	{
		#region Member
		IDictionary m_diction;
		Root m_Root;
		DataObjectBase m_Parent;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		internal ModelAttributeHistories()
		{
			// Sends Add and Contains through the IDictionary members that DictionaryBase
			// implements, not through InnerHashtable.
			m_diction = this;
		}

		#endregion
		#region MethodsPublic

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Delete collection.
		/// </summary>
		public void Clear()
		{
		}
		#endregion
		#region MethodsInternal
		/// <summary>
		/// Initiate collection for class level.
		/// </summary>
		/// <param name="root">Top level class.</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

			// A null Parent leaves the stored parent unchanged. If no parent was ever set, the
			// database read dereferences null and throws.
			if ( Parent != null )
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}
		#endregion
		#region MethodsProtected
		/// <summary>
		/// Initiate collection with members
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Returns true only when a load ran. A second Init on a non-empty collection does
			// nothing.
			if ( Count == 0 )
			{
				GetMembers();
				return true;
			}
			return false;
		}

		#endregion
		#region MethodsPrivate
		/// <summary>
		/// Read members from database
		/// </summary>
		private void GetMembers()
		{
			try
			{
				DataTable dt;

				// Rows are selected by the parent's object type name and its ID as upper-case
				// text.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
								
				foreach ( DataRow dr in dt.Rows )
				{	
					ModelAttributeHistory Obj = CreateMember(dr);
					if (Obj != null)
					{
						AddMemberToCollection( Obj );
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		#region MethodsType Specific
		/// <summary>
		/// Add member to collection
		/// </summary>
		/// <param name="Obj">Member to add to collection.</param>
		internal void AddMemberToCollection ( ModelAttributeHistory Obj )
		{
			// Keys by version number. A repeated StampVersion makes the underlying hashtable
			// reject the Add, so the load fails.
			m_diction.Add(Obj.StampVersion, Obj );
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get member by index
		/// </summary>
		/// <param name="index">Relative index in collection</param>
		public ModelAttributeHistory this[int index]
		{
			get
			{
				// Starts at -1 so the first MoveNext brings the counter to 0. For example, index 1
				// returns the second entry enumerated, in hashtable order rather than load order.
				int i = -1;
				ModelAttributeHistories.ModelAttributeHistoriesEnumerator eng = GetEnumerator();
				ModelAttributeHistory Obj = null;

				while (eng.MoveNext())
				{
					i++;
					Obj = eng.Current;
					if (i == index)
					{
						return Obj;
					}				
				}
				return null;
			}
		}

		private ModelAttributeHistories.ModelAttributeHistoriesEnumerator GetEnumerator()
		{
			return new ModelAttributeHistories.ModelAttributeHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Get member by key.
		/// </summary>
		/// <param name="Index">Time stamp of object.</param>
		public ModelAttributeHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		#endregion

		#region MethodsPrivate
		private ModelAttributeHistory TimeStamp ( DateTime TimeStamp )
		{
			ModelAttributeHistory Obj = null;
			ModelAttributeHistories.ModelAttributeHistoriesEnumerator eng = GetEnumerator();
			while (eng.MoveNext())
			{
				Obj = eng.Current;
				if ( Obj != null)
				{
					// Needs exact DateTime equality, so the time must match to the tick. Null
					// entries are skipped.
					if ( Obj.StampTime.Equals(TimeStamp) )
					{
						return Obj;
					}
				}
			}
			return null;
		}
		public ModelAttributeHistory GetHistoryByVersion ( int Version )
		{
			ModelAttributeHistory Obj = null;
			ModelAttributeHistories.ModelAttributeHistoriesEnumerator eng = GetEnumerator();
			while (eng.MoveNext())
			{
				Obj = eng.Current;
				if ( Obj.StampVersion == Version )
				{
					return Obj;
				}
			}
			return null;
		}
		#endregion
		#region MethodsType Specific
		protected internal ModelAttributeHistory CreateMember ( DataRow dr )
		{
			// The factory may return null. CreateMember passes that on, and GetMembers skips it.
			ModelAttributeHistory Obj = m_Root.Factory.CreateModelAttributeHistory(m_Root, m_Parent);
			if (Obj != null )
			{
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}

		#endregion

		public class ModelAttributeHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ModelAttributeHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Public
			/// </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
	
			/// <summary>
			/// Public
			/// </summary>
			public ModelAttributeHistory Current
			{
				get 
				{	
					object entry = baseEnumerator.Current ;
					// Unwraps the DictionaryEntry from the base enumerator and casts its Value to
					// the entry type.
					return (ModelAttributeHistory)(((DictionaryEntry)entry).Value);
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}

}
