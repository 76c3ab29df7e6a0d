#region Using Directives

using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectBase is the base of a Data object. It is an abstract class, so you cannot create an instance of
	/// this class. While deriving from a data object, you may override some methods to add some code.
	/// </summary>
	public abstract class DataObjectBase : ITreeBase
	{
        /// <summary>
        /// Return the identification (<c>Guid</c>) of this Data object
        /// </summary>
        public abstract Guid Identification();
        /// <summary>
        /// Return the identification name of this object. The name is the identification converted to string.
        /// </summary>
        public abstract string IdentificationName();
		/// <summary>
		/// Return the object type. Every DWCollection class is derived from this base class.
		/// This function returns the property objectTypeName of the derived data collection.
		/// </summary>
		public abstract string ObjectType();

		#region Abstract functions for Derived Objects
        internal abstract StringCollection DataMembers();
        internal abstract void Identification(Guid ID);
        /// <summary>
        /// Returns the name of the Identification column in the database. This name depends
        /// on the version (instance) of the database that is used. In a V1 dbCore database, this
        /// name is <c>MemberID</c> in a V2 the name is <c>OBJTREE_ID</c>. In the derived object class the name will always 
        /// be used as <c>IdentificationColumn()</c>.
        /// </summary>
        internal abstract string IdentificationColumn();
        /// <summary>
        /// Is this object an SSO type?
        /// </summary>
        /// <returns></returns>
        internal abstract bool IsSsoMember();
        internal abstract bool MultipleParentType();
        internal abstract void RefreshMember(DataRow dr);
        /// <summary>
        /// Function <c>UpdateMember()</c> should be implemented in a derived <c>Data</c> class.
        /// This function is called in the <c>Update()</c> function of a Data object.
        /// The function is called from <c>DataObjectBase</c>. You should implement <c>UpdateMember()</c> in
        /// the function that updates the internal member structure of a Data object.
        /// </summary>
        /// <param name="dt">DataTable where values should be added to be updated in the database.</param>
        /// <param name="arr">Source object array for where values are stored. This should correspond with the column order in dt.</param>
        protected abstract void UpdateMember(DataTable dt, ref object[] arr);
        /// <summary>
        /// Function <c>UpdateMemberFinished()</c> should be implemented in a derived <c>Data</c> class.
        /// This function is called in the <c>Update()</c> function of a Data object.
        /// The function is called from <c>DataObjectBase</c>. You should implement <c>UpdateMemberFinished()</c> in
        /// the function that updates the internal member structure of a Data object when a new object is added.
        /// </summary>
        protected abstract void UpdateMemberFinished();
        internal abstract bool UpdateWithChildCollections(bool recursive, bool throwException);
        /// <summary>
        /// The function <c>LoadLazy</c> should be overridden in derived classes. It handles retrieving
        /// the lazy load properties from the database.
        /// </summary>
        /// <param name="dr">DataRow of the object in the database</param>
        /// <param name="refresh">Is called from Refresh()</param>
        protected abstract void LoadLazy(DataRow dr, bool refresh);
        internal abstract bool SupportLazyLoading();
        protected abstract void RefreshCollections();
        /// <summary>
        /// The function <c>FreeUnchangedLazyProperties()</c> should be overridden in derived classes.
        /// It handles removing all lazy loaded properties that have not been changed.
        /// </summary>
        /// <param name="recursive">Propagate this call recursively if possible.</param>
        protected abstract void FreeUnchangedLazyProperties(bool recursive);
        protected abstract bool MakeNameUnique();

		#endregion


		#region Public functions

		/// <summary>
		/// <c>Root()</c> returns the <c>Root</c> object.
		/// </summary>
		public Root Root()
		{
      return m_Root;
    }
		#endregion

        protected internal static readonly string WC_PREFIX = "@@";

        private Root m_Root = null;

		#region Declarations

        internal DataCollectionBase m_Parent;
		internal bool m_LazyLoading = false;

		private bool m_refreshed = false;

		private EObjectStatus m_Status;
		private DateTime m_StampTime;
		private string m_StampActor;
		private bool m_valid = false;
		private bool m_ReadOnly = false;
		private bool m_Changed = false;
		private bool m_new = false;
		private bool m_OutOfDate = false;
		private bool m_AutomaticRefresh = true;

		#endregion
		
		#region Constructor & Destructor
		
		internal DataObjectBase(DataCollectionBase Parent, bool ReadOnly)
		{
			m_Parent = Parent;
			m_ReadOnly = ReadOnly;
		}

		#endregion
		
		#region Object Status
		/// <summary>
		/// Is the status of this object out of date? When this value is true the object properties are
		/// refreshed from the database on the next property access.
		/// </summary>
		public bool IsOutOfDate 
		{	
			get { return m_OutOfDate; }
		}
		/// <summary>
		/// Returns true if the object is valid ( it exists in the database )
		/// </summary>
		public bool IsValid	
		{ 
			get { return m_valid; }
		}
		/// <summary>
		/// Returns true if the collection is in read only mode
		/// </summary>
		public bool IsReadOnly 
		{ 
			get { return m_ReadOnly; } 
		}
		internal enum BoolInfoLoaded { NotLoaded, LoadedTrue, LoadedFalse };
		BoolInfoLoaded m_IsStatic = BoolInfoLoaded.NotLoaded;
		/// <summary>
    /// Returns true is the member is static
		/// </summary>
		public bool IsStatic
		{
			get
			{
				bool isStatic = false;
				// The static flag is read from the database once and then cached for the life of
				// this instance; Clear does not reset it.
				switch( m_IsStatic )
				{
					case BoolInfoLoaded.NotLoaded:
						IDWCoreDataObject dwCoreData = null;
						if ( IsSsoMember() )	  dwCoreData = Root().SsoData;
						else													dwCoreData = Root().Data;
						isStatic = dwCoreData.IsObjectStatic( Identification().ToString() );
						if ( isStatic )	m_IsStatic = BoolInfoLoaded.LoadedTrue;
						else						m_IsStatic = BoolInfoLoaded.LoadedFalse;
						break;
					case BoolInfoLoaded.LoadedTrue:		isStatic = true;	break;
					case BoolInfoLoaded.LoadedFalse:	isStatic = false;	break;
				}
				return isStatic;
			}
		}
		BoolInfoLoaded m_IsInitial = BoolInfoLoaded.NotLoaded;
		/// <summary>
    /// Returns true is the member is an initial member
		/// </summary>
		public bool IsInitial
		{
			get
			{
				bool isInitial = false;
				// Cached the same way as IsStatic.
				switch( m_IsInitial )
				{
					case BoolInfoLoaded.NotLoaded:
						IDWCoreDataObject dwCoreData = null;
						if ( IsSsoMember() )	dwCoreData = Root().SsoData;
						else					dwCoreData = Root().Data;
						isInitial = dwCoreData.IsObjectInitial( Identification().ToString() );
						if ( isInitial )	m_IsInitial = BoolInfoLoaded.LoadedTrue;
						else						m_IsInitial = BoolInfoLoaded.LoadedFalse;
						break;
					case BoolInfoLoaded.LoadedTrue:		isInitial = true;	break;
					case BoolInfoLoaded.LoadedFalse:	isInitial = false;	break;
				}
				return isInitial;
			}
		}
		/// <summary>
		/// Returns the database status of this object.
		/// </summary>
		public ObjectDatabaseStatus ObjectStatus
		{
			get
			{
				// Asks the database for the live lock state rather than using the local status, so
				// the result can differ from IsCheckedout.
				ObjectDatabaseStatus status = ObjectDatabaseStatus.Invalid;

				// Check if object is created but deleted before updating... then no use to
				// check the database.

				if ( IsNew && IsDeleted )
					return ObjectDatabaseStatus.LocalDeleted;
					
				// Look at database.

				IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;

				using( DataTable dt = dwCoreData.CheckoutStatus( Identification().ToString().ToUpper() ) )
				{
					// The current user has a lock on the database.
					if ( dt.Rows.Count > 0 )
					{
						string actor = dt.Rows[0]["Actor"].ToString();
						bool currentUser = (actor == Root().User().Name);

						// Status codes from CheckoutStatus: 0 unlocked, 1 deleted, 2 locked, 3
						// new. Any other code leaves the status Invalid.
						switch( Convert.ToInt32( dt.Rows[0]["Status"] ) )
						{
							case 0: // Unlocked
								status = ObjectDatabaseStatus.DatabaseNormal;
								break;
							case 1: // Deleted
								if ( currentUser )	status = ObjectDatabaseStatus.DatabaseMarkedDeletedByCurrentUser;
								else				status = ObjectDatabaseStatus.DatabaseMarkedDeletedByOtherUser;
								break;
							case 2: // Locked
								if ( currentUser )	status = ObjectDatabaseStatus.DatabaseCheckedoutByCurrentUser;
								else				status = ObjectDatabaseStatus.DatabaseCheckedoutByOtherUser;
								break;
							case 3: // New
								if ( currentUser )	status = ObjectDatabaseStatus.DatabaseNewByCurrentUser;
								else				status = ObjectDatabaseStatus.DatabaseNewByOtherUser;
								break;
						}
					}
					else
					{
						if ( IsNew )
						{
							status = ObjectDatabaseStatus.LocalNew;
						}
						else
						{
							// With no lock row, an existing object reads as DatabaseNormal and a
							// missing object as DatabaseUnknown.
							int ocount = dwCoreData.GetObjectCount( ObjectType(), Identification().ToString().ToUpper() );
							if ( ocount > 0 )
								status = ObjectDatabaseStatus.DatabaseNormal;
							else
								status = ObjectDatabaseStatus.DatabaseUnknown;
						}
					}
				}
				// If this object is checked out but the database lock has been removed, refresh the object
				// since the lock will have been removed by another user.
				if ( status == ObjectDatabaseStatus.DatabaseNormal && IsCheckedout )
				{
					ForceRefresh();
				}
				return status;
			}
		}
		/// <summary>
		/// Returns the name of the person who has locked this member in the dbCore database.
		/// </summary>
		public string NameOfPersonCheckedoutObject
		{
			get
			{
				try
				{
					OnAccess();
				}
				catch
				{
					// Object does not exist... return empty name...
					m_StampActor = String.Empty;
				}
				// The name is cached; Refresh sets it to null so that the next read queries the
				// database again.
				if ( m_StampActor == null )
				{
					IDWCoreDataObject dwCoreData = null;
					if ( IsSsoMember() )	dwCoreData = Root().SsoData;
					else					dwCoreData = Root().Data;
					m_StampActor = String.Empty;
					using( DataTable dt = dwCoreData.CheckoutStatus( Identification().ToString().ToUpper() ) )
					{
						if (dt.Rows.Count > 0)
						{
							m_StampActor = dt.Rows[0]["Actor"].ToString();
						}
					}
				}
				return m_StampActor;
			}
		}
		/// <summary>
		/// Returns true if the member is checked out by another user. When test programs are fired multiple
		/// users may exist for the same account.
		/// </summary>
		public bool IsCheckedOutByOtherPerson
		{
			get
			{
				string actor = NameOfPersonCheckedoutObject;
				return !String.IsNullOrEmpty( actor ) && ( actor != Root().User().Name );
			}
		}
		internal bool IsCheckedOutRecursive
		{
			get
			{
				IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;
				using( DataTable dt = dwCoreData.CheckoutStatus( Identification().ToString().ToUpper() ) )
				{
					// Older database versions may not return a Recursive column; in that case the
					// lock counts as non-recursive.
					if ( dt.Rows.Count > 0 && dt.Columns.Contains( "Recursive" ) )
					{
						return DWConvertion.ToBoolean( dt.Rows[0]["Recursive"] );
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Returns the last time the object has been changed.
		/// </summary>
		public DateTime TimeStamp
		{
			get{ return m_StampTime; }
		}
		/// <summary>
		/// Return true if the object has been marked deleted.
		/// </summary>
		public bool IsDeleted
		{
			get{ return ( m_Status == EObjectStatus.Deleted ); }
		}
		/// <summary>
		/// Return true if the object has been checked out. It may or may not be checked out
		/// by the current user.
		/// </summary>
		public bool IsCheckedout
		{
			get
			{
				// Even if the automatic refresh throws, the status is still answered from the
				// local state.
				try
				{
					OnAccess();
					return GetCheckoutStatus();
				}
				catch
				{
					return GetCheckoutStatus();
				}
			}
		}

		bool GetCheckoutStatus()
		{
			// A member counts as checked out when it is locked, deleted, or committed as new but
			// not yet checked in; by the operator rules this reads Locked || (New && !m_new).
			if ( m_Status == EObjectStatus.Checkedout || m_Status == EObjectStatus.Inserted && !m_new )
				return true;
			return m_Status == EObjectStatus.Deleted;
		}
		/// <summary>
		/// Returns true when the first time a member is added in a collection. Changes are
		/// only registered in the database if Update() has been called.
		/// </summary>
		public bool IsNew
		{
			get{ return m_new; }
		}
		/// <summary>
		/// Returns true if the object or one of its children is changed.
		/// </summary>
		public bool IsChanged
		{
			get{ return m_Changed; }
		}
		private string Culture
		{
			get
			{
				if ( m_Root != null )
					return this.Root().Culture;

				return String.Empty;
			}
		}

		/// <summary>
		/// Attach a new root object to this Data object.
		/// </summary>
		public void Root( AlnoLix.Tree.Root rootObject )
		{
      m_Root = rootObject;
		}

		#endregion

		#region Properties that may be overridden in derived classes
		/// <summary>
		/// Internal access function for LoadLazy. This function may be overridden.
		/// </summary>
		/// <param name="dr">DataRow of the object in the database</param>
		/// <param name="refresh">Is called from Refresh()</param>
		internal void InitialLoadLazy( DataRow dr, bool refresh )
		{
			LoadLazy( dr, refresh );
		}
		/// <summary>
		/// The function <c>Clear()</c> is used internally by the DWCore library. It is called when
		/// the object is removed from the memory cache. This function may be overridden. It is called
		/// before the actual values are cleared.
		/// </summary>
		protected internal virtual void Clear()
		{
			// Leaves the member invalid and read-only after it is dropped from the cache, so any
			// later checkout fails.
			m_valid = false;
			m_ReadOnly = true;
			m_Parent = null;
			m_Status = EObjectStatus.Normal;
			m_new = false;
			m_refreshed = false;
		}
		/// <summary>
		/// The <c>UpdateProperties</c> function is called from <c>Update()</c> after the database
		/// has been updated with new values from the member structure.
		/// This function may be overridden.
		/// </summary>
		protected virtual void UpdateProperties()
		{
		}
		/// <summary>
		/// The <c>AllowDelete</c> function is called before an member is marked deleted.
		/// This function may be overridden.
		/// </summary>
		protected virtual bool AllowDelete()
		{
			return true;
		}
		/// <summary>
		/// Default refresh and load lazy generator. The function will be triggered on member
		/// property access. This function checks if the members is out of date since the last
		/// call to Refresh(). If yes then the member will be refreshed and would occur by calling Refresh()
		/// explicitly.
		/// </summary>
		protected void OnAccess()
		{
			// Refreshes only when the member was marked out of date and automatic refresh is on.
			// It is called on property access, so every later read sees database data.
			if ( IsOutOfDate && m_AutomaticRefresh )
			{
				Refresh( true );
			}
		}
		/// <summary>
		/// The function <c>OnRefreshComplete()</c> is called at the end of Refresh(), if this
		/// function succeeds.
		/// </summary>
		protected virtual void OnRefreshComplete()
		{
		}
		/// <summary>
		/// The function <c>OnLoadLazyComplete()</c> is called at the end of LoadLazy(), if this
		/// function succeeds.
		/// </summary>
		protected virtual void OnLoadLazyComplete()
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Get or set the automatic refresh mode of a Data member. If automatic refresh
		/// is on then an internal mechanism decides when to refresh out of data members 
		/// from the database.
		/// </summary>
		public bool AutomaticRefresh
		{
			get { return m_AutomaticRefresh; }
			set { m_AutomaticRefresh = value; }
		}

		#endregion

		#region SetReadOnly

		internal void SetReadOnly( bool readOnly )
		{
			m_ReadOnly = readOnly;
		}

		#endregion

		#region Postinitialize and PostChanged

		/// <summary>
		/// Derived classes may implement this function to do some automatically job after a certain
		/// object is newly created.
		/// </summary>
		public virtual void PostInitialize()
		{
		}

		/// <summary>
		/// Derived classes may implement this function to do some automatically job after a certain
		/// member is changed. The function is called by SetChanged().
		/// </summary>
		protected virtual void PostChanged()
		{
		}

		#endregion

		#region Internal and Protected

		/// <summary>
		///		You may use this function to refresh out of date members.
	  /// </summary>
		public void ForceRefresh()
		{
			m_OutOfDate = true;
      RefreshCollections();
		}
		/// <summary>
		/// Reports whether Refreshed() was called since the last query and resets the flag, so each
		/// refresh answers true only once.
		/// </summary>
		internal bool IsAvailableInDatabase()
		{
			bool t = m_refreshed;
			m_refreshed = false;
			return t;
		}
        /// <summary>
        /// New members are marked as lazy loaded because they have no database row to load lazy
        /// properties from.
        /// </summary>
        internal void InitStatus(EObjectStatus Status, bool NewItem)
		{
			m_Status = Status;
			m_valid = true;
			m_new = NewItem;
			// e.g. catalog has obviously no lazy properties, otherwise m_new
			// will be overridden by the garbage collection mechanism.
			if ( m_new )
				m_LazyLoading = true;
		}
		/// <summary>
		/// Editing is allowed for checked-out members and for new members that were not yet
		/// inserted.
		/// </summary>
		internal bool CanChange( bool throwException )
		{
			if ( !IsCheckedout && !IsNew )
			{
				if ( throwException )
					throw new MemberIsNotCheckedOutException( ObjectType(), Identification() );
				return false;
			}
			return true;
		}
		internal void SetChanged()
		{
			m_Changed = true;
			PostChanged();
		}
		/// <summary>
		/// Returns true if the object's lazy properties have been loaded.
		/// </summary>
		protected internal bool LazyLoaded()
		{
			return m_LazyLoading;
		}
		internal bool LoadLazyProperties( bool throwException )
		{
			try
			{
                IDWCoreDataObject dwCoreData = null;
				if ( Root() != null )
				{
					if ( IsSsoMember() )	dwCoreData = Root().SsoData;
					else					dwCoreData = Root().Data;
					// A member whose row is gone is removed like one the server reports missing.
					using( DataTable dt = dwCoreData.SelectObject( ObjectType(), Identification().ToString().ToUpper(), true ) )
					{
						if ( dt.Rows.Count == 0 )
						{
							RemoveInvalidMember();
							return false;
						}
						DataRow dr = dt.Rows[0];
						LoadLazy( dr, false );
					}
					m_LazyLoading = true;
					OnLoadLazyComplete();
					return true;
				}
				return false;
			}
			catch( DWCoreDatabaseException exc )
			{
				if ( exc.ErrorType == DWCoreDatabaseExceptionType.ObjectDoesNotExist )
				{
					// If it occurs that this member does not exist ( anymore ) then it is possible
					// that another user has created and deleted a member. Then remove this member.

					RemoveInvalidMember();
				}
				else
					HandleDWCoreExceptions( exc, throwException );
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			return false;
		}
		internal void Refreshed()
		{
			m_refreshed = true;
			m_OutOfDate = false;
		}

		#endregion

		#region Public non-overridable refresh, ...

		/// <summary>
		/// The function <c>Refresh</c> refreshes the data object on the current internal state. The current
		/// object properties are thrown away, and they are refreshed from the database.
		/// </summary>
		/// <returns>Returns <b>true</b> when the <c>Refresh</c> was successful, <b>false</b> otherwise.</returns>
		public bool Refresh()
		{
			return Refresh( false );
		}
		/// <summary>
		/// The function <c>Refresh</c> refreshes the data object on the current internal state. The current
		/// object properties are thrown away, and they are refreshed from the database.
		/// </summary>
		/// <param name="throwException"><b>true</b> if an exception is thrown in case the refresh was not
		/// allowed. For example: you are not logged in, the object does not exist, etc...</param>
    /// <returns>Returns <b>true</b> when the <c>Refresh</c> was successful, <b>false</b> otherwise.</returns>
    public bool Refresh( bool throwException )
		{
			try
			{
                IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;

				if ( dwCoreData == null )
				{
					if ( throwException )
						throw new NotLoggedInException();
					return false;
				}
				if ( IsDeleted )
					return true;
				if ( IsNew )
				{
					// New objects do not exist in the database yet.
					m_OutOfDate = false;
					return true;
				}
				// Lazy fields are selected only when they were loaded before, so a refresh keeps
				// the set of loaded properties unchanged.
				using( DataTable dt = dwCoreData.SelectObject( ObjectType(), Identification().ToString().ToUpper(), m_LazyLoading ) )
				{
					if ( dt.Rows.Count > 0 )
					{
						DataRow dr = dt.Rows[0];
						Refresh( dr );
						if ( m_LazyLoading )
						{
							LoadLazy( dr, true );
						}
						m_valid = true;
						// A successful refresh discards local unsaved edits, so m_Changed is
						// cleared.
						m_Changed = false;
						m_OutOfDate = false;
						OnRefreshComplete();
						return true;
					}
				}
				// The object may have been deleted by another user. In this case,
				// mark the object invalid and return false.
				m_valid = false;
				m_OutOfDate = false;

				if ( throwException )
					throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), Identification() );
			}
			catch( DWCoreDatabaseException exc )
			{
				if ( exc.ErrorType == DWCoreDatabaseExceptionType.ObjectDoesNotExist )
				{
					// If it occurs that this member does not exist ( anymore ) then it is possible
					// that another user has created and deleted a member. Then remove this member.
					RemoveInvalidMember();
				}
				else
					HandleDWCoreExceptions( exc, throwException );
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			return false;
		}

		#endregion

		#region Internal Refresh, LoadLazyProperties ( MemberAlreadyLoaded )

		/// <summary>
		/// Loads the base state from a database row. The row must belong to this member; a row with
		/// a different ID is rejected so that data from another member is never copied in.
		/// </summary>
		internal void Refresh( DataRow dr )
		{
			Guid id = new Guid( dr[IdentificationColumn()].ToString() );
			if ( this.Identification() != id )
			{
				throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.ID, ObjectType(), Identification(), id );
			}
			RefreshMember( dr );
			if ( dr.Table.Columns.Contains( "StampStatus" ) )
			{
				object at = dr["StampStatus"];
                // StampStatus is cast straight to EObjectStatus, so the database codes must match
                // the enum values.
                m_Status = (EObjectStatus)(Convert.ToInt32( at ));
			}
			else
			{
              m_Status = EObjectStatus.Normal;
			}
			if ( dr.Table.Columns.Contains( "StampTime" ) )
			{
				object sd = dr["StampTime"];
				m_StampTime = Convert.ToDateTime( sd );
			}
			// The stored actor is cleared here so NameOfPersonCheckedoutObject reads it again from
			// the database on next access.
			m_StampActor = null;
			RefreshCollections();				
		}

		#endregion

		#region Unload lazy properties

		/// <summary>
		/// Function <c>UnloadLazyProperties</c> can be used to free memory. All
		/// lazy load properties will be removed from the memory according to a
		/// certain member. Only unloaded objects will be removed. This function
		/// is not propagated to children.
		/// </summary>
		public void UnloadLazyProperties()
		{
			FreeUnchangedLazyProperties( false );
			OnLoadLazyComplete();
		}
		/// <summary>
		/// Function <c>UnloadLazyPropertiesRecursive</c> can be used to free memory. All
		/// lazy load properties will be removed from the memory according to a
		/// certain member. Only unloaded objects will be removed. This function
		/// is propagated to children.
		/// </summary>
		public void UnloadLazyPropertiesRecursive()
		{
			FreeUnchangedLazyProperties( true );
			OnLoadLazyComplete();
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// A member missing from the database loses its root and becomes invalid; after this, any
		/// call that goes through Root() fails on the null root.
		/// </summary>
		private void RemoveInvalidMember()
		{
			MemberInvalid();
		}

		private void MemberInvalid()
		{
			m_Root = null;
			m_valid = false;
			m_Changed = false;
		}

		/// <summary>
		/// Converts database errors into specific exceptions and writes a debug entry. When
		/// throwException is false the error is only logged, and the caller decides the result from
		/// its own return value.
		/// </summary>
		private void HandleDWCoreExceptions( Exception exc, bool throwException )
		{
			// Try to change generic exceptions in more enhanced exceptions
			// if the exception is a derived one of the DWCoreDatabaseException.
			// If the generic exception must be thrown then throw the original
			// exception.

			if ( exc is DWCoreDatabaseException )
			{
				DWCoreDatabaseException db = exc as DWCoreDatabaseException;
				switch( db.ErrorType )
				{
					case DWCoreDatabaseExceptionType.ObjectDoesNotExist:
					case DWCoreDatabaseExceptionType.StampObjectDoesNotExist:
						{
							string t;
							t = "Member does not exist in database.";
							DebugTree.WriteDBException( t, 
								this.ObjectType(), Identification().ToString(),
								this.GetType().ToString(), db );
							if ( throwException ) throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), Identification() );
						}
						break;
					case DWCoreDatabaseExceptionType.CheckedoutByOther:
						{
							// NameOfPersonCheckedoutObject queries the database again to find who
							// holds the lock, so the message can name that user.
							string actor = NameOfPersonCheckedoutObject;
							if ( actor == null || actor == String.Empty ) actor = "Unknown";
							string t = "Member is already checked out by user: " + actor;
							DebugTree.WriteDBException( t,
								this.ObjectType(), Identification().ToString(),
								this.GetType().ToString(), db );
							if ( throwException ) throw new CheckedOutByAnotherUserException( ObjectType(), Identification(), actor );
						}
						break;
					case DWCoreDatabaseExceptionType.ChildObjectsExist:
						{
							string t = "Member cannot be deleted. References to this member still exist.";
							DebugTree.WriteDBException( t,
								this.ObjectType(), Identification().ToString(),
								this.GetType().ToString(), db );
							if ( throwException ) throw new DeletedMemberStillReferencedException( ObjectType(), Identification() );
						}
						break;
					case DWCoreDatabaseExceptionType.ObjectAlreadyExists:
						{
							// A new member whose insert collides with an existing key is deleted
							// locally so it does not stay in the parent collection as a duplicate.
							MemberAlreadyExistsException ae = new MemberAlreadyExistsException( ObjectType(), Identification() );
							if ( m_new )
							{
								Delete();
							}
							if ( throwException )
								throw ae;
						}
						break;
						
					// New kind of DWCore library exceptions from DWCore2.0 mechanism.
						
					case DWCoreDatabaseExceptionType.ObjectTypeNotUnique:
					case DWCoreDatabaseExceptionType.ObjectTypeNone:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreObjectTypeNotUniqueException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.ReferencedObjectTypeNotUnique:
					case DWCoreDatabaseExceptionType.ReferencedObjectTypeIsNotUnique:
					case DWCoreDatabaseExceptionType.ReferencedObjectTypeIsNotAllowed:
					case DWCoreDatabaseExceptionType.ReferencedObjectTypeNotAllowed:
					case DWCoreDatabaseExceptionType.ReferencedObjectTypeNone:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreChildObjectTypeNotCompatibleException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.FieldRequired:
					case DWCoreDatabaseExceptionType.FieldIsRequired:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreFieldRequiredForObjectTypeException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.FieldIsNotAllowed:
					case DWCoreDatabaseExceptionType.FieldNotAllowed:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreFieldNotAllowedForObjectTypeException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.ReferenceFieldIsNotAllowed:
					case DWCoreDatabaseExceptionType.ReferenceFieldNotAllowed:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreReferenceNotAllowedException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.ReferencedObjectTypeWrong:
					case DWCoreDatabaseExceptionType.ReferenceTypeWrong:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreReferencedObjectWrongTypeException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.ReferenceIsRequired:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreReferenceRequiredException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.WrongCatalogReference:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreWrongCatalogReferenceException( db );
						}
						break;
					case DWCoreDatabaseExceptionType.ObjectTypeNotAllowed:
						{
							string info;
							info = exc.Message;
							DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
                                                        this.GetType().ToString(), db );
							if ( throwException ) throw new DWCoreObjectTypeNotAllowedInCatalogException( db );
						}
						break;

					case DWCoreDatabaseExceptionType.Undefined:
					case DWCoreDatabaseExceptionType.UnkownMultipleUsers:
					// Unmapped error types are rethrown unchanged.
					default:
						if ( throwException ) throw db;
						break;
				}
			}
			else if ( exc is DWCoreArgumentException )
			{
				DWCoreArgumentException arg = exc as DWCoreArgumentException;
				string info;
				info = "ObjectType or MemberID is empty or null.";
				DebugTree.WriteDBException( info, this.ObjectType(), Identification().ToString(),
					this.GetType().ToString(), arg );
				if ( throwException ) throw arg;
			}
			else if ( exc is DWCorePropertyLengthIsTooLongException )
			{
				if ( throwException ) throw exc;
			}
			else if ( exc is DWCoreException )
			{
			  DWCoreException de = exc as DWCoreException;
				string t = "Database connection has been interrupted.";
				DebugTree.WriteDBException( t,
					this.ObjectType(), Identification().ToString(),
					this.GetType().ToString(), de );
				if ( throwException ) throw de;
			}
			else // Not a DWCore catched exception... just thrown it
				if ( throwException ) throw exc;
		}

		#endregion

		#region Checkout/Checkin/UndoCheckout

		/// <summary>
		/// Checkout the data object. The database is locked, according to the lock
		/// strategy that is used to lock members in the database. If the database
		/// object is already locked by the current user this result causes no error.
		/// If the database object is locked by another user an exception is thrown
		/// if throwException equals true.
		/// </summary>
		/// <returns>Returns true if the object is successfully checked out or already checked out by the current user. Throws an exception if the object is checked out by another user.</returns>
		public bool Checkout()
		{
			return Checkout( false );
		}
		/// <summary>
		/// Checkout the data object.
		/// </summary>
		/// <param name="throwException">set to true to force an exception if the member could not be checked out. You may derive your own exception classes to catch exceptions.</param>
		/// <returns>Returns true if the object is successfully checked out or already checked out by the current user. Throws an exception if the object is checked out by another user.</returns>
		public bool Checkout( bool throwException )
		{
			return ExecuteCheckout( false, throwException, false );
		}
		/// <summary>
		/// Checkout the data object and child tree objects of this object recursively.
		/// </summary>
		/// <param name="Silent">Check out silently (true) or fully (false) the member. Silent meaning: the actor who check out this object is hidden (anonymly), in check out view you cannot see who has check out or checked in this object silently. Use this function for automatic processes in dbCore.</param>
		/// <returns>Returns true if the object is successfully checked out or already checked out by the current user. Throws an exception if the object is checked out by another user.</returns>
		public bool CheckoutRecursive(bool Silent)
		{
			return CheckoutRecursive( Silent, false );
		}
		/// <summary>
		/// Checkout the data object and child tree objects of this object recursively.
		/// </summary>
		/// <param name="Silent">Check out silently (true) or fully (false) the member. Silent meaning: the actor who check out this object is hidden (anonymly), in check out view you cannot see who has check out or checked in this object silently. Use this function for automatic processes in dbCore.</param>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <returns>Returns true if the object is successfully checked out or already checked out by the current user. Throws an exception if the object is checked out by another user.</returns>
		public bool CheckoutRecursive( bool Silent, bool throwException )
		{
			return ExecuteCheckout( Silent, throwException, true );
		}

		/// <summary>
		/// Shared body of Checkout and CheckoutRecursive. Returns the final IsCheckedout value, so
		/// a caught database error gives false unless throwException made HandleDWCoreExceptions
		/// rethrow it.
		/// </summary>
		private bool ExecuteCheckout( bool silent, bool throwException, bool recursive )
		{
			// A member that is already locked counts as success unless a recursive checkout is
			// asked for and the existing lock is not recursive; only then is the database called
			// again.
			if ( this.IsCheckedout )
			{
				bool isRecursive = IsCheckedOutRecursive;
				if ( !recursive || isRecursive )
					return true;
			}

			if ( m_ReadOnly )
			{
				if ( throwException )
				{ 
					if ( !IsValid ) 
						throw new InvalidMemberException( ObjectType(), Identification() );
					else													 
						throw new CollectionIsReadOnlyException( ObjectType(), Identification() );
				}
				else													 
					return false;
			}
			try
			{
				IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;

				if ( dwCoreData == null )
				{
					if ( throwException )
						throw new NotLoggedInException();
					return false;
				}
				dwCoreData.Checkout( ObjectType(), Identification().ToString().ToUpper(), recursive, silent );
				// The local status is set to Locked before Refresh, which then replaces it with
				// the StampStatus column read from the database when that column is present.
				m_Status = EObjectStatus.Checkedout;
				Refresh( throwException );
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			// After a recursive operation the child collections may have changed status in the
			// database, so the object is marked out of date and its collections refreshed.
			if ( recursive )
				ForceRefresh();
      return IsCheckedout;
		}
		/// <summary>
		/// Checkin the data object.
		/// </summary>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool Checkin()
		{
			return Checkin( false );
		}
		/// <summary>
		/// Checkin the data object.
		/// </summary>
		/// <param name="Comment">When the object is checked in a comment may be given. The empty string ("") removes an existing comment, null (nothing) ignores the comment (leaves it as it is).</param>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool Checkin(string Comment)
		{
			return Checkin( false, Comment );
		}
		/// <summary>
		/// Checkin the data object.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool Checkin( bool throwException )
		{
			return ExecuteCheckin( throwException, false, String.Empty );
		}
		/// <summary>
		/// Checkin the data object.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <param name="Comment">When the object is checked in a comment may be given. The empty string ("") removes an existing comment, null (nothing) ignores the comment (leaves it as it is).</param>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool Checkin( bool throwException, string Comment )
		{
			return ExecuteCheckin( throwException, false, Comment );
		}

		/// <summary>
		/// Checkin the data object recursively.
		/// </summary>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool CheckinRecursive()
		{
			return CheckinRecursive( false );
		}
		/// <summary>
		/// Checkin the data object recursively.
		/// </summary>
		/// <param name="Comment">When the object is checked in a comment may be given. The empty string ("") removes an existing comment, null (nothing) ignores the comment (leaves it as it is).</param>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool CheckinRecursive( string Comment )
		{
			return CheckinRecursive( false, Comment );
		}
		/// <summary>
		/// Checkin the data object recursively.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool CheckinRecursive( bool throwException )
		{
			return ExecuteCheckin( throwException, true, String.Empty );
		}
		/// <summary>
		/// Checkin the data object recursively.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <param name="Comment">When the object is checked in a comment may be given. The empty string ("") removes an existing comment, null (nothing) ignores the comment (leaves it as it is).</param>
		/// <returns>Returns true if the object is successfully checked in.</returns>
		public bool CheckinRecursive( bool throwException, string Comment )
		{
			return ExecuteCheckin( throwException, true, Comment );
		}

		/// <summary>
		/// Shared body of all Checkin overloads. Pending changes are written first, so a checkin
		/// also saves edits; a deleted member is not updated and is removed from its parent after
		/// the checkin call.
		/// </summary>
		private bool ExecuteCheckin( bool throwException, bool recursive, string Comment )
		{
			// New members may be checked in without a checkout, because they do not exist in the
			// database until they are inserted.
			if ( !IsCheckedout && !IsNew)
			{
				if ( throwException )
					throw new MemberIsNotCheckedOutException( ObjectType(), Identification() );

				return false;
			}
			try
			{
				if ( !IsDeleted )
				{
					// A failed update stops the checkin, so the local changes stay checked out.
					if ( !UpdateWithChildCollections( recursive, throwException ) )
						return false;
				}
				
				IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;

				if ( dwCoreData == null )
				{
					if ( throwException )
						throw new NotLoggedInException();
					return false;
				}
				// Per the Comment parameter, an empty string clears the stored comment and null
				// leaves it unchanged.
				dwCoreData.Checkin( ObjectType(), Identification().ToString().ToUpper(), recursive, Comment );
				m_StampTime = DateTime.Now;
				if ( IsDeleted )
				{
					// A deleted member is terminated in its parent with the second argument true
					// once the deletion is committed by the checkin.
					if ( m_Parent != null )
						m_Parent.Terminate( Identification(), true );

						// Set time of folders... so all folders in this object type
						// will refresh on next access.
						if ( MultipleParentType() )
							Root().Cache.ObjectTypeSetTime( ObjectType() );
					}
					// The previous status is handed to Checkedin so derived classes can tell
					// whether the member was new, locked or deleted.
					EObjectStatus oldStatus = m_Status;
					m_Status = EObjectStatus.Normal;
					Checkedin( oldStatus, throwException, recursive );
				}
				catch( Exception exc )
				{
					HandleDWCoreExceptions( exc, throwException );
				}
				if ( recursive )
					ForceRefresh();
				// Success means the member is no longer checked out after the database call and
				// the optional refresh.
				return !IsCheckedout;
			}
		/// <summary>
		/// Virtual function <c>Checkedin( ... )</c> is called while <c>Checkin</c> is called in the
		/// class <c>Data</c> and derivated classes.
		/// </summary>
		/// <param name="status">The previous status of a this object ( e.g. Normal, Checkedout or new ).</param>
		/// <param name="throwException">A throw exception parameter passed through from Checkin.</param>
		/// <param name="recursive">Checked out with children recursive.</param>
		protected virtual void Checkedin( EObjectStatus status, bool throwException, bool recursive )
		{
		}
		/// <summary>
		/// Undo the checkout of a data object
		/// </summary>
		/// <returns>Returns true if the object is successfully unlocked in the database.</returns>
		public bool UndoCheckout()
		{
			return UndoCheckout( false );
			}
		/// <summary>
		/// Undo the checkout of a data object
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <returns>Returns true if the object is successfully unlocked in the database.</returns>
		public bool UndoCheckout( bool throwException )
		{
			return ExecuteUndoCheckout( throwException, false );
			}
		/// <summary>
		/// Undo the checkout of a data object recursively.
		/// </summary>
		/// <returns>Returns true if the object is successfully unlocked in the database.</returns>
		public bool UndoCheckoutRecursive()
		{
			return UndoCheckoutRecursive( false );
		}
		/// <summary>
		/// Undo the checkout of a data object recursively.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be checked out. For example, if another user has already checked out the object, or you are not logged in.</param>
		/// <returns>Returns true if the object is successfully unlocked in the database.</returns>
		public bool UndoCheckoutRecursive( bool throwException )
		{
			return ExecuteUndoCheckout( throwException, true );
		}

		/// <summary>
		/// Shared body of UndoCheckout and UndoCheckoutRecursive. A member marked deleted is first
		/// restored in its parent so the local tree matches the database after the lock is dropped.
		/// </summary>
		private bool ExecuteUndoCheckout( bool throwException, bool recursive )
		{
			if ( !IsCheckedout )
			{
				if ( throwException )
					throw new MemberIsNotCheckedOutException( this.ObjectType(), Identification() );

				return false;
			}
			if ( IsDeleted )
				UndeleteFromTrashcan();
			try
			{
				IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;

				if ( dwCoreData == null )
				{
					if ( throwException )
						throw new NotLoggedInException();
					return false;
				}
				dwCoreData.UndoCheckout( ObjectType(), Identification().ToString().ToUpper(), recursive );
				m_Status = EObjectStatus.Normal;
				// ObjectStatus queries the database; a member that was never committed reports
				// DatabaseUnknown and is not refreshed, because Refresh would find no row.
				if ( this.ObjectStatus != ObjectDatabaseStatus.DatabaseUnknown )
				{
					Refresh( throwException );
				}
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			if ( recursive )
				ForceRefresh();
    		return !IsCheckedout;
		}

		#endregion

		#region Update

		/// <summary>
		/// Update the database with changes made in this Data object and child Tree objects.
		/// </summary>
		/// <returns>Returns true if no error occured at all.</returns>
		public bool Update()
		{
			return Update( false );
		}
		/// <summary>
		/// Update the database with changes made in this Data object and child Tree objects.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be updated. For example, if you are not logged in.</param>
		/// <returns>Returns true if no error occured at all.</returns>
		public bool Update( bool throwException )
		{
			IDWCoreDataObject dwCoreData = null;
			if ( IsSsoMember() )	dwCoreData = Root().SsoData;
			else					dwCoreData = Root().Data;

			if ( dwCoreData == null )
			{
				if ( throwException )
					throw new NotLoggedInException();
				return false;
			}
			// New members are inserted and need no checkout; existing members must be checked out
			// before they can be updated.
			if ( m_new )
			{
				try
				{
                    object[] arr;

					// SelectBlanco supplies an empty table with the column layout of the object
					// type, and UpdateMember fills arr in that column order.
					using( DataTable dt = dwCoreData.SelectBlanco( ObjectType() ) )
					{
						arr = new object[dt.Columns.Count];

						UpdateMember( dt, ref arr );

						for ( int i=0;i<arr.Length;i++ )
						{
							// An empty Guid is stored as DBNull rather than as the zero Guid, and
							// the column type is forced to Guid so the row accepts the value.
							if ( arr[i] is Guid )
							{
								if ( ((Guid)arr[i]) == Guid.Empty )
									arr[i] = DBNull.Value;
								if ( dt.Columns[i].DataType != typeof( Guid ) )
									dt.Columns[i].DataType = typeof( Guid );
							}
							// Boolean values going into string columns are stored as "1" or "0".
							if ( arr[i] is bool )
							{
								if ( dt.Columns[i].DataType == typeof( string ) )
									arr[i] = (bool)arr[i] ? "1" : "0";
							}
						}
							
						dt.Rows.Add( arr );
						dwCoreData.Insert( ObjectType(), dt );
					}
					m_StampTime = DateTime.Now;
					UpdateMemberFinished();
					// m_new is cleared only after a successful insert, so a failed insert leaves
					// the member new and a later Update retries the insert.
					m_new = false;
					m_Changed = false;
					UpdateProperties();
					// Member types with several parents get a new type time stamp so that folders
					// of this type reload on next access.
					if ( MultipleParentType() )
						Root().Cache.ObjectTypeSetTime( ObjectType() );
					// When MakeNameUnique reports that the name was changed, the member is
					// reloaded to pick up the stored name.
					if ( MakeNameUnique() )
						Refresh( throwException );
					return true;
				}
				catch( Exception exc )
				{
					HandleDWCoreExceptions( exc, throwException );
				}
				return false;
			}

			if ( !IsCheckedout )
			{
				if ( throwException )
					throw new MemberIsNotCheckedOutException( ObjectType(), Identification() );
				return false;
			}
			try
			{
				// An unchanged member is not written to the database, but UpdateProperties is
				// still called.
				if ( m_Changed )
				{
                    object[] arr;
                    using( DataTable dt = dwCoreData.SelectBlanco( ObjectType() ) )
                    {
						arr = new object[dt.Columns.Count];
						UpdateMember( dt, ref arr );
						// Automatically determine the column datatype from the values to
						// avoid conversion problems.
						for ( int i=0;i<arr.Length;i++ )
						{
							// Column types are taken from the values themselves; null and DBNull
							// entries keep the column type given by SelectBlanco.
							if ( arr[i] != null && arr[i].GetType() != typeof( System.DBNull ) )
								dt.Columns[i].DataType = arr[i].GetType();
						}
						dt.Rows.Add( arr );
						dwCoreData.Update( ObjectType(), Identification().ToString().ToUpper(), dt );
					}
					m_StampTime = DateTime.Now;
						UpdateMemberFinished();
						m_Changed = false;
						UpdateProperties();
					if ( MakeNameUnique() )
						Refresh( throwException );
				}
				else
					UpdateProperties();
				return true;
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			return false;
		}

		#endregion

		#region Delete, Undelete

		/// <summary>
		/// Marks this data object deleted. The object is instantly removed from the local cache.
		/// </summary>
		/// <returns>Returns true if the member has been deleted. Checks to see if the member is new, otherwise a checkout is needed to perform deletion.</returns>
		public bool Delete()
		{
			return Delete( false );
		}
		/// <summary>
		/// Marks this data object deleted. The object is instantly removed from the local cache.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be updated. For example, if you are not logged in.</param>
		/// <returns>Returns true if the member has been deleted. Checks to see if the member is new, otherwise a checkout is needed to perform deletion.</returns>
		public bool Delete( bool throwException )
		{
			return ExecuteDelete( throwException, false );
		}
		/// <summary>
		/// Marks this data object deleted and child Tree objects recursively. The object is instantly removed from the local cache.
		/// </summary>
		/// <returns>Returns true if the member has been deleted. Checks to see if the member is new, otherwise a checkout is needed to perform deletion.</returns>
		public bool DeleteRecursive()
		{
			return DeleteRecursive( false );
		}
		/// <summary>
		/// Marks this data object deleted and child Tree objects recursively. The object is instantly removed from the local cache.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be updated. For example, if you are not logged in.</param>
		/// <returns>Returns true if the member has been deleted. Checks to see if the member is new, otherwise a checkout is needed to perform deletion.</returns>
		public bool DeleteRecursive( bool throwException )
		{
			return ExecuteDelete( throwException, true );
		}

		/// <summary>
		/// Shared body of Delete and DeleteRecursive. A new member is only removed from its parent,
		/// while an existing member is marked deleted in the database and stays deleted until
		/// checkin or undelete.
		/// </summary>
		private bool ExecuteDelete( bool throwException, bool recursive )
		{
			// New members are not necessarily checked out. Before they
			// are inserted in the database.
			if ( !IsCheckedout && !m_new )
			{
				if ( throwException )
                    throw new MemberIsNotCheckedOutException( ObjectType(), Identification() );
				return false;
			}
			if ( IsDeleted )
			{
				if ( throwException )
					throw new MemberAlreadyDeletedException( ObjectType(), Identification() );
				return false;
			}
			try
			{
				if ( m_new )
				{
					// The status becomes Deleted only when the parent reports that the member was
					// terminated; root and parent are cleared either way, so the member is
					// detached from the tree afterwards.
					if ( m_Parent != null && m_Parent.Terminate( Identification(), false ) )
						m_Status = EObjectStatus.Deleted;
					m_Root = null;
					m_Parent = null;
					return IsDeleted;
				}
				else if ( AllowDelete() )
				{
					IDWCoreDataObject dwCoreData = null;
					if ( IsSsoMember() )	dwCoreData = Root().SsoData;
					else					dwCoreData = Root().Data;

					if ( dwCoreData == null )
					{
						if ( throwException )
							throw new NotLoggedInException();
						return false;
					}
					dwCoreData.Delete( ObjectType(), Identification().ToString().ToUpper(), recursive );

					bool ok = true;
					if ( m_Parent != null )
					{
						try
						{
							// If the parent cannot reach the member any more, the database delete
							// has still happened; the member is detached and false is returned.
							ok = m_Parent.Terminate( Identification(), false );
						}
						catch( MemberDoesNotExistOrIsNotAccessibleException )
						{
							ok = false;
							m_Parent = null;
						}
					}

					if ( ok )
					{
						m_Status = EObjectStatus.Deleted;
						// Set time of folders... so all folders in this object type will refresh
						// on next access.
						if ( MultipleParentType() )
							Root().Cache.ObjectTypeSetTime( ObjectType() );
						if ( recursive )
							ForceRefresh();
						return true;
					}
				}
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			return false;
		}

		/// <summary>
		/// Function <c>Undelete</c> removes the deleted status of a data object.
		/// </summary>
		/// <returns>Returns true if the member is undeleted successfully.</returns>
		public bool Undelete()
		{
			return Undelete( false );
		}
		/// <summary>
		/// Function <c>Undelete</c> removes the deleted status of a data object.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be undeleted. For example, if another user has already undeleted the object, or you are not logged in.</param>
		/// <returns>Returns true if the member is undeleted successfully.</returns>
		public bool Undelete( bool throwException )
		{
			return ExecuteUndelete( throwException, false );
		}
		/// <summary>
		/// Function <c>UndeleteRecursive</c> removes the deleted status of a data object and child objects.
		/// </summary>
		/// <returns>Returns true if the member is undeleted successfully.</returns>
		public bool UndeleteRecursive()
		{
			return UndeleteRecursive( false );
		}
		/// <summary>
		/// Function <c>UndeleteRecursive</c> removes the deleted status of a data object and child objects.
		/// </summary>
		/// <param name="throwException">Force an exception in case the object cannot be undeleted. For example, if another user has already undeleted the object, or you are not logged in.</param>
		/// <returns>Returns true if the member is undeleted successfully.</returns>
		public bool UndeleteRecursive( bool throwException )
		{
			return ExecuteUndelete( throwException, true );
		}

		/// <summary>
		/// Undelete requires a checked-out member that is marked deleted. A new member was never
		/// stored in the database, so for it this always returns false.
		/// </summary>
		private bool ExecuteUndelete( bool throwException, bool recursive )
		{
			if ( !IsCheckedout )
			{
				if ( throwException )
					throw new MemberIsNotCheckedOutException( ObjectType(), Identification() );
				return false;
			}
			if ( !IsDeleted )
			{
				if ( throwException )
					throw new MemberIsNotDeletedException( ObjectType(), Identification() );
				return false;
			}
			try
			{
				if ( !m_new )
				{
					IDWCoreDataObject dwCoreData = null;
					if ( IsSsoMember() )	dwCoreData = Root().SsoData;
					else					dwCoreData = Root().Data;

					if ( dwCoreData == null )
					{
						if ( throwException )
							throw new NotLoggedInException();
						return false;
					}
					dwCoreData.UnDelete(  ObjectType(), Identification().ToString().ToUpper(), recursive );

					if ( recursive )
						ForceRefresh();

					return UndeleteFromTrashcan();
				}
			}
			catch( Exception exc )
			{
				HandleDWCoreExceptions( exc, throwException );
			}
			return false;
		}

		/// <summary>
		/// Restores the member in its parent and sets it back to Locked, because a deleted member
		/// is still checked out by the current user. This needs m_Parent; a member whose parent was
		/// cleared during deletion fails here.
		/// </summary>
		private bool UndeleteFromTrashcan()
		{
			if ( IsDeleted && IsCheckedout )
			{
				if ( !m_Parent.Undelete( Identification() ) )
					return false;
				m_Status = EObjectStatus.Checkedout;
						// Set time of folders... so all folders in this object type
						// will refresh on next access.
						if ( MultipleParentType() )
							Root().Cache.ObjectTypeSetTime( ObjectType() );
				return true;
			}
			return false;
		}

		#endregion
		
		/// <summary>
		/// Read access is allowed for any valid member that exists in the database; write access
		/// also needs a checkout. Otherwise null is returned instead of an exception.
		/// </summary>
		internal System.IO.Stream GetBlobStream( string tablename, string fieldname, string idfield, Guid id, BlobAccess access )
		{
			if ( ( IsValid && !IsNew && access == BlobAccess.Read ) ||
				 ( IsValid && IsCheckedout && access == BlobAccess.Write ) )
			{
				IDWCoreDataObject dwCoreData = null;
				if ( IsSsoMember() )	dwCoreData = Root().SsoData;
				else					dwCoreData = Root().Data;

				if ( dwCoreData == null )
				{
						throw new NotLoggedInException();
				}
				return dwCoreData.GetBlobStream( tablename, fieldname, idfield, id, access );
			}
			else return null;
		}
	}
}
