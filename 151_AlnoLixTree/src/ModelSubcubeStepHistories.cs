using System;
using System.Data;

using AlnoLix.Resource;
using AlnoLix.Tools;
using QuateTo.Tools;

namespace AlnoLix.Tree
{

	/// <summary>
	/// This class is standard content file for class ModelSubcubeStepHistories.
	/// </summary>
	public class ModelSubcubeStepHistories : System.Collections.DictionaryBase
	{
	
		#region Member variables
		private System.Collections.IDictionary m_diction;
		private Root m_Root ;
		private DataObjectBase m_Parent;
		#endregion

		#region Constructor

		/// <summary>
		/// The various constructors.
		/// </summary>
		internal ModelSubcubeStepHistories() : base()
		{
			// The dictionary view of this same object. Members go into the Hashtable that
			// DictionaryBase keeps internally.
			m_diction = this; 
		}
		#endregion

		#region generic IDictionary implementation
		/// <summary>
		/// Looks up by stored key, which is the history's StampVersion.
		/// </summary>
		public  bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

        #region IDictionary Members
        /// <summary>
        /// Hides the base Clear and does nothing. Once loaded, the members remain.
        /// </summary>
        public new void Clear()
		{}
		#endregion
		#endregion

		/// <summary>
		/// Initializer of internal data.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{		
			m_Root = root;
			// A null Parent keeps the earlier parent. On a first Init with null, GetMembers then
			// fails on m_Parent.
			if(Parent !=  null) m_Parent = Parent;
			InitializeCollection();
		}

		/// <summary>
		/// Gets all collection members.
		/// </summary>
		/// <returns>true, if collection was initialized now</returns>
		protected virtual bool InitializeCollection()
		{
			// Loads only while empty, so a repeated Init does not reload or duplicate entries. An
			// empty result will be queried again on the next Init.
			if(Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets all collection members (for root and/or parent).
		/// </summary>
		private void GetMembers()
		{
			try
			{
				// Rows are selected by the parent's object type and its upper-case ID text.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ModelSubcubeStepHistory msch;
				foreach(DataRow dr in dt.Rows)
				{
					msch = CreateMember(dr); // all required columns
					if(msch != null) AddMemberToCollection(msch);
				}
			}        
			catch(Exception Ex)
			{
				throw Ex;
			}
		}

		/// <summary>
		/// Adds object to collection.
		/// </summary>
		/// <param name="Obj">Object</param>
		internal void AddMemberToCollection(ModelSubcubeStepHistory Obj) 
		{
			// Keyed by StampVersion. A duplicate version makes Hashtable.Add throw
			// ArgumentException, which ends the load.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>
		/// Gets besed on index (straight access).
		/// </summary>
		/// <param name="index">Index</param>
		/// <returns>Object</returns>
		public ModelSubcubeStepHistory this[int index]
		{
			get 
			{
				// Walks the Hashtable order, which is not version or insertion order. The cost is
				// linear, and an out-of-range index returns null.
				int i = -1; ModelSubcubeStepHistory msch = null;
				ModelSubcubeStepHistoriesEnumerator enumerator = this.GetEnumerator();
				while(enumerator.MoveNext())
				{
					i++;
					msch = enumerator.Current;
					if(index == i) return msch;
				}
				return null;		
			}
		}
		private ModelSubcubeStepHistoriesEnumerator GetEnumerator() { return new ModelSubcubeStepHistoriesEnumerator(base.GetEnumerator());	}

		/// <summary>
		/// Gets besed on TimeStamp - date (straight access).
		/// </summary>
		/// <param name="Index">TimeStamp date</param>
		/// <returns>Object</returns>
		public ModelSubcubeStepHistory this[DateTime Index]
		{
			get { return TimeStamp(Index); }
		}

		/// <summary>
		/// Uses exact DateTime equality, tick for tick, and returns the first match or null.
		/// </summary>
		private ModelSubcubeStepHistory TimeStamp(DateTime TimeStamp)
		{
			ModelSubcubeStepHistory msch = null;
			ModelSubcubeStepHistoriesEnumerator enumerator = this.GetEnumerator();
			while(enumerator.MoveNext())
			{
				msch = enumerator.Current;
				if(msch != null)	
					if(msch.StampTime.Equals(TimeStamp))
						return msch;
			}					
			return null;
		}

		/// <summary>
		/// Gets the history with the specified version.
		/// </summary>
		/// <param name="Version">Required version number.</param>
		/// <returns>Model Subcube Step History or null if it does not exist.</returns>
		public ModelSubcubeStepHistory GetHistoryByVersion(int Version)
		{
			// A linear scan that compares StampVersion with the int argument.
			ModelSubcubeStepHistory msch = null;
			ModelSubcubeStepHistoriesEnumerator enumerator = this.GetEnumerator();
			while(enumerator.MoveNext())
			{
				msch = enumerator.Current;
				if(msch.StampVersion == Version)
					return msch;
			}					
			return null;
		}

		/// <summary>
		/// Create a member of the collection.
		/// </summary>
		/// <param name="dr">Data row.</param>
		protected internal ModelSubcubeStepHistory CreateMember(DataRow dr)
		{
            // A null from the factory is passed on, and GetMembers skips it.
            ModelSubcubeStepHistory obj = m_Root.Factory.CreateModelSubcubeStepHistory(m_Root, m_Parent);
			if(obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}


		public class ModelSubcubeStepHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ModelSubcubeStepHistoriesEnumerator(System.Collections.IEnumerator baseEnum) { baseEnumerator = baseEnum; }
			public bool MoveNext() { return baseEnumerator.MoveNext(); }
			/// <summary>
			/// Base entries are DictionaryEntry pairs. The value is the history object.
			/// </summary>
			public ModelSubcubeStepHistory Current	{ get	{ System.Object current = baseEnumerator.Current ; return (ModelSubcubeStepHistory)(((System.Collections.DictionaryEntry)current).Value); } }
			public void Reset() { baseEnumerator.Reset(); }
		}
	}
}
