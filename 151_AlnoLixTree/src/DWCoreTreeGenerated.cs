/*
 * Three classes derived from DataObjectBase each map one data-table row to private fields and
 * back. RefreshMember fills the fields from a DataRow, UpdateMember writes them into an object
 * array at the table's column positions, and Clear resets them. Most property getters call
 * OnAccess before reading. Setters store a value and call SetChanged only when CanChange(true)
 * passes. Reference properties turn a stored Guid into an object: they try the root's cache first,
 * then fall back to a factory-created collection filtered on that ID. The last class also owns a
 * child collection, created on demand, which it refreshes, unloads and saves together with itself.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
//GENERATED CLASSES

namespace AlnoLix.Tree
{
#region ApplicationPlanningRoleSetting
	/// <summary>
	/// Holds a role ID, a setting ID and a string value, keyed by its own ID column; ObjectType and
	/// ObjectName report OBJECT_TYPE, which differs from CLASSNAME.
	/// </summary>
	public class ApplicationPlanningRoleSetting : DataObjectBase
	{
		//static attributes
		internal const string CLASSNAME = "ApplicationPlanningRoleSetting";
		/// <summary>
		/// Type string returned by both ObjectType and the static ObjectName, so instances and
		/// callers without an instance see the same value.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
		/// <summary>
		/// Returned unchanged by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names; RefreshMember and UpdateMember use them as keys into the DataRow and the
		/// DataTable's columns, and DataMembers lists them.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		//property names
		public static string Property_ID { get { return MEMBER_ID; } }
		/// <summary>
		/// Static accessors expose the column names without an instance, e.g. Property_IDRole
		/// returns "IDRole".
		/// </summary>
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		public static string Property_Value { get { return MEMBER_VALUE; } }

		/// <summary>
		/// Builds a new collection on every call, so a caller may change the result without
		/// affecting later calls; order is ID, IDRole, IDSetting, Value.
		/// </summary>
		internal override StringCollection DataMembers()
        {
			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDROLE,
				MEMBER_IDSETTING,
				MEMBER_VALUE
			};
		}

		//private members
		private Guid m_ID = Guid.Empty;
		/// <summary>
		/// Guid.Empty means "not set"; the reference getters below test for it before resolving an
		/// object.
		/// </summary>
		private Guid m_IDRole = Guid.Empty;
		private Guid m_IDSetting = Guid.Empty;
		/// <summary>
		/// Null here matches a DBNull Value column, both on read and on write.
		/// </summary>
		private string m_Value = null;

		/// <summary>
		/// Passes the owning collection and the read-only flag straight to the base class.
		/// </summary>
		protected internal ApplicationPlanningRoleSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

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

		/// <summary>
		/// Returns the constant false.
		/// </summary>
		internal override bool IsSsoMember()
        {
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
        {
			return true;
        }

		/// <summary>
		/// An empty string is returned, so objects of this class have no display name;
		/// MakeNameUnique likewise returns false.
		/// </summary>
		public override string IdentificationName()
        {
			return "";
		}

		public override string ObjectType()
        {
			return OBJECT_TYPE;
		}

		public static string ObjectName()
        {
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns early for an object without an ID; there are no child collections here, so
		/// nothing else is refreshed.
		/// </summary>
		protected override void RefreshCollections()
        {
			if (ID == Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
        {
			return false;
		}

		/// <summary>
		/// Calls base.Clear first, then resets the data members; m_ID is not reset by this method
		/// itself.
		/// </summary>
		protected internal override void Clear()
        {
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		/// <summary>
		/// All members are read eagerly in RefreshMember, which is why LoadLazy and
		/// FreeUnchangedLazyProperties have empty bodies.
		/// </summary>
		internal override bool SupportLazyLoading() { return false; }

		/// <summary>
		/// Guid columns are read through their string form with DWConvertion.ToGuid; Value is
		/// checked for DBNull before the string cast, so a DBNull cell becomes null instead of
		/// throwing InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
        {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if(!(dr[MEMBER_VALUE] is System.DBNull))
				m_Value = (string)dr[MEMBER_VALUE];
			else m_Value = null;
		}

		/// <summary>
		/// Each slot is found by column name, so arr must have one entry per column of dt; a null
		/// m_Value is stored as null, not DBNull.Value.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished() {}

		protected override void LoadLazy(DataRow dr, bool refresh) {}

		protected override void FreeUnchangedLazyProperties(bool recursive) {}

		/// <summary>
		/// Saves only when the object is valid and also checked out or new; otherwise it returns
		/// true without saving. False comes only from a failed Update.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
			if(IsValid)
				if(IsCheckedout || IsNew)
					if(!Update(throwException))
						return false;
			return true;
		}

		/// <summary>
		/// Read without OnAccess, so it returns whatever ID is currently held, Guid.Empty for an
		/// object that has none.
		/// </summary>
		public Guid ID
        {
			get { return m_ID; }
		}
		/// <summary>
		/// Calls OnAccess, then casts m_Parent directly, so a parent of a different collection type
		/// raises InvalidCastException.
		/// </summary>
		public ApplicationPlanningRoleSettings Parent
        {
			get {
				OnAccess();
				return (ApplicationPlanningRoleSettings)m_Parent;
			}
		}
		/// <summary>
		/// Asks the factory for a new history collection on every access; the result is not kept in
		/// a field.
		/// </summary>
		public ApplicationPlanningRoleSettingHistories History
        {
			get {
				ApplicationPlanningRoleSettingHistories objects = Root().Factory.CreateApplicationPlanningRoleSettingHistories(Root(),this);
				return objects;
			}
		}
		public Guid IDRole
        {
			get {
				OnAccess();
				return m_IDRole;
			}
			// OnAccess runs first only when the root allows it; if CanChange(true) fails, the
			// value is not stored and SetChanged is not called.
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					m_IDRole = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Unlike Setting, this getter skips OnAccess and returns null for an empty ID. Otherwise
		/// it uses the cached object if it has the right type, else builds a filter such as
		/// WC_PREFIX + "ID='" + upper-case Guid + "'" and indexes the loaded collection by the ID.
		/// </summary>
		public ApplicationPlanningRole Role
        {
			get {
				if(m_IDRole != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDRole);
					if(obj1 is ApplicationPlanningRole)
						return (ApplicationPlanningRole)obj1;
					ApplicationPlanningRoles obj2 = Root().Factory.CreateApplicationPlanningRoles(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDRole.ToString().ToUpper()+"'");
					return obj2[m_IDRole];
				}
				return null;
			}
		}
		/// <summary>
		/// Raw ID without OnAccess; the internal setter bypasses CanChange and SetChanged.
		/// </summary>
		public Guid SettingID
        {
			get {
				return m_IDSetting;
			}
			internal set {
				m_IDSetting = value;
			}
		}
		/// <summary>
		/// An empty m_IDSetting throws EmptyMemberPropertyException here rather than returning
		/// null.
		/// </summary>
		public Setting Setting
        {
			get {
				OnAccess();
				if(m_IDSetting != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDSetting);
					if(obj1 is Setting)
						return (Setting)obj1;
					Settings obj2 = Root().Factory.CreateSettings(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDSetting.ToString().ToUpper()+"'");
					return obj2[m_IDSetting];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}
			// A null value throws DWCoreEmptyArgumentException, and an object from another root
			// throws InconsistentMemberPropertyException; in both cases SetChanged is never
			// reached.
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					if(value != null)
                    {
						if(Root() == value.Root())
							m_IDSetting = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("Setting");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Plain string member; the setter follows the same CanChange and SetChanged sequence as
		/// IDRole.
		/// </summary>
		public string Value
        {
			get {
				OnAccess();
				return m_Value;
			}
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					m_Value = value;
					SetChanged();
				}
			}
		}
	}
#endregion
#region ApplicationBookingStoreUserSetting
	/// <summary>
	/// Same row mapping as the class above, with an ID column, a project-or-model ID, an optional
	/// authorization-object ID, a setting ID and a string value.
	/// </summary>
	public class ApplicationBookingStoreUserSetting : DataObjectBase
	{
		//static attributes
		internal const string CLASSNAME = "ApplicationBookingStoreUserSetting";
		internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		//property names
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		public static string Property_Value { get { return MEMBER_VALUE; } }

		internal override StringCollection DataMembers()
        {
			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDPROJECTORMODEL,
				MEMBER_IDAUTHORIZATIONOBJECT,
				MEMBER_IDSETTING,
				MEMBER_VALUE
			};
		}

		//private members
		private Guid m_ID = Guid.Empty;
		private Guid m_IDProjectOrModel = Guid.Empty;
		private Guid m_IDAuthorizationObject = Guid.Empty;
		private Guid m_IDSetting = Guid.Empty;
		private string m_Value = null;

		protected internal ApplicationBookingStoreUserSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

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
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
        {
			return true;
        }

		public override string IdentificationName()
        {
			return "";
		}

		public override string ObjectType()
        {
			return OBJECT_TYPE;
		}

		public static string ObjectName()
        {
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
        {
			if (ID == Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
        {
			return false;
		}

		protected internal override void Clear()
        {
			base.Clear();
			m_IDProjectOrModel = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
        {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			// The authorization column is nullable: DBNull is read as Guid.Empty, and UpdateMember
			// turns Guid.Empty back into DBNull, so a null cell stays null across a round trip.
			if(!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull))
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			else m_IDAuthorizationObject = Guid.Empty;
			// Unlike the authorization column, IDSetting is not checked for DBNull before
			// conversion.
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if(!(dr[MEMBER_VALUE] is System.DBNull))
				m_Value = (string)dr[MEMBER_VALUE];
			else m_Value = null;
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			// Guid.Empty is written as DBNull.Value, mirroring the read in RefreshMember.
			if(m_IDAuthorizationObject == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished() {}

		protected override void LoadLazy(DataRow dr, bool refresh) {}

		protected override void FreeUnchangedLazyProperties(bool recursive) {}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
			if(IsValid)
				if(IsCheckedout || IsNew)
					if(!Update(throwException))
						return false;
			return true;
		}

		public Guid ID
        {
			get { return m_ID; }
		}
		public ApplicationBookingStoreUserSettings Parent
        {
			get {
				OnAccess();
				return (ApplicationBookingStoreUserSettings)m_Parent;
			}
		}
		public ApplicationBookingStoreUserSettingHistories History
        {
			get {
				ApplicationBookingStoreUserSettingHistories objects = Root().Factory.CreateApplicationBookingStoreUserSettingHistories(Root(),this);
				return objects;
			}
		}
		public Guid IDProjectOrModel
        {
			get {
				OnAccess();
				return m_IDProjectOrModel;
			}
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					m_IDProjectOrModel = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Returns null when no ID is set; otherwise resolves through the cache, then a filtered
		/// collection, without calling OnAccess.
		/// </summary>
		public ApplicationBookingStore ProjectOrModel
        {
			get {
				if(m_IDProjectOrModel != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDProjectOrModel);
					if(obj1 is ApplicationBookingStore)
						return (ApplicationBookingStore)obj1;
					ApplicationBookingStores obj2 = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDProjectOrModel.ToString().ToUpper()+"'");
					return obj2[m_IDProjectOrModel];
				}
				return null;
			}
		}
		public Guid AuthorizationObjectID
        {
			get {
				return m_IDAuthorizationObject;
			}
			internal set {
				m_IDAuthorizationObject = value;
			}
		}
		/// <summary>
		/// Returns null for an empty ID instead of throwing, matching the nullable column.
		/// </summary>
		public AuthorizationObject AuthorizationObject
        {
			get {
				OnAccess();
				if(m_IDAuthorizationObject != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDAuthorizationObject);
					if(obj1 is AuthorizationObject)
						return (AuthorizationObject)obj1;
					AuthorizationObjects obj2 = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDAuthorizationObject.ToString().ToUpper()+"'");
					return obj2[m_IDAuthorizationObject];
				}
				return null;
			}
			// Unlike the Setting setter, a null value or one from another root clears the ID to
			// Guid.Empty instead of throwing, and SetChanged is still called.
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					if(value != null)
                    {
						if(Root() == value.Root())
							m_IDAuthorizationObject = value.Identification();
						else
							m_IDAuthorizationObject = Guid.Empty;
					}
					else
						m_IDAuthorizationObject = Guid.Empty;
					SetChanged();
				}
			}
		}
		public Guid SettingID
        {
			get {
				return m_IDSetting;
			}
			internal set {
				m_IDSetting = value;
			}
		}
		/// <summary>
		/// An empty setting ID throws EmptyMemberPropertyException, as in the first class.
		/// </summary>
		public Setting Setting
        {
			get {
				OnAccess();
				if(m_IDSetting != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDSetting);
					if(obj1 is Setting)
						return (Setting)obj1;
					Settings obj2 = Root().Factory.CreateSettings(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDSetting.ToString().ToUpper()+"'");
					return obj2[m_IDSetting];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}
			// Rejects null and foreign-root values with exceptions, leaving m_IDSetting unchanged.
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					if(value != null)
                    {
						if(Root() == value.Root())
							m_IDSetting = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("Setting");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// String value with the usual OnAccess, CanChange and SetChanged sequence.
		/// </summary>
		public string Value
        {
			get {
				OnAccess();
				return m_Value;
			}
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					m_Value = value;
					SetChanged();
				}
			}
		}
	}
#endregion
#region ApplicationBookingStoreRolePermission
	/// <summary>
	/// Links a role ID to a permission ID and also owns a child collection of registered role
	/// permissions.
	/// </summary>
	public class ApplicationBookingStoreRolePermission : DataObjectBase
	{
		//static attributes
		internal const string CLASSNAME = "ApplicationBookingStoreRolePermission";
		internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";

		//property names
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
		public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

		internal override StringCollection DataMembers()
        {
			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDROLE,
				MEMBER_IDPERMISSION
			};
		}

		//private members
		private Guid m_ID = Guid.Empty;
		private Guid m_IDRole = Guid.Empty;
		private Guid m_IDPermission = Guid.Empty;
		/// <summary>
		/// Null until ApplicationBookingStoreRoleRegisterredRolePermissions is first read for an
		/// object with an ID; Clear sets it back to null.
		/// </summary>
		private ApplicationBookingStoreRegisterredRolePermissions m_RegisterredRolePermissions = null;

		protected internal ApplicationBookingStoreRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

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
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
        {
			return true;
        }

		public override string IdentificationName()
        {
			return "";
		}

		public override string ObjectType()
        {
			return OBJECT_TYPE;
		}

		public static string ObjectName()
        {
			return OBJECT_TYPE;
		}

		/// <summary>
		/// The child collection is refreshed only if it has already been created, so a refresh
		/// never creates it.
		/// </summary>
		protected override void RefreshCollections()
        {
			if (ID == Guid.Empty)
				return;
                        if(m_RegisterredRolePermissions != null)
                m_RegisterredRolePermissions.ForceRefresh();
		}

		protected override bool MakeNameUnique()
        {
			return false;
		}

		protected internal override void Clear()
        {
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDPermission = Guid.Empty;
			// Dropping the reference means the next read of the child property creates and
			// initialises a new collection.
			m_RegisterredRolePermissions = null;
		}

		internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
        {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
		}

		protected override void UpdateMemberFinished() {}

		protected override void LoadLazy(DataRow dr, bool refresh) {}

		/// <summary>
		/// Only a recursive call reaches the child collection, and only if it exists.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
        {
			if(recursive)
				if(m_RegisterredRolePermissions != null)
					m_RegisterredRolePermissions.UnloadLazyProperties(recursive);
		}

		/// <summary>
		/// Saves this object first; if that fails it returns false before saving children. A valid
		/// object still saves its children when it is neither checked out nor new.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
			if(IsValid)
            {
				if(IsCheckedout || IsNew)
					if(!Update(throwException))
						return false;
				if(m_RegisterredRolePermissions != null)
					if(!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
						return false;
			}
			return true;
		}

		public Guid ID
        {
			get { return m_ID; }
		}
		public ApplicationBookingStoreRolePermissions Parent
        {
			get {
				OnAccess();
				return (ApplicationBookingStoreRolePermissions)m_Parent;
			}
		}
		public ApplicationBookingStoreRolePermissionHistories History
        {
			get {
				ApplicationBookingStoreRolePermissionHistories objects = Root().Factory.CreateApplicationBookingStoreRolePermissionHistories(Root(),this);
				return objects;
			}
		}
		/// <summary>
		/// Raw role ID without OnAccess; the internal setter skips CanChange and SetChanged.
		/// </summary>
		public Guid ApplicationBookingStoreRoleID
        {
			get {
				return m_IDRole;
			}
			internal set {
				m_IDRole = value;
			}
		}
		/// <summary>
		/// Throws EmptyMemberPropertyException for an empty role ID; otherwise resolves through the
		/// cache, then a filtered role collection.
		/// </summary>
		public ApplicationBookingStoreRole ApplicationBookingStoreRole
        {
			get {
				if(m_IDRole != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDRole);
					if(obj1 is ApplicationBookingStoreRole)
						return (ApplicationBookingStoreRole)obj1;
					ApplicationBookingStoreRoles obj2 = Root().Factory.CreateApplicationBookingStoreRoles(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDRole.ToString().ToUpper()+"'");
					return obj2[m_IDRole];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationBookingStoreRole");
			}
			// Null or foreign-root values throw, so m_IDRole can only be set to an object from the
			// same root.
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					if(value != null)
                    {
						if(Root() == value.Root())
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ApplicationBookingStoreRole");
					SetChanged();
				}
			}
		}
		public Guid PermissionID
        {
			get {
				return m_IDPermission;
			}
			internal set {
				m_IDPermission = value;
			}
		}
		/// <summary>
		/// Same lookup as ApplicationBookingStoreRole, but for m_IDPermission; an empty ID throws.
		/// </summary>
		public Permission Permission
        {
			get {
				if(m_IDPermission != Guid.Empty)
                {
					ITreeBase obj1 = Root().Cache.GetObject(m_IDPermission);
					if(obj1 is Permission)
						return (Permission)obj1;
					Permissions obj2 = Root().Factory.CreatePermissions(null, IsReadOnly);
					obj2.Init(WC_PREFIX + "ID='"+m_IDPermission.ToString().ToUpper()+"'");
					return obj2[m_IDPermission];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
			}
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
                {
					if(value != null)
                    {
						if(Root() == value.Root())
							m_IDPermission = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("Permission");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Created only when the field is null and this object has an ID, so it returns null for an
		/// object without one. The collection is filtered on IDRolePerm equal to this object's
		/// upper-case ID, and !IsNew is passed as the second Init argument.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermissions ApplicationBookingStoreRoleRegisterredRolePermissions
        {
			get {
				if(m_RegisterredRolePermissions == null && Identification() != Guid.Empty)
                {//create on demand
					m_RegisterredRolePermissions = Root().Factory.CreateApplicationBookingStoreRegisterredRolePermissions(this, IsReadOnly);
					m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='"+Identification().ToString().ToUpper()+"'", !IsNew);
				}
				return m_RegisterredRolePermissions;
			}
		}
	}
#endregion //END GENERATED CLASSES
}//end namespace
