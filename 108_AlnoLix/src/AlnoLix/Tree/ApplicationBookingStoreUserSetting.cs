/*
 * Holds one user-setting record with five columns, which link a project-or-model, an optional
 * authorization object and a setting to a string value. RefreshMember copies a DataRow into the
 * private fields, and UpdateMember writes them back into a row's value array by column name,
 * turning an empty authorization id into DBNull. Getters call OnAccess first. Setters call
 * OnAccess only when the root's AllowSetterToRefreshMember is set, change a field only when
 * CanChange(true) allows it, and then call SetChanged. The reference properties turn stored ids
 * into objects through the root cache and fall back to a one-row query filtered by the uppercased
 * id.
 */
using System;
using System.Collections.Specialized;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ApplicationBookingStoreUserSetting : DataObjectBase
	{
		#region Properties
		/// <summary>
		/// Backing store for Oid, created on first read and then reused.
		/// </summary>
		private ObjectId _id = null;
		internal const string CLASSNAME = "ApplicationBookingStoreUserSetting";
		internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		/// <summary>
		/// new System.Guid() equals Guid.Empty, so every id starts empty until a row or setter
		/// fills it.
		/// </summary>
		private System.Guid m_ID = new System.Guid();
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject = new System.Guid();
		private System.Guid m_IDSetting = new System.Guid();
		private string m_Value;

		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}

		public static string Property_IDProjectOrModel {
			get {
				return MEMBER_IDPROJECTORMODEL;
			}
		}
		public static string Property_IDAuthorizationObject {
			get {
				return MEMBER_IDAUTHORIZATIONOBJECT;
			}
		}
		public static string Property_IDSetting {
			get {
				return MEMBER_IDSETTING;
			}
		}
		public static string Property_Value {
			get {
				return MEMBER_VALUE;
			}
		}
		#endregion
		
		#region member list for select statements in store procedures
		/// <summary>
		/// These names are both the DataRow column names read by RefreshMember and the members
		/// listed for select statements.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers() {
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECTORMODEL);
			members.Add(MEMBER_IDAUTHORIZATIONOBJECT);
			members.Add(MEMBER_IDSETTING);
			members.Add(MEMBER_VALUE);
			return members;
		}
		#endregion

		/*PROTECTED*/
		#region Constructor
		protected internal ApplicationBookingStoreUserSetting(DataCollectionBase<ApplicationBookingStoreUserSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion
		
		/*methods from base clases*/
		#region inherited methods from SubjectObjectFolder
		
		/// <returns>the ID of the class instance</returns>
		public override System.Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>Set the class instance ID</summary>
		/// <param name="ID">ID</param>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		/// <returns>Name of the ID in the object database</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		/// <returns>True if th object is SSO</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType() {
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
		#endregion
		#region inherited Methods from SubjectObject

		protected override void RefreshCollections()
		{
			switch (ID.ToString())	{
			}
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>Clear member values, make the object invalid</summary>
		protected internal override void Clear() {
			base.Clear();
			m_IDProjectOrModel = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDSetting = System.Guid.Empty;
			m_Value = null;
		}
		internal override bool SupportLazyLoading() {
			return false;
		}

		//KEEP CODE INDENTED
		/// <summary>Refreshes a memeber from a DataRow (created from database)</summary>
		/// <param name="dr">DataRow to refresh from</param>
		internal override void RefreshMember(System.Data.DataRow dr) {
			// ID, IDProjectOrModel and IDSetting are read with no DBNull check.
			// IDAuthorizationObject and Value map DBNull to Guid.Empty and null.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull))
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			else
				m_IDAuthorizationObject = System.Guid.Empty;
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if (!(dr[MEMBER_VALUE] is System.DBNull))
				m_Value = (string)dr[MEMBER_VALUE];
			else
				m_Value = null;
		}
		/// <summary>
		/// Slots are found by column name, so the order of arr does not matter. An empty
		/// authorization id is written as DBNull, and RefreshMember turns that back into
		/// Guid.Empty.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref System.Object[] arr) 
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
			if (m_IDAuthorizationObject == System.Guid.Empty) 
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = this.m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid) {}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive) 
		{
		}

		/// <summary>
		/// Only a valid object that is checked out or new is saved; it returns false just when
		/// Update fails, and any other object reports true without saving.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only save this object if this object has changed
			if (IsValid)
			{
				if (IsCheckedout || this.IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public ObjectId Oid
		{
			get
			{
				if (_id == null)
					_id = new ObjectId(m_ID);
				return _id;
			}
		}
		/// <summary>
		/// Each read asks the factory for a new history collection; nothing is cached here.
		/// </summary>
		public ApplicationBookingStoreUserSettingHistories History {
			get {
				return this.Root().Factory.CreateApplicationBookingStoreUserSettingHistories(this.Root(), this);
			}
		}
		public System.Guid IDProjectOrModel
		{
			get
			{
				OnAccess();
				return m_IDProjectOrModel;
			}
			// After the id is stored, ProjectOrModel is resolved, which may query the database. If
			// that store's ApplicationBookingStoreUserSettings is not the current Parent, the
			// object is moved into that collection and a debug entry is logged.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDProjectOrModel = value;
					if (ProjectOrModel != null && !this.Parent.Equals(ProjectOrModel.ApplicationBookingStoreUserSettings))
					{
						ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ApplicationBookingStoreUserSetting {0} is changing Parent to {1}", Identification(), ProjectOrModel.Identification());
						Parent = ProjectOrModel.ApplicationBookingStoreUserSettings;
					}
					SetChanged();
				}
			}
		}

		public ApplicationBookingStore ProjectOrModel
		{
			// Unlike the other getters it does not call OnAccess. A cached object of the right
			// type is returned directly; otherwise a collection filtered on the uppercased id is
			// loaded and indexed by that id. An empty id gives null.
			get
			{
				if (m_IDProjectOrModel != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (obj is ApplicationBookingStore)
						return (ApplicationBookingStore)obj;
					else
					{
						ApplicationBookingStores col = this.Root().Factory.CreateApplicationBookingStores(null, this.IsReadOnly);
						col.Init("" + WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
						return col[m_IDProjectOrModel];
					}
				}

				return null;
			}
		}
		public System.Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			}
			// The internal setter writes the field directly, with no CanChange check and no
			// SetChanged, so the object is not marked changed.
			internal set
			{
				m_IDAuthorizationObject = value;
			}
		}

		public AuthorizationObject AuthorizationObject
		{
			get
			{
				OnAccess();
				if (m_IDAuthorizationObject != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (obj is AuthorizationObject)
						return (AuthorizationObject)obj;
					else
					{
						AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
						col.Init("" + WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
						return col[m_IDAuthorizationObject];
					}
				}

				return null;
			}
			// A null value, or one from a different root, quietly clears the id to Guid.Empty
			// instead of throwing.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDAuthorizationObject = value.Identification();
						else
							m_IDAuthorizationObject = System.Guid.Empty;
					}
					else
						m_IDAuthorizationObject = System.Guid.Empty;
					SetChanged();
				}
			}
		}
		public System.Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}
			internal set
			{
				m_IDSetting = value;
			}
		}

		public Setting Setting
		{
			// An empty id throws EmptyMemberPropertyException rather than returning null, so every
			// saved row is expected to carry a setting.
			get
			{
				OnAccess();
				if (m_IDSetting != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDSetting);
					if (obj is Setting)
						return (Setting)obj;
					else
					{
						Settings col = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
						col.Init("" + WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
						return col[m_IDSetting];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}
			// A null value throws DWCoreEmptyArgumentException and a value from another root
			// throws InconsistentMemberPropertyException; in both cases the field stays unchanged
			// and SetChanged is not reached.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDSetting = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Setting");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Any string, including null, is stored as given; a DBNull column is read back as null.
		/// </summary>
		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
	}
}
