/*
 * Base class for a tree node that mirrors one database record. It tracks the record's local state
 * in flags (valid, new, changed, out of date, read-only, status, stamp time) and runs checkout,
 * checkin, update, delete and undelete against an IDWCoreDataObject. That data object is taken
 * from Root.SsoData or Root.Data, depending on IsSsoMember. Derived types supply the identity, the
 * row-to-field mapping (RefreshMember, UpdateMember, LoadLazy) and the collection refresh, and
 * this class calls them at fixed points. The expected order is: construct, SetRoot, InitStatus,
 * then Checkout before Update or Delete, and Checkin or UndoCheckout to finish. Database failures
 * go through HandleDWCoreExceptions, which logs them and then either swallows them or throws, as
 * throwException says.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;


namespace FendeZo
{
	[System.ComponentModel.DescriptionAttribute("This is the base class for each type of data object within this tree. ")]
	[System.Runtime.InteropServices.GuidAttribute("2C35094C-6E59-4eb3-8CCE-ECB30C12CDCD")]
	[System.Runtime.InteropServices.ComVisible(true),System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public abstract class DataObjectBase : ITreeBase
	{
		protected internal static readonly string WC_PREFIX = "@@";							//wildcard prefix
		
		//private variables
		private Root m_Root;
		/// <summary>
		/// Owning collection. Checkin and Delete call Terminate on it to drop the member, and
		/// Undelete asks it to take the member back. Clear, and deleting a member that was never
		/// inserted, set it to null.
		/// </summary>
		internal DataCollectionBase m_Parent;
		/// <summary>
		/// True once lazy properties are loaded, and also set by InitStatus for new items. Refresh
		/// passes it to SelectObject and, when it is true, reloads the lazy properties from the
		/// same row.
		/// </summary>
		internal bool m_LazyLoading;
		/// <summary>
		/// Set by Refreshed() and read-and-reset by IsAvailableInDatabase, so each refresh is
		/// reported only once.
		/// </summary>
		private bool m_refreshed;
		/// <summary>
		/// Drives IsCheckedout and IsDeleted. It is set locally by checkout, checkin, delete and
		/// undelete, and is overwritten from the StampStatus column on every row refresh.
		/// </summary>
		private EObjectStatus m_Status;
		private DateTime m_StampTime;
		/// <summary>
		/// True after InitStatus. It becomes false when Refresh finds no row, when the member is
		/// found missing, or on Clear.
		/// </summary>
		private bool m_valid;
		/// <summary>
		/// When true, Checkout and CheckoutRecursive refuse to run. It is forced true when a
		/// refreshed row has no StampStatus column.
		/// </summary>
		private bool m_ReadOnly;
		/// <summary>
		/// Set by SetChanged. Update writes an existing member to the database only while this is
		/// true. It is cleared by a successful Refresh, by the insert path of Update and by
		/// MemberInvalid.
		/// </summary>
		private bool m_Changed;
		/// <summary>
		/// True until Update inserts the row. While it is true, Delete skips the database and only
		/// detaches the member.
		/// </summary>
		private bool m_new;
		/// <summary>
		/// Set by ForceRefresh and cleared by Refresh or Refreshed. OnAccess reloads the member
		/// while it is set.
		/// </summary>
		private bool m_OutOfDate;	
		
		//interface members															
		[System.Runtime.InteropServices.ComVisible(false)]
		public abstract Guid Identification();
		[System.Runtime.InteropServices.ComVisible(false)]
		public abstract string IdentificationName();
		[System.Runtime.InteropServices.ComVisible(false)]
		public abstract string ObjectType();

		/// <summary>
		/// Setter overload for the member's id.
		/// </summary>
		internal abstract void Identification(Guid ID);
		/// <summary>
		/// Name of the row column that Refresh(DataRow) reads the id from and compares with
		/// Identification().
		/// </summary>
		internal abstract string IdentificationColumn();
		/// <summary>
		/// Chooses Root.SsoData instead of Root.Data for every database call in this class.
		/// </summary>
		internal abstract bool IsSsoMember();
		/// <summary>
		/// When true, inserting, deleting, undeleting, or checking in a deletion stamps
		/// Root.Cache.ObjectTypeSetTime for this object type.
		/// </summary>
		internal abstract bool MultipleParentType();
		/// <summary>
		/// Copies row values into the derived type's fields. Refresh(DataRow) calls it after the id
		/// check and before status and stamp time are read.
		/// </summary>
		internal abstract void RefreshMember(DataRow dr);
		/// <summary>
		/// Must fill arr in the column order of dt, the blank table from SelectBlanco. Nulls are
		/// allowed but must sit at the right index.
		/// </summary>
		protected abstract void UpdateMember(DataTable dt,ref object[] arr);
		/// <summary>
		/// Writes pending changes before Checkin and CheckinRecursive call the database checkin
		/// (recursive is false for Checkin, true for CheckinRecursive). A false return makes the
		/// checkin return false without contacting the database.
		/// </summary>
		internal abstract bool UpdateWithChildCollections(bool recursive, bool throwException);
		/// <summary>
		/// Loads the lazily fetched properties from a row. The refresh argument is true when called
		/// from Refresh and false when called from LoadLazyProperties.
		/// </summary>
		protected abstract void LoadLazy(DataRow dr,bool refresh);
		/// <summary>
		/// Called at the end of Refresh(DataRow) and by ForceRefresh.
		/// </summary>
		protected abstract void RefreshCollections();
		/// <summary>
		/// Called after Update writes. A true return triggers Refresh so the in-memory values match
		/// what the database now holds.
		/// </summary>
		protected abstract bool MakeNameUnique();

		#region public properties
		[System.ComponentModel.Description("Root reference")]
		[System.Runtime.InteropServices.DispId(300000)]
		public Root Root
		{
			// Becomes null after MemberInvalid, or after deleting a member that was never
			// inserted.
			get { return m_Root;}
		}

		// creates a new data object
		internal DataObjectBase(DataCollectionBase Parent,bool ReadOnly)
		{
			// The root is not set here. SetRoot must follow before any database call, because
			// every one of them reads Root.
			m_Parent = Parent;
			m_ReadOnly = ReadOnly;
		}
		

		[System.ComponentModel.Description("If member is out of date a refresh is needed. The refresh will be automatically done by the OnAccess() method.")]
		[System.Runtime.InteropServices.DispId(300001)]
		public bool IsOutOfDate
		{
			get { return m_OutOfDate;}
		}

		[System.ComponentModel.Description("Returns true if the object is valid and not delete+checkin in the meanwhile.")]
		[System.Runtime.InteropServices.DispId(300002)]
		public bool IsValid
		{
			get { return m_valid;}
		}

		[System.ComponentModel.Description("returns true if the object is created in readonly status.")]
		[System.Runtime.InteropServices.DispId(300003)]
		public bool IsReadOnly
		{
			get
			{
				return m_ReadOnly;
			}
		}

		[System.ComponentModel.Description("returns the current time stamp of the object.")]
		[System.Runtime.InteropServices.DispId(300004)]
		public DateTime TimeStamp
		{
			get{ return m_StampTime;}
		}
		
		[System.Runtime.InteropServices.DispId(300005)]
		[System.ComponentModel.Description("returns the name of the person , who has checkedout the object currently.")]
		public string CheckedoutBy
		{
			get
			{
				try
				{
					// Looks up the checkout status by the upper-case id string and returns the
					// Actor column of the first row, or an empty string when there is no row. Any
					// failure is rethrown wrapped in COMTreeException.
					IDWCoreDataObject Data = null;
					if (IsSsoMember())
					{
						Data = Root.SsoData;
					}
					else
					{
						Data = Root.Data;
					}
					DataTable dt = Data.CheckoutStatus(Identification().ToString().ToUpper());
					if(dt.Rows.Count>0)
						return dt.Rows[0]["Actor"].ToString();
					else return string.Empty;
				}
				catch(Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		[System.ComponentModel.Description("returns true if the object is already deleted.")]
		[System.Runtime.InteropServices.DispId(300006)]
		public bool IsDeleted { get{ return m_Status == EObjectStatus.Deleted;}}

		[System.ComponentModel.Description("returns true if the object is currently checkout ")]
		[System.Runtime.InteropServices.DispId(300007)]
		public bool IsCheckedout 
		{
			// Deleted counts as checked out because only a checked-out member can be deleted, and
			// the lock stays held until check-in. Inserted counts only for members
			// that already exist in the database.
			get{ return ( (m_Status == EObjectStatus.Checkedout) 
				|| (m_Status == EObjectStatus.Inserted && !m_new) 
				|| m_Status == EObjectStatus.Deleted);}
		}

		[System.ComponentModel.Description("returns true if the objects is creatednew and not yet inserted to database.")]
		[System.Runtime.InteropServices.DispId(300008)]
		public bool IsNew { get{ return m_new;}}

		[System.ComponentModel.Description("Returns true if properties of the object have been changed.")]
		[System.Runtime.InteropServices.DispId(300009)]
		public bool IsChanged { get{ return m_Changed;}}
		#endregion

		#region internal methodes
		//call this after having created an instance of this type
		internal void SetRoot(Root root)
		{
			m_Root = root;
		}

		//deletes all content
		protected internal virtual void Clear()
		{
			// Marks the object invalid and read-only and detaches it from its parent. m_Root,
			// m_Changed, m_OutOfDate, m_LazyLoading and m_StampTime are left as they are.
			m_valid = false;
			m_ReadOnly = true;
			m_Parent = null;
			m_Status  = EObjectStatus.Normal;
			m_new = false;
			m_refreshed = false;
		}

		//this method stamps all properties of a class
		protected virtual void UpdateProperties()
		{
		}

		/// <summary>
		/// Hook for derived types. When it returns false, Delete and DeleteRecursive return false
		/// for an existing member without calling the database.
		/// </summary>
		protected virtual bool AllowDelete()
		{
			return true;
		}

		protected void OnAccess()
		{
			// Meant to be called by derived types before reading values. It uses Refresh(true), so
			// a failed reload throws instead of returning false.
			if (IsOutOfDate)
				Refresh (true);
		}

		[System.ComponentModel.Description("This virtual method will be called after each initialize of an DataObject.")]
		[System.Runtime.InteropServices.DispId(300010)]
		public virtual void PostInitialize()
		{
		}

		[System.ComponentModel.Description("Sets the out-of-date property to true. Forces a refresh the next time this object is used.")]
		[System.Runtime.InteropServices.DispId(300011)]
		public void ForceRefresh ()
		{
			try
			{
				// Only flags the member and refreshes its collections. The member's own values are
				// reloaded on the next OnAccess.
				m_OutOfDate = true;
				RefreshCollections();
			}
			catch(Exception exc)
			{
				throw new COMTreeException(exc);
			}
		}

		//returns if the object was already read by a RefreshMember() 
		//and resets the RefreshVariable
		internal bool IsAvailableInDatabase()
		{
			// Returns the flag and clears it in one step, so a second call without a refresh in
			// between returns false.
			bool rv = m_refreshed;
			m_refreshed = false;
			return rv;
		}

		internal void InitStatus(EObjectStatus Status, bool NewItem)
		{
			m_Status = Status;
			m_valid = true;
			// New items are marked lazy-loaded because they have no database row to load from.
			m_new = NewItem;
			if (m_new)
				m_LazyLoading = true;
		}
		
		//checks if the object can be changed (checked out or new / read only)
		//and if not throws a exception or returns false
		internal bool CanChange(bool throwException)
		{
			// Passes for new members and for any status that IsCheckedout accepts, which includes
			// Deleted.
			if (!IsCheckedout && !IsNew)
			{
				if (throwException)
				{
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				}
				else
					return false;
			}
			return true;
		}


		internal void SetChanged()
		{
			m_Changed = true;
		}
		#endregion

		#region protected methodes
		//returns if LazyLoad has been done already
		protected internal bool LazyLoaded()
		{
			return m_LazyLoading;
		}

		internal bool LoadLazyProperties(bool throwException)
		{

			try
			{
				// Fetches the row with the lazy columns included, using the upper-case id string.
				// No row marks the member invalid and returns false. ObjectIdMissing does the same
				// without throwing, whatever throwException says. Other errors go to
				// HandleDWCoreExceptions, and the method returns false if that does not throw.
				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				DataTable dt = Data.SelectObject(ObjectType(),Identification().ToString().ToUpper(), true);
				if (dt.Rows.Count == 0)
				{
					RemoveInvalidMember();
					return false;
				}
				DataRow dr = dt.Rows[0];
				LoadLazy (dr, false);
				// Set only after LoadLazy succeeds, so a failed load is retried on the next call.
				m_LazyLoading = true;
				return true;
			}
			catch(DWCoreDatabaseException exc)
			{
				DWCoreDatabaseExceptionType excType = exc.ErrorType;
				if (excType == DWCoreDatabaseExceptionType.ObjectIdMissing)
				{
					RemoveInvalidMember();
				}
				else HandleDWCoreExceptions(exc,throwException);
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Called after an external reload, so OnAccess does not reload again.
		/// </summary>
		internal void Refreshed()
		{
			m_refreshed = true;
			// we are not out of date anymore cause an own refresh was made
			m_OutOfDate = false;
		}


		//returns if the member is be checked out or not (member valid?, object tpye and id correct; allready checkedout by another user?; network problems;)
		//If opimized lazyloading is activated only the min member collections of a member will be loaded requested
		[System.Runtime.InteropServices.DispId(300012)]
		[System.ComponentModel.Description("Gets the properties for this member from database anew.")]
		public bool Refresh(bool throwException)
		{
			try
			{
				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				// No data object means no session, which surfaces as NotLoggedInException or a
				// false return.
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}
				// Deleted members are not reloaded and report success. Refresh(dr) would otherwise
				// overwrite the local Deleted status with StampStatus from the row.
				if (IsDeleted)
					return true;

				// Lazy columns are requested only if they were loaded before, so a member that was
				// never lazily loaded stays light.
				DataTable dt = Data.SelectObject(ObjectType(),Identification().ToString().ToUpper(), m_LazyLoading);
				
				if (dt.Rows.Count>0)
				{
					DataRow dr = dt.Rows[0];
					// Checks the id, copies the values, and sets status and stamp time from the
					// row. After that, LoadLazy reloads the lazy properties, but only if they had
					// been loaded before.
					Refresh (dr);
					//Checkoutmode? Then refresh members								
					if (m_LazyLoading)
					{
						LoadLazy (dr,true);
					}

					//refresh ok?
					m_Changed = false;
					m_OutOfDate = false;
					return true;
				}
				else
				{
					// A missing row is not an error here. The member becomes invalid and the
					// method returns false.
					m_valid = false;
					m_OutOfDate = false;
				}
			}
			catch(DWCoreDatabaseException exc)
			{
				DWCoreDatabaseExceptionType excType = exc.ErrorType;
				// A missing id is treated as a vanished member: it is marked invalid without
				// throwing, even when throwException is true.
				if (excType == DWCoreDatabaseExceptionType.ObjectIdMissing)
				{
					RemoveInvalidMember();
				}
				else HandleDWCoreExceptions(exc,throwException);
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
			}
			return false;
		}

		//this is the main refresh 
		// -> all member values will be assigned by the custom refreshMember()
		//	    if specialvalues need some special treatment this can be done in the custom refreshMember()
		// -> refreshes the collectionbase
		internal void Refresh (System.Data.DataRow dr)
		{
			//invalid id? should not be unique
			
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			// The row must belong to this member. A differing id throws
			// InconsistentMemberPropertyException, and a non-GUID value in the id column fails
			// earlier in the Guid constructor.
			if (Identification() != id)
				throw new InconsistentMemberPropertyException (InconsistentMemberPropertyException.Property.ID,
																ObjectType(),
																Identification(),
																id);

			RefreshMember(dr);
			// With a StampStatus column, the status is the column's integer cast to EObjectStatus.
			// Without one, the member is treated as Normal and read-only, so later Checkout calls
			// are refused.
			if (dr.Table.Columns.Contains("StampStatus"))
			{
				object status = dr["StampStatus"];
				m_Status = (EObjectStatus)Convert.ToInt32(status);
			}	
			else
			{
				m_Status = EObjectStatus.Normal;
				m_ReadOnly = true;
			}
			// StampTime is optional. When the column is absent, the previous stamp time is kept.
			if (dr.Table.Columns.Contains("StampTime"))
			{
				object stamptime = dr["StampTime"];
				m_StampTime = System.Convert.ToDateTime(stamptime);
			}
			RefreshCollections();
		}

		//Will be called when current Object is not found in Database
		private void RemoveInvalidMember()
		{
			MemberInvalid();
		}

		//Will be called when current Object is not found in Database
		private void MemberInvalid()
		{
			// Clearing Root detaches the member from the session, and resetting m_Changed stops
			// further writes being attempted.
			m_Root = null;
			m_valid = false;
			m_Changed = false;
		}
			

		/// <summary>
		/// Maps database error types to tree exceptions and writes each one to DebugTree. With
		/// throwException false, everything is swallowed. The outer catch passes anything thrown
		/// inside, including the mapped exceptions and rethrown originals, to COMTreeException.
		/// Callers asking for exceptions therefore receive a COMTreeException.
		/// </summary>
		private void HandleDWCoreExceptions(Exception exc, bool throwException)
		{
			try
			{
				if (exc is DWCoreDatabaseException)
				{
					DWCoreDatabaseException Dexc = (DWCoreDatabaseException) exc;
					switch(Dexc.ErrorType)
					{
						// ObjectIdMissingOrNotCheckedOutByUser falls through and is reported the same way as a missing
						// member.
						case DWCoreDatabaseExceptionType.ObjectIdMissingOrNotCheckedOutByUser:
						case DWCoreDatabaseExceptionType.ObjectIdMissing:
							string ExcMessage="Member does not exist in database.";
							DebugTree.WriteDBException(ExcMessage,ObjectType(),Identification().ToString(),GetType().ToString(),Dexc);
							if (throwException)
								throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), Identification());
							break;
						case DWCoreDatabaseExceptionType.ObjectAlreadyCheckedOut:
							// An empty or null actor is reported as "Unknown", both in the log and
							// in CheckedOutByAnotherUserException.
							string actor = Dexc.Actor;
							if (actor ==null || actor == string.Empty)
							{
								actor = "Unknown";
							}
			
							ExcMessage = "Member is already checked out by user: " + actor;
							DebugTree.WriteDBException(ExcMessage,ObjectType(),Identification().ToString(),GetType().ToString(),Dexc);
							if (throwException)
								throw new CheckedOutByAnotherUserException(ObjectType(), Identification(),actor);
							break;
						// Raised at checkin when a deletion is blocked because other members still
						// reference this one.
						case DWCoreDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference:
							ExcMessage ="Member cannot be deleted. References to this member still exist.";
							DebugTree.WriteDBException(ExcMessage,ObjectType(),Identification().ToString(),GetType().ToString(),Dexc);
							if (throwException)
								throw new DeletedMemberStillReferencedException(ObjectType(),Identification());
							break;
						// Other database error types are rethrown without a log entry.
						default:
							if (throwException) throw Dexc; 
							break;
					}
				}
				else if (exc is DWCoreArgumentException)
				{
					// Logged as an empty or null type or id, then rethrown if requested.
					DWCoreArgumentException exc1 = (DWCoreArgumentException) exc;
					string ex="ObjectType or MemberID is empty or null.";
					DebugTree.WriteDBException(ex,ObjectType(),Identification().ToString(),GetType().ToString(),exc1);

					if (throwException) throw exc1; 
				}
				else if (exc is DWCoreException)
				{
					// Any other DWCoreException is logged as an interrupted connection.
					DWCoreException exc1 = (DWCoreException)exc;
					string ex="Database connection has been interrupted."; 
					DebugTree.WriteDBException(ex,ObjectType(),Identification().ToString(),GetType().ToString(),exc1);
					if (throwException) throw exc1; 
				}
				else
				{
					// Non-database exceptions are not logged, only rethrown if requested.
					if (throwException) 
						throw exc;
				}
			}
			catch(Exception exc2)
			{
				throw new COMTreeException(exc2);
			}

		}


		#region member functions
		[System.ComponentModel.Description("Tries to check out member.")]
		[System.Runtime.InteropServices.DispId(300013)]
		public bool Checkout(bool throwException)
		{
			// Already checked out, which includes Deleted and Inserted members that already exist
			// in the database. It succeeds without contacting the database.
			if (IsCheckedout)
				return true;
			
			if (m_ReadOnly)
			{
				if (throwException)
					throw new CollectionIsReadOnlyException(ObjectType(), Identification());
				else
					return false;
			}

			try
			{
				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}
				
				// The trailing false, false request a non-recursive, non-silent checkout.
				// CheckoutRecursive passes true and its Silent flag instead.
				Data.Checkout(ObjectType(), Identification().ToString().ToUpper(), false, false);
				// Set before Refresh, which then overwrites the status from StampStatus. The
				// returned IsCheckedout therefore reflects what the database reports after the
				// checkout.
				m_Status = EObjectStatus.Checkedout;
				// maybe somebody has deleted the object in the meantime. ---> m_valid false.
				Refresh(throwException);
			}
			catch(Exception exc)
			{
				// Any failure, including a rejected checkout, is reported through the handler and
				// returns false.
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}
			return IsCheckedout;
		}
			
		[System.ComponentModel.Description("Tries to check out member including all recursive children.")]
		[System.Runtime.InteropServices.DispId(300014)]
		public bool CheckoutRecursive(bool Silent, bool throwException)
		{
			if (IsCheckedout)
				return true;
			
			if (m_ReadOnly)
			{
				if (throwException)
					throw new CollectionIsReadOnlyException(ObjectType(), Identification());
				else
					return false;
			}
			try
			{
				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}

				// Recursive checkout, with Silent passed through to the data layer.
				Data.Checkout(ObjectType(), Identification().ToString().ToUpper(), true,Silent);
				m_Status = EObjectStatus.Checkedout;
				// maybe somebody has deleted the object in the meantime. ---> m_valid false.
				Refresh(throwException);
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}
			return IsCheckedout;
		}

		[System.ComponentModel.Description("Tries to check in member.")]
		[System.Runtime.InteropServices.DispId(300015)]
		public bool Checkin(bool throwException)
		{
			// Only a checked-out or new member can be checked in.
			if (!IsCheckedout && !IsNew)
			{
				if (throwException)
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				else
					return false;
			}

			try
			{
				// Pending changes are written first, non-recursively. A deleted member skips this
				// step because its removal is completed by the checkin itself.
				if (!IsDeleted && !UpdateWithChildCollections(false, throwException))
					return false;

				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}
				Data.Checkin(ObjectType(), Identification().ToString().ToUpper(), false,string.Empty);
				// Local clock time, not a value read back from the database.
				m_StampTime = DateTime.Now;

				if (IsDeleted)
				{
					// Once the deletion is committed, the parent removes the member (second
					// argument true), and shared types stamp the cache.
					if (m_Parent != null)
						m_Parent.Terminate(Identification(), true);
					if (MultipleParentType())
						Root.Cache.ObjectTypeSetTime(ObjectType());
				}

				// Back to Normal, so the method returns true after a successful checkin.
				m_Status = EObjectStatus.Normal;
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}
			return !IsCheckedout;
		}

		[System.ComponentModel.Description("Tries to check in member.")]
		[System.Runtime.InteropServices.DispId(300016)]
		public bool CheckinRecursive(bool throwException)
		{
			if (!IsCheckedout && !IsNew)
			{
				if (throwException)
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				else
					return false;
			}

			try
			{
				// Same as Checkin, but child collections are written recursively and the database
				// checkin is recursive.
				if (!IsDeleted && !UpdateWithChildCollections(true, throwException))
					return false;

				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}

				Data.Checkin(ObjectType(), Identification().ToString().ToUpper(), true,string.Empty);

				if (IsDeleted)
				{
					if (m_Parent != null)
						m_Parent.Terminate(Identification(), true);
					if (MultipleParentType())
						Root.Cache.ObjectTypeSetTime(ObjectType());
				}
				
				m_Status = EObjectStatus.Normal;
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}
			return !IsCheckedout;
		}

		[System.ComponentModel.Description("Tries to undo checkout member.")]
		[System.Runtime.InteropServices.DispId(300017)]
		public bool UndoCheckout(bool throwException)
		{
			if (!IsCheckedout)
			{
				if (throwException)
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				else
					return false;
			}
			// Undoing a checkout also discards a pending deletion, so the member is first restored
			// to its parent collection.
			if (IsDeleted)
			{
				Undelete();
			}

			try
			{
				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}

				// Non-recursive undo. Refresh then reloads the values the database still holds,
				// discarding local edits.
				Data.UndoCheckout(ObjectType(), Identification().ToString().ToUpper(), false);
				m_Status = EObjectStatus.Normal;
				// maybe somebody has deleted the object in the meantime. ---> m_valid false.
				Refresh(throwException);
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}

			return !IsCheckedout;
		}

		[System.ComponentModel.Description("Tries to undo checkout member including all checked out children.")]
		[System.Runtime.InteropServices.DispId(300018)]
		public bool UndoCheckoutRecursive(bool throwException)
		{
			if (!IsCheckedout)
			{
				if (throwException)
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				else
					return false;
			}
			
			if (IsDeleted)
			{
				Undelete();
			}

			try
			{
				IDWCoreDataObject Data = null;
				if (IsSsoMember())
				{
					Data = Root.SsoData;
				}
				else
				{
					Data = Root.Data;
				}
				if (Data == null)
				{
					if (throwException)
					{
						throw new NotLoggedInException();
					}
					else
						return false;
				}

				// Recursive undo, which also releases checked-out children.
				Data.UndoCheckout(ObjectType(), Identification().ToString().ToUpper(), true);
				m_Status = EObjectStatus.Normal;
				// maybe somebody has deleted the object in the meantime. ---> m_valid false.
				Refresh(throwException);
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}

			return !IsCheckedout;
		}

		[System.ComponentModel.Description("Updates the values/properties of a checked out member. Implemented for long lasting checkouts.")]
		[System.Runtime.InteropServices.DispId(300019)]
		public bool Update(bool throwException)
		{
			IDWCoreDataObject Data = null;
			if (IsSsoMember())
			{
				Data = Root.SsoData;
			}
			else
			{
				Data = Root.Data;
			}
			// The session check comes before both the insert and the update path.
			if (Data == null)
			{
				if (throwException)
				{
					throw new NotLoggedInException();
				}
				else
					return false;
			}

			if (m_new)
			{
				try
				{
					// A blank table supplies the column layout. arr is sized to its column count
					// and filled by UpdateMember in that order.
					DataTable dt = Data.SelectBlanco(ObjectType());
					object[] arr = new object[dt.Columns.Count];
					UpdateMember(dt, ref arr);
					//the object must be arranged in terms of the column arrangement of the dt
					//there can be null values but they must be put in the right place

					for (int i=0;i<arr.Length;i++)
					{
						// Guid.Empty is stored as DBNull, and a column receiving a Guid is retyped
						// to Guid. The retype happens before the row is added, since a
						// DataColumn's type can only change while the table holds no data.
						if (arr[i] is Guid)
						{
							if ((Guid)arr[i] == Guid.Empty)
								arr[i] = DBNull.Value;
							if (dt.Columns[i].DataType != typeof(Guid))
								dt.Columns[i].DataType = typeof(Guid);
						}
						// A bool going into a string column is stored as "1" or "0", so true
						// becomes "1".
						if (arr[i] is bool && dt.Columns[i].DataType == typeof(string))
						{
							arr[i] = ((bool)arr[i])?"1":"0";
						}
					}
					dt.Rows.Add(arr);
					// After a successful insert, the member is no longer new and has no pending
					// changes.
					Data.Insert (ObjectType(), dt);
					
					m_StampTime = DateTime.Now;
					m_new = false;
					m_Changed = false;
					if (MultipleParentType())
						Root.Cache.ObjectTypeSetTime(ObjectType());
					// A true return reloads the member, for example after its name was changed to
					// be unique.
					if (MakeNameUnique ())	 
						Refresh (throwException);
					return true;
				}
				catch(Exception exc)
				{
					// Errors fall through to the final return false when not rethrown.
					HandleDWCoreExceptions(exc,throwException);
				}
			}
			else
			{
				// Existing members can only be updated while checked out.
				if (!IsCheckedout)
				{
					if (throwException)
						throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
					else
						return false;
				}

				try
				{
					//only update members if there are changes
					if (m_Changed)
					{
						// Same blank-table mapping as the insert path, but written by id through
						// Data.Update.
						DataTable dt = Data.SelectBlanco(ObjectType());
						object[] arr = new object[dt.Columns.Count];
						UpdateMember(dt, ref arr); 
						dt.Rows.Add(arr);

						Data.Update (ObjectType(), Identification().ToString().ToUpper(), dt);
						m_StampTime = DateTime.Now;
						//write all properties to the subelemets
						UpdateProperties();
						if (MakeNameUnique ())
							Refresh(throwException);
					}
					else	
					{
						// With no local changes, the database is not touched, but the properties
						// are still pushed to the subelements.
						UpdateProperties();
					}

					return true;
				}
				catch(Exception exc)
				{
					HandleDWCoreExceptions(exc,throwException);
				}
			}
			return false;
		}

		[System.ComponentModel.Description("Deletes the member from the Collection and moves it to the trashcan.")]
		[System.Runtime.InteropServices.DispId(300020)]
		public bool Delete(bool throwException)
		{
			// Deleting requires a checkout, and a second delete is refused below.
			if (!IsCheckedout)
			{
				if (throwException)
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				else
					return false;
			}

			if (IsDeleted )
			{
				if (throwException)
					throw new MemberAlreadyDeletedException(ObjectType(), Identification());
				return false;
			}

			try
			{
				// A member that was never inserted is only removed from its parent and detached
				// from Root and parent. Execution then reaches the final return false.
				if (m_new)
				{
					if (m_Parent != null)
						m_Parent.Terminate(Identification(), false);
					m_Root = null;
					m_Parent = null;
				}
				else
				{
					if (AllowDelete())
					{
						IDWCoreDataObject Data = null;
						if (IsSsoMember())
						{
							Data = Root.SsoData;
						}
						else
						{
							Data = Root.Data;
						}
						if (Data == null)
						{
							if (throwException)
							{
								throw new NotLoggedInException();
							}
							else
								return false;
						}
						// The false flag makes this a non-recursive delete. DeleteRecursive passes
						// true so checked-out children are marked deleted too.
						Data.Delete(ObjectType(), Identification().ToString().ToUpper(),false);

						//terminate only in not multiple parent types
						bool terminate = true;
						// With no parent, terminate stays true. If Terminate returns false, the
						// status is left unchanged and the method returns false, even though the
						// database delete was already issued.
						if (m_Parent != null)
							terminate = m_Parent.Terminate(Identification(),false);
						if (terminate)
						{
							// Deleted still counts as checked out, so the deletion stays pending
							// and Checkin or UndoCheckout can still be called.
							m_Status = EObjectStatus.Deleted;
							if (MultipleParentType())
								Root.Cache.ObjectTypeSetTime(ObjectType());
							return true;
						}
					}
				}
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}
			return false;
		}
		
		[System.ComponentModel.Description("Deletes the member from the Collection and moves it to the trashcan. Additional mark all checked out children also as deleted.")]
		[System.Runtime.InteropServices.DispId(300021)]
		public bool DeleteRecursive(bool throwException)
		{
			if (!IsCheckedout)
			{
				if (throwException)
					throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
				else
					return false;
			}
			
			if (IsDeleted )
			{
				if (throwException)
					throw new MemberAlreadyDeletedException(ObjectType(), Identification());
				return false;
			}

			try
			{
				if (m_new)
				{
					if (m_Parent != null)
						m_Parent.Terminate(Identification(), false);
					m_Root = null;
					m_Parent = null;
				}
				else
				{
					if (AllowDelete())
					{
						IDWCoreDataObject Data = null;
						if (IsSsoMember())
						{
							Data = Root.SsoData;
						}
						else
						{
							Data = Root.Data;
						}
						if (Data == null)
						{
							if (throwException)
							{
								throw new NotLoggedInException();
							}
							else
								return false;
						}
						// Recursive variant of the delete above, with the same handling of new
						// members and of the parent's answer.
						Data.Delete(ObjectType(), Identification().ToString().ToUpper(),true);
						//terminate only in not multiple parent types
						bool terminate = true;
						if (m_Parent != null)
							terminate = m_Parent.Terminate(Identification(),false);
						if (terminate)
						{
							m_Status = EObjectStatus.Deleted;
							if (MultipleParentType())
								Root.Cache.ObjectTypeSetTime(ObjectType());
							return true;
						}
					}
				}
			}
			catch(Exception exc)
			{
				HandleDWCoreExceptions(exc,throwException);
				return false;
			}
			return false;
		}
		
		[System.ComponentModel.Description("Undeletes the member from the trashcan and moves it to the Collection.")]
		[System.Runtime.InteropServices.DispId(300022)]
		public bool Undelete()
		{
			//this method is implemented
			//if the object is 
			// - deleted
			// - checkedout
			// - the parent accepts the member
			try
			{
				// A Deleted status already satisfies IsCheckedout, so this condition amounts to
				// the member being deleted.
				if (IsDeleted && IsCheckedout)
				{
					// The parent must accept the member back. If it refuses, the status stays
					// Deleted and the method returns false.
					if (!m_Parent.Undelete(Identification()))
						return false;
					m_Status = EObjectStatus.Checkedout;
					if (MultipleParentType())
						Root.Cache.ObjectTypeSetTime(ObjectType());
					return true;
				}
				else 
					return false;
			}
			catch(Exception exc)
			{
				// Failures are always thrown, wrapped in COMTreeException, because this method has
				// no throwException argument.
				throw new COMTreeException (exc);
			}
		}
		#endregion
	}
}
