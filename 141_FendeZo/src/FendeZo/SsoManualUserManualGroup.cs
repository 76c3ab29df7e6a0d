/*
 * Defines COM-visible data-layer types: a link object that ties one manual user Guid to one manual
 * group Guid, two Guid-keyed collections of SsoCustomUser and PermissionType members, an empty
 * internal class, and two read-only history records. Data objects are filled from a DataRow in
 * RefreshMember and written back by UpdateMember into an object array at each column's index.
 * Collections build members from rows through Root.Factory in CreateMember. They look members up
 * by Guid, by position or by case-insensitive name, and most public members rethrow failures as
 * COMTreeException. Reference getters turn a stored Guid into an object by initializing a fresh
 * collection with a where-clause, and setters accept only objects from the same Root. History
 * records call GetMembers on first access before returning any field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
    /// <summary>
    /// Link row between one manual user and one manual group; m_ID identifies the link itself, and
    /// the two other Guids are the references it stores.
    /// </summary>
    [Description("Map of manual user to manual group")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [Guid("84041388-8726-4ed4-ab89-c9c5c79e7506")]
    [ComVisible(true)]
    public class SsoManualUserManualGroup : DataObjectBase
    {
        #region members

        // constants
        internal const string OBJECT_TYPE = "SsoManualUserManualGroup";
        /// <summary>
        /// Returned by IsSsoMember, so the base class treats this type as part of the SSO object
        /// group.
        /// </summary>
        internal const Boolean OBJECTGROUP_SSO = true;

        // identification
         internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Set by Identification(Guid) or RefreshMember; Guid.Empty until one of them runs.
        /// </summary>
        private Guid m_ID;

        // members
        internal const string MEMBER_IDMANUALUSER = "IDManualUser";
        /// <summary>
        /// Guid of the referenced manual user; Guid.Empty means no reference, and the SsoManualUser
        /// getter then throws EmptyMemberPropertyException.
        /// </summary>
        private Guid m_IDManualUser;

        internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
        /// <summary>
        /// Guid of the referenced manual group; Guid.Empty makes the SsoManualGroup getter throw,
        /// just as for the user reference.
        /// </summary>
        private Guid m_IDManualGroup;


        #endregion

        #region constructors
        /// <summary>
        /// Only forwards the owning collection and read-only flag to the base; both references stay
        /// Guid.Empty until RefreshMember or the setters fill them.
        /// </summary>
        protected internal SsoManualUserManualGroup(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region methods

        [ComVisible(false)]
        public override Guid Identification()
        {
            // Raw Guid form of the identity; the ID property returns the same value as a string.
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            // Column name RefreshMember and UpdateMember use for the identity, so it must match
            // the table's key column.
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            // Reports the constant above rather than a per-instance value, so every link object
            // answers the same.
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            // True for every instance, as in both collection classes below.
            return true;
        }
        /// <summary>
        // returns the unique name of the object
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName()
        {
            // The link has no name field, so the unique name is always the empty string.
            string retValue = String.Empty;
			
            return retValue;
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

        #endregion

        #region internal methods

        protected override void RefreshCollections()
        {
            // Compares the string form of the identity with the empty Guid's string; with or
            // without the early return nothing further runs, since this type has no child
            // collections to reload.
            if (ID == Guid.Empty.ToString())
                return;

        }

        protected override bool MakeNameUnique()
        {
            // Returns false without changing anything, as the link carries no name to adjust.
            return false;
        }

        protected internal override void Clear()
        {
            // Base state is cleared first, then both references go back to Guid.Empty; m_ID is not
            // touched here.
            base.Clear();
            m_IDManualUser = Guid.Empty;
            m_IDManualGroup = Guid.Empty;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Each cell is converted to text before DWConvertion.ToGuid parses it; the column
            // names come from the MEMBER_ constants and must exist in the row.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDManualUser = DWConvertion.ToGuid(dr[MEMBER_IDMANUALUSER].ToString());
            m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before copying so the row gets full values; each field
            // goes to the array slot of its column, and a missing column makes IndexOf return -1,
            // so the write throws.
            if (!LazyLoaded()) LoadLazyProperties(true);

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMANUALUSER)] = m_IDManualUser;
            arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // The type has no lazily loaded members, so a valid object has nothing to load.
            if (IsValid)
            {
            }
        }

        internal override Boolean UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Persists only when the object is valid and either new or checked out; otherwise it
            // returns true without writing, and a false from Update is passed straight back.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            
            return true;
        }

        #endregion

        #region properties
        [Description("read-only ID of the data object")]
        [DispId(50000)]
        public string ID
        {
            get
            {
                // String form of m_ID; before any identity is set this is the all-zero Guid text.
                return m_ID.ToString();
            }
        }

        /// <summary>
        // return the SsoManualUserManualGroups collection
        /// </summary>
        [Description("Returns the parent object.")]
        [DispId(50001)]
        public new SsoManualUserManualGroups Parent
        {
            get
            {
                // OnAccess runs before the parent is handed out; m_Parent is cast to the concrete
                // collection type, which assumes the parent is one.
                OnAccess();
                return (SsoManualUserManualGroups)m_Parent;
            }
        }
        /// <summary>
        // return the SsoManualUserManualGroupHistories collection
        /// </summary>
        [Description("return the SsoManualUserManualGroupHistories collection")]
        [DispId(50002)]
        public SsoManualUserManualGroupHistories History
        {
            get
            {
                try
                {
                    // A new history collection is built and initialized for this object on every
                    // get, so nothing is cached between calls.
                    SsoManualUserManualGroupHistories retVal = new SsoManualUserManualGroupHistories(Root);
                    retVal.Init(this);
                    return retVal;
                }
                catch (Exception ex)
                {
                    // Any failure, including in Init, is rethrown as COMTreeException.
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        // return the Reference
        /// </summary>
        [Description("Referenced ID of the manual user")]
        [DispId(110)]
        public SsoManualUser SsoManualUser
        {
            get
            {
                try
                {
                    // An unset reference throws EmptyMemberPropertyException, which the catch
                    // below then wraps in COMTreeException like any other error.
                    if (m_IDManualUser != Guid.Empty)
                    {
                        // A parentless collection with the same read-only flag is filtered to the
                        // one row whose ID equals the upper-cased Guid text, so a Guid written as
                        // lowercase a1b2... becomes ID='A1B2...'; ItemByGuid then picks that
                        // member out.
                        SsoManualUsers obj = Root.Factory.CreateSsoManualUsers(null, IsReadOnly);
                        obj.Init(WC_PREFIX + "ID='" + m_IDManualUser.ToString().ToUpper() + "'");
                        return obj.ItemByGuid(m_IDManualUser);
                    }
                    else
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualUser");
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // When CanChange(true) is false the assignment is skipped without error; null
                    // throws DWCoreEmptyArgumentException, and an object from another Root throws
                    // InconsistentMemberPropertyException naming both CosIDs.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (Root == value.Root)
                                m_IDManualUser = value.Identification();
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
                        }
                        else
                            throw new DWCoreEmptyArgumentException("SsoManualUser");
                        // Reached only after the Guid was stored, so a rejected value never marks
                        // the object as changed.
                        SetChanged();
                    }
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        // return the Reference
        /// </summary>
        [Description("Referenced ID of the manual group")]
        [DispId(120)]
        public SsoManualGroup SsoManualGroup
        {
            get
            {
                try
                {
                    // Same path as the user reference: an empty Guid throws, otherwise a filtered
                    // SsoManualGroups collection resolves the Guid.
                    if (m_IDManualGroup != Guid.Empty)
                    {
                        // Loads only the group whose ID matches the upper-cased Guid text, then
                        // looks it up by Guid in that fresh collection.
                        SsoManualGroups obj = Root.Factory.CreateSsoManualGroups(null, IsReadOnly);
                        obj.Init(WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
                        return obj.ItemByGuid(m_IDManualGroup);
                    }
                    else
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // Same rules as the user setter: null and a foreign Root are rejected, and all
                    // errors are rethrown as COMTreeException.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (Root == value.Root)
                                m_IDManualGroup = value.Identification();
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
                        }
                        else
                            throw new DWCoreEmptyArgumentException("SsoManualGroup");
                        // Marks the object changed only once the new group Guid is in place.
                        SetChanged();
                    }
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }


        #endregion
    }

	/// <summary>
	/// Collection of SsoCustomUser members held in m_Collection under their Guid; checkout is
	/// enabled and members read their status from the row.
	/// </summary>
	[Description("The collection object for data type SsoCustomUser")]
	[Guid("7996d3a7-484d-4a31-8727-33482b7e5bcf")]
	[ComVisible(true)]
	[ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
	public class SsoCustomUsers : DataCollectionBase
	{
		#region constructors

		protected internal SsoCustomUsers(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion

		#region collection functions

		/// <summary>
		/// CheckTimeStamp and OnAccess run before enumeration starts, and the wrapper casts each
		/// value to SsoCustomUser.
		/// </summary>
		internal SsoCustomUsersEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomUsersEnumerator(m_Collection.Values.GetEnumerator());
		}

		/// <summary>
		// returns the object with the given identification. Returns an exception if the key does not exist
		/// </summary>
		[Description("Returns a SsoCustomUser object by key. the function returns an exception if the key does not exist.")]
		[DispId(50000)]
		public SsoCustomUser ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// A malformed key string makes the Guid constructor throw, and a missing entry is
				// caught by the null check; both end as COMTreeException.
				object obj = m_Collection[new Guid(key)];
				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (SsoCustomUser)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		/// <summary>
		/// Same lookup without parsing, used by reference getters that already hold a Guid.
		/// </summary>
		internal SsoCustomUser ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object obj = m_Collection[key];
				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (SsoCustomUser)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		// returns the object with the given Index. returns null if no object was found
		/// </summary>
		[Description("Returns a SsoCustomUser object by numeric index. The function returns null if no SsoCustomUser object with the given index was found.")]
		[DispId(50001)]
		public SsoCustomUser Item(int Index)
		{
			try
			{
				// The counter starts at -1 so the first member enumerated matches Index 0; with 5
				// members, Index 4 returns the fifth and Index 5 or -1 returns null. Order follows
				// m_Collection.Values.
				int i = -1;
				SsoCustomUser obj = null;
				SsoCustomUsersEnumerator enumerator = GetStrongEnumerator();
				while (enumerator.MoveNext())
				{
					i += 1;
					obj = enumerator.Current;
					if (i == Index)
						return obj;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		// returns the object with the given Name. Returns an exception if member does not exist
		/// </summary>
		[Description("Returns a SsoCustomUser by name. Returns an exception if no SsoCustomUser object with name memberName was found.")]
		[DispId(50002)]
		public SsoCustomUser ItemByName(String memberName)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// Name matches case-insensitively; a null result becomes
				// MemberDoesNotExistOrIsNotAccessibleException.
				SsoCustomUser obj = Name(memberName);
				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);

				return obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		/// <summary>
		// checks if an object with the given name is in the collection. this function may take soem time
		/// </summary>
		[Description("Tests if the member with the name is contained in this collection.")]
		[DispId(50003)]
		public Boolean ContainsName(string name)
		{
			// Unlike the other lookups there is no try/catch, so errors from enumeration reach the
			// caller unwrapped.
			SsoCustomUser obj = Name(name);
			return (obj != null);
		}

		private SsoCustomUser Name(String membername)
		{
			// A null name returns null at once, so ContainsName(null) is false and
			// ItemByName(null) throws the not-found exception.
			if (membername == null)
				return null;
			SsoCustomUser obj = null;
			SsoCustomUsersEnumerator enumerator = GetStrongEnumerator();
			while (enumerator.MoveNext())
			{
				obj = enumerator.Current;
				// Linear scan comparing upper-cased names, so "Admin" matches "ADMIN"; members
				// with a null Name are skipped and the first match wins.
				if ((obj != null) && (obj.Name != null) && (obj.Name.ToUpper().Equals(membername.ToUpper())))
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		//// returns the collection of the deleted items
		/// </summary>
		[Description("Returns the deleted SsoCustomUsers which were moved to the trashcan. A checkin empties the trashcan.")]
		[DispId(50005)]
		public SsoCustomUsers Trashcan()
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// The trash view has no parent, is read-only, is flagged as trash and shares this
				// collection's Root.
				SsoCustomUsers retVal = new SsoCustomUsers(null, true); //make ReadOnly to avoid side-effects
				retVal.m_isTrash = true;
				retVal.SetRoot(Root);

				// Members already held in m_trashcan are copied in under their Guid; null entries
				// are skipped.
				foreach (System.Collections.DictionaryEntry entry in m_trashcan)
				{
					SsoCustomUser obj = (SsoCustomUser)entry.Value;
					if (obj != null)
						retVal.m_Collection.Add(obj.Identification(), obj);
				}
				// When nothing is cached in memory, the trash collection refreshes itself and each
				// loaded member is stored back into m_trashcan by Guid for later calls; a failure
				// is only logged.
				if (retVal.Count == 0)
				{
					try
					{
						retVal.Refresh(true);
						foreach (DataObjectBase obj in retVal)
							m_trashcan[obj.Identification()] = obj;
					}
					catch (Exception ex)
					{
						AlnoLix.Tools.Log.LOG.WriteError(ex);
					}
				}
				// An empty trashcan yields null, not an empty collection.
				if (retVal.Count == 0)
					return null;

				return retVal;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion

		#region overridden base methods

		[ComVisible(false)]
		public override string ObjectType()
		{
			return "SsoCustomUser";
		}

		#endregion

		#region internal methods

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
		/// Checkout is enabled for this collection, unlike PermissionTypes.
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		#endregion

		#region protected internal methods

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The identity column must hold Guid text, or the Guid constructor throws before any
			// member is created.
			Guid IDMember = new Guid(dr[IdentificationColumn()].ToString());
			SsoCustomUser newMember = Root.Factory.CreateSsoCustomUser(IDMember, this, IsReadOnly);
			if (newMember != null)
			{
				// A member that is already valid and checked out keeps its in-memory values; any
				// other member is reloaded from the row.
				if (!newMember.IsValid || !newMember.IsCheckedout)
				{
					newMember.Refresh(dr);
				}
			}
			try
			{
				// The row's StampStatus integer becomes the member's status; any exception here,
				// including from a null member, is swallowed, and the member is returned as it is.
				EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				newMember.InitStatus(objectStatus, false);
				newMember.PostInitialize();
			}
			catch (Exception)
			{ }
			return newMember;
		}

		#endregion

		#region nested class SsoCustomUsersEnumerator

		/// <summary>
		/// Typed wrapper over the values enumerator; Current casts each value to SsoCustomUser.
		/// </summary>
		internal class SsoCustomUsersEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public SsoCustomUsersEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomUser Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (SsoCustomUser)obj;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		#endregion
		#region public members

		/// <summary>
		// Add creates new instance of the <see cref="SsoCustomUser"/> object and adds it to the collection.
		/// </summary>
		[Description("Create a new SsoCustomUser object and add it to the collection")]
		[DispId(50010)]
		public SsoCustomUser Add()
		{
			// A read-only collection throws CollectionIsReadOnlyException. Otherwise a fresh Guid
			// is made, the member gets Inserted status and PostInitialize, and is added; if the
			// factory returns null, null is returned.
			try
			{
				OnAccess();
				SsoCustomUser retObject = null;
				if (!IsReadOnly)
				{
					Guid newID = Guid.NewGuid();
					SsoCustomUser newObject = Root.Factory.CreateSsoCustomUser(newID, this, IsReadOnly);
					if (newObject != null)
					{
						newObject.InitStatus(EObjectStatus.Inserted, true);
						newObject.PostInitialize();
						AddMemberToCollection(newObject);
						retObject = newObject;
					}
				}
				else
				{
					throw new CollectionIsReadOnlyException(ObjectType());
				}
				return retObject;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion
		
	}

	/// <summary>
	/// Collection of PermissionType members keyed by Guid; not part of the SSO group, checkout is
	/// disabled, and members get the default status.
	/// </summary>
	[Description("The collection object for data type PermissionType")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("25af6c40-c591-4b15-818f-9a2aa74ad860")]
	[ComVisible(true)]
	public class PermissionTypes : DataCollectionBase
	{
		#region constructors

		protected internal PermissionTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion

		#region collection functions

		internal PermissionTypesEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new PermissionTypesEnumerator(m_Collection.Values.GetEnumerator());
		}

		/// <summary>
		// returns the object with the given identification. Returns an exception if the key does not exist
		/// </summary>
		[Description("Returns a PermissionType object by key. the function returns an exception if the key does not exist.")]
		[DispId(50000)]
		public PermissionType ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// Parsing and lookup behave as in SsoCustomUsers: bad key text or a missing entry
				// ends as COMTreeException.
				object obj = m_Collection[new Guid(key)];
				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (PermissionType)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		internal PermissionType ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object obj = m_Collection[key];
				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (PermissionType)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		// returns the object with the given Index. returns null if no object was found
		/// </summary>
		[DispId(50001)]
		[Description("Returns a PermissionType object by numeric index. The function returns null if no PermissionType object with the given index was found.")]
		public PermissionType Item(int Index)
		{
			try
			{
				// Starts at -1 so Index 0 is the first enumerated member; an index outside the
				// range returns null.
				int i = -1;
				PermissionType obj = null;
				PermissionTypesEnumerator enumerator = GetStrongEnumerator();
				while (enumerator.MoveNext())
				{
					i += 1;
					obj = enumerator.Current;
					if (i == Index)
						return obj;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		// returns the object with the given Name. Returns an exception if member does not exist
		/// </summary>
		[DispId(50002)]
		[Description("Returns a PermissionType by name. Returns an exception if no PermissionType object with name memberName was found.")]
		public PermissionType ItemByName(String memberName)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				PermissionType obj = Name(memberName);
				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);

				return obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		/// <summary>
		// checks if an object with the given name is in the collection. this function may take soem time
		/// </summary>
		[Description("Tests if the member with the name is contained in this collection.")]
		[DispId(50003)]
		public Boolean ContainsName(string name)
		{
			PermissionType obj = Name(name);
			return (obj != null);
		}

		private PermissionType Name(String membername)
		{
			if (membername == null)
				return null;
			PermissionType obj = null;
			PermissionTypesEnumerator enumerator = GetStrongEnumerator();
			while (enumerator.MoveNext())
			{
				obj = enumerator.Current;
				// Case-insensitive, first-match scan; members with a null Name are ignored.
				if ((obj != null) && (obj.Name != null) && (obj.Name.ToUpper().Equals(membername.ToUpper())))
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		//// returns the collection of the deleted items
		/// </summary>
		[Description("Returns the deleted PermissionTypes which were moved to the trashcan. A checkin empties the trashcan.")]
		[DispId(50005)]
		public PermissionTypes Trashcan()
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				PermissionTypes retVal = new PermissionTypes(null, true); //make ReadOnly to avoid side-effects
				retVal.m_isTrash = true;
				retVal.SetRoot(Root);

				foreach (System.Collections.DictionaryEntry entry in m_trashcan)
				{
					PermissionType obj = (PermissionType)entry.Value;
					if (obj != null)
						retVal.m_Collection.Add(obj.Identification(), obj);
				}
				// If nothing is cached, the trash collection refreshes itself and each loaded
				// member is cached back into m_trashcan; failures are only logged.
				if (retVal.Count == 0)
				{
					try
					{
						retVal.Refresh(true);
						foreach (DataObjectBase obj in retVal)
							m_trashcan[obj.Identification()] = obj;
					}
					catch (Exception ex)
					{
						AlnoLix.Tools.Log.LOG.WriteError(ex);
					}
				}
				// Returns null instead of an empty collection.
				if (retVal.Count == 0)
					return null;

				return retVal;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion

		#region overridden base methods

		[ComVisible(false)]
		public override string ObjectType()
		{
			return "PermissionType";
		}

		#endregion

		#region internal methods

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			// Checkout is off for permission types, while SsoCustomUsers enables it.
			return false;
		}

		#endregion

		#region protected internal methods

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid IDMember = new Guid(dr[IdentificationColumn()].ToString());
			PermissionType newMember = Root.Factory.CreatePermissionType(IDMember, this, IsReadOnly);
			if (newMember != null)
			{
				// Reloads from the row unless the member is already valid and checked out.
				if (!newMember.IsValid || !newMember.IsCheckedout)
				{
					newMember.Refresh(dr);
				}
			}
			try
			{
				// Status is the enum's zero value, not read from a StampStatus column; exceptions
				// in this block are swallowed.
				EObjectStatus objectStatus = default(EObjectStatus);
				newMember.InitStatus(objectStatus, false);
				newMember.PostInitialize();
			}
			catch (Exception)
			{ }
			return newMember;
		}

		/// <summary>
		// Add creates new instance of the <see cref="PermissionType"/> object and adds it to the collection.
		/// </summary>
		[DispId(50010)]
		[Description("Create a new PermissionType object and add it to the collection")]
		public PermissionType Add()
		{
			try
			{
				OnAccess();
				PermissionType retObject = null;
				if (!IsReadOnly)
				{
					Guid newID = Guid.NewGuid();
					// A new Guid each call means two Adds never share an identity; the new member
					// starts as Inserted.
					PermissionType newObject = Root.Factory.CreatePermissionType(newID, this, IsReadOnly);
					if (newObject != null)
					{
						newObject.InitStatus(EObjectStatus.Inserted, true);
						newObject.PostInitialize();
						AddMemberToCollection(newObject);
						retObject = newObject;
					}
				}
				else
				{
					throw new CollectionIsReadOnlyException(ObjectType());
				}
				return retObject;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion

		#region nested class PermissionTypesEnumerator

		internal class PermissionTypesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public PermissionTypesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public PermissionType Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (PermissionType)obj;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		#endregion
		#region public members

		/// <summary>
		// returns the object with by predefined enum. returns null if no object was found
		/// </summary>
		[Description("Returns a PermissionType by enum. Returns an exception if no PermissionType object for this enum was found.")]
		[DispId(50040)]
		public PermissionType GetPermissionType(EPermissionType enumPermissionType)
		{
			// Maps an enum value to its stored PermissionType through reflection on the enum field
			// and its EnumMetaIdentificationAttribute.
			try
			{
				EnumMetaIdentificationAttribute attribute = null;
				Type enumType = typeof(EPermissionType);
				// A value with no named field gives a number from ToString, GetField returns null,
				// and the next call throws; the exception is wrapped below.
				FieldInfo field = enumType.GetField(enumPermissionType.ToString());
				object[] attributes = field.GetCustomAttributes(false);
				for (int i = 0; i < attributes.Length; i++)
				{
					// Only an exact type match counts, and if several match, the last one is kept.
					if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						attribute = (EnumMetaIdentificationAttribute)attributes[i];
				}
				Guid id;
				// Without the attribute the lookup uses Guid.Empty, which ItemByGuid rejects
				// unless an entry with that key exists.
				if (attribute != null)
					id = new Guid(attribute.ID);
				else
					id = Guid.Empty;
				return ItemByGuid(id);
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion
		
	}

	/// <summary>
	/// Has no members; only its constructor, limited to this assembly and derived types, exists.
	/// </summary>
	internal class ClassFactoryList
	{
		protected internal ClassFactoryList() { }
	}

	/// <summary>
	/// Read-only snapshot of one earlier role-permission row; fields are filled only by
	/// RefreshMember, and each property triggers GetMembers until Loaded.
	/// </summary>
	[Description("AleaRegisterredRolePermissionHistory containing an old version of AleaRegisterredRolePermission ")]
	[ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
	[Guid("190dc2c9-3e31-4731-8f8a-2d3e0c0feade")]
	[ComVisible(true)]
	public class AleaRegisterredRolePermissionHistory : HistoryBase
	{
		#region members


		// members
		private Guid m_ID;

		/// <summary>
		/// Guid of the referenced role permission in that earlier version.
		/// </summary>
		private Guid m_IDRolePerm;

		/// <summary>
		/// Guid of the referenced registered application in that earlier version.
		/// </summary>
		private Guid m_IDRegisterredApplication;


		#endregion

		#region constructors

		internal AleaRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
			: base(root, Parent)
		{
		}

		#endregion


		#region internal methods

		internal override void RefreshMember(DataRow dr)
		{
			// The raw cell objects are passed to DWConvertion.ToGuid directly, unlike
			// SsoManualUserManualGroup, which converts them to text first.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}

		#endregion

		#region properties

		/// <summary>
		/// returns ID 
		/// </summary>
		[Description("ID of the object")]
		[DispId(110)]
		public string ID
		{ get { try { if (!Loaded) GetMembers(); return m_ID.ToString(); } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns IDRolePerm 
		/// </summary>
		[Description("referenced id of the project or model role permission object")]
		[DispId(120)]
		public string IDRolePerm
		{ get { try { if (!Loaded) GetMembers(); return m_IDRolePerm.ToString(); } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns IDRegisterredApplication 
		/// </summary>
		[Description("ID of referenced Registerred Application object")]
		[DispId(130)]
		public string IDRegisterredApplication
		{ get { try { if (!Loaded) GetMembers(); return m_IDRegisterredApplication.ToString(); } catch (Exception ex) { throw new COMTreeException(ex); } } }


		#endregion
	}

	/// <summary>
	/// Read-only snapshot of an earlier provider row, including the binary assembly and its
	/// preloaded information stream.
	/// </summary>
	[Description("SsoProviderHistory containing an old version of SsoProvider ")]
	[ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
	[Guid("64666acd-ee33-43c8-a061-6214d8512b7f")]
	[ComVisible(true)]
	public class SsoProviderHistory : HistoryBase
	{
		#region members


		// members
		private Guid m_ID;

		private Guid m_SSOType;

		private string m_Path;

		private string m_Version;

		/// <summary>
		/// Raw assembly bytes; the property returns this same array instance, so callers share it.
		/// </summary>
		private byte[] m_Assembly;

		private string m_Parameter;

		private byte[] m_Information;


		#endregion

		#region constructors

		internal SsoProviderHistory(Root root, DataObjectBase Parent)
			: base(root, Parent)
		{
		}

		#endregion


		#region internal methods

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
			// Path, Version, Assembly and Information are cast directly, so a DBNull in any of
			// them throws InvalidCastException.
			m_Path = (string)dr["Path"];
			m_Version = (string)dr["Version"];
			m_Assembly = (byte[])dr["Assembly"];
			// Parameter alone may be DBNull, and it maps to null instead of throwing.
			if (!(dr["Parameter"] is DBNull))
				m_Parameter = (string)dr["Parameter"];
			else
				m_Parameter = null;
			m_Information = (byte[])dr["Information"];
		}

		#endregion

		#region properties

		/// <summary>
		/// returns ID 
		/// </summary>
		[Description("ID of the object")]
		[DispId(100)]
		public string ID
		{ get { try { if (!Loaded) GetMembers(); return m_ID.ToString(); } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns SSOType 
		/// </summary>
		[Description("Internal unique identification of the assembly")]
		[DispId(110)]
		public string SSOType
		{ get { try { if (!Loaded) GetMembers(); return m_SSOType.ToString(); } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns Path 
		/// </summary>
		[Description("Latets fully qualified path of the assembly")]
		[DispId(120)]
		public string Path
		{ get { try { if (!Loaded) GetMembers(); return m_Path; } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns Version 
		/// </summary>
		[Description("Version information about the assembly")]
		[DispId(130)]
		public string Version
		{ get { try { if (!Loaded) GetMembers(); return m_Version; } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns Assembly 
		/// </summary>
		[Description("binary field containing the assembly")]
		[DispId(140)]
		public byte[] Assembly
		{ get { try { if (!Loaded) GetMembers(); return m_Assembly; } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns Parameter 
		/// </summary>
		[Description("XML based parameter block")]
		[DispId(150)]
		public string Parameter
		{ get { try { if (!Loaded) GetMembers(); return m_Parameter; } catch (Exception ex) { throw new COMTreeException(ex); } } }

		/// <summary>
		/// returns Information 
		/// </summary>
		[Description("Stream containing preloaded info of the assembly.")]
		[DispId(160)]
		public byte[] Information
		{ get { try { if (!Loaded) GetMembers(); return m_Information; } catch (Exception ex) { throw new COMTreeException(ex); } } }


		#endregion
	}
}
