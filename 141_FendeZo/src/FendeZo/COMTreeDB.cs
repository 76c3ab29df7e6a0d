/*
 * Exposes SSO user data and the history of role-to-authorization links to COM clients as objects
 * loaded from data rows. A history record holds three GUID fields and fills them on the first
 * property read. Three collections follow one pattern: one for custom-user property values, one
 * for user-to-manual-group links and one for user-to-role links. Each lookup runs CheckTimeStamp
 * and then OnAccess. CreateMember builds members from rows through the root's factory, Add
 * creates, marks and links a new member, and Trashcan gathers deleted members into a separate
 * read-only collection. Every public entry point rewraps any exception as a COMTreeException
 * before it reaches the COM caller.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace FendeZo
{
    #region ProjectRoleAuthorizationObjectHistory
     
	/// <summary>
	/// Read-only record of an earlier state of a role-to-authorization-object link. AutoDual with a
	/// fixed Guid gives COM clients a stable class interface, and each getter below loads the row
	/// data on demand.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("bfd4847c-7d0c-4a2e-8f6f-54bfe32640e0"), Description("ProjectRoleAuthorizationObjectHistory containing an old version of ProjectRoleAuthorizationObject ")]
	public class ProjectRoleAuthorizationObjectHistory : HistoryBase
	{
		/// <summary>
		/// Only code in this assembly can create a history record; the root and parent are handed
		/// straight to HistoryBase.
		/// </summary>
		internal ProjectRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
			: base(root, Parent)
		{
		}

		/// <summary>
		/// Copies the three GUID columns of a history row into the backing fields in order; a row
		/// lacking one of these column names makes the DataRow indexer throw, leaving the fields
		/// before it already set.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		}

		/// <summary>
		/// Filled only by RefreshMember; the getters read it after making sure a load has run.
		/// </summary>
		private Guid m_ID;
		/// <summary>
		/// DispIds 100, 110 and 120 fix the dispatch numbers that late-bound COM clients call, so
		/// changing them breaks existing callers.
		/// </summary>
		[DispId(100), Description("ID of the object")]
		public string ID
		{
			get
			{
				try
				{
					// Lazy load: the first read on an unloaded record triggers GetMembers, and the
					// field is read only after that call returns.
					if (!Loaded)
					{
						GetMembers();
					}
					// Guid.ToString() gives the 36-character hyphenated lower-case form, so
					// clients always receive IDs as text.
					return m_ID.ToString();
				}
				catch (Exception ex)
				{
					// Any failure, whether from loading or conversion, reaches COM callers as a
					// COMTreeException wrapping the original exception.
					throw new COMTreeException(ex);
				}
			}
		}
		private Guid m_IDRole;
		[DispId(110), Description("Referenced ID of the project or model role")]
		public string IDRole
		{
			get
			{
				try
				{
					// Same lazy-load step as ID, so whichever property is read first pays for the
					// load.
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDRole.ToString();
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		private Guid m_IDAuthorizationObject;
		[Description("Referenced ID of the authorization object"), DispId(120)]
		public string IDAuthorizationObject
		{
			get
			{
				try
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDAuthorizationObject.ToString();
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
	}
    #endregion

    #region SsoCustomUserPropertyValue

    /// <summary>
    /// Keyed collection of a custom user's property values. Live members sit in the base class
    /// store m_Collection keyed by Guid, and deleted ones sit in m_trashcan.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("999430cb-1344-4c5d-8e80-7a96ca03d32d"), Description("The collection object for data type SsoCustomUserPropertyValue")]
    public class SsoCustomUserPropertyValues : DataCollectionBase
    {
        /// <summary>
        /// Typed wrapper over a plain IEnumerator, so internal callers get
        /// SsoCustomUserPropertyValue without casting. It does not implement IEnumerator, so it
        /// serves while-loops such as Item, not foreach.
        /// </summary>
        internal class SsoCustomUserPropertyValuesEnumerator
        {
            IEnumerator baseEnumerator;
            public SsoCustomUserPropertyValuesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public SsoCustomUserPropertyValue Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // The cast throws InvalidCastException if the store holds a value of another
                    // type.
                    return (SsoCustomUserPropertyValue)o;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        /// <summary>
        /// Passing ReadOnly true makes Add throw; Trashcan builds its view this way with a null
        /// parent.
        /// </summary>
        protected internal SsoCustomUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Runs the timestamp check and the access hook before handing out the enumerator, so every
        /// walk made by Item passes through them first.
        /// </summary>
        internal SsoCustomUserPropertyValuesEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoCustomUserPropertyValuesEnumerator(m_Collection.Values.GetEnumerator());
        }
        [DispId(50000), Description("Returns a SsoCustomUserPropertyValue object by key. the function returns an exception if the key does not exist.")]
        public SsoCustomUserPropertyValue ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // new Guid(key) throws FormatException on a malformed string and
                // ArgumentNullException on null, and both end up wrapped below. The null check
                // relies on the store yielding null for an absent key.
                object o = m_Collection[new Guid(key)];
                if (o == null)
                {
                    // The not-found exception is caught by the handler below, so callers see it
                    // inside a COMTreeException.
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserPropertyValue)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        /// <summary>
        /// Overload for internal callers that already hold a Guid: same checks and wrapping,
        /// without the string parsing.
        /// </summary>
        internal SsoCustomUserPropertyValue ItemByGuid(Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                object o = m_Collection[key];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserPropertyValue)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        /// <summary>
        /// Index is zero-based against the enumeration order of the stored values, and each call
        /// walks from the start.
        /// </summary>
        [Description("Returns a SsoCustomUserPropertyValue object by numeric index. The function returns null if no SsoCustomUserPropertyValue object with the given index was found."), DispId(50001)]
        public SsoCustomUserPropertyValue Item(int Index)
        {
            try
            {
                // The counter starts at -1 so the first pre-increment makes it 0. For example,
                // Index 2 returns the third value enumerated, while a negative index or one at or
                // past Count never matches and yields null instead of an error.
                int iCount = -1;
                SsoCustomUserPropertyValue item = null;
                var enu = GetStrongEnumerator();
                while (enu.MoveNext())
                {
                    ++iCount;
                    item = enu.Current;
                    if (iCount == Index)
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [DispId(50005), Description("Returns the deleted SsoCustomUserPropertyValues which were moved to the trashcan. A checkin empties the trashcan.")]
        public SsoCustomUserPropertyValues Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The view is a fresh read-only collection with no parent, so Add on it throws and
                // adding entries to it leaves this collection's own store unchanged.
                SsoCustomUserPropertyValues smv = new SsoCustomUserPropertyValues(null, true);
                smv.m_isTrash = true;
                smv.SetRoot(Root);
                // Entries already held in m_trashcan are copied first, skipping null values and
                // keying each member by its Identification().
                foreach (DictionaryEntry de in m_trashcan)
                {
                    SsoCustomUserPropertyValue v = (SsoCustomUserPropertyValue)de.Value;
                    if (v != null)
                    {
                        smv.m_Collection.Add(v.Identification(), v);
                    }
                }
                // Only when nothing is cached does the view call Refresh(true) to fill itself.
                // Each member found is stored back into m_trashcan so the next call finds it
                // cached. Writing to m_trashcan here is allowed because the loop enumerates smv,
                // not m_trashcan.
                if (smv.Count == 0)
                {
                    try
                    {
                        smv.Refresh(true);
                        foreach (DataObjectBase dob in smv)
                        {
                            m_trashcan[dob.Identification()] = dob;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed reload is logged instead of thrown, which leaves the view
                        // empty.
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                // An empty trashcan comes back as null rather than an empty collection, so COM
                // callers must test for nothing.
                if (smv.Count == 0)
                {
                    return null;
                }
                return smv;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        /// <summary>
        /// Hidden from COM; in this file the string serves as the type name given to the not-found
        /// and read-only exceptions.
        /// </summary>
        [ComVisible(false)]
        public override string ObjectType()
        {
            return "SsoPropertyValue";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        /// <summary>
        /// Constant answers consulted by the base class; all three of these overrides return true
        /// for this collection.
        /// </summary>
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
        /// <summary>
        /// Casts m_Parent to SsoCustomUser; a parent of any other runtime type makes this getter
        /// throw InvalidCastException.
        /// </summary>
        internal SsoCustomUser Parent
        {
            get { return (SsoCustomUser)m_Parent; }
        }
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID cell is read as text and parsed outside the try below, so a DBNull or
            // non-GUID value throws FormatException from here.
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomUserPropertyValue m = Root.Factory.CreateSsoCustomUserPropertyValue(key, this, IsReadOnly);
            if (m != null)
            {
                // A member that is both valid and checked out keeps its in-memory values; any
                // other member is overwritten with this row.
                if((!m.IsValid) || (!m.IsCheckedout))
                { 
                    m.Refresh(dr);
                }
            }
            // Status comes from the StampStatus column. If that column is missing or not
            // convertible, or the factory gave null, the exception is swallowed, InitStatus and
            // PostInitialize are skipped and m is returned as it stands.
            try
            {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                m.InitStatus(status, false);
                m.PostInitialize();
            }
            catch (Exception)
            { }
            return m;
        }
        [DispId(50010), Description("Create a new SsoCustomUserPropertyValue object and add it to the collection")]
        public SsoCustomUserPropertyValue Add()
        {
            try
            {
                // Unlike the lookups, Add runs only OnAccess and not CheckTimeStamp.
                OnAccess();
                SsoCustomUserPropertyValue rc = null;
                if (!IsReadOnly)
                {
                    // A new random Guid becomes the key of the member, and the factory receives it
                    // together with this collection as owner.
                    Guid g = Guid.NewGuid();
                    SsoCustomUserPropertyValue coo = Root.Factory.CreateSsoCustomUserPropertyValue(g, this, IsReadOnly);
                    if (coo != null)
                    {
                        // The new member is marked Inserted with true as second argument, where
                        // CreateMember passes false for loaded rows.
                        coo.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
						// Records the owner's Identification() in IDCombAuthObj, tying the new
						// value to the object this collection hangs under.
						coo.IDCombAuthObj = this.m_Parent.Identification();
                        coo.PostInitialize();
                        // The member enters the store only after PostInitialize has run on it.
                        AddMemberToCollection(coo);
                        rc = coo;
                    }
                }
                else
                {
                    // Read-only collections, such as a Trashcan view, reject Add; this exception
                    // is wrapped like every other one.
                    throw new CollectionIsReadOnlyException(ObjectType());
                }
                // rc stays null when the factory returned null, so Add can return null without
                // raising an error.
                return rc;

            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
    }

    #endregion

    #region SsoCustomUserManualGroup

    /// <summary>
    /// Same collection pattern for links between a custom user and a manual group; the parent may
    /// be either end of the link.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("798fa978-fff7-440d-af8f-691c1ff7176d"), Description("The collection object for data type SsoCustomUserManualGroup")]
    public class SsoCustomUserManualGroups : DataCollectionBase
    {
        /// <summary>
        /// Typed while-loop enumerator casting each stored value to SsoCustomUserManualGroup.
        /// </summary>
        internal class SsoCustomUserManualGroupsEnumerator
        {
            IEnumerator baseEnumerator;
            public SsoCustomUserManualGroupsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public SsoCustomUserManualGroup Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return (SsoCustomUserManualGroup)o;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        protected internal SsoCustomUserManualGroups(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        internal SsoCustomUserManualGroupsEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoCustomUserManualGroupsEnumerator(m_Collection.Values.GetEnumerator());
        }
        [DispId(50000), Description("Returns a SsoCustomUserManualGroup object by key. the function returns an exception if the key does not exist.")]
        public SsoCustomUserManualGroup ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // Parsing and not-found rules match the property-value lookup: bad text and absent
                // keys both surface as COMTreeException.
                object o = m_Collection[new Guid(key)];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserManualGroup)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        internal SsoCustomUserManualGroup ItemByGuid(Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                object o = m_Collection[key];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserManualGroup)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [DispId(50001), Description("Returns a SsoCustomUserManualGroup object by numeric index. The function returns null if no SsoCustomUserManualGroup object with the given index was found.")]
        public SsoCustomUserManualGroup Item(int Index)
        {
            try
            {
                // Same zero-based linear scan: Index 0 is the first value enumerated, and no match
                // returns null.
                int iCount = -1;
                SsoCustomUserManualGroup item = null;
                var enu = GetStrongEnumerator();
                while (enu.MoveNext())
                {
                    ++iCount;
                    item = enu.Current;
                    if (iCount == Index)
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [DispId(50005), Description("Returns the deleted SsoCustomUserManualGroups which were moved to the trashcan. A checkin empties the trashcan.")]
        public SsoCustomUserManualGroups Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // Trash view built, filled from m_trashcan or by Refresh(true), and cached back
                // exactly as for property values; null when nothing is found.
                SsoCustomUserManualGroups smv = new SsoCustomUserManualGroups(null, true);
                smv.m_isTrash = true;
                smv.SetRoot(Root);
                foreach (DictionaryEntry de in m_trashcan)
                {
                    SsoCustomUserManualGroup v = (SsoCustomUserManualGroup)de.Value;
                    if (v != null)
                    {
                        smv.m_Collection.Add(v.Identification(), v);
                    }
                }
                if (smv.Count == 0)
                {
                    try
                    {
                        smv.Refresh(true);
                        foreach (DataObjectBase dob in smv)
                        {
                            m_trashcan[dob.Identification()] = dob;
                        }
                    }
                    catch (Exception ex)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                if (smv.Count == 0)
                {
                    return null;
                }
                return smv;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [ComVisible(false)]
        public override string ObjectType()
        {
            // Type name passed to this collection's not-found and read-only exceptions.
            return "SsoCustomUserManualGroup";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        /// <summary>
        /// Row-to-member steps as for property values: parse ID, create through the factory,
        /// refresh unless valid and checked out, then apply StampStatus with failures ignored.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomUserManualGroup m = Root.Factory.CreateSsoCustomUserManualGroup(key, this, IsReadOnly);
            if (m != null)
            {
                if((!m.IsValid) || (!m.IsCheckedout))
                { 
                    m.Refresh(dr);
                }
            }
            try
            {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                m.InitStatus(status, false);
                m.PostInitialize();
            }
            catch (Exception)
            { }
            return m;
        }
        [DispId(50010), Description("Create a new SsoCustomUserManualGroup object and add it to the collection")]
        public SsoCustomUserManualGroup Add()
        {
            try
            {
                OnAccess();
                SsoCustomUserManualGroup rc = null;
                if (!IsReadOnly)
                {
                    Guid g = Guid.NewGuid();
                    SsoCustomUserManualGroup coo = Root.Factory.CreateSsoCustomUserManualGroup(g, this, IsReadOnly);
                    if (coo != null)
                    {
                        coo.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
						// Exact runtime type comparison: the link side is set only when the parent
						// is exactly SsoCustomUser or SsoManualGroup. A subclass or any other
						// parent leaves both sides unset. The two checks run independently, and at
						// most one can match.
						if (m_Parent.GetType() == typeof(SsoCustomUser))
						{
							coo.SsoCustomUser = (SsoCustomUser)m_Parent;
						}
						if (m_Parent.GetType() == typeof(SsoManualGroup))
						{
							coo.SsoManualGroup = (SsoManualGroup)m_Parent;
						}
                        coo.PostInitialize();
                        AddMemberToCollection(coo);
                        rc = coo;
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(ObjectType());
                }
                return rc;

            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        /// <summary>
        /// Constant flags for the base class, all true here as in the property-value collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// Returned uncast, since Add shows the parent may be either a user or a manual group.
        /// </summary>
        internal DataObjectBase Parent
        {
            get { return m_Parent; }
        }
        internal override bool IsSsoMember()
        {
            return true;
        }
        #endregion
    }

    #region SsoCustomUserRole

    /// <summary>
    /// Same collection pattern for links between a custom user and a role; the parent may be either
    /// end of the link.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("6c734b03-a902-4323-9304-da7325eb364a"), Description("The collection object for data type SsoCustomUserRole")]
    public class SsoCustomUserRoles : DataCollectionBase
    {
        internal class SsoCustomUserRolesEnumerator
        {
            IEnumerator baseEnumerator;
            public SsoCustomUserRolesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            /// <summary>
            /// The cast throws InvalidCastException for a stored value that is not an
            /// SsoCustomUserRole.
            /// </summary>
            public SsoCustomUserRole Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return (SsoCustomUserRole)o;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        protected internal SsoCustomUserRoles(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        internal SsoCustomUserRolesEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoCustomUserRolesEnumerator(m_Collection.Values.GetEnumerator());
        }
        [DispId(50000), Description("Returns a SsoCustomUserRole object by key. the function returns an exception if the key does not exist.")]
        public SsoCustomUserRole ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // A malformed key and a key absent from the store both surface to callers as
                // COMTreeException.
                object o = m_Collection[new Guid(key)];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserRole)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        internal SsoCustomUserRole ItemByGuid(Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                object o = m_Collection[key];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoCustomUserRole)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [DispId(50001), Description("Returns a SsoCustomUserRole object by numeric index. The function returns null if no SsoCustomUserRole object with the given index was found.")]
        public SsoCustomUserRole Item(int Index)
        {
            try
            {
                // Zero-based linear scan over the enumeration order; an out-of-range index gives
                // null.
                int iCount = -1;
                SsoCustomUserRole item = null;
                var enu = GetStrongEnumerator();
                while (enu.MoveNext())
                {
                    ++iCount;
                    item = enu.Current;
                    if (iCount == Index)
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [DispId(50005), Description("Returns the deleted SsoCustomUserRoles which were moved to the trashcan. A checkin empties the trashcan.")]
        public SsoCustomUserRoles Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // Trash view handled as in the other collections: cached entries first,
                // Refresh(true) only when none exist, null when still empty.
                SsoCustomUserRoles smv = new SsoCustomUserRoles(null, true);
                smv.m_isTrash = true;
                smv.SetRoot(Root);
                foreach (DictionaryEntry de in m_trashcan)
                {
                    SsoCustomUserRole v = (SsoCustomUserRole)de.Value;
                    if (v != null)
                    {
                        smv.m_Collection.Add(v.Identification(), v);
                    }
                }
                if (smv.Count == 0)
                {
                    try
                    {
                        smv.Refresh(true);
                        foreach (DataObjectBase dob in smv)
                        {
                            m_trashcan[dob.Identification()] = dob;
                        }
                    }
                    catch (Exception ex)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                if (smv.Count == 0)
                {
                    return null;
                }
                return smv;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        [ComVisible(false)]
        public override string ObjectType()
        {
            // Type name this collection passes to its not-found and read-only exceptions.
            return "SsoRoleAuthenticationObj";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        /// <summary>
        /// Builds a role link from a row with the same parse, refresh and status steps as the other
        /// collections.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            SsoCustomUserRole m = Root.Factory.CreateSsoCustomUserRole(key, this, IsReadOnly);
            if (m != null)
            {
                if((!m.IsValid) || (!m.IsCheckedout))
                { 
                    m.Refresh(dr);
                }
            }
            try
            {
                // A missing or unconvertible StampStatus is swallowed here, leaving the member
                // without InitStatus and PostInitialize.
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                m.InitStatus(status, false);
                m.PostInitialize();
            }
            catch (Exception)
            { }
            return m;
        }
        [DispId(50010), Description("Create a new SsoCustomUserRole object and add it to the collection")]
        public SsoCustomUserRole Add()
        {
            try
            {
                OnAccess();
                SsoCustomUserRole rc = null;
                if (!IsReadOnly)
                {
                    Guid g = Guid.NewGuid();
                    SsoCustomUserRole coo = Root.Factory.CreateSsoCustomUserRole(g, this, IsReadOnly);
                    if (coo != null)
                    {
                        coo.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
						// The owner fills one side of the new link only on an exact type match
						// with SsoCustomUser or SsoRole; a parent of any other type leaves both
						// sides unset.
						if (m_Parent.GetType() == typeof(SsoCustomUser))
						{
							coo.SsoCustomUser = (SsoCustomUser)m_Parent;
						}
						if (m_Parent.GetType() == typeof(SsoRole))
						{
							coo.SsoRole = (SsoRole)m_Parent;
						}
                        coo.PostInitialize();
                        AddMemberToCollection(coo);
                        rc = coo;
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(ObjectType());
                }
                return rc;

            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// Returned uncast because the owner may be a user or a role.
        /// </summary>
        internal DataObjectBase Parent
        {
            get { return m_Parent; }
        }
        internal override bool IsSsoMember()
        {
            return true;
        }
    }
    #endregion
}
