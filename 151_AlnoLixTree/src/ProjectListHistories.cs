using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Manages a collection of <see cref="ProjectListHistory"/> objects.
	/// </summary>
	public class ProjectListHistories
		: DictionaryBase
	{
		/// <summary>
		/// Points at this same instance through IDictionary, so Contains and Add take boxed keys
		/// and go to the inner Hashtable.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent = null;

		internal ProjectListHistories()
		{
			m_diction = this;
		}

		/// <summary>
		/// Determines whether the <see cref="ProjectListHistories"/> object contains an element with
		/// the specified <see cref="key"/>.
		/// </summary>
		/// <param name="key">The key to locate in the <see cref="ProjectListHistories"/> object.</param>
		/// <returns></returns>
		public bool Contains(long key)
		{
			// The key gets boxed as long, but AddMemberToCollection stores StampVersion, so the
			// key type has to match it for this to find an entry.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Leaves the elements of the <see cref="ProjectListHistories"/> object untouched.
		/// </summary>
		public new void Clear()
		{
		}

		/// <summary>
		/// initializes this collection instance with the parent node handle
		/// </summary>
		/// <param name="root"><see cref="Root"/> object</param>
		/// <param name="Parent">ParentManager</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		/// <summary>
		/// Loads from the data layer only while the collection is empty, so a second Init on a
		/// filled collection leaves its members as they are.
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

		private void GetMembers()
		{
			try
			{
				DataTable dt;
				// Histories are selected by the parent's object type and its ID in upper-case
				// string form, so Init must have supplied a non-null parent beforehand.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ProjectListHistory NewObj;
				foreach (DataRow dr in dt.Rows)
				{
					NewObj = CreateMember(dr);
					// If the factory returns null for a row, that row is skipped instead of being
					// stored as a null entry.
					if (NewObj != null) AddMemberToCollection(NewObj);
				}
			}
			catch (Exception ex) { throw ex; }
		}

		internal void AddMemberToCollection(ProjectListHistory Obj)
		{
			// StampVersion is the dictionary key, so a repeated version in the loaded rows makes
			// Add throw an ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Gets an object of this collection by its positional <see cref="index"/>.
		/// </summary>
		/// <param name="index"></param>
		/// <returns>Returns an object of type <see cref="ProjectListHistory"/> the positional 
		/// <see cref="index"/></returns>
		public ProjectListHistory this[int index]
		{
			get
			{
				// Counts hash order, not version or time order, so index 0 is just whichever entry
				// the Hashtable yields first; an out-of-range index returns null.
				int i = -1;
				ProjectListHistory obj = null;
				ProjectListHistoriesEnumerator en = GetEnumerator();
				while (en.MoveNext())
				{
					i += 1;
					obj = en.Current;
					if (i == index) return obj;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns an enumerator of this collection instance.
		/// </summary>
		/// <returns>Returns an object of type <see cref="ProjectListHistoriesEnumerator"/></returns>
		private ProjectListHistoriesEnumerator GetEnumerator()
		{
			return new ProjectListHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Gets an item of this collection by its time stamp.
		/// </summary>
		/// <param name="Index">Time stamp</param>
		/// <returns>Returns an object of type <see cref="ProjectListHistory"/> with the given
		/// time stamp.</returns>

		public ProjectListHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		///  Gets an item of this collection by its time stamp.
		/// </summary>
		/// <param name="TimeStamp">Time stamp</param>
		/// <returns>Returns an object of type <see cref="ProjectListHistory"/> with the given
		/// time stamp.</returns>
		private ProjectListHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectListHistory obj = null;
			ProjectListHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				obj = en.Current;
				// Compares the full DateTime, ticks included, so the stamp has to match exactly.
				if (obj != null)
					if (obj.StampTime.Equals( TimeStamp))
						return obj;
			}
			return null;
		}

		/// <summary>
		/// Gets an object of this collection by its version number.
		/// </summary>
		/// <param name="Version">Version number</param>
		/// <returns>An object of type <see cref="ProjectListHistory"/> with the given value
		/// in the <see cref = "StampVersion" />.</returns>
		public ProjectListHistory GetHistoryByVersion(int Version)
		{
			ProjectListHistory obj = null;
			ProjectListHistoriesEnumerator en = GetEnumerator();

            while (en.MoveNext())
            {
                obj = en.Current;
                // The long or int key is not used here, so a lookup by version walks every entry,
                // O(n).
                if (obj.StampVersion == Version)
                    return obj;
            }
            return null;
        }

        protected internal ProjectListHistory CreateMember(DataRow dr)
        {
            ProjectListHistory NewObj = m_Root.Factory.CreateProjectListHistory(m_Root, m_Parent);
            if (NewObj != null) NewObj.RefreshStamp(dr);
            return NewObj;
        }

		#region ProjectListHistoriesEnumerator

		/// <summary>
		/// This class represents an enumerator of <see cref="ProjectListHistory"/>.
		/// </summary>
		public class ProjectListHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			/// <summary>
			/// Constructs an object of this class with a base enumerator
			/// </summary>
			/// <param name="baseEnum">Base enumerator</param>
			public ProjectListHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Advances the enumerator to the next <see cref="ProjectListHistory"/> of this set.
			/// </summary>
			/// <returns>Returns true, if the enumerator was successfully advanced to the next
			/// element; if the enumerator has passed the end of the collection, false is returned.</returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Gets the current <see cref="ProjectListHistory"/> of this set.
			/// </summary>
			/// <value><see cref="ProjectListHistory"/></value>
			public ProjectListHistory Current
			{
				get
				{
					object current = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry values, and this unwraps the
					// Value stored by AddMemberToCollection.
					return (ProjectListHistory)((System.Collections.DictionaryEntry)(current)).Value;
				}
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the set.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
}
