/*
 * Holds the saved history stamps of one parent data object, keyed by each entry's StampVersion.
 * Init stores the root and parent, then loads rows only while the collection is empty. GetMembers
 * asks the root's data layer for the history rows matching the parent's object type and
 * upper-cased identification. Each row becomes an entry through the root's factory and
 * RefreshStamp. The indexers and GetHistoryByVersion scan the entries linearly through the typed
 * enumerator.
 */
using System;using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// <see cref="ModelCubeStepHistory"/> collection
	/// </summary>
	public class ModelCubeStepHistories : DictionaryBase
	{
		#region Members
		/// <summary>
		/// Refers to this same object as IDictionary, so Contains and Add reach DictionaryBase's
		/// explicit interface members over its inner hashtable.
		/// </summary>
		private IDictionary m_diction; 
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

		internal ModelCubeStepHistories()
		{
			this.m_diction = this;
		}

		public bool Contains(long key)
		{
			return this.m_diction.Contains(key);
		}

		public void Clear()
		{}

		#region Interface implementation

		#region Public methods
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps whatever parent was stored earlier.
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}
		#endregion

		#region Protected methods
		protected virtual bool InitializeCollection()
		{
			// A second Init on a filled collection does not reload; only an empty one queries the
			// data layer.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		#endregion

		#region Private methods
		private void GetMembers()
		{
			try
			{
				DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
				ModelCubeStepHistory newObj;
				foreach (DataRow dr in dt.Rows)
				{
					newObj = this.CreateMember(dr);
					if (newObj != null)
					{
						// The hashtable's Add throws on a duplicate StampVersion key, so two rows
						// with the same version end the load with an exception.
						AddMemberToCollection(newObj);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#endregion

		#region Internals
		internal void AddMemberToCollection(ModelCubeStepHistory Obj)
		{
			this.m_diction.Add(Obj.StampVersion , Obj);
		}
		#endregion

		#region Public Properties

		public ModelCubeStepHistory this[int index]
		{
			get
			{
				// Positions follow the hashtable's enumeration order, which is unspecified. A
				// negative index, or one equal to or above Count, returns null.
				int i = -1;
				ModelCubeStepHistory Current = null;
				ModelCubeStepHistoriesEnumerator variableEnumerator = this.GetEnumerator();
				while (variableEnumerator.MoveNext())
				{
					i = i + 1;
					Current = variableEnumerator.Current;
					if (i == index)
					{
						return Current;
					}
				}
				return null;
			}
		}

		private ModelCubeStepHistoriesEnumerator GetEnumerator()
		{
			return new ModelCubeStepHistoriesEnumerator(base.GetEnumerator());
		}
		public ModelCubeStepHistory this[DateTime Index]
		{
			get{return this.TimeStamp(Index);}
		}

		private ModelCubeStepHistory TimeStamp(DateTime TimeStamp)
		{
			ModelCubeStepHistory retObj = null;
			ModelCubeStepHistoriesEnumerator variableEnumerator = this.GetEnumerator();
			while (variableEnumerator.MoveNext())
			{
				retObj = variableEnumerator.Current;
				// Null entries are skipped, and the first entry whose StampTime equals the
				// argument wins.
				if (retObj != null)
				{
					if (retObj.StampTime.Equals(TimeStamp))
					{
						return retObj;
					}
				}
			}
			return null;
		}

		public ModelCubeStepHistory GetHistoryByVersion(int Version)
		{
			ModelCubeStepHistory retObj = null;
			ModelCubeStepHistoriesEnumerator variableEnumerator = this.GetEnumerator();
			while (variableEnumerator.MoveNext())
			{
				retObj = variableEnumerator.Current;
				if (retObj.StampVersion == Version)
				{
					return retObj;
				}
			}
			return null;
		}
		#endregion

		#region Protected methods
		protected internal ModelCubeStepHistory CreateMember(DataRow dr)
		{
			ModelCubeStepHistory newMember = m_Root.Factory.CreateModelCubeStepHistory(m_Root, m_Parent);
			if (newMember != null)
			{
				newMember.RefreshStamp(dr);
			}
			return newMember;
		}
		public class ModelCubeStepHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ModelCubeStepHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ModelCubeStepHistory Current
			{
				get
				{
					object val = this.baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry pairs; only the stored value is
					// returned.
					return (ModelCubeStepHistory)(((DictionaryEntry)val).Value);
				}
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
			}
		#endregion
	}

}
