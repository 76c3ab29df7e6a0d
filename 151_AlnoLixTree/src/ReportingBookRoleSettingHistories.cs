/*
 * Holds the history entries of one parent data object, keyed by each entry's StampVersion, and
 * fills itself from the database on the first Init. Init stores the root and parent. Loading then
 * asks Root.Data for history rows matching the parent's object type and upper-cased
 * identification. Each row goes through the root's factory to become a
 * ReportingBookRoleSettingHistory. Lookup by position, by timestamp and by version all walk the
 * same typed enumerator over the stored values.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	public class ReportingBookRoleSettingHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this instance, so Add and Contains go through DictionaryBase's IDictionary
		/// members, which store into its inner table.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ReportingBookRoleSettingHistories()
		{
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides the base Clear with a no-op, so a call through this type leaves the loaded
		/// histories in place.
		/// </summary>
		new public void Clear()
		{
			//No Clear allowed
		}

		/// <summary>
		/// A null Parent leaves m_Parent as set by an earlier call, so the query below uses that
		/// earlier parent.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			//The parent root will not be set when called from root.SelectChildren
			//When this is called from a Parent the Parent root will be set
			if (Parent != null)
				m_Parent = Parent;

			InitializeCollection();
		}

		//Called from this.Init
		protected virtual bool InitializeCollection()
		{
			// Loading runs only while the dictionary is empty, so a repeated Init neither queries
			// again nor adds entries twice.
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
			//Called from InitializeCollection
			try
			{
				// The parent's identification is turned into a string and upper-cased before it is
				// passed as the query key.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach (DataRow dr in dt.Rows)
				{
					ReportingBookRoleSettingHistory fc = this.CreateMember(dr);
					if (fc != null)
						AddMemberToCollection(fc);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(ReportingBookRoleSettingHistory Obj)
		{
			// StampVersion is the key, so a second row with the same version makes Add throw an
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public ReportingBookRoleSettingHistory this[int index]
		{
			get
			{
				// Counts positions in the dictionary's enumeration order, not in version order.
				// With three entries, index 2 returns the third one enumerated, and index 3 or -1
				// returns null.
				int i = -1;
				ReportingBookRoleSettingHistory aTask = null;
				ReportingBookRoleSettingHistoriesEnumerator htEnumerator = GetEnumerator();
				while (htEnumerator.MoveNext())
				{
					i++;
					aTask = htEnumerator.Current;
					if (i == index)
					{
						return aTask;
					}
				}
				return null;
			}
		}

		private new ReportingBookRoleSettingHistoriesEnumerator GetEnumerator()
		{
			return new ReportingBookRoleSettingHistoriesEnumerator(base.GetEnumerator());
		}


		public ReportingBookRoleSettingHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ReportingBookRoleSettingHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingBookRoleSettingHistory hs = null;

			ReportingBookRoleSettingHistoriesEnumerator htEnumerator = GetEnumerator();
			while (htEnumerator.MoveNext())
			{
				hs = htEnumerator.Current;
				if (hs != null)
				{
					// Needs an exact DateTime match, and the first match found is returned.
					if (hs.StampTime.Equals(TimeStamp))
					{
						return hs;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the History by its version number.
		/// </summary>
		/// <param name="Version"></param>
		/// <returns></returns>
		public ReportingBookRoleSettingHistory GetHistoryByVersion(int Version)
		{
			ReportingBookRoleSettingHistory hs = null;

			ReportingBookRoleSettingHistoriesEnumerator htEnumerator = GetEnumerator();
			while (htEnumerator.MoveNext())
			{
				hs = htEnumerator.Current;
				// Scans the values one by one rather than using the version key.
				if (hs.StampVersion == Version)
					return hs;
			}
			return null;
		}

		protected internal ReportingBookRoleSettingHistory CreateMember(DataRow dr)
		{
			// When the factory returns null, no stamp is read and the row is left out of the
			// collection.
			ReportingBookRoleSettingHistory ST = m_Root.Factory.CreateReportingBookRoleSettingHistory(m_Root, m_Parent);
			if (ST != null)
				ST.RefreshStamp(dr);
			return ST;
		}
		public class ReportingBookRoleSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ReportingBookRoleSettingHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ReportingBookRoleSettingHistory Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// Each item of the base enumeration is a DictionaryEntry, and its Value is the
					// history object.
					return (ReportingBookRoleSettingHistory)((DictionaryEntry)o).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
//-------------------------------------------------------
//---- End of the Public Class.ReportingBookRoleSettingHistories
//-------------------------------------------------------
