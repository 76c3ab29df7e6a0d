using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	#region ModelUserSettingHistories class

	/// <summary>Collection for history objects</summary>
	public class ModelUserSettingHistories : DictionaryBase
	{
		#region Members

		/// <summary>
		/// Points at this instance, so items are added through the IDictionary interface of the
		/// base class.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;		
		private DataObjectBase m_Parent;
		#endregion

		#region Constructors

		internal ModelUserSettingHistories()
		{
			m_diction = this;
		}
		#endregion

		#region Getters/Setters

	/// <summary>Verifies if history object version is in collection</summary>
		/// <param name="key"></param>
		/// <returns>True if it is contained, otherwise false</returns>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		/// <summary>Disables the use of the removal from collection method</summary>
		public new void Clear()
		{
			// Empty method - to disable clear
		}
		/// <summary>Initializes the collection member with values if a collection is empty</summary>
		/// <param name="root"></param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;			
			// A null parent keeps any parent set before; the first call needs a non-null parent
			// for loading to work.
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		/// <summary>Initializes the collection member witl history objects values</summary>
		/// <returns>False if the collection is already filled, otherwise True</returns>
		protected virtual bool InitializeCollection()
		{
			// Loading happens only on an empty collection, so repeated Init calls do not add
			// duplicate versions.
			if (this.Count == 0)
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
				// The parent type and its upper-cased ID select the history rows for that one
				// object.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ModelUserSettingHistory obj;
				foreach (DataRow dr in dt.Rows)
				{
					obj = CreateMember(dr);
					// Rows for which the factory gives no object are skipped.
					if (obj != null)
						this.AddMemberToCollection(obj);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

	internal void AddMemberToCollection(ModelUserSettingHistory Obj)
		{
			// Items are keyed by StampVersion; two rows with the same version make Add throw.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>The property indexer by parameter</summary>
		/// <value>Field value as an <see cref="ModelUserSettingHistory" /> object</value>
		public ModelUserSettingHistory this[int index]
		{
			get
			{
				// Position counts in dictionary enumeration order, which need not follow version
				// order; an index out of range gives null.
				int i = -1;
				ModelUserSettingHistory obj = null;
				foreach (ModelUserSettingHistory oObj in m_diction.Values)
				{
					i++;
					obj =  oObj;
					if(i == index)
						return obj;
				}
				return null;
			}
		}
		/// <summary>The enumerator object for collection</summary>
		/// <returns>Type-safe enumerator <see cref="ModelUserSettingHistories.ModelUserSettingHistoriesEnumerator" /></returns>
		private ModelUserSettingHistoriesEnumerator GetEnumerator()
		{
			return new ModelUserSettingHistoriesEnumerator(base.GetEnumerator());
		}
		/// <summary>The property indexer by parameter</summary>
		/// <param name="Index"></param>
		/// <value>Field value of descendants <see cref="ModelUserSettingHistory" /></value>
		public ModelUserSettingHistory this[System.DateTime Index] { get { return TimeStamp(Index); } }
		#endregion

		#region Methods

		/// <summary>
		/// Returns the first item whose stamp time equals the given time exactly, or null when none
		/// matches.
		/// </summary>
		private ModelUserSettingHistory TimeStamp(System.DateTime TimeStamp)
		{
			ModelUserSettingHistory Obj = null;
			foreach (Object OObj in m_diction.Values)
			{
				Obj =  (ModelUserSettingHistory)OObj;
				if(Obj != null)
					if(Obj.StampTime.Equals(TimeStamp))
						return Obj;
			}
			return null;
		}

		/// <summary>Tries to return the object wtih the desired version from the collection</summary>
		/// <param name="Version">Number of version to return</param>
		/// <returns>History object for the desired version</returns>
		public ModelUserSettingHistory GetHistoryByVersion(int Version)
		{
			ModelUserSettingHistory Obj = null;
			foreach (Object OObj in m_diction.Values)
			{
				Obj =  (ModelUserSettingHistory)OObj;
				if(Obj.StampVersion == Version)
					return Obj;
			}
			return null;
		}
		/// <summary>Creates a history object and stores it to the collection</summary>
		/// <param name="dr"></param>
		protected internal ModelUserSettingHistory CreateMember(DataRow dr)
		{
			// The factory may return null, in which case no stamp is read and null is passed on.
			ModelUserSettingHistory obj = m_Root.Factory.CreateModelUserSettingHistory(m_Root, m_Parent);
			if (obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}
		#endregion

		/// <summary>Type-safe enumerator for <see cref="ModelUserSettingHistories" /> collection</summary>
		public class ModelUserSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			/// <summary>The only default constructor</summary>
			/// <param name="baseEnum">Base enumerator given by <see cref="ModelUserSettingHistory" /> class</param>
			public ModelUserSettingHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>The method to move enumerator to the next position</summary>
			/// <returns>True if the enumeration is not yet over, otherwise False</returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>The property given the object value of the current enumeration position</summary>
			/// <value>Value of current member as an <see cref="ModelUserSettingHistory" /> object</value>
			public ModelUserSettingHistory Current
			{
				get
				{
					Object OObj = baseEnumerator.Current;
					// Base enumeration yields DictionaryEntry pairs; the value part is the history
					// object.
					return (ModelUserSettingHistory)((DictionaryEntry)OObj).Value;
				}
			}
			/// <summary>Sets the enumerator to it's starting place</summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
	#endregion
}
