using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;				// Convert
using QuateTo.Tools;				// VersionInfo
using System.Collections;

namespace AlnoLix.Tree
{
	#region ModelDimensionAttributeTableStepHistories

	/// <summary>
	/// Read-only list of saved versions of a parent object, keyed by StampVersion; instances come
	/// only through Init.
	/// </summary>
	public class ModelDimensionAttributeTableStepHistories : System.Collections.DictionaryBase
	{
		// THIS IS a FAST implementation of the DictionaryBase,
		// we do not do the LazyLoading but make a direct access to the Dictionary!
		//
		// only publics are implemented!

		private System.Collections.IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent = null;

		internal ModelDimensionAttributeTableStepHistories()
		{
			m_diction = this;
		}

		/// <summary >
		/// Test if stamp for key exists
		/// </summary >
		/// <param name="key">Integer - Key to check</param>
		/// <returns>True when exists, false else</returns>
		public bool Contains(long key)
		{
			// Keys are added as the boxed StampVersion, so a long key matches only when
			// StampVersion is itself a long; a boxed int never equals a boxed long.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides DictionaryBase.Clear and does nothing, so the loaded versions cannot be removed.
		/// </summary>
		public void Clear()
		{}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
				m_Parent = Parent;
			// Loads only while the dictionary is empty, so a second Init with another parent keeps
			// the first parent's versions.
			InitializeCollection();
		}

		/// <summary>
		/// Load the Collection the first time 
		/// </summary>
		/// <returns>
		/// True if executed correctly. False if no Loading necessary because Collection already loaded
		/// </returns>
		protected virtual bool InitializeCollection()
		{
			if (Count == 0)
			{	
				GetMembers();
				return true;
			}
			else
				return false;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				ModelDimensionAttributeTableStepHistory history;
				foreach(DataRow dr in dt.Rows)
				{
					history = CreateMember(dr);
					if (history != null)
					{
						this.AddMemberToCollection(history);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(ModelDimensionAttributeTableStepHistory Obj)
		{
			// Adding a second row with the same StampVersion throws an ArgumentException and ends
			// the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// A positional index in the order the Hashtable gives, which need not be version order; an
		/// index out of range returns null.
		/// </summary>
		public ModelDimensionAttributeTableStepHistory this[int index]
		{
			get 
			{
				int curIndex = -1;
				
				ModelDimensionAttributeTableStepHistory history = null;
				ModelDimensionAttributeTableStepHistoriesEnumerator enumerator = this.GetEnumerator();


				while (enumerator.MoveNext())
				{
					curIndex++;
					history = enumerator.Current;
					if (curIndex == index)
						return history;
				}

				return null;
			}
		}

		private ModelDimensionAttributeTableStepHistoriesEnumerator GetEnumerator()
		{
			return new ModelDimensionAttributeTableStepHistoriesEnumerator(base.GetEnumerator());
		}


		public ModelDimensionAttributeTableStepHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ModelDimensionAttributeTableStepHistory TimeStamp(DateTime TimeStamp)
		{
			ModelDimensionAttributeTableStepHistory history = null;
			ModelDimensionAttributeTableStepHistoriesEnumerator enumerator = this.GetEnumerator();


			while (enumerator.MoveNext())
			{
				history = enumerator.Current;
				if (history != null)
				{
					// The time must be equal to the tick, so a value rounded by storage or
					// formatting finds nothing.
					if (history.StampTime.Equals(TimeStamp))
						return history;
				}
			}

			return null;
		}

		/// <summary >
		/// Get a Version back by its version number
		/// </summary >
		/// <param name="Version">Version number of a History<see cref="AlnoLix.Tree.ModelDimensionAttributeTableStepHistory" /></param>
		/// <returns><see cref="AlnoLix.Tree.ModelDimensionAttributeTableStepHistory" /></returns>
		public ModelDimensionAttributeTableStepHistory GetHistoryByVersion(int Version)
		{
			ModelDimensionAttributeTableStepHistory history = null;
			ModelDimensionAttributeTableStepHistoriesEnumerator enumerator = this.GetEnumerator();

			while (enumerator.MoveNext())
			{
				history = enumerator.Current;
				if (history.StampVersion == Version)
					return history;
			}

			return null;
		}

		protected internal ModelDimensionAttributeTableStepHistory CreateMember(DataRow dr)
		{
			// The row only sets the stamp fields; a null from the factory leaves the row out.
			ModelDimensionAttributeTableStepHistory history = m_Root.Factory.CreateModelDimensionAttributeTableStepHistory( m_Root, m_Parent );

			if (history != null)
				history.RefreshStamp( dr );

			return history;
		}

		
		#region Enumerator
		/// <summary >
		/// Enumerator for the <see cref="AlnoLix.Tree.ModelDimensionAttributeTableStepHistories" />.
		/// </summary >
		public class ModelDimensionAttributeTableStepHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ModelDimensionAttributeTableStepHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ModelDimensionAttributeTableStepHistory Current
			{
				get
				{
					object o = this.baseEnumerator.Current;
					return (ModelDimensionAttributeTableStepHistory) ((System.Collections.DictionaryEntry) o).Value;
				}
			}

			public void Reset() 
			{
				this.baseEnumerator.Reset();
			}
		}

		#endregion
	}
	#endregion
}
