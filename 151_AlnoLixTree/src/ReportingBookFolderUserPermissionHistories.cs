using System;

using System.Data;


using System.Collections;

   

/// <summary>

/// Collection of Reporting.BookFolderUserPermission History object associated with Reporting.BookFolderUserPermission table.
/// </summary>

namespace AlnoLix.Tree

{
	#region ReportingBookFolderUserPermissionHistories

	/// <summary>
	/// Keyed by StampVersion; the class gives lookups by position, by timestamp and by version
	/// number.
	/// </summary>
	public class ReportingBookFolderUserPermissionHistories: DictionaryBase

	{
		#region Local Members
		/// <summary>
		/// Points to this object itself, so Add and Contains go through the IDictionary side of
		/// DictionaryBase.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

		#region Constructor
		internal ReportingBookFolderUserPermissionHistories()
		{
			this.m_diction = this;
		}

		/// <summary>
		/// The key is boxed as a long, while the keys are whatever type StampVersion has. If that
		/// type is not long, this returns false even when the version is present.
		/// </summary>
		public bool Contains(long key)
		{
			return this.m_diction.Contains(key);

		}
		/// <summary>
		/// Does nothing, so the stored entries stay in place.
		/// </summary>
		public void Clear()
		{
		}
		#endregion

        #region "Initialization"
        /// <summary>
		/// Initialzie the child collection for Root and Parent DataObject
		/// </summary>
		/// <param name="root">Root Object</param> 
		/// <param name="Parent">Parent DataObject</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root; //Store reference of Root
			// A null Parent leaves any earlier parent in place. GetMembers then dereferences
			// m_Parent, so the first Init needs a parent that is not null.
			if(Parent != null) this.m_Parent = Parent; //Store reference of parent DataObject
			InitializeCollection(); //Initialize Collection of DataObjects
		}//Init

		protected virtual bool InitializeCollection()
		{
			// Loads only while empty, so calling Init again on a filled collection does not query
			// a second time or add duplicate keys.
			if(this.Count == 0) //Collection Empty
			{
				GetMembers();
				return true;
			}//if
			return false;
		}//InitializeCollection

		private void GetMembers()
		{
			try 
			{
				// The key passed to the query is the parent identification in upper case. Each
				// returned row becomes one history version.
				System.Data.DataTable dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				//Fill with Returned rows; Foreach row an object is instantiated and added to the collections
				foreach(System.Data.DataRow dr in dt.Rows)
				{
					ReportingBookFolderUserPermissionHistory Obj = CreateMember(dr);
					// A null from the factory is skipped, so Count can be lower than the number of
					// rows.
					if(Obj != null) AddMemberToCollection(Obj);
				}//foreach
			}
			catch(Exception ex) 
			{
				throw ex;
			}
		}//GetMembers
        #endregion

        #region Child Collection

        /// <summary>
		/// Add the ReportingBookFolderUserPermissionHistory passed to the Current ReportingBookFolderUserPermissionHistories Collection
		/// </summary>
		/// <param name="Obj">ReportingBookFolderUserPermissionHistory Object keyed by its version</param>
		internal void AddMemberToCollection(ReportingBookFolderUserPermissionHistory Obj)
		{
			// Two rows with the same StampVersion make Add throw an ArgumentException, and the
			// loading stops there.
			this.m_diction.Add(Obj.StampVersion,Obj);
		}//AddMemberToCollection
		#endregion

		#region Public

		#region Get and Set Methods
        /// <summary>
		/// Get index based ReportingBookFolderUserPermissionHistory from the current ReportingBookFolderUserPermissionHistories Collection
		/// </summary>
		/// <param name="index">Int  index</param>
		/// <returns>ReportingBookFolderUserPermissionHistory</returns>
		public ReportingBookFolderUserPermissionHistory this[int index] {
			// Walks the entries in order on each call, so the cost grows with the position. An
			// index out of range returns null instead of throwing. The order is the order the
			// dictionary gives, which is not necessarily the order the versions were added.
			get { 
				int i = -1; ReportingBookFolderUserPermissionHistory Obj = null;

				ReportingBookFolderUserPermissionHistories.ReportingBookFolderUserPermissionHistoriesEnumerator myEnumerator = this.GetEnumerator();
				while (myEnumerator.MoveNext()) 
				{	i++;
					Obj = myEnumerator.Current;
					if(i==index)return Obj;	
				}//while
				return null;
			}

		}//Index

