using System;
using System.Collections.Specialized;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Record of one user's value for a Setting on a project or model, optionally tied to an
	/// AuthorizationObject. Setters only take effect while CanChange(true) allows it.
	/// </summary>
	public class VisualFrameworkUserSetting : DataObjectBase 
	{
		//正式类定义区

		#pragma warning disable 1591
		internal const string CLASSNAME = "VisualFrameworkUserSetting";
		/// <summary>
		/// ObjectType() and ObjectName() report this business type, not CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		#pragma warning restore 1591
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private string m_Value;

		/// <summary>
		/// The property for ID.
		/// </summary>
		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}
		/// <summary>
		/// The property for IDProjectOrModel.
		/// </summary>
		public static string Property_IDProjectOrModel {
			get {
				return MEMBER_IDPROJECTORMODEL;
			}
		}
		/// <summary>
		/// The property for IDAuthorizationObject.
		/// </summary>
		public static string Property_IDAuthorizationObject {
			get {
				return MEMBER_IDAUTHORIZATIONOBJECT;
			}
		}
		/// <summary>
		/// The property for IDSetting.
		/// </summary>
		public static string Property_IDSetting {
			get {
				return MEMBER_IDSETTING;
			}
		}
		/// <summary>
		/// The property for Value.
		/// </summary>
		public static string Property_Value {
			get {
				return MEMBER_VALUE;
			}
		}

		//访问器区

		/// <summary>
		/// The ID of this VisualFrameworkUserSetting.
		/// </summary>
		public Guid ID {
			get {
				return m_ID;
			}
		}
		/// <summary>
		/// The parent VisualFrameworkUserSettings of this VisualFrameworkUserSetting.
		/// </summary>
		public VisualFrameworkUserSettings Parent {
			get {
				OnAccess();
				return (VisualFrameworkUserSettings)m_Parent;
			}
		}
		/// <summary>
		/// The histories of this object.
		/// </summary>
		public VisualFrameworkUserSettingHistories History {
			get {
				VisualFrameworkUserSettingHistories result;
				// Each access builds a new history collection for this record; nothing is cached
				// here.
				result = Root().Factory.CreateVisualFrameworkUserSettingHistories(Root() , this);
				return result;
			}
		}
		/// <summary>
		/// The ID of the project or model this setting is associated to.
		/// </summary>
		public Guid IDProjectOrModel {
			get {
				OnAccess();
				return m_IDProjectOrModel;
			}
			set {
				// The stored row is reloaded before a write only when the root allows it, so an
				// unchanged member is not overwritten by stale data.
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// When CanChange(true) is false the assignment is silently dropped and the object is
				// not marked as changed.
				if (CanChange(true)) {
					m_IDProjectOrModel = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The project or model this setting is associated to.
		/// </summary>
		 public VisualFramework ProjectOrModel {
			// Unlike the other getters this reads the stored ID without OnAccess. A cache hit is
			// returned directly; otherwise a collection filtered to this one ID is loaded.
			get {
				if (m_IDProjectOrModel != Guid.Empty) {
					AlnoLix.Tree.ITreeBase tmp;
					tmp = Root().Cache.GetObject(m_IDProjectOrModel);
					if (tmp is VisualFramework) {
						return (VisualFramework)tmp;
					} else {
						VisualFrameworks ao;
						ao = Root().Factory.CreateVisualFrameworks(null, this.IsReadOnly);
						// The GUID is written uppercased into the filter text.
						ao.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectOrModel.ToString().ToUpper() + "'" );
						return ao[m_IDProjectOrModel];
					}
				} else {
					return null;
				}
			}
		}
		/// <summary>
		/// The ID of the <see cref="AlnoLix.Tree.AuthorizationObject"/> the setting is built for.
		/// </summary>
		public Guid AuthorizationObjectID {
			get {
				return m_IDAuthorizationObject;
			}
			// Internal setters bypass CanChange(true) and SetChanged(), so values set here are not
			// marked as changed.
			internal set {
				m_IDAuthorizationObject = value;
			}
		}
		/// <summary>
		/// The <see cref="AlnoLix.Tree.AuthorizationObject"/> this setting is built for.
		/// </summary>
		public AuthorizationObject AuthorizationObject {
			get {
				OnAccess();
				if (m_IDAuthorizationObject != Guid.Empty) {
					AlnoLix.Tree.ITreeBase tmp;
					tmp = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (tmp is AuthorizationObject) {
						return (AuthorizationObject)tmp;
					} else {
						AuthorizationObjects ao;
						ao = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
						ao.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDAuthorizationObject.ToString().ToUpper() + "'" );
						return ao[m_IDAuthorizationObject];
					}
				} else {
					return null;
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					// A null object, or one from a different root, clears the link to Guid.Empty
					// rather than throwing.
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDAuthorizationObject = value.Identification();
						} else {
							m_IDAuthorizationObject = Guid.Empty;
						}
					} else {
						m_IDAuthorizationObject = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The ID of the <see cref="AlnoLix.Tree.Setting"/> defines the setting purpose.
		/// </summary>
		public Guid SettingID {
			get {
				return m_IDSetting;
			}
			internal set {
				m_IDSetting = value;
			}
		}
		/// <summary>
		/// The <see cref="AlnoLix.Tree.Setting"/> object defines the setting purpose.
		/// </summary>
		public Setting Setting {
			get {
				OnAccess();
				if (m_IDSetting!=Guid.Empty) {
					AlnoLix.Tree.ITreeBase tmp;
					tmp = Root().Cache.GetObject(m_IDSetting);
					if (tmp is Setting) {
						return (Setting)tmp;
					} else {
						Settings ao;
						ao = Root().Factory.CreateSettings(null, this.IsReadOnly);
						ao.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDSetting.ToString().ToUpper() + "'" );
						return ao[m_IDSetting];
					}
				} else {
					// A Setting is required, so an empty ID throws instead of returning null.
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"Setting");
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					// Unlike AuthorizationObject, a null value or one from another root throws and
					// leaves the current ID untouched.
					if (value!=null) {
						if (Root() == value.Root()) {
							m_IDSetting = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(),Root().CosID,value.Root().CosID);
						}
					} else {
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The value of the setting.
		/// </summary>
		public string Value {
			get {
				OnAccess();
				return m_Value;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Value = value;
					SetChanged();
				}
			}
		}

		//基础方法区

		/// <summary>
		/// Get the data members of the object.
		/// </summary>
		/// <returns>String collection of data members</returns>
		internal override StringCollection DataMembers()
		{
			// Column names this object maps to database rows; they must match those read in
			// RefreshMember and written in UpdateMember.
			return  new StringCollection() {MEMBER_ID,MEMBER_IDPROJECTORMODEL,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_IDSETTING,MEMBER_VALUE};
		}
		/// <summary>
		/// The default constructor.
		/// </summary>
		 protected internal VisualFrameworkUserSetting (DataCollectionBase Parent, bool ReadOnly) : base (Parent, ReadOnly)  {}
		/// <summary>
		/// Get the ID of this object.
		/// </summary>
		/// <returns>ID in Guid</returns>
		public override Guid Identification() { return m_ID; }
		/// <summary>
		/// Set the ID.
		/// </summary>
		internal override void Identification(Guid ID) { m_ID = ID;}
		/// <summary>
		/// Get the name of the ID column in the database.
		/// </summary>
		internal override string IdentificationColumn() {return MEMBER_ID;}
		/// <summary>
		/// Whether the object has SSO support or not.
		/// </summary>
		internal override bool IsSsoMember() {return OBJECTGROUP_SSO;}
		/// <summary>
		/// This type can sit under more than one kind of parent collection.
		/// </summary>
		internal override bool MultipleParentType() { return true; }
		/// <summary>
		/// Get the name of the object.
		/// </summary>
		/// <returns>String format name</returns>
		 public override string IdentificationName() {return string.Empty;}
		 /// <summary>
		 /// Get the business type of this object.
		 /// </summary>
		 public override string ObjectType() {return OBJECT_TYPE;}
		/// <summary>
		/// Get the business name of this object.
		/// </summary>
		/// <returns>String representing the object in business area.</returns>
		 public static string ObjectName() {return OBJECT_TYPE;}
		 /// <summary>
		 /// Refreshes all children collections to finish internal translations after a NEW object is created.
		 /// </summary>
		protected override void RefreshCollections() {
		}
		 /// <summary>
		 /// Name property does not apply to this object since it is not <see cref="UniquelyNamedDataObject"/>.
		 /// </summary>
		 protected override bool MakeNameUnique() { return false; }

		/// <summary>
		/// Clear name and member properties of the object instance.
		/// </summary>
		protected internal override void Clear() {
			// The ID is left as it is; only the member properties are reset.
			base.Clear();
			m_IDProjectOrModel = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}
		/// <summary>
		/// Obsolete
		/// </summary>
		internal override bool SupportLazyLoading() { return false; }
		internal override void RefreshMember(System.Data.DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			// The authorization link and the value are nullable columns. DBNull maps to Guid.Empty
			// and null, matching how UpdateMember writes them back.
			if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull)) {
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			} else {
				m_IDAuthorizationObject = Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if (!(dr[MEMBER_VALUE] is System.DBNull)) {
				m_Value = (string)dr[MEMBER_VALUE];
			} else {
				m_Value = null;
			}
		}
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			// Guid.Empty is stored as DBNull so that an unset authorization link round-trips
			// through RefreshMember.
			if (m_IDAuthorizationObject == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}
		protected override void UpdateMemberFinished() {
		}
		/// <summary>
		/// Obsolete
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
			if (IsValid) {
			}
		}
		/// <summary>
		/// Obsolete
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive) {
		}

		/// <summary>
		/// Update the children collection members of the object instance and all child collection instance.
		/// </summary>
		/// <param name="recursive">true for recusively update</param>
		/// <param name="throwException">true for Exception when fail to do</param>
		/// <returns>true for success</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			// This record has no child collections, so recursive is not used. Only a valid object
			// that is checked out or new is written, and true is returned when there is nothing to
			// write.
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}
	}
}
