using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.Resource;


namespace FendeZo
{
	/// <summary>
	/// This is the base class for each type of data collection within this tree.
	/// </summary>
	[Guid("8C449361-DBBE-4be5-9D6A-F2D1B3B70E9F")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Description("This is the base class for each type of data collection within this tree. ")]
    public abstract class DataCollectionBase : ITreeBase, IEnumerable
	{
		/// <summary>
		/// Live members keyed by Guid; deleted checked-out members move to m_trashcan under the
		/// same key.
		/// </summary>
		internal Hashtable m_Collection = new Hashtable();
		internal bool m_isTrash = false;
		internal SortedList m_trashcan = new SortedList();
		private bool m_ReadOnly = true;
		private string m_WhereClause = string.Empty;
		private DateTime m_TimeStamp;
		internal DataObjectBase m_Parent;
		private bool m_OutOfDate = false;
		private Guid m_ID;
		private Root m_Root = null;


		#region constructor / destructor

        /// <summary>
        /// instantiate one collection of a special type below of a parent object
        /// </summary>
		public DataCollectionBase(DataObjectBase Parent, bool ReadOnly)
		{
			m_Parent = Parent;
			m_ReadOnly = ReadOnly;
		}

		#endregion

        /// <summary>
        /// Object Root
        /// </summary>
        [Description("Root reference")]
        [DispId(300000)]
        public Root Root
        {
            get
            {
                return m_Root;
            }
        }
        
        [ComVisible(false)]
		public Guid Identification() {
			return m_ID;
		}
		internal void SetRoot(Root root)
		{
			m_Root = root;
		}
		internal void Identification(Guid ID)
		{
			m_ID = ID;
		}


		#region ITreeBase implementation

		[ComVisible(false)]
        public abstract string ObjectType();
		internal abstract string IdentificationColumn();
		protected internal abstract DataObjectBase CreateMember(System.Data.DataRow dr);
		internal abstract bool MultipleParentType();
        internal abstract bool CheckoutEnabled();
        internal abstract bool IsSsoMember();
	
		#endregion


		#region general purpose methods


