/*
 * Keeps the recorded history versions of one parent data object, read once from the database into
 * a dictionary keyed by each entry's StampVersion. Init stores the root and parent and then fills
 * the collection, but only while it is still empty. GetMembers asks the root's data layer for the
 * parent's history rows, and CreateMember builds one entry per row through the root's factory.
 * Lookups by position, time stamp or version all walk the same typed enumerator, so each one is a
 * linear scan.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object.
	/// </summary>
	public class ApplicationPlanningUserSettingHistories : DictionaryBase
	{
		#region Member
		/// <summary>
		/// Points at this same object, so Add and Contains go through the IDictionary members that
		/// DictionaryBase implements.
		/// </summary>
		IDictionary m_diction;
		Root m_Root;
		DataObjectBase m_Parent;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		internal ApplicationPlanningUserSettingHistories()
		{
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

			// A null Parent keeps whatever parent is already stored. GetMembers dereferences the
			// parent, so the first load throws if no parent was ever given.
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
			// Reads only into an empty collection, so a second Init on a filled collection loads
			// nothing and returns false.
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

				// The parent's Guid is sent as upper-case text, because Guid.ToString yields
				// lower-case hex digits.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
								
				foreach ( DataRow dr in dt.Rows )
				{	
					ApplicationPlanningUserSettingHistory Obj = CreateMember(dr);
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
		internal void AddMemberToCollection ( ApplicationPlanningUserSettingHistory Obj )
		{
			// The version is the key, so two rows with the same StampVersion make Add throw and
			// end the load.
			m_diction.Add(Obj.StampVersion, Obj );
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get member by index
		/// </summary>
		/// <param name="index">Relative index in collection</param>
		public ApplicationPlanningUserSettingHistory this[int index]
		{
			get
			{
				// Counts up from -1 while enumerating, so index 0 is the first entry the
				// underlying hashtable yields. That order follows hashing, not load order. A
				// negative or too large index walks every entry and returns null.
				int i = -1;
				ApplicationPlanningUserSettingHistories.ApplicationPlanningUserSettingHistoriesEnumerator eng = GetEnumerator();
				ApplicationPlanningUserSettingHistory Obj = null;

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

		private ApplicationPlanningUserSettingHistories.ApplicationPlanningUserSettingHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationPlanningUserSettingHistories.ApplicationPlanningUserSettingHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Get member by key.
		/// </summary>
		/// <param name="Index">Time stamp of object.</param>
		public ApplicationPlanningUserSettingHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		#endregion

		#region MethodsPrivate
		/// <summary>
		/// Compares each StampTime for exact equality, so a DateTime that differs by a single tick
		/// finds nothing and yields null.
		/// </summary>
		private ApplicationPlanningUserSettingHistory TimeStamp ( DateTime TimeStamp )
		{
			ApplicationPlanningUserSettingHistory Obj = null;
			ApplicationPlanningUserSettingHistories.ApplicationPlanningUserSettingHistoriesEnumerator eng = GetEnumerator();
			while (eng.MoveNext())
			{
				Obj = eng.Current;
				if ( Obj != null)
				{
					if ( Obj.StampTime.Equals(TimeStamp) )
					{
						return Obj;
					}
				}
			}
			return null;
		}
		public ApplicationPlanningUserSettingHistory GetHistoryByVersion ( int Version )
		{
			ApplicationPlanningUserSettingHistory Obj = null;
			ApplicationPlanningUserSettingHistories.ApplicationPlanningUserSettingHistoriesEnumerator eng = GetEnumerator();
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
		protected internal ApplicationPlanningUserSettingHistory CreateMember ( DataRow dr )
		{
			// Asks the factory for an entry bound to the stored root and parent, then fills its
			// stamp from the row. A null from the factory is passed on, and GetMembers skips it.
			ApplicationPlanningUserSettingHistory Obj = m_Root.Factory.CreateApplicationPlanningUserSettingHistory(m_Root, m_Parent);
			if (Obj != null )
			{
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}

		#endregion

		public class ApplicationPlanningUserSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ApplicationPlanningUserSettingHistoriesEnumerator(IEnumerator baseEnum)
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
			public ApplicationPlanningUserSettingHistory Current
			{
				get 
				{	
					object entry = baseEnumerator.Current ;
					return (ApplicationPlanningUserSettingHistory)(((DictionaryEntry)entry).Value);
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}

}
