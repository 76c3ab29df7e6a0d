namespace FendeZo
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;
	using AlnoLix.Tools;
	using AlnoLix.Tools.Log;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerLibrary;
	using System.ComponentModel; 
    using System.Runtime.InteropServices;

	#region Collections
    /// <summary>
    /// This object collects SsoRolePermission objects.
    /// </summary>
    [
    Guid("6c18c749-8340-4a77-8e06-ce643b19856a"),
    ClassInterface(ClassInterfaceType.AutoDual),
    Description("The collection object for data type SsoRolePermission"),
    ComVisible(true),
    ]
	public class SsoRolePermissions : DataCollectionBase
	{
		#region Constructors & Destructor
		protected internal SsoRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Private methods

		internal SsoRolePermissionsEnumerator GetStrongEnumerator()
		{
			// Every typed enumeration, including the index and name lookups, first passes the
			// timestamp check and the access hook.
			CheckTimeStamp();
			OnAccess();
			return new SsoRolePermissionsEnumerator( m_Collection.Values.GetEnumerator() );
		}

		#endregion

		#region Public methods
		/// <summary>
		///     Returns a SsoRolePermission object by key. the function returns an exception if the key does not exist.
		/// </summary>
		/// <returns>
		///     a SsoRolePermission object
		/// </returns>
		[DispId(50000),
         Description("Returns a SsoRolePermission object by key. the function returns an exception if the key does not exist.")]
		public SsoRolePermission ItemByGuid(string key)
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();
                // A malformed or null key fails in the Guid constructor. That error, like the
                // not-found one, reaches COM callers wrapped in COMTreeException.
                object result = m_Collection[new Guid(key)];				
				if (result == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (SsoRolePermission) result;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		internal SsoRolePermission ItemByGuid(System.Guid key)
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();
                object result = m_Collection[key];				
				if (result == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (SsoRolePermission) result;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		///     Returns a SsoRolePermission object by numeric index. The function returns null if no SsoRolePermission object with the given index was found.
		/// </summary>
		/// <returns>
		///     a SsoRolePermission object.
		/// </returns>
        [DispId(50001), Description("Returns a SsoRolePermission object by numeric index. The function returns null if no SsoRolePermission object with the given index was found.")]
		public SsoRolePermission Item(int Index)
		{
			try
			{
				// Counting starts at -1, so the first element visited is index 0; Index 2 returns
				// the third element. Order is the enumeration order of the stored values. A
				// negative or too-large index returns null instead of throwing. Each call walks
				// from the start, so reading all n items by index costs n*(n+1)/2 steps; for n = 4
				// that is 10.
				int counter = -1;
				SsoRolePermission member = null;

				SsoRolePermissionsEnumerator enumerator = GetStrongEnumerator();
				while (enumerator.MoveNext())
				{
					counter++;
					member = enumerator.Current;
					if (counter == Index)
					{
						return member;
					}
				}

				return null;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}			
		}
		
		/// <summary>
		///     Returns the deleted SsoRolePermissions which were moved to the trashcan. A checkin empties the trashcan.
		/// </summary>
		/// <returns>
		///     a new SsoRolePermissions collection containing the deleted items.
		/// </returns>
        [DispId(50005), Description("Returns the deleted SsoRolePermissions which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoRolePermissions Trashcan()
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();

				// The trash view has no parent and is read-only, so it gets the root set directly.
				// A new view is built on every call.
				SsoRolePermissions newColl = new SsoRolePermissions(null, true);
				newColl.m_isTrash = true;
				newColl.SetRoot(Root);

				//the current trashcan
				SsoRolePermission member;
				foreach (DictionaryEntry entry in this.m_trashcan)
				{
					member = (SsoRolePermission)entry.Value;
					// Null entries in the trashcan are skipped rather than copied.
					if(member != null)
					{
						newColl.m_Collection.Add(member.Identification(), member);
					}
				}

				//if this collection is empty, try to get the old trashcan through a refresh
				if(newColl.Count == 0)
				{
					// When no in-memory deletions exist, the trash is reloaded from the store and
					// each loaded object is copied back into this collection's trashcan, so later
					// calls are served from memory without another refresh. A failure here is only
					// logged, and the call then returns null as if nothing were deleted.
					try
					{
						newColl.Refresh(true);
						foreach(DataObjectBase obj in newColl)
						{
							this.m_trashcan[obj.Identification()] = obj;
						}
					}
					catch(Exception e)
					{
						AlnoLix.Tools.Log.LOG.WriteError(e);
					}
				}

				// Callers get null, never an empty collection, when there is nothing in the trash.
				return (newColl.Count > 0)? newColl : null;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		#endregion

		#region Override methods

		[ComVisible(false)]
		public override string ObjectType() 
		{
			return "SsoRolePermission";
		}
		
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}
		#endregion
	
		#region Internal helper classes
		/// <summary>
		/// Typed wrapper over the value enumerator; the only thing it adds is the cast in Current.
		/// </summary>
		internal class SsoRolePermissionsEnumerator
		{
			private IEnumerator baseEnumerator;
			
			public SsoRolePermissionsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public SsoRolePermission Current
			{
				[DebuggerStepThrough]
				get 
				{
					Object c = baseEnumerator.Current;
					// A stored value of another type makes Current throw InvalidCastException.
					return (SsoRolePermission)c;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
		internal DataObjectBase Parent
		{
			get { return m_Parent; }
		}

		// creates the member with the data from the row
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			SsoRolePermission member = Root.Factory.CreateSsoRolePermission(id, this, IsReadOnly);
			if(member != null)
			{
				// A member that is already valid and checked out keeps its current state. The row
				// is applied only otherwise, so pending local edits are not overwritten by
				// reloaded data.
				if(!member.IsValid || !member.IsCheckedout)
				{
					member.Refresh(dr);
				}
			}
			// Failures here are swallowed. A missing or null StampStatus value, or a null member
			// from the factory, leaves the member without InitStatus and PostInitialize, and the
			// method still returns it, possibly null.
			try
			{
				EObjectStatus e;
				e = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);

                member.InitStatus(e, false);  
                member.PostInitialize();
                
			}
			catch(Exception)
			{
				//Ignore
			}

			return member;
		}
		#region Methods

		/// <summary>
		///     Create a new SsoRolePermission object and add it to the collection
		/// </summary>
		/// <returns>
		///	    the new created object
		/// </returns>
		[DispId(50010), Description("Create a new SsoRolePermission object and add it to the collection")]
		public SsoRolePermission Add()
		{
			try 
			{
				OnAccess();
				SsoRolePermission member = null;
			
				if(!IsReadOnly)
				{
					System.Guid id = Guid.NewGuid();
					member = Root.Factory.CreateSsoRolePermission(id, this,  IsReadOnly);
					if(member != null) 
					{
                        // Status is set first, then the parent link and PostInitialize. The member
                        // joins the collection last, so it is only added once fully set up.
                        member.InitStatus(EObjectStatus.Inserted, true);
						// Exact type comparison: a parent of a derived type sets neither link, and
						// neither does any other parent type. A null parent throws here, and the
						// caller sees it as a COMTreeException.
						if (m_Parent.GetType() == typeof(SsoPermission))
						{
							member.SsoPermission = (SsoPermission)m_Parent;
						}
						if (m_Parent.GetType() == typeof(SsoRole))
						{
							member.SsoRole = (SsoRole)m_Parent;
						}
                        member.PostInitialize();
						AddMemberToCollection(member);
					}
				}
				else
				{
					throw new CollectionIsReadOnlyException(ObjectType());
				}
				// Null is returned, with nothing added, when the factory yields no object.
				return member;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		#endregion
	}
	#endregion

	#region History
    /// <summary>
    /// SsoRolePermissionHistory
    /// </summary>
    [
    Guid("44198e13-58ce-4e8a-83d8-715b316edfef"),
    ClassInterface(ClassInterfaceType.AutoDual),
    ComVisible(true),
    Description("SsoRolePermissionHistory containing an old version of SsoRolePermission ")
    ]
    public class SsoRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDPerm;
        private Guid m_IDRole;


        internal SsoRolePermissionHistory(Root root, DataObjectBase Parent)
            : base(root, Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDPerm = DWConvertion.ToGuid(dr["IDPerm"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
        }

        #region Additional methods
        /// <summary>
        /// Returns the id of the object.
        /// </summary>
        [DispId(100), Description("ID of the object")]
        public string ID
        {
            get
            {
                try
                {
                    // Values load on the first read of any of the three properties. Until then the
                    // fields hold Guid.Empty.
                    if (!Loaded)
                    {
                        GetMembers();
                    }
                    return m_ID.ToString();
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        ///     Returns the idperm of the history data object.
        /// </summary>
        /// <returns>
        ///	    the idperm
        /// </returns>
        [DispId(110), Description("Referenced ID of the permission")]
        public string IDPerm
        {
            get
            {
                try
                {
                    if (!Loaded)
                    {
                        GetMembers();
                    }
                    return m_IDPerm.ToString();
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        ///     Returns the idrole of the history data object.
        /// </summary>
        /// <returns>
        ///	    the idrole
        /// </returns>
        [DispId(120), Description("Referenced ID of the role")]
        public string IDRole
        {
            get
            {
                try
                {
                    if (!Loaded)
                    {
                        GetMembers();
                    }
                    return m_IDRole.ToString();
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        #endregion
    }
    #endregion

	#region Collections
    /// <summary>
    /// This object collects SsoPropertyDataType objects.
    /// </summary>
    [
    Guid("1b09e681-bb17-4f2d-a92d-96174fe71998"),
    ClassInterface(ClassInterfaceType.AutoDual),
    ComVisible(true),
    Description("The collection object for data type SsoPropertyDataType")
    ]
	public class SsoPropertyDataTypes : DataCollectionBase
	{
		#region Constructors & Destructor
		protected internal SsoPropertyDataTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Private methods

		internal SsoPropertyDataTypesEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoPropertyDataTypesEnumerator( m_Collection.Values.GetEnumerator() );
		}

		#endregion

		#region Public methods
		/// <summary>
		///     Returns a SsoPropertyDataType object by key. the function returns an exception if the key does not exist.
		/// </summary>
		/// <returns>
		///     a SsoPropertyDataType object
		/// </returns>
		[DispId(50000), 
         Description("Returns a SsoPropertyDataType object by key. the function returns an exception if the key does not exist.")]	
		public SsoPropertyDataType ItemByGuid(string key)
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();
                // A malformed or null key fails in the Guid constructor and, like a missing key,
                // is reported as COMTreeException.
                object result = m_Collection[new Guid(key)];				
				if (result == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (SsoPropertyDataType) result;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		internal SsoPropertyDataType ItemByGuid(System.Guid key)
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();
                object result = m_Collection[key];				
				if (result == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (SsoPropertyDataType) result;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		///     Returns a SsoPropertyDataType object by numeric index. The function returns null if no SsoPropertyDataType object with the given index was found.
		/// </summary>
		/// <returns>
		///     a SsoPropertyDataType object.
		/// </returns>
		[DispId(50001), 
         Description("Returns a SsoPropertyDataType object by numeric index. The function returns null if no SsoPropertyDataType object with the given index was found.")]	
		public SsoPropertyDataType Item(int Index)
		{
			try
			{
				// Counting starts at -1, so Index 0 is the first element visited. An out-of-range
				// or negative index returns null, and each call walks from the start.
				int counter = -1;
				SsoPropertyDataType member = null;

				SsoPropertyDataTypesEnumerator enumerator = GetStrongEnumerator();
				while (enumerator.MoveNext())
				{
					counter++;
					member = enumerator.Current;
					if (counter == Index)
					{
						return member;
					}
				}

				return null;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}			
		}
		
		/// <summary>
		///     Returns a SsoPropertyDataType by name. Returns an exception if no SsoPropertyDataType object with name memberName was found.
		/// </summary>
		/// <returns>
		///     a SsoPropertyDataType object.
		/// </returns>
		[DispId(50002), 
         Description("Returns a SsoPropertyDataType by name. Returns an exception if no " +
		                           "SsoPropertyDataType object with name memberName was found.")]	
		public SsoPropertyDataType ItemByName(string memberName)
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();
				SsoPropertyDataType result = Name(memberName);
				if (result == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return result;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		///     Tests if the member with the name is contained in this collection.
		/// </summary>
		/// <returns>
		///     true if the member is contained
		/// </returns>
		[DispId(50003), 
         Description("Tests if the member with the name is contained in this collection.")]	
		public Boolean ContainsName(string name)
		{
			// Unlike the other lookups, errors from the timestamp check reach the caller here
			// without the COMTreeException wrapper.
			return (Name(name) != null);
		}

		// coding helper
		private SsoPropertyDataType Name(string membername)
		{
			// A null name is never found, so ContainsName(null) returns false rather than raising
			// an error.
			if (membername == null)
			{
				return null;
			}
			
			SsoPropertyDataType result = null;
			SsoPropertyDataTypesEnumerator enumerator = GetStrongEnumerator();
			while (enumerator.MoveNext())
			{
				result = enumerator.Current;
				// Names are matched ignoring case, by comparing upper-cased forms under the
				// current culture. The first match in enumeration order wins, and members with a
				// null Name never match.
				if (result != null && result.Name != null && result.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return result;
				}
			}

			return null;
		}
		
		/// <summary>
		///     Returns the deleted SsoPropertyDataTypes which were moved to the trashcan. A checkin empties the trashcan.
		/// </summary>
		/// <returns>
		///     a new SsoPropertyDataTypes collection containing the deleted items.
		/// </returns>
		[DispId(50005), 
         Description("Returns the deleted SsoPropertyDataTypes which were moved to the trashcan. A checkin empties the trashcan.")]	
		public SsoPropertyDataTypes Trashcan()
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();

				SsoPropertyDataTypes newColl = new SsoPropertyDataTypes(null, true);
				newColl.m_isTrash = true;
				newColl.SetRoot(Root);

				//the current trashcan
				SsoPropertyDataType member;
				foreach (DictionaryEntry entry in m_trashcan)
				{
					member = (SsoPropertyDataType)entry.Value;
					if(member != null)
					{
						newColl.m_Collection.Add(member.Identification(), member);
					}
				}

				//if this collection is empty, try to get the old trashcan through a refresh
				if(newColl.Count == 0)
				{
					// When no in-memory deletions exist, the trash is reloaded and copied back
					// into this collection's trashcan, so later calls need no refresh. A failure
					// is only logged and the call returns null.
					try
					{
						newColl.Refresh(true);
						foreach(DataObjectBase obj in newColl)
						{
							m_trashcan[obj.Identification()] = obj;
						}
					}
					catch(Exception ex)
					{
						AlnoLix.Tools.Log.LOG.WriteError(ex);
					}
				}

				return (newColl.Count > 0)? newColl : null;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		#endregion

	    #region Override methods

		[ComVisible(false)]
		public override string ObjectType() 
		{
			return "SsoPropertyDataType";
		}
		
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Property data types report checkout as disabled, while role permissions report it as
		/// enabled.
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return false;
		}   
	    #endregion      	
	
		#region Internal helper classes
		internal class SsoPropertyDataTypesEnumerator
		{
			private IEnumerator baseEnumerator;
			
			public SsoPropertyDataTypesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public SsoPropertyDataType Current
			{
				[DebuggerStepThrough]
				get 
				{
					Object c = baseEnumerator.Current;
					return (SsoPropertyDataType)c;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

		// creates the member with the data from the row
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			SsoPropertyDataType member = Root.Factory.CreateSsoPropertyDataType(id, this, IsReadOnly);
			if(member != null)
			{
				if(!member.IsValid || !member.IsCheckedout)
				{
					member.Refresh(dr);
				}
			}
			try
			{
				EObjectStatus e;
				// Members loaded from rows always start as Unchanged here. Role permissions
				// instead take their status from the StampStatus column.
				e = EObjectStatus.Normal;

                member.InitStatus(e, false);  
                member.PostInitialize();
                
			}
			catch(Exception)
			{
				//Ignore
			}

			return member;
		}
		#region Methods

		/// <summary>
		///     Create a new SsoPropertyDataType object and add it to the collection
		/// </summary>
		/// <returns>
		///	    the new created object
		/// </returns>
		[DispId(50010), Description("Create a new SsoPropertyDataType object and add it to the collection")]
		public SsoPropertyDataType Add()
		{
			try 
			{
				OnAccess();
				SsoPropertyDataType member = null;
			
				if(!IsReadOnly)
				{
					System.Guid id = Guid.NewGuid();
					member = Root.Factory.CreateSsoPropertyDataType(id, this,  IsReadOnly);
					if(member != null) 
					{
                        member.InitStatus(EObjectStatus.Inserted, true);
                        member.PostInitialize();
						AddMemberToCollection(member);
					}
				}
				else
				{
					throw new CollectionIsReadOnlyException(ObjectType());
				}
				return member;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		#endregion
	}
	#endregion
	#region Single object class 
    /// <summary>
    /// This object contains the single type SsoManualUserRole data.
    /// </summary>
    [
    Guid("9259a7ee-de8d-44ab-b9fa-06962818aa5a"),
    ClassInterface(ClassInterfaceType.AutoDual),
    ComVisible(true),
    Description("Map of SSO role to authentication objects")    
    ]
	public class SsoManualUserRole : DataObjectBase
	{
        #region Member Constants
        /// <summary>
        /// ObjectType and ObjectName both return this constant, so the two always agree even though
        /// it differs from the class name.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
        internal const bool OBJECTGROUP_SSO = true;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_IDROLE = "IDRole";
        #endregion

		// the data members
        private Guid m_ID;
        private Guid m_IDCombAuthObj;
        private Guid m_IDRole;

        #region Constructors and destructors
        protected internal SsoManualUserRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region class members

        // implementation
        // type system
        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }


        internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

        internal override bool IsSsoMember()
        {
            return true;
        }

		internal override bool MultipleParentType()
		{
			return true;
		}

		[ComVisible(false)]
		public override string IdentificationName()
		{
			return String.Empty;
		}

		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty.ToString())
            {
            }
			
        }

		protected override bool MakeNameUnique()
		{
			return false;
		}

		// clear the object members
        protected internal override void Clear()
        {
            // This method resets only the two references to Guid.Empty. m_ID is not touched here.
            base.Clear();
            m_IDCombAuthObj = System.Guid.Empty;
            m_IDRole = System.Guid.Empty;
        }

        // refresh the complete member with a new datarow
        // use only the columns you need!
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        // update the datarow from the member
        // update all columns for a new object
        // use dt.columns.IndexOf(MEMBER_Name) for right indices
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded first, so the row is never written from fields that were
            // not yet read.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }

            // Each column is located by name. A column missing from the table gives index -1, and
            // the write then throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }

		/// <summary>
		/// Only a valid object that is checked out or new is written. In every other case nothing
		/// is saved and true is still returned.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// update parent
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{	
					// A failed update stops here and returns false. Whether it throws instead
					// depends on throwException.
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#region Lazyload
		// refreshes all lazy objects
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
            }
        }

        #endregion
        #endregion

        #region Instance methods
		#region Member properties
        #region Read-only identification

        /// <summary>
		///     Returns the ID of the data object.			
		/// </summary>
        [DispId(50000), Description("read-only ID of the data object")]
		public string ID
		{
			get 
			{
				// Reads the field directly, with no access hook or load, in the default lowercase
				// hyphenated GUID format.
				return m_ID.ToString();
			}
		}
		#endregion
		/// <summary>
		///     Returns the parent object.
		/// </summary>
        [DispId(50001), Description("Returns the parent object.")]
		public SsoManualUserRoles Parent
		{
			get 
			{ 
				OnAccess();
                // A parent of any other collection type makes this cast throw, and that error is
                // not wrapped in COMTreeException.
                return (SsoManualUserRoles) m_Parent;
			}
		}

		/// <summary>
		///     return the SsoManualUserRoleHistories collection
		/// </summary>
		/// <returns>
		///	    the SsoManualUserRoleHistories collection containing all old versions of the object
		/// </returns>
        [DispId(50002), Description("return the SsoManualUserRoleHistories collection")]
		public SsoManualUserRoleHistories History
		{
			get
			{
				try
				{
					// A new history collection is built and initialised on every read.
					SsoManualUserRoleHistories histories = new SsoManualUserRoleHistories(Root);
					histories.Init(this);
					return histories;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
        /// <summary>
        ///     Returns the idcombauthobj of the data object.
        /// </summary>
        /// <returns>
        ///	    the idcombauthobj
        /// </returns>
        ///    idcombauthobj
        ///	    the new idcombauthobj
        /// <exception cref="LockingException">
        ///     thrown when object is locked
        /// </exception>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">
        ///     thrown when CosSsoAuthenticationObject not exists or does not belong to root
        /// </exception>
        /// <exception cref="InconsistentMemberPropertyException">
        ///    thrown when CosSsoAuthenticationObject does not belong to same root
        /// </exception>
        [DispId(110), Description("Referenced ID of the authentication objects")]
        public SsoManualUser SsoManualUser
        {
            get
            {
                try
                {
                    // Every read runs a new filtered query on a fresh collection, so nothing is
                    // cached between reads. An unset reference throws EmptyMemberPropertyException
                    // rather than returning null.
                    if(m_IDCombAuthObj != Guid.Empty)
                    {
                        SsoManualUsers col = Root.Factory.CreateSsoManualUsers(null, IsReadOnly);
                        // The filter compares against the upper-case string form of the GUID.
                        col.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                        return col.ItemByGuid(m_IDCombAuthObj);
                    }
                    else 
                    {
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualUser");
                    }
                    
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        
            set
            {
                try
                {
                    // When CanChange returns false, the assignment is skipped without error and
                    // the object is not marked changed.
                    if(CanChange(true))
                    {
                        if (value != null)
                        {   
                            // Only objects from the same root may be referenced. A null or
                            // foreign-root value throws before SetChanged and leaves the stored ID
                            // unchanged.
                            if(Root == value.Root)
                            {
                                m_IDCombAuthObj = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                    ObjectType(), Root.CosID, value.Root.CosID); 
                            }
                        }
                        else
                        {
                            throw new DWCoreEmptyArgumentException("SsoManualUser");
                        }
                        SetChanged();
                    }
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
    }

        /// <summary>
        ///     Returns the idrole of the data object.
        /// </summary>
        /// <returns>
        ///	    the idrole
        /// </returns>
        ///    idrole
        ///	    the new idrole
        /// <exception cref="LockingException">
        ///     thrown when object is locked
        /// </exception>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">
        ///     thrown when CosSsoRole not exists or does not belong to root
        /// </exception>
        /// <exception cref="InconsistentMemberPropertyException">
        ///    thrown when CosSsoRole does not belong to same root
        /// </exception>
        [DispId(120), Description("Referenced ID of the role")]
        public SsoRole SsoRole
    {
        get
        {
            try
            {
                // As with SsoManualUser, each read queries a fresh filtered collection, and an
                // unset role throws instead of returning null.
                if(m_IDRole != Guid.Empty)
                {
                    SsoRoles col = Root.Factory.CreateSsoRoles(null, IsReadOnly);
                    col.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return col.ItemByGuid(m_IDRole);
                }
                else 
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
                }
                    
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }
        
        set
        {
            try
            {
                // Same rules as the SsoManualUser setter: a skipped change is silent, and a null
                // or foreign-root value throws without altering m_IDRole.
                if(CanChange(true))
                {
                    if (value != null)
                    {   
                        if(Root == value.Root)
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root.CosID, value.Root.CosID); 
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("SsoRole");
                    }
                    SetChanged();
                }
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }
    }

		#endregion
        #endregion
    }
	#endregion
}
