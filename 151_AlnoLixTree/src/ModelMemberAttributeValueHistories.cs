/*
 * Loads the history records of one parent data object and keeps them in a dictionary keyed by each
 * record's StampVersion. Init stores the root and parent, then fills the collection from the
 * root's data layer only while it is still empty, so a second Init call does not reload. Each row
 * returned by SelectHistoryIDs becomes a history object through the root's factory and is filled
 * by RefreshStamp before it is added. Lookups by position, time stamp or version all walk the
 * wrapped dictionary enumerator, so each one costs time in proportion to the number of entries.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections;

	public class ModelMemberAttributeValueHistories : DictionaryBase
	{
		#region
		/// <summary>
		/// Refers to this same instance through the IDictionary interface, so Contains and Add
		/// reach the DictionaryBase implementation of those members.
		/// </summary>
		private IDictionary m_diction;

		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ModelMemberAttributeValueHistories()
		{
			this.m_diction = this;
		}

		/// <summary>
		/// this method use to find whether a version is present or not
		/// </summary>
		/// <param name="key">version is the key here</param>
		/// <returns>bool</returns>
		public bool Contains(long key)
		{
			return this.m_diction.Contains(key);
		}

		public void Clear()
		{
		}
		#endregion
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root;

			// A null Parent keeps whatever parent was stored before, and GetMembers reads m_Parent
			// right after this.
			if ((Parent != null)) {
				this.m_Parent = Parent;
			}

			this.InitializeCollection();


		}

		protected virtual bool InitializeCollection()
		{
			if ((this.Count == 0)) {
				this.GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try {
				//get our data
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				//iterate through each row, creating a new child object for each
				foreach (DataRow dr in dt.Rows) {

					// CreateMember returns null when the factory gives no object, and such rows
					// are skipped.
					ModelMemberAttributeValueHistory child = CreateMember(dr);
					if (child != null) {
						AddMemberToCollection(child);
					}
				}
			} catch (Exception ex) {
				throw ex;
			}
		}

	    internal void AddMemberToCollection(ModelMemberAttributeValueHistory Obj)
		{
			// The underlying Hashtable refuses a duplicate key, so two rows with the same
			// StampVersion make Add throw ArgumentException.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}

		public ModelMemberAttributeValueHistory this[int index] {
			get {
				// Counts positions in the hash table's enumeration order, which need not match the
				// order the rows were read. An index that is negative or past the end returns
				// null.
				int i = -1;
				ModelMemberAttributeValueHistory rst = null;
				ModelMemberAttributeValueHistories.ModelMemberAttributeValueHistoriesEnumerator enuml = this.GetEnumerator();
				while (enuml.MoveNext()) {
					i += 1;
					rst = enuml.Current;
					if (i == index) {
						return rst;
					}
				}
				return null;
			}
		}

		private ModelMemberAttributeValueHistoriesEnumerator GetEnumerator()
		{
			return new ModelMemberAttributeValueHistoriesEnumerator(base.GetEnumerator());
		}

		public ModelMemberAttributeValueHistory this[System.DateTime Index] {
			get { return TimeStamp(Index); }
		}


		private ModelMemberAttributeValueHistory TimeStamp(System.DateTime TimeStamp)
		{
			ModelMemberAttributeValueHistory stp = null;
			ModelMemberAttributeValueHistories.ModelMemberAttributeValueHistoriesEnumerator enuml = this.GetEnumerator();
			while (enuml.MoveNext()) {
				stp = enuml.Current;
				if ((stp != null)) {
					// Uses exact DateTime equality, so a time that differs by even one tick does
					// not match. The first match in enumeration order is returned.
					if (stp.StampTime.Equals(TimeStamp)) {
						return stp;
					}
				}
			}
			return null;
		}

		public ModelMemberAttributeValueHistory GetHistoryByVersion(int Version)
		{
			ModelMemberAttributeValueHistory stp = null;
			ModelMemberAttributeValueHistories.ModelMemberAttributeValueHistoriesEnumerator enuml = this.GetEnumerator();
			while (enuml.MoveNext()) {
				stp = enuml.Current;
				if (stp.StampVersion == Version) {
					return stp;
				}
			}
			return null;

		}


		protected internal ModelMemberAttributeValueHistory CreateMember(DataRow dr)
		{
            ModelMemberAttributeValueHistory child = m_Root.Factory.CreateModelMemberAttributeValueHistory(m_Root, m_Parent);

			if (child != null) {

				child.RefreshStamp(dr);
			}

			return child;
		}

		public class ModelMemberAttributeValueHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ModelMemberAttributeValueHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ModelMemberAttributeValueHistory Current {
				get {

					// The base dictionary enumerator yields DictionaryEntry items, and the history
					// object is the entry's Value.
					object a = baseEnumerator.Current; //DictionaryEntry
					DictionaryEntry b = (DictionaryEntry)a;
					return (ModelMemberAttributeValueHistory)b.Value;
				}
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}

		}

	}



}
