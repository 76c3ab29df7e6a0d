namespace AlnoLix.Tree {
	using System;
	using System.Data;
	using System.Collections.Specialized;
	using System.Xml.Serialization;
	using System.Web.Services;

	using AlnoLix.Tools;
	using AlnoLix.Tools.DWConverters.Json;
	using AlnoLix.TreeDb;

	using ZalneZa.Common.Application;
	using ZalneZa.Common;
	using ZalneZa.CoreAPI;
	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// One settings row that links a project or model to a setting, with an optional authorization
	/// object and a string value. It is saved as a single row and has no child collections.
	/// </summary>
	public class ReportingUserSetting : DataObjectBase {

		#region ReportingUserSetting Constructors

		protected internal ReportingUserSetting(DataCollectionBase<ReportingUserSetting> Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion

		#region DataObject Members

		// Class name	member
		internal const String CLASSNAME = "ReportingUserSetting";
		/// <summary>
		/// The stored object type name differs from the class name. Logging and the trash keys use
		/// this name, so keep the two apart.
		/// </summary>
		internal const String OBJECT_TYPE = "ProjectOrModelUserSetting";
		internal const Boolean OBJECTGROUP_SSO = false;

		// Properties members
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const String MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const String MEMBER_IDSETTING = "IDSetting";
		internal const String MEMBER_VALUE = "Value";


		/// <summary>
		/// Built once from m_ID on first use and reused after that. If Identification(Guid) later
		/// changes m_ID, Oid still holds the old value.
		/// </summary>
		private ObjectId _id;		// cached value, not to be serialized.

		/// <summary>
		/// Closed Object to access Public ID-Property
		/// </summary>
		public ObjectId Oid { get { return (_id == null) ? _id = new ObjectId(this.m_ID) : _id; } }

		/// <summary>
		/// Get the ID for the current object.
		/// </summary>
		/// <returns>At first instance it should be Guid.Empty.</returns> 
		public override Guid Identification() {
			return m_ID;
		}

		/// <summary>
		/// Set the ID for the current object.
		/// </summary>
		/// <param name="ID">An unique ID for this Data Object instance.</param>
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		/// <summary>
		/// The column name to be used as the member´s identification column.
		/// </summary>
		/// <returns>"ID"</returns>
		internal override String IdentificationColumn() {
			return (MEMBER_ID);
		}

		/// <summary>
		/// Returns a StringCollection of all member property names.
		/// </summary>
		/// <returns>The names of all public properties.</returns>
		internal override StringCollection DataMembers() {
			// The order here follows the column layout. Every name must match a DataRow column, or
			// RefreshMember and UpdateMember fail on lookup.
			return new StringCollection { ReportingUserSetting.MEMBER_ID, ReportingUserSetting.MEMBER_IDPROJECTORMODEL, ReportingUserSetting.MEMBER_IDAUTHORIZATIONOBJECT, ReportingUserSetting.MEMBER_IDSETTING, ReportingUserSetting.MEMBER_VALUE };

		}

		/// <summary>
		/// Returns true if this object is a member of the Security Object Group (SSO).
		/// </summary>
		/// <returns>A boolean value witch indicates if this object is an SSO object (TRUE) or not (FALSE). </returns>
		internal override Boolean IsSsoMember() {
			return ReportingUserSetting.OBJECTGROUP_SSO;
		}


		/// <summary>
		/// Checks if the id in propertyvalue must be unique.
		/// </summary>
		/// <returns>True if the namemembers value must be unique in the data source. False if not.</returns>
		protected override Boolean MakeNameUnique() { return false; }


		/// <summary>
		/// Determines whether this data object is part of shared ownership.
		/// </summary>
		/// <returns>Boolean</returns>
		internal override Boolean MultipleParentType() {
			// Returns true because the same setting row can hang under more than one parent
			// collection. The IDProjectOrModel setter can move it between parents.
			return true;
		}

		/// <summary>
		/// A name for the current data object - normally it would to one of the properties.
		/// </summary>
		/// <returns>Mostly "ID" or "Name".</returns>
		public override string IdentificationName() {
			// Returns an empty string because this object has no name column, and MakeNameUnique
			// is false to match.
			return "";
		}

		/// <summary>
		/// Returns the objecttype for this data object.
		/// </summary>
		/// <returns>The name of the object type as string.</returns>
		public override string ObjectType(){
			return ReportingUserSetting.OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the objecttype for this data object.
		/// </summary>
		/// <returns>The name of the object type as string.</returns>
		public static string ObjectName() {
			return ReportingUserSetting.OBJECT_TYPE;
		}

		/// <summary>
		/// Update references. 
		/// (e.g. an object got saved to database for the first time => the dependend objects has to be updated with the new ID)
		/// </summary>
		protected override void RefreshCollections() {

			// This branch is empty: no dependent collections need a new ID written in.
			if (ID == Guid.Empty) {
			}

		}

		/// <summary>
		/// Tells the object to clear all recources it holds
		/// </summary>
		protected internal override void Clear() {
			base.Clear();

			// The foreign keys are reset to Guid.Empty, which the relation getters read as "no
			// link". After Clear, ProjectOrModel and AuthorizationObject return null, while
			// Setting throws.
			m_IDProjectOrModel = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		internal override Boolean SupportLazyLoading() {
			return false;
		}

		/// <summary>
		/// Takes all property members from a dataset and assigns them to the local instance members. 
		/// For empty columns in the database the property will be initialized to the type-specific default values.
		/// </summary>
		/// <param name="dr">The DataRow which holds the raw members to be copied to the properties of this instance.</param>
		internal override void RefreshMember(DataRow dr) {

			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());

			// IDAuthorizationObject is nullable in the database. DBNull maps to Guid.Empty, and
			// UpdateMember turns Guid.Empty back into DBNull, so the round trip keeps null as
			// null.
			if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull)) {
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			}
			else {
				m_IDAuthorizationObject = Guid.Empty;
			}

			// IDSetting and IDProjectOrModel are read without a DBNull check, so the columns are
			// expected to be filled. Whatever DWConvertion.ToGuid makes of an empty string is what
			// gets stored.
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());

			// A NULL Value stays null rather than becoming an empty string, so callers can tell
			// "unset" apart from "empty".
			if (!(dr[MEMBER_VALUE] is System.DBNull)) {
				m_Value = (string)dr[MEMBER_VALUE];
			}
			else {
				m_Value = null;
			}

		}

		/// <summary>
		/// Takes all property members and assigns them to an array which is to be updated to the database.
		/// </summary>
		/// <param name="arr">The array of object[] that holds all values of the instance in column order.</param> 
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			// Guid.Empty is written as DBNull so the optional foreign key column gets NULL and not
			// an all-zero GUID.
			if (m_IDAuthorizationObject == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			// A null m_Value is passed through as null here, not as DBNull; the base save decides
			// how that is handled.
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished() {
		}

		/// <summary>
		/// Refreshes the property to an content detailed used for LazyLoading.
		/// </summary>
		/// <param name="dr">Contains the detailed record to fill the member properties with. 
		/// If null, the property will be filled with the server.</param>
		/// <param name="refresh">True if a replacement of all serialized and non-serialized 
		/// members should be forced.. False if only certain members should be updated.</param>
		protected override void LoadLazy(DataRow dr, Boolean refresh) {
			if (IsValid) {
			}
		}

		/// <summary>
		/// Tells the object to free all possibly unchanged lazy-loading properties for memory-savings.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(Boolean recursive) {
		}

		/// <summary>
		/// Only valid objects are saved, and only when checked out or new. Unchanged loaded objects
		/// return true without touching the database. A false result comes only from a failed
		/// Update when throwException is false.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) {

			// Save local Properties
			if ((IsValid)) {
				if ((IsCheckedout || IsNew)) {
					if ((!(Update(throwException)))) {
						return false;
					}
				}
			}

			return true;

		}

		#endregion

		#region ReportingUserSetting Members

		// Properties definitions members
		public static string Property_ID { get { return "ID"; } }
		public static string Property_IDProjectOrModel { get { return "IDProjectOrModel"; } }
		public static string Property_IDAuthorizationObject { get { return "IDAuthorizationObject"; } }
		public static string Property_IDSetting { get { return "IDSetting"; } }
		public static string Property_Value { get { return "Value"; } }

		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private String m_Value;

		/// <summary>
		/// Returns the identification.
		/// </summary>
		public Guid ID {
			get {
				return this.m_ID;
			}
		}

		public ReportingUserSettingHistories History {
			get {
				// A new history collection is built from the factory on every read. Cache it in
				// the caller if you enumerate it more than once.
				ReportingUserSettingHistories r = this.Root().Factory.CreateReportingUserSettingHistories(this.Root(), this);

				return r;
			}
		}

		public Guid IDProjectOrModel {
			get {
				OnAccess();
				return m_IDProjectOrModel;
			}
			set {
				// OnAccess runs before the write only when the root allows it, so a setter on an
				// unloaded stub may first pull in the stored values.
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					this.m_IDProjectOrModel = value;

					// When the new project or model already has its own ReportingUserSettings
					// collection, the object is moved there. This keeps Parent in line with the
					// foreign key. Reading ProjectOrModel here may hit the database.
					if ((ProjectOrModel != null) && (!(this.Parent.Equals(ProjectOrModel.ReportingUserSettings)))) {
						ApplicationContext.Log.Debug(GetType(), 101, "ReportingUserSetting {0} is changing Parent to {1}", this.Identification(), ProjectOrModel.Identification());
						Parent = ProjectOrModel.ReportingUserSettings;
					}
					SetChanged();
				}
			}
		}

		public Reporting ProjectOrModel {
			get {
				if (m_IDProjectOrModel != Guid.Empty) {
					// The root cache is checked first. On a miss, a fresh Reportings collection
					// with no parent is loaded, filtered by an upper-case ID string. It returns
					// whatever the indexer gives for an ID that was not found.
					ITreeBase tb = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (tb is Reporting) {
						return (Reporting)tb;
					}
					else {
						Reportings dwc = this.Root().Factory.CreateReportings(null, IsReadOnly);
						dwc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");

						return dwc[this.m_IDProjectOrModel];
					}
				}

				return null;
			}
		}



		/// <summary>
		/// The internal setter writes the raw ID with no CanChange or SetChanged call, so it is
		/// meant for loading and wiring, not for user edits.
		/// </summary>
		public Guid AuthorizationObjectID {
			get { return this.m_IDAuthorizationObject; }
			internal set { this.m_IDAuthorizationObject = value; }
		}

		public AuthorizationObject AuthorizationObject {
			get {
				OnAccess();
				if (m_IDAuthorizationObject != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (tb is AuthorizationObject) {
						return (AuthorizationObject)tb;
					}
					else {
						AuthorizationObjects dwc = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
						dwc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");

						return dwc[this.m_IDAuthorizationObject];
					}
				}

				return null;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					if (value != null) {
						// An authorization object from a different root is not stored; the link is
						// cleared to Guid.Empty instead. Setting, by contrast, throws in that
						// case.
						if (this.Root() == value.Root()) {
							this.m_IDAuthorizationObject = value.Identification();
						}
						else {
							this.m_IDAuthorizationObject = Guid.Empty;
						}
					}
					else { this.m_IDAuthorizationObject = Guid.Empty; }
					SetChanged();
				}
			}
		}




		public Guid SettingID {
			get { return this.m_IDSetting; }
			internal set { this.m_IDSetting = value; }
		}

		public Setting Setting {
			get {
				OnAccess();
				if (m_IDSetting != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_IDSetting);
					if (tb is Setting) {
						return (Setting)tb;
					}
					else {
						Settings dwc = this.Root().Factory.CreateSettings(null, IsReadOnly);
						dwc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");

						return dwc[this.m_IDSetting];
					}
				}

				// Setting is a required link. An empty ID throws instead of returning null, unlike
				// the optional relations above.
				throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting"));
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							this.m_IDSetting = value.Identification();
						}
						else {
							throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
						}
					}
					else { throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("Setting")); }
					SetChanged();
				}
			}
		}


		public String Value {
			get {
				OnAccess();
				return this.m_Value;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess(); // set needs a Access in some cases
				}

				if (CanChange(true)) {
					this.m_Value = value;
					SetChanged();
				}
			}
		}

		#endregion
	}
}
