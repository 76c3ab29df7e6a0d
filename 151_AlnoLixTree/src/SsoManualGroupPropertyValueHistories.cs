using AlnoLix.Tools;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Generic collection object belonging to SsoManualGroupPropertyValue
	/// Provides enumerator and several general methods for collection access
	/// </summary>
	public class SsoManualGroupPropertyValueHistories : DictionaryBase
	{
		IDictionary m_diction;

		Root m_Root;
		DataObjectBase m_Parent;
	
		internal SsoManualGroupPropertyValueHistories() 
		{                
            // The dictionary refers to this same instance, so every add and lookup goes to the
            // DictionaryBase storage.
            m_diction = this;                
		}


		/// <summary>
		/// Generic collection object's Enumerator enables FOREACH command
		/// </summary>
		public class SsoManualGroupPropertyValueHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public SsoManualGroupPropertyValueHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoManualGroupPropertyValueHistory Current
			{				
                get
				{															
					Object de = baseEnumerator.Current;

                    return (SsoManualGroupPropertyValueHistory)(((DictionaryEntry)de).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
		/// <summary>
        /// collection object's Enumerator interface         
		/// </summary>
        private SsoManualGroupPropertyValueHistoriesEnumerator GetEnumerator()
		{
            return new SsoManualGroupPropertyValueHistoriesEnumerator(base.GetEnumerator());
		}

		public bool Contains(long  key)
		{
			return m_diction.Contains(key);
		}
		
		public void Clear()
		{
		}

		/// <summary>
		/// Data Initialize 1st Time Only
		/// </summary>
		public  void Init(Root root, DataObjectBase Parent)
		{			
			m_Root = root;
            // A null parent leaves any earlier parent in place, and GetMembers then fails on
            // m_Parent if none was ever set.
            if (Parent != null)
			{               
                m_Parent = Parent;              
			}			
			InitializeCollection();

		}
		/// <summary>
		/// Initialize Collection
		/// </summary>
        protected virtual bool InitializeCollection()
		{
			// Loading runs only while the collection is empty; calling Init again on a filled
			// collection leaves the existing entries as they are and returns false.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
        /// Collection object's index access
		/// </summary>
		public SsoManualGroupPropertyValueHistory this[int index]
		{
			get
			{
				// Walks the entries in the dictionary's own enumeration order, which is not
				// guaranteed to follow version or time; an index below zero or past the end gives
				// null.
				int i = -1;
				SsoManualGroupPropertyValueHistory Obj = null;
                SsoManualGroupPropertyValueHistories.SsoManualGroupPropertyValueHistoriesEnumerator enumerator = GetEnumerator();
				while (enumerator.MoveNext())
				{
					i = i + 1;
                    Obj = enumerator.Current;

					if (i == index)
					{
						return  Obj;
					}
				}
				return null;
			}
		}
        
		/// <summary>
		/// Collection object's DateTime index access
		/// </summary>
        public SsoManualGroupPropertyValueHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);                
			}
		}

		/// <summary>
		/// Private collection data getter based on identification
		///</summary>
		private void GetMembers()
		{            
            try
            {
                // The parent's identification is upper-cased before the lookup, so rows must be
                // stored against the upper-case form of that value.
                DataTable Mytable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                SsoManualGroupPropertyValueHistory Obj;

                foreach (DataRow dr in Mytable.Rows)
                {                    
                    Obj = CreateMember(dr);
                    if (Obj != null)
                        AddMemberToCollection(Obj);
                }

            }
			catch (Exception ex)
			{
				throw ex;
			}			
		}

		/// <summary>
		/// Add Member into end of Collection
		/// </summary>
        internal void AddMemberToCollection(SsoManualGroupPropertyValueHistory Obj)
		{
            // Keys are the version numbers, so two rows with the same StampVersion make Add throw
            // an ArgumentException and stop loading the remaining rows.
            m_diction.Add(Obj.StampVersion, Obj);
		}
			
        
		private SsoManualGroupPropertyValueHistory TimeStamp(DateTime TimeStamp)
		{
            SsoManualGroupPropertyValueHistory Obj = null;
            SsoManualGroupPropertyValueHistories.SsoManualGroupPropertyValueHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{                
                Obj = enumerator.Current;

				if (Obj != null)
				{					
					// Matches only an exact DateTime value, with no tolerance, so a time that
					// differs by one tick is not found and null is returned.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}

			}			
			return null;
		}

        /// <summary>
		/// Get History By Version From History Members
		/// </summary>
        public SsoManualGroupPropertyValueHistory GetHistoryByVersion(int Version)
        {
            SsoManualGroupPropertyValueHistory Obj = null;
            SsoManualGroupPropertyValueHistories.SsoManualGroupPropertyValueHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;

                // The version is compared as a long against the int argument, and null comes back
                // when no entry carries that version.
                if (Obj.StampVersion == Version)
                    return Obj;
            }
            return null;
        }


        /// <summary>
		/// Staging area for object creation
		/// </summary>
		/// <param name="dr">The row of the data reader</param>
		/// <returns>An instance of SsoManualGroupPropertyValueHistory</returns>
		protected internal SsoManualGroupPropertyValueHistory CreateMember(DataRow dr)
		{			
            SsoManualGroupPropertyValueHistory Obj;
			// The factory may return null; such rows are skipped by the caller rather than added.
			Obj = m_Root.Factory.CreateSsoManualGroupPropertyValueHistory(m_Root, m_Parent); 
			if (Obj != null)
                Obj.RefreshStamp(dr);
			return Obj;
		}
		
	}
}
