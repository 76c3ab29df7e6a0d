using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingUserSettingHistories.
	/// </summary>	
	public class ReportingUserSettingHistories : System.Collections.DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ReportingUserSettingHistories()
		{
			m_diction = this;
		}
		//m_diction is used only to handle the member functions (properties)
		//of the collection that were already there
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}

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
				// The table containing the list of rows.
				DataTable tableItem = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
					
				// Add each row as a new instance of the object
				ReportingUserSettingHistory Obj;
				foreach(DataRow row in tableItem.Rows)
				{
					Obj = CreateMember(row);
					
					if (Obj != null)
					{
						// Add member to collection, in some way that the existing
						// member functions can handle that collection properly
						AddMemberToCollection(Obj);
					}


				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		internal void AddMemberToCollection(ReportingUserSettingHistory Obj)
		{
			// Entries are keyed by StampVersion; DictionaryBase.Add throws ArgumentException if
			// two rows carry the same version, and that exception ends the whole load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public ReportingUserSettingHistory this[int index]
		{
			get
			{
				int i = -1;
				ReportingUserSettingHistory myObj = null;
				ReportingUserSettingHistoriesEnumerator enumer = GetEnumerator();
				while(enumer.MoveNext())
				{
					i++;
					myObj = enumer.Current;
					if (i == index)
					{
						return myObj;
					}
				}
				return null;
			}
		}

		private ReportingUserSettingHistoriesEnumerator GetEnumerator()
		{
			return new ReportingUserSettingHistoriesEnumerator(base.GetEnumerator());
		}

		public ReportingUserSettingHistory this[System.DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ReportingUserSettingHistory TimeStamp(System.DateTime TimeStamp)
		{
			ReportingUserSettingHistory myObj = null;
			// Linear scan on the exact DateTime value, ticks included; the first match in hash
			// order is returned, and null if none matches.
			ReportingUserSettingHistoriesEnumerator enumer = GetEnumerator();
			while(enumer.MoveNext())
			{
				myObj = enumer.Current;
				if (myObj != null)
				{
					if (myObj.StampTime.Equals(TimeStamp))
					{
						return myObj;
					}
				}
			}
			return null;
		}
		/// <summary>
		///  Returns the History item that corresponds to the historical version index.
		/// </summary>
		/// <param name="Version">Version to return.</param>
		/// <returns>The History object.</returns>
		public ReportingUserSettingHistory GetHistoryByVersion(int Version)
		{
			ReportingUserSettingHistory myObj = null;
			// Linear scan over values rather than a keyed lookup; returns null when no entry has
			// that version.
			ReportingUserSettingHistoriesEnumerator enumer = GetEnumerator();
			while(enumer.MoveNext())
			{
				myObj = enumer.Current;
				if (myObj.StampVersion == Version)
				{
					return myObj;
				}
			}
			return null;
		}
		#region Internal helper functions
		// Internal helper functions here

		protected internal ReportingUserSettingHistory CreateMember(DataRow dr)
		{
			ReportingUserSettingHistory Obj = m_Root.Factory.CreateReportingUserSettingHistory(m_Root, m_Parent);
			if (Obj != null)
			{
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}

		// internal helper functions end


		#endregion

		public class ReportingUserSettingHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingUserSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
        
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
        
			public ReportingUserSettingHistory Current
			{
				get
				{
					// The base enumerator yields DictionaryEntry pairs; only the value, the
					// history object, is exposed.
					object item = baseEnumerator.Current;
					return (ReportingUserSettingHistory)((DictionaryEntry)item).Value;
				}
			}
        
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
