using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The member collection ReportingReportRolePermissionHistories, which contains all members of type : ReportingReportRolePermissionHistory
	/// </summary>
	public class ReportingReportRolePermissionHistories : DictionaryBase
	{
		/// <summary>
		/// The collection is its own backing dictionary; keys are the history StampVersion values
		/// and values are the history objects.
		/// </summary>
		internal ReportingReportRolePermissionHistories(): base()
		{
			m_diction = this;
		}

		/// <summary>
		/// Searching whether the key exists
		/// </summary>
		/// <param name="key">key of the member</param>
		/// <returns>true if exists</returns>
		public bool Contains(long key)
		{
			// Keys are added as StampVersion, so a long key matches only if StampVersion is itself
			// a long; a boxed int never equals a boxed long.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This hides the base Clear and does nothing, so the loaded history stays in place once
		/// read.
		/// </summary>
		public void Clear()
		{
			// it has no meaning
		}

		/// <summary>
		/// initialize the collection in member activity mode 
		/// </summary>
		/// <param name="root">Root object</param>
		/// <param name="Parent">parent object</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		#region initialize and get lists
		/// <summary>
		/// gets all members of the datatable and adds them to the member collection
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// The database is read only while the collection is empty, so a second Init call
			// neither reloads nor duplicates entries.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}

			return false;
		}

		/// <summary>
		/// gets a List of all History IDs
		/// </summary>
		private void GetMembers()
		{
			try{
				// The parent's Guid is sent upper-cased as text, so the lookup key does not depend
				// on Guid casing.
				System.Data.DataTable oTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				foreach (System.Data.DataRow dr in oTable.Rows)
				{
					// CreateMember returns null when the factory makes no object; such rows are
					// skipped instead of added.
					ReportingReportRolePermissionHistory obj = CreateMember(dr);
					if(obj!=null)
						AddMemberToCollection(obj);
				}
			}
			catch(Exception ex){
				// Rethrowing the caught exception this way resets its stack trace to this method.
				throw ex;
			}
		}

		//now adds the member to the collection
		internal void AddMemberToCollection(ReportingReportRolePermissionHistory Obj)
		{
			// Two rows with the same StampVersion make Add throw, which ends the load part way
			// through.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion

		#region readonly properties
		/// <summary>
		/// Gets a member of the collection, by its index
		/// </summary>
		public ReportingReportRolePermissionHistory this[int index]
		{
			get
			{
				// Position is counted by walking the dictionary in its own order, so the cost is
				// linear and a missing index gives null instead of an exception.
				int i=-1;
				ReportingReportRolePermissionHistory oReportingReportRolePermission = null;
				ReportingReportRolePermissionHistoriesEnumerator enumer = this.GetEnumerator();
				while (enumer.MoveNext())
				{
					i++;
					oReportingReportRolePermission = enumer.Current;
					if (i == index)
						return oReportingReportRolePermission;
				}

				return null;
			}
		}

		new private ReportingReportRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new ReportingReportRolePermissionHistoriesEnumerator(base.GetEnumerator());								
		}

		/// <summary>
		/// Gets a member of the collection, by its time stamp 
		/// </summary>
		public ReportingReportRolePermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Returns the first entry whose StampTime equals the given value exactly, ticks included,
		/// or null when none does.
		/// </summary>
		private ReportingReportRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingReportRolePermissionHistory oReportingReportRolePermission=null;
			ReportingReportRolePermissionHistoriesEnumerator en = GetEnumerator();

			while (en.MoveNext())
			{
				oReportingReportRolePermission = en.Current;
                if (oReportingReportRolePermission != null)
                    if (oReportingReportRolePermission.StampTime.Equals(TimeStamp)) 
				    {	
					    return oReportingReportRolePermission;
				    }
			}

			return null;
		}

		/// <summary>
		/// Linear scan by version that returns null when none matches.
		/// </summary>
		public ReportingReportRolePermissionHistory GetHistoryByVersion(int Version)
		{
			ReportingReportRolePermissionHistory obj=null;
			ReportingReportRolePermissionHistoriesEnumerator en = GetEnumerator();

			while (en.MoveNext())
			{
				obj = en.Current;
				if (obj.StampVersion == Version) 
				{	
					return obj;
				}
			}

			return null;
		}

		protected internal ReportingReportRolePermissionHistory CreateMember(System.Data.DataRow dr)
		{	
			ReportingReportRolePermissionHistory obj = m_Root.Factory.CreateReportingReportRolePermissionHistory(m_Root, m_Parent);
			if (obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}
		#endregion

		#region private and public members
		public class ReportingReportRolePermissionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingReportRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public  bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingReportRolePermissionHistory Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// Dictionary items come back as DictionaryEntry, so the history object is
					// taken from Value.
					return (ReportingReportRolePermissionHistory) ((DictionaryEntry) o).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		private System.Collections.IDictionary m_diction;

		// Required information for lazy loading
		private Root m_Root;
		private DataObjectBase m_Parent;

		#endregion
	}

}