		/// <summary>
		/// enumerator support for the client objects
		/// </summary>
		/// dispid is determined on runtime
		[DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			// Enumeration goes over the live values only; trashed members are not yielded.
			return(m_Collection.Values.GetEnumerator());

		}
	
	
		/// <summary>
		/// Gets the number of elements contained in this DataCollectionBase instance.
		/// </summary>
		[DispId(300001)]
		[Description("Gets the number of elements contained in this DataCollectionBase instance.")]
		public int Count
		{
			get
			{
                try
                {
				    OnAccess();

				    return  m_Collection.Count;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
			}
		}


		/// <summary>
		/// If collection is out of date a refresh is needed. The refresh will be automatically
		/// done by the OnAccess() method.
		/// </summary>
		[Description("If collection is out of date a refresh is needed. " + 
					    "The refresh will be automatically done by the OnAccess() method.")]
		[DispId(300002)]
		public bool IsOutOfDate {
			get {
				return this.m_OutOfDate;
			}
		}

		
		/// <summary>
		/// Returns true if this collection is read-only, false if it is writable.
		/// </summary>
		[DispId(300003)]
		[Description("Returns true if this collection is read-only, false if it is writable.")]
		public bool IsReadOnly{
			get {
				return m_ReadOnly;
			}

		}
		/// <summary>
		/// The where-clause for this data collection.
		/// </summary>
		protected internal virtual string WhereClause{
			get {
				return m_WhereClause;
			}
			set {
				m_WhereClause = value;
			}
		}

		#endregion

	
		#region Enumeration helpers
		
		/// <summary>
		/// Tests if the member with the key is contained in this collection.
		/// </summary>
		[DispId(300004)]
		[Description("Tests if the member with the Guid/Key key is contained in this collection.")]
		public bool Contains(string key)
		{
			// A key that is not a valid Guid string makes the Guid constructor throw.
			return m_Collection.Contains(new Guid(key));	
		}

		/// <summary>
		/// Tests if the member with the key is contained in this collection.
		/// </summary>
		internal bool Contains(Guid key)
		{
			return m_Collection.Contains(key);	
		}

		#endregion


		#region Collection handling

		/// <summary>
		/// Initializes the collection. The Parent/Child relationship will be set 
		/// in terms of the connection attribute.
		/// </summary>
		[ComVisible(false)]
		public void Init(string ParentWhereClause)
		{
			try
			{
				m_WhereClause = ParentWhereClause;
				this.InitializeCollection();		
			}
			catch(Exception e)
			{
                throw new COMTreeException(e);
			}
		}

		protected virtual bool InitializeCollection()
		{
			// Members are loaded only while the collection is empty, so a second Init does not
			// merge new rows.
			if(this.m_Collection.Count == 0)
			{
				this.GetMembers();
				this.SetTimeStamp();
				return true; 
			}
			return false;
		}

		/// <summary>
		/// undeletes an item from the collection of objects to be deleted
		/// Undelete can only undelete items already checked out
		/// </summary>
		protected internal bool Undelete(Guid guid)
		{
			//make sure this guid is valid
			if (guid == Guid.Empty)
				return false;

			//make sure there is not another object with this guid
			if (m_Collection[guid] != null)
				return false;

			//make sure this guid is in the trashcan
			if (m_trashcan[guid] == null)
				return false;

			//make sure this guid is currently checked out to the 
			//user executing this method
			if (! ((DataObjectBase) m_trashcan[guid]).IsCheckedout)
				return false;

			//only deleted objects can be undeleted
			if (! ((DataObjectBase) m_trashcan[guid]).IsDeleted)
				return false;
			
			//we may undelete this object
			m_Collection[guid] = ((DataObjectBase) m_trashcan[guid]);
			// The object is put back in the collection before it is taken off the trashcan, so it
			// is never in neither.
			m_trashcan.Remove(guid);
		
			return true;
		}

	

		#endregion

		/// <summary>
		/// Gets the Member from Database like SelectObjects from collection base
		/// </summary>
		private void GetMembers()
		{
			try
			{
                //Select the coorect interface type
                AlnoLix.ServerAPI.Database.IDWCoreDataObject DataServer = null;
                // SSO members read from the SSO data server, all others from the main one.
                if (IsSsoMember())
                {
                    DataServer = Root.SsoData;
                }
                else
                {
                    DataServer = Root.Data;
                }
                // No data server means no login, so loading fails here rather than on the select.
                if (DataServer == null)
                {
                    throw new NotLoggedInException();
                }

				System.Data.DataTable dt = DataServer.SelectObjects(this.ObjectType() , m_WhereClause, string.Empty, false );

				foreach (System.Data.DataRow dr in dt.Rows) // for each item in database
				{
                    DataObjectBase Obj = this.CreateMember(dr);
                    if(Obj != null)
					    this.AddMemberToCollection(Obj);
				}

				
				//attach the deleted members to the trashcan
				GetDeletedMembers();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void GetDeletedMembers()
		{
		
			//only workunit/folder type datacollections may have deleted stuff
            if (CheckoutEnabled())
			{
                //Select the coorect interface type
                AlnoLix.ServerAPI.Database.IDWCoreDataObject DataServer = null;
                if (IsSsoMember())
                {
                    DataServer = Root.SsoData;
                }
                else
                {
                    DataServer = Root.Data;
                }

				System.Data.DataTable dt = DataServer.SelectCheckedOutObjects(this.ObjectType() , AlnoLix.ServerAPI.Database.ECheckoutType.Deleted,  m_WhereClause, false );
				
				foreach (System.Data.DataRow dr in dt.Rows) // for each item in database
				{
					// No null check here, unlike the live rows, so CreateMember must not return
					// null for deleted rows.
					DataObjectBase obj = CreateMember(dr);
					this.AddMemberToCollection(obj);
				}
			}
			
		}

		internal void CheckTimeStamp()
		{
			// Only collections with multiple parent types are time-checked, and a trash collection
			// is never refreshed this way.
			if (MultipleParentType() && this.Root.Cache.ObjectTypeIsTimeNewer(this.ObjectType(), m_TimeStamp) && !m_isTrash)
				this.Refresh(false);
		}
		internal void SetTimeStamp()
		{
			// Only multi-parent collections keep a stamp, matching CheckTimeStamp.
			if (MultipleParentType())
				m_TimeStamp = DateTime.Now;
		}
		protected void OnAccess()
		{
			if (this.IsOutOfDate)
				this.Refresh(true);
		}


		/// <summary>
		/// All Members will refresh on next OnAccess call. More performance friendly than refresh()
		/// </summary>
		[ComVisible(false)]
		public void ForceRefresh()
		{
			try
			{
				//Still out of date
				if (! this.m_OutOfDate)
				{
					//get out of date
					this.m_OutOfDate = true;

					//force members to refresh
					foreach(DataObjectBase DO in m_Collection.Values)
					{
						DO.ForceRefresh();
					}
				}
			}
			catch (Exception ex)
			{
                throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Gets member data from repository/database anew.
		/// </summary>
		[Description("Gets member data from repository/database anew.")]
		[DispId(300005)]
		public bool Refresh(bool throwException)
		{
			try
			{
                //Select the coorect interface type
                AlnoLix.ServerAPI.Database.IDWCoreDataObject DataServer = null;
                if (IsSsoMember())
                {
                    DataServer = Root.SsoData;
                }
                else
                {
                    DataServer = Root.Data;
                }
                if (DataServer == null)
                {
                    if (throwException)
                    {
                        throw new NotLoggedInException();
                    }
                    return false;
                }

				DataTable newTable;
				// A trash collection reloads its deleted rows in place of the live ones.
				if (m_isTrash)
				{
                    newTable = DataServer.SelectCheckedOutObjects(ObjectType(),
						AlnoLix.ServerAPI.Database.ECheckoutType.Deleted, 
						m_WhereClause, false);
				}
				else
				{
                    newTable = DataServer.SelectObjects(ObjectType(), m_WhereClause, string.Empty, false);
				}

				DataObjectBase DO = null;
				Guid DOID;
				foreach(DataRow dr in newTable.Rows)
				{
					DOID = AlnoLix.Tools.DWConvertion.ToGuid(dr[this.IdentificationColumn()]);

					DO = (DataObjectBase) m_Collection[DOID];

					if( DO != null )
					{
						// A lazily loaded member reloads itself; otherwise the row already fetched
						// is applied.
						if( DO.LazyLoaded() ) 
						{
							DO.Refresh( true );
						}
						else
						{
							DO.Refresh( dr );
						}
					}
					else
					{
                        DataObjectBase Obj = this.CreateMember(dr);
						if(Obj != null)
							this.AddMemberToCollection(Obj);
						// When CreateMember returns null, DO is null and the row is skipped.
						DO = Obj;
					}

					if (DO != null)
						DO.Refreshed();
				}


				//update deleted members to
				newTable = DataServer.SelectCheckedOutObjects(this.ObjectType() , AlnoLix.ServerAPI.Database.ECheckoutType.Deleted, m_WhereClause, false);
				
				Guid DOTrashID;
				foreach(DataRow dr2 in newTable.Rows)
				{
					// I need a Row to identify..
					DOTrashID = AlnoLix.Tools.DWConvertion.ToGuid(dr2[this.IdentificationColumn()]);

					DO = (DataObjectBase) m_trashcan[DOTrashID];

					// Deleted rows update only objects already in the trashcan; new deleted rows
					// are not added here.
					if( DO != null )
					{
						DO.Refresh( dr2 );
						DO.Refreshed();
					}
				}


				//check for members that have been removed from the repository by other clients:
				object[] keys = new object[m_Collection.Count];
				// Keys are copied first because removing from a Hashtable during enumeration
				// throws.
				m_Collection.CopyTo(keys, 0);
				foreach(DictionaryEntry de in keys)
				{
					Guid key = (Guid) de.Key;
					DataObjectBase obj = (DataObjectBase) m_Collection[key];
					if (! obj.IsAvailableInDatabase())
						m_Collection.Remove(obj.Identification());
				}

				//now update the trashcan as well
				keys = new object[m_trashcan.Count];
				m_trashcan.CopyTo(keys, 0);
				foreach(DictionaryEntry de in keys)
				{
					Guid key = (Guid) de.Key;
					object o = m_trashcan[key];
					DataObjectBase obj = (DataObjectBase) o;
					if (! obj.IsAvailableInDatabase())
						m_trashcan.Remove(obj.Identification());
				}

				// The stamp is set after a full reload, so CheckTimeStamp compares against this
				// refresh.
				this.SetTimeStamp();

                m_OutOfDate = false;
				return true;
			}
			catch (Exception e)
			{
				if (throwException)
                    throw new COMTreeException(e);
			}
			return false;
		}
	

	#region Collection handling forInternal

		/// <summary>
		/// adds a member object to this collection
		/// </summary>
		internal void AddMemberToCollection(DataObjectBase Obj)
		{
			// Add throws on a duplicate ID; a deleted member is then taken straight out to the
			// trashcan.
			m_Collection.Add(Obj.Identification() , Obj);
			if (Obj.IsDeleted)
				this.Terminate(Obj.Identification(), false);
		}

		internal bool UpdateChilds(bool recursive, bool throwException)
		{
			object[] members = new object[m_Collection.Count];
			m_Collection.Values.CopyTo(members, 0);
			for (int i=0; i < members.Length; i++) // for each item in database
			{
				DataObjectBase Obj = (DataObjectBase) members[i];
				if (! Obj.UpdateWithChildCollections(recursive, throwException))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Terminates either a NEW object, an updated object or a DELETEd object.
		/// NEW objects just disappear, but pay attention: They are no longer existing!
		/// Updated and Deleted objects are removed from the list and stored to the trashcan.
		/// The trashcan can be corrupted by OnAccess(), so you have to withhold your own
		/// reference to the object. From there you can Clear() the object, so it will be 
		/// a pure "garbage-object". The boolean parameter indicates whether the object
		/// shall be cleared completely or just removed from the collection itself.
		/// </summary>
		/// <returns>true, if object could be terminated with or without sucess</returns>
		protected internal bool Terminate(Guid guid, bool AlsoTrashCan)
		{
			// Read-only collections never remove members, which also leaves deleted members in the
			// live list on load.
			if (m_ReadOnly)
				return false;

			if (guid == Guid.Empty)
				return false;

			//remove it from storage (collection)
			try
			{
				//first try to find it in the list
				DataObjectBase current = (DataObjectBase) m_Collection[guid];
				if (current != null)
				{
					//always remove it from the collection
					if (current.IsNew)
						m_Collection.Remove(guid);
					else
					{
						// A saved object must be checked out before it can be moved to the
						// trashcan.
						if (! current.IsCheckedout)
							return false;
						//remember it in the trashcan
						m_trashcan[guid] = current;
						m_Collection.Remove(guid);
					}
				}
				else //perhaps it is in the trashcan?
				{
					DataObjectBase trashed = (DataObjectBase) m_trashcan[guid];
					// A guid in neither list makes trashed null, so Clear throws and the catch
					// below handles it.
					if (trashed != null && !AlsoTrashCan)
						return true;
					m_trashcan.Remove(guid);
					//clear the trashed object
					trashed.Clear();
				}
			}
			catch (System.NullReferenceException)
			{
				// When the object is already in the trashcan it counts as terminated; AlsoTrashCan
				// decides if it is dropped too.
				if (m_trashcan[guid] != null)
				{
					if (AlsoTrashCan)
						m_trashcan.Remove(guid);
					return true;
				}
				// After a refresh the guid is tried again only if it appeared in the live list, so
				// the retry ends.
				Refresh(false);
				if (m_Collection[guid] != null)
					return this.Terminate(guid, AlsoTrashCan);
				throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), guid);
			}
			return true;
		}


		#endregion


	}
}
