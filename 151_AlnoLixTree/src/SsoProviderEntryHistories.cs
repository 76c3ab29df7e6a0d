/*
 * Holds the history records of one parent data object, loaded once through the data layer and
 * keyed by each record's StampVersion. Init stores the root and parent, then InitializeCollection
 * calls GetMembers only while the collection is still empty. GetMembers turns each returned row
 * into a member through the root's factory. Lookups by position, by stamp time and by version each
 * walk the entries with the nested typed enumerator.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	
	public class SsoProviderEntryHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this same object through its IDictionary interface, so Add and Contains go
		/// through DictionaryBase's explicit implementation and its inner hashtable.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
	    internal SsoProviderEntryHistories()
		{
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}
		public void Init(Root root, DataObjectBase Parent)
		{
			// A null Parent keeps any parent stored earlier; GetMembers reads both fields, so they
			// must be set before loading.
			m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
           // Only an empty collection is loaded, so calling Init again on a filled one keeps the
           // existing entries and this returns false.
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
				DataTable allItems = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in allItems.Rows)
                {
					SsoProviderEntryHistory newObject = CreateMember(dr);
                    if (newObject != null)
                    {
                        AddMemberToCollection(newObject);
                    }
				}
			}
            catch (Exception ex)
            {
				throw ex;
			}
		}
		
        internal void AddMemberToCollection(SsoProviderEntryHistory Obj)
		{
            // Keyed by StampVersion; the inner hashtable throws ArgumentException on a repeated
            // version, which ends the load in GetMembers.
            m_diction.Add(Obj.StampVersion, Obj);
		}

        public SsoProviderEntryHistory this[int index]
		{
			get
			{
				// Starts at -1 so the first entry is position 0; positions follow hashtable
				// enumeration order, not insertion or version order, and an out-of-range index
				// returns null.
				int i = -1;
				SsoProviderEntryHistory rValue = null;

				SsoProviderEntryHistoriesEnumerator en = GetEnumerator();
				while (en.MoveNext())
				{
					i++;
					rValue = en.Current;
					if (i == index)
					{
						return rValue;
					}
				}
				return null;
			}
		}

		private SsoProviderEntryHistoriesEnumerator GetEnumerator()
		{
			return new SsoProviderEntryHistoriesEnumerator(base.GetEnumerator());
		}
        public SsoProviderEntryHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
        private SsoProviderEntryHistory TimeStamp(DateTime TimeStamp)
		{
            SsoProviderEntryHistory rValue = null;

			SsoProviderEntryHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				rValue = en.Current;
				if (rValue != null)
				{
					// DateTime.Equals compares ticks only, so the stamp must match to the tick;
					// the first match wins.
					if (rValue.StampTime.Equals(TimeStamp))
					{
						return rValue;
					}
				}
			}

			return null;
		}
        public SsoProviderEntryHistory GetHistoryByVersion(int Version)
		{
            SsoProviderEntryHistory rValue = null;

			SsoProviderEntryHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				rValue = en.Current;
				if (rValue.StampVersion == Version)
				{
					return rValue;
				}
			}
			return null;
		}
        protected internal SsoProviderEntryHistory CreateMember(DataRow dr)
		{
            SsoProviderEntryHistory newObject = m_Root.Factory.CreateSsoProviderEntryHistory(m_Root, m_Parent);
			if( newObject != null )
			{
				newObject.RefreshStamp(dr);
			}
			return newObject;
		}

        public class SsoProviderEntryHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
            public SsoProviderEntryHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
            public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
            public SsoProviderEntryHistory Current
			{
				get
				{
					var rValue = (DictionaryEntry)baseEnumerator.Current;
                    return (SsoProviderEntryHistory)(rValue.Value);
				}
            }
            public void Reset()
            {
            	baseEnumerator.Reset();
			}
		}
	}
}
