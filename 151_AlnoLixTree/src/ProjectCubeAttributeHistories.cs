using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Manages a collection of <see cref="ProjectCubeAttributeHistory"/> objects.
	/// </summary>
	public class ProjectCubeAttributeHistories
		: DictionaryBase
	{
		/// <summary>
		/// Points at this same instance through IDictionary, so Contains and Add take boxed keys
		/// and go to the inner Hashtable.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent = null;

		internal ProjectCubeAttributeHistories()
		{
			m_diction = this;
		}

		/// <summary>
		/// Determines whether the <see cref="ProjectCubeAttributeHistories"/> object contains an element with
		/// the specified <see cref="key"/>.
		/// </summary>
		/// <param name="key">The key to locate in the <see cref="ProjectCubeAttributeHistories"/> object.</param>
		/// <returns></returns>
		public bool Contains(long key)
		{
			// The key gets boxed as long, and Hashtable equality is type-sensitive, so this
			// matches only when StampVersion is also a long.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Leaves the elements of the <see cref="ProjectCubeAttributeHistories"/> object untouched.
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
		/// Loads from the data layer only while the collection is empty; calling Init on a filled
		/// collection does not reload it.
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
				// string form, so the parent has to be set before this runs.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ProjectCubeAttributeHistory NewObj;
				foreach (DataRow dr in dt.Rows)
				{
					NewObj = CreateMember(dr);
					// If the factory returns null for a row, that row is skipped rather than
					// stored.
					if (NewObj != null) AddMemberToCollection(NewObj);
				}
			}
			catch (Exception ex) { throw ex; }
		}

		internal void AddMemberToCollection(ProjectCubeAttributeHistory Obj)
		{
			// StampVersion is the key, so when two loaded rows share a version, Add throws an
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Gets an object of this collection by its positional <see cref="index"/>.
		/// </summary>
		/// <param name="index"></param>
		/// <returns>Returns an object of type <see cref="ProjectCubeAttributeHistory"/> the positional 
		/// <see cref="index"/></returns>
		public ProjectCubeAttributeHistory this[int index]
		{
			get
			{
				// The position follows hash order, not the order of versions; an index outside the
				// range gives null.
				int i = -1;
				ProjectCubeAttributeHistory obj = null;
				ProjectCubeAttributeHistoriesEnumerator en = GetEnumerator();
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
		/// <returns>Returns an object of type <see cref="ProjectCubeAttributeHistoriesEnumerator"/></returns>
		private ProjectCubeAttributeHistoriesEnumerator GetEnumerator()
		{
			return new ProjectCubeAttributeHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Gets an item of this collection by its time stamp.
		/// </summary>
		/// <param name="Index">Time stamp</param>
		/// <returns>Returns an object of type <see cref="ProjectCubeAttributeHistory"/> with the given
		/// time stamp.</returns>

		public ProjectCubeAttributeHistory this[DateTime Index]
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
		/// <returns>Returns an object of type <see cref="ProjectCubeAttributeHistory"/> with the given
		/// time stamp.</returns>
		private ProjectCubeAttributeHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectCubeAttributeHistory obj = null;
			ProjectCubeAttributeHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				obj = en.Current;
				// An exact DateTime match is required, ticks included.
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
		/// <returns>An object of type <see cref="ProjectCubeAttributeHistory"/> with the given value
		/// in the <see cref = "StampVersion" />.</returns>
		public ProjectCubeAttributeHistory GetHistoryByVersion(int Version)
		{
			ProjectCubeAttributeHistory obj = null;
			ProjectCubeAttributeHistoriesEnumerator en = GetEnumerator();

            while (en.MoveNext())
            {
                obj = en.Current;
                // A lookup by version scans every entry instead of going through the key.
                if (obj.StampVersion == Version)
                    return obj;
            }
            return null;
        }

        protected internal ProjectCubeAttributeHistory CreateMember(DataRow dr)
        {
            ProjectCubeAttributeHistory NewObj = m_Root.Factory.CreateProjectCubeAttributeHistory(m_Root, m_Parent);
            if (NewObj != null) NewObj.RefreshStamp(dr);
            return NewObj;
        }

		#region ProjectCubeAttributeHistoriesEnumerator

		/// <summary>
		/// This class represents an enumerator of <see cref="ProjectCubeAttributeHistory"/>.
		/// </summary>
		public class ProjectCubeAttributeHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			/// <summary>
			/// Constructs an object of this class with a base enumerator
			/// </summary>
			/// <param name="baseEnum">Base enumerator</param>
			public ProjectCubeAttributeHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Advances the enumerator to the next <see cref="ProjectCubeAttributeHistory"/> of this set.
			/// </summary>
			/// <returns>Returns true, if the enumerator was successfully advanced to the next
			/// element; if the enumerator has passed the end of the collection, false is returned.</returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Gets the current <see cref="ProjectCubeAttributeHistory"/> of this set.
			/// </summary>
			/// <value><see cref="ProjectCubeAttributeHistory"/></value>
			public ProjectCubeAttributeHistory Current
			{
				get
				{
					object current = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry values, and this unwraps the
					// stored Value.
					return (ProjectCubeAttributeHistory)((System.Collections.DictionaryEntry)(current)).Value;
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
