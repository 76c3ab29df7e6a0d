using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Linq;


using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// The history collection object for data type AleaRole
	/// </summary>
	[ComVisible(true)]
	[Guid("d35914d6-536f-41cf-9640-47085d4d10a0")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.ComponentModel.Description("The history collection object for data type AleaRole")]
	public class AleaRoleHistories:DictionaryBase
	{
		IDictionary m_diction;
		Root m_Root;
		DataObjectBase m_Parent;
		internal AleaRoleHistories(Root root)
		{
			// The dictionary interface of this object itself; members are added through it, keyed
			// by version.
			m_diction=this;
			m_Root=root;
		}
        /// <summary>
        /// Tests if the member with the long/Key key is contained in this collection.
        /// </summary>
        /// <param name="key">the key to test</param>
        /// <returns>true when the key is contained.false when not</returns>
		
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
		[DispIdAttribute(50000)]
		public bool Contains(long key)
		{
			// Looks the key up unchanged, so it finds a member only if it is boxed as the same
			// type as the StampVersion key it was added under.
			return m_diction.Contains(key);
		}
		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
		[DispIdAttribute(50001)]
		public void Clear(){}
        /// <summary>
        /// Init the collection with the object related to the parent only
        /// </summary>
		
		[System.ComponentModel.Description("Init the collection with the object related to the parent only")]
		[DispIdAttribute(50002)]
		public void Init(DataObjectBase Parent)
		{
			// Any failure while loading reaches the COM client wrapped in a COMTreeException.
			try
			{
				// A null Parent keeps the previously set parent. If none was ever set, loading
				// fails and the failure arrives wrapped.
				if (Parent!=null)
				{
					m_Parent=Parent;
				}
				InitializeCollection();
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		protected virtual bool InitializeCollection()
		{
			// Members load only while the collection is empty. Clear does nothing, so a second
			// Init never reloads, even for another parent.
			if (Count==0)
			{
				GetMembers();
				return true;
			}
			return false;
		}	
		private void GetMembers()
		{
			DataTable IDS=null;
			AleaRoleHistory Obj;
			try
			{
				// One row per saved version of the parent. The parent identification is passed in
				// upper case.
				IDS=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow Row in IDS.Rows)
				{
					Obj=CreateMember(Row);
					if (Obj!=null)
					{
						AddMemberToCollection(Obj);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(AleaRoleHistory Obj)
		{
			// The key is the version, so two rows with the same StampVersion make Add throw, and
			// that aborts the whole load.
			m_diction.Add(Obj.StampVersion,Obj);

		}
        /// <summary>
        /// Returns a AleaRoleHistory by index. Returns null if no AleaRoleHistory 
        /// with the given index was found.
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The AleaRoleHistory.</returns>
		
		[System.ComponentModel.Description("Returns a AleaRoleHistory by index. Returns null if no AleaRoleHistory with the given index was found.")]
		[DispIdAttribute(50010)]
		public AleaRoleHistory Item(int index)
		{
			// Positions count from 0 in the enumeration order of the underlying hashtable, which
			// need not match the order of the loaded rows.
			int i=-1;
			AleaRoleHistory H=null;
            AleaRoleHistoriesEnumerator Enumer = GetEnumerator();
			while(Enumer.MoveNext())
			{
				i++;
				H=Enumer.Current;
				if (i==index)
				{
					return H;
				}
			}
			// Reached for a negative index or one at or past Count.
			return null;
		}

        public  class AleaRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public AleaRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public AleaRoleHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Entries of the underlying dictionary are unwrapped to their value; the
                    // version key is dropped.
                    return (AleaRoleHistory)((DictionaryEntry)current).Value;

                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }

        }

        /// <summary>
        /// Returns a AleaRoleHistory by time stamp. Returns null if no AleaRoleHistory 
        /// with the given time stamp was found.
        /// </summary>
        /// <param name="Index">The time stamp to search for.</param>
        /// <returns>The AleaRoleHistory.</returns>
		
		[System.ComponentModel.Description("Returns a AleaRoleHistory by time stamp.Returns null if no AleaRoleHistory with the correct timestamp was found.")]
		[DispIdAttribute(50011)]
		public AleaRoleHistory ItemByTime(DateTime Index)
		{
			return TimeStamp(Index);
		}

		private AleaRoleHistory TimeStamp(DateTime TimeStamp)
		{
			AleaRoleHistory History=null;
			AleaRoleHistoriesEnumerator Enumer = GetEnumerator();
			while(Enumer.MoveNext())
			{
				History=Enumer.Current;
				if (History!=null)
				{
					// DateTime.Equals compares ticks only, so the stamp must match to the tick,
					// and Kind is ignored. The first match in enumeration order wins.
					if (History.StampTime.Equals(TimeStamp))
					{
						return History;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Returns a AleaRoleHistory by version. Returns null if no AleaRoleHistory 
        /// with the given version was found.
        /// </summary>
        /// <param name="Version">The Version to search for.</param>
        /// <returns>The AleaRoleHistory.</returns>
		
		[System.ComponentModel.Description("Returns a AleaRoleHistory by version. Returns null if no AleaRoleHistory with the given version was found.")]
		[DispIdAttribute(50012)]
		public AleaRoleHistory GetHistoryByVersion(int Version) // so wie Item aber mit Version
		{
			AleaRoleHistory History=null;
			AleaRoleHistoriesEnumerator Enumer = GetEnumerator();
			while(Enumer.MoveNext())
			{
				History=Enumer.Current;
				// Unlike the time search, a null entry here would throw.
				if (History.StampVersion==Version)
				{
					return History;
				}
			}
			return null;
		}

		protected internal AleaRoleHistory CreateMember(DataRow dr)
		{
			// The new entry gets the same root and parent as the collection, then takes its stamp
			// from the row.
			AleaRoleHistory Obj=new AleaRoleHistory(m_Root,m_Parent);
			if (Obj!=null)
			{
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}

		private AleaRoleHistoriesEnumerator GetEnumerator()
		{
			return new AleaRoleHistoriesEnumerator(base.GetEnumerator());
		}

	}
}
