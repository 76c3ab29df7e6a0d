/*
 * Loads and holds the history records of one parent data object, keyed by each record's stamp
 * version. Init stores the root and parent and fills the collection only while it is still empty.
 * The root's data layer returns a table of history IDs for the parent's object type and
 * upper-cased identification. The root's factory builds one history per row, and each history
 * refreshes its stamp from that row before being added. Lookups by position, by timestamp and by
 * version all walk a typed enumerator that wraps the dictionary's own enumerator, so Init must run
 * before any lookup finds anything.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	public class ModelMemberHistories : System.Collections.DictionaryBase 
	{
		private Root m_Root;
		/// <summary>
		/// Points at this same instance typed as IDictionary, because DictionaryBase implements
		/// Contains and Add explicitly; calls through it reach the base class's inner hashtable.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		/// <summary>
		/// Owning object whose type and identification select the history rows; it is read by
		/// GetMembers and passed to the factory for every created history.
		/// </summary>
		private DataObjectBase m_Parent;

		#region Constructor

		internal ModelMemberHistories()
		{
			m_diction = this;
		}

		#endregion

		#region Methods
		public bool Contains( long key )
		{
			return m_diction.Contains( key );
		}
		public void Clear()
		{
		}
		
		public void Init(Root root, DataObjectBase Parent )
		{
			m_Root = root;
			// A null Parent keeps whatever parent was stored before, so the first Init that loads
			// must supply a non-null one or GetMembers fails when it reads the parent.
			if (Parent != null)
			{
				this.m_Parent = Parent;
			}
			this.InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// Loading happens only on an empty collection, so repeated Init calls neither reload
			// nor duplicate entries; the return value reports whether a load ran.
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
				DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(),this.m_Parent.Identification().ToString().ToUpper());

				ModelMemberHistory NRDH = null;

				foreach (DataRow dr in dt.Rows)
				{
					NRDH = this.CreateMember(dr);
					// Rows for which the factory yields no history are skipped rather than added
					// as null values.
					if (NRDH != null)
					{
						this.AddMemberToCollection(NRDH);

					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(ModelMemberHistory Obj)
		{
			// StampVersion is the hashtable key, so a second history with the same version makes
			// Add throw ArgumentException; the load stops there with the earlier rows already
			// added.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		#endregion
		#region Public_properties

		#region Properties
		/// <summary>
		/// Counts from -1 so the first enumerated item is index 0; index 2 returns the third item.
		/// Order is the inner hashtable's enumeration order, not row order, and a negative or too
		/// large index returns null after a full scan.
		/// </summary>
		public ModelMemberHistory this[int index]
		{
			get
			{
				int i = -1;
				ModelMemberHistory HS = null;
				ModelMemberHistoriesEnumerator mhe = this.GetEnumerator();
				while(mhe.MoveNext())
				{
					i += 1;
					HS = mhe.Current;
					if (i == index)
					{
						return HS;
					}
				}
				return null;
			}
		}
		private ModelMemberHistoriesEnumerator GetEnumerator()
		{
			return new ModelMemberHistoriesEnumerator(base.GetEnumerator());
		}
		public ModelMemberHistory this[DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}
        public class ModelMemberHistoriesEnumerator
        {

            // Declare the base enumerator that will enumerate the objects as hashtable key/value pairs.
            private System.Collections.IEnumerator baseEnumerator;

            // Construct a new ModelMemberHistoriesEnumerator, with a baseEnumerator that wraps
            // the hashtable key/value enumerator.
            public ModelMemberHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            // Implement the MoveNext method,
            // which simply delegates to the base enumerator.
            public bool MoveNext()
            {
                return (baseEnumerator.MoveNext());
            }

            // Define a typed Current property,
            // which delegates to the base enumerator.
            public ModelMemberHistory Current
            {
                get
                {
                    System.Collections.DictionaryEntry Current = (
                            (System.Collections.DictionaryEntry)baseEnumerator.Current);
                    return ((ModelMemberHistory)Current.Value);
                }
            }

            // Implement the Reset method,
            // which simply delegates to the base enumerator.
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
		/// <summary>
		/// Linear scan returning the first history whose StampTime equals the argument exactly;
		/// DateTime equality compares ticks, so a value off by any fraction of a second finds
		/// nothing and null is returned.
		/// </summary>
		private ModelMemberHistory TimeStamp(DateTime TimeStamp)
		{
			ModelMemberHistory MMH = null;
			ModelMemberHistoriesEnumerator mhe = this.GetEnumerator();
			while(mhe.MoveNext())
			{
				MMH = mhe.Current;
				if(MMH != null)
				{
					if(MMH.StampTime.Equals(TimeStamp))
					{
						return MMH;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Linear scan by StampVersion; returns null when no history carries that version.
		/// </summary>
		public ModelMemberHistory GetHistoryByVersion(int Version)
		{
			ModelMemberHistory MMH = null;
			ModelMemberHistoriesEnumerator mhe = this.GetEnumerator();
			while(mhe.MoveNext())
			{
				MMH = mhe.Current;
				if(MMH.StampVersion == Version)
				{
					return MMH;
				}
			}
			return null;
		}

		#endregion

		#endregion

		#region Protected

		protected internal ModelMemberHistory CreateMember(DataRow dr)
		{
			// The factory creates a history bound to the same root and parent, and RefreshStamp
			// then fills it from the row.
			ModelMemberHistory NGRH = this.m_Root.Factory.CreateModelMemberHistory(this.m_Root, this.m_Parent);
			if (NGRH != null)
			{
					NGRH.RefreshStamp(dr);
			}
			return NGRH;
		}

		#endregion

	}
}