        /// <summary>
		/// Get a typed enumerator over the current ReportingBookFolderUserPermissionHistories Collection
		/// </summary>
		/// <returns>ReportingBookFolderUserPermissionHistoriesEnumerator</returns>
		private new ReportingBookFolderUserPermissionHistoriesEnumerator GetEnumerator() {
			// Hides the base enumerator and wraps it, so each entry comes back as a typed history
			// object and not as a DictionaryEntry.
			return new ReportingBookFolderUserPermissionHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Get timestamp based ReportingBookFolderUserPermissionHistory from the current ReportingBookFolderUserPermissionHistory Collection
		/// </summary>
		/// <param name="Index">DateTime timestamp</param>
		/// <returns>Object</returns>
		public ReportingBookFolderUserPermissionHistory this[System.DateTime Index] 
		{
			get
			{
				return TimeStamp(Index);
			}
		}//Index

		/// <summary>
		/// Get timestamp based ReportingBookFolderUserPermissionHistory from the current ReportingBookFolderUserPermissionHistory Collection
		/// </summary>
		/// <param name="TimeStamp">DateTime timestamp</param>
		/// <returns>Object</returns>
		private ReportingBookFolderUserPermissionHistory TimeStamp(System.DateTime TimeStamp)
		{
			ReportingBookFolderUserPermissionHistory obj = null;
			ReportingBookFolderUserPermissionHistoriesEnumerator myEnumerator = this.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				obj = myEnumerator.Current;
				if(obj!=null){
					// Matches only on exact DateTime equality, down to the tick. A time that is
					// close but not equal returns null.
					if(obj.StampTime.Equals(TimeStamp)) return obj;
				}//if
			}//while
			return null;
		}
		/// <summary>
		/// Get version based ReportingBookFolderUserPermissionHistory from the current ReportingBookFolderUserPermissionHistory Collection
		/// </summary>
		/// <param name="Version">Int version</param>
		/// <returns>Object</returns>
		public ReportingBookFolderUserPermissionHistory GetHistoryByVersion(int Version)
		{
			ReportingBookFolderUserPermissionHistory obj = null;
			ReportingBookFolderUserPermissionHistoriesEnumerator myEnumerator = this.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				obj = myEnumerator.Current;
				// Unlike the timestamp search, this does not check for null entries. It returns
				// the first match or null.
				if(obj.StampVersion  == Version) return obj;
			}//while
			return null;
		}


		#endregion

		#region Creational Methods

		protected internal ReportingBookFolderUserPermissionHistory CreateMember(System.Data.DataRow dr)
		{
			// The factory decides whether an object is created. Only the stamp fields are filled
			// from the row here.
			ReportingBookFolderUserPermissionHistory Obj = m_Root.Factory.CreateReportingBookFolderUserPermissionHistory(this.m_Root, this.m_Parent);
			if(Obj!=null) 
				Obj.RefreshStamp(dr); //Supply Object with Database rows values

			return Obj;
		}//CreateMember

		#endregion

		#endregion

		#region "Public Enumerator Class"

		public class ReportingBookFolderUserPermissionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ReportingBookFolderUserPermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}
			public bool MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}
			public ReportingBookFolderUserPermissionHistory Current {
				get	{
						object Je = this.baseEnumerator.Current;
					   // Each entry of the base dictionary enumerator is a DictionaryEntry. The
					   // stored value is cast back to the history type.
					   return (ReportingBookFolderUserPermissionHistory)((System.Collections.DictionaryEntry) Je).Value;

				}
			}
			public void Reset() 
			{
				this.baseEnumerator.Reset();
			}
		}

		#endregion

	}//ReportingBookFolderUserPermissionHistories
	#endregion //ReportingBookFolderUserPermissionHistories
} //end of root namespace
