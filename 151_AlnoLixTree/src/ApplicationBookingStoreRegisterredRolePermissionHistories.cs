using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	public class ApplicationBookingStoreRegisterredRolePermissionHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#region Constructor
		internal ApplicationBookingStoreRegisterredRolePermissionHistories()
		{
			m_diction = this;
		}
		#endregion

		#region Public Methods
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides DictionaryBase.Clear with an empty body, so calling Clear through this type leaves
		/// every loaded history in place.
		/// </summary>
		public new void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set by an earlier Init; on a first call it leaves
			// m_Parent null and GetMembers then throws.
			if(Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// Loading happens only when the collection is empty; a second Init on a filled
			// collection does not reload from the data layer.
			if(this.Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}



		private void GetMembers()
		{
			try
			{
				// The parent's identification is upper-cased before the lookup, so the history
				// query always receives an upper-case key.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				ApplicationBookingStoreRegisterredRolePermissionHistory m;

				foreach (DataRow dr in dt.Rows)
				{
					m = CreateMember(dr);
					if(m != null)
						AddMemberToCollection(m);
				}
			}
			catch(Exception err)
			{
				// Rethrowing the caught variable resets the stack trace to this method.
				throw err;
			}
		}

		internal void AddMemberToCollection(ApplicationBookingStoreRegisterredRolePermissionHistory Obj)
		{
			// Entries are keyed by StampVersion; two rows with the same version make Add throw and
			// stop the load partway.
			m_diction.Add(Obj.StampVersion, Obj);
		}


		#endregion

		#region Public Properties
		/// <summary>
		/// Position follows the hashtable's enumeration order, not version or time order; an index
		/// that is negative or past the end returns null.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermissionHistory this[int index]
		{
			get
			{
				int i = -1;
				ApplicationBookingStoreRegisterredRolePermissionHistory Obj = null;
				ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator Enumerator 
					= GetEnumerator();
				while(Enumerator.MoveNext()) 
				{
					i++;
					Obj = Enumerator.Current;
					if(i==index)
						return Obj;		
				}

				return null;
			}
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the collection. typesafe.
		/// </summary>
		/// <returns>
		/// A <see cref="ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator"/>.
		/// </returns>
		private ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationBookingStoreRegisterredRolePermissionHistories.ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		public ApplicationBookingStoreRegisterredRolePermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		#endregion

		#region Private Methods
		private ApplicationBookingStoreRegisterredRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationBookingStoreRegisterredRolePermissionHistory Obj = null;
			ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator Enumerator 
				= GetEnumerator();
			while(Enumerator.MoveNext()) 
			{
				Obj = Enumerator.Current;
				if(Obj != null)
				{
					// Only an exact DateTime match is found, ticks included; the first match in
					// enumeration order is returned.
					if(Obj.StampTime.Equals(TimeStamp)) 
						return Obj;		
				}
			}

			return null;
		}

		public ApplicationBookingStoreRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
		{
			ApplicationBookingStoreRegisterredRolePermissionHistory Obj = null;
			ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator Enumerator 
				= GetEnumerator();
			while(Enumerator.MoveNext()) 
			{
				Obj = Enumerator.Current;
				// Unlike the time lookup, this does not skip null entries, so a null value would
				// throw here.
				if(Obj.StampVersion == Version) 
					return Obj;		
			}

			return null;
		}
		#endregion

		#region Protected and Internal Methods
		protected internal ApplicationBookingStoreRegisterredRolePermissionHistory CreateMember(DataRow dr)
		{
			ApplicationBookingStoreRegisterredRolePermissionHistory Obj = m_Root.Factory.CreateApplicationBookingStoreRegisterredRolePermissionHistory(m_Root, m_Parent);
			if(Obj != null)
			{
				// RefreshStamp fills the new history object from the row before it is added.
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}
		#endregion

		#region Enumerator
		public class ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			/// <summary>
			/// Initializes a new instance of <see cref="ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator"/>.
			/// </summary>
			/// <param name="baseEnum">
			/// An enumerator of the hashtable which contains the objects.
			/// </param>
			public ApplicationBookingStoreRegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum) 
			{
				baseEnumerator=baseEnum;
			}
			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// <code>true</code> if the enumerator was successfully advanced to the next element; 
			/// <code>false</code> if the enumerator has passed the end of the collection.
			/// </returns>
			public bool MoveNext() 
			{
				return(baseEnumerator.MoveNext());
			}

			/// <summary>
			/// Gets the current element in the collection. typesafe.
			/// </summary>
			public ApplicationBookingStoreRegisterredRolePermissionHistory Current 
			{
				get 
				{
					object Obj=baseEnumerator.Current;
					// Entries enumerate as DictionaryEntry pairs; the cast to the history type
					// throws if a value of another type was added.
					return(ApplicationBookingStoreRegisterredRolePermissionHistory)(((DictionaryEntry)Obj).Value);
				}
			}
			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
}
