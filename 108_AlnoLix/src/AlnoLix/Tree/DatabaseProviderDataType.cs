namespace AlnoLix.Tree {

	using ZalneZa.Common;
	using System;
	using System.Data;

	/// <summary>
	/// A DatabaseProviderDataType can be described with the following properties:
	/// 
	/// - History: Gets the history.
	/// - DatabaseProvider: Gets the DatabaseProvider.
	/// - Name: Gets or sets the name.
	/// - Description: Gets or sets the description.
	/// - NativeTypeName: Gets or sets the nativeTypeName.
	/// - DefaultWidth: Gets or sets the defaultWidth.
	/// - DefaultPrecision: Gets or sets the defaultPrecision.
	/// - SQLDefinition: Gets or sets the sQLDefinition.
	/// </summary> 
	public class DatabaseProviderDataType : DataObjectBase {

		/// <summary>
		/// These three string fields start as empty strings and Clear resets them to empty strings;
		/// Description instead falls back to null.
		/// </summary>
		private string m_Name = "";
		private string m_NativeTypeName = "";
		private string m_SQLDefinition = "";

		internal const string CLASSNAME = "DatabaseProviderDataType";

		/// <summary>
		/// Property returning the name of the ID member.
		/// </summary>
		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}

		public static string Property_IDDatabaseProvider {
			get {
				return MEMBER_IDDATABASEPROVIDER;
			}
		}

		public static string Property_Name {
			get {
				return MEMBER_NAME;
			}
		}

		public static string Property_Description {
			get {
				return MEMBER_DESCRIPTION;
			}
		}

		public static string Property_NativeTypeName {
			get {
				return MEMBER_NATIVETYPENAME;
			}
		}

		public static string Property_DefaultWidth {
			get {
				return MEMBER_DEFAULTWIDTH;
			}
		}

		public static string Property_DefaultPrecision {
			get {
				return MEMBER_DEFAULTPRECISION;
			}
		}

		public static string Property_SQLDefinition {
			get {
				return MEMBER_SQLDEFINITION;
			}
		}

		#region private const string definitions

		/// <summary>
		/// This constant is the type of the object property. It is normally set to DatabaseProviderDataType
		/// </summary>
		internal const string OBJECT_TYPE = "DatabaseProviderDataType";

		/// <summary>
		/// This constant is defined to TRUE if the class belongs to a Single Sign-On object
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_ID = "ID";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_NAME = "Name";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_DESCRIPTION = "Description";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_NATIVETYPENAME = "NativeTypeName";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_DEFAULTWIDTH = "DefaultWidth";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_DEFAULTPRECISION = "DefaultPrecision";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_SQLDEFINITION = "SQLDefinition";

		#endregion

		private global::ZalneZa.Common.ObjectId _id;
		/// <summary>
		/// Width and precision are plain ints with no null state, so 0 stands for an unset value
		/// after Clear.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDDatabaseProvider;
		private string m_Description;
		private int m_DefaultWidth;
		private int m_DefaultPrecision;

		internal override System.Collections.Specialized.StringCollection DataMembers() {

            // The column names in this list must match the members read in RefreshMember and
            // written in UpdateMember.
            return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDDATABASEPROVIDER, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_NATIVETYPENAME, MEMBER_DEFAULTWIDTH, MEMBER_DEFAULTPRECISION, MEMBER_SQLDEFINITION };
        }

		#region Constructors

		/// <summary>
		/// Constructor. It is marked as protected internal, so that the class factory can create new instances.
		/// </summary>
		/// <param name="Parent">Parent DataCollectionBase</param>
		/// <param name="ReadOnly">Indicator saying if the object shall be read only</param>
		protected internal DatabaseProviderDataType(DataCollectionBase<DatabaseProviderDataType> Parent, bool ReadOnly) : base(Parent, ReadOnly) {
		}
		#endregion

		/// <summary>
		/// Method returning the key of the object.
		/// </summary>
		/// <returns>The key</returns>
		public override System.Guid Identification() {

			return m_ID;
		}

		/// <summary>
		/// Method setting the key of the object. It is used internally by the framework only.
		/// </summary>
		/// <param name="ID">ID</param>
		internal override void Identification(System.Guid ID) {
			m_ID = ID;
			_id = null;
		}

		/// <summary>
		/// Method returning the identification column. It is used internally by the framework only.
		/// </summary>
		/// <returns>The identification column</returns>
		internal override string IdentificationColumn() {

			return MEMBER_ID;
		}

		internal override bool IsSsoMember() {
			return false;
		}

		internal override bool MultipleParentType() {
			// True lets a data type move between providers' collections; the IDDatabaseProvider
			// setter relies on this.
			return true;
		}

		/// <summary>
		/// Method returning an unique identification of the object. This is normally
		/// just the sames as the Name.
		/// </summary>
		/// <returns>String name</returns>
		public override string IdentificationName() {

			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Method returning the type of the object.
		/// </summary>
		/// <returns>A string with type name.</returns>
		public override string ObjectType() {
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Method returning the type of the object. This is the static variant of the same method.
		/// </summary>
		/// <returns>A string with type name.</returns>
		public static string ObjectName() {
			return OBJECT_TYPE;
		}

		#region Collection handling

		/// <summary>
		/// Method making sure that all owned collections are updated
		/// </summary>
		protected override void RefreshCollections() {

			// A data type without an ID has never been saved and so has nothing to refresh.
			if (ID == System.Guid.Empty) {
				return;
			}

		}

		protected override bool MakeNameUnique() {
			// Returning false leaves duplicate data type names as they are.
			return false;
		}

		/// <summary>
		/// Method setting the object to a clean state (not valid)
		/// </summary>
		protected internal override void Clear() {

			// The base state is reset first, then each field goes back to its empty value.
			base.Clear();
			m_IDDatabaseProvider = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_NativeTypeName = "";
			m_DefaultWidth = 0;
			m_DefaultPrecision = 0;
			m_SQLDefinition = "";
		}

		#endregion

		#region Populate / update data and supporting methods

		/// <summary>
		/// Method telling if lazy loading shall be used for the object.
		/// </summary>
		/// <returns>True/False</returns>
		internal override bool SupportLazyLoading() {

			// Lazy loading is off, so RefreshMember fills every field at once.
			return false;
		}

		/// <summary>
		/// Method used for populating the member variables of the object
		/// </summary>
		/// <param name="dr">A data row with data</param>
		internal override void RefreshMember(DataRow dr) {
			// Only Description is checked for DBNull; the other columns must hold values, or the
			// casts and Convert.ToInt32 fail.
			m_ID = ((System.Guid)Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString()));
			_id = null;
			m_IDDatabaseProvider = ((System.Guid)Tools.DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString()));
			m_Name = ((string)dr[MEMBER_NAME]);
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = ((string)dr[MEMBER_DESCRIPTION]);
			} else {
				m_Description = null;
			}
			m_NativeTypeName = ((string)dr[MEMBER_NATIVETYPENAME]);
			// Convert.ToInt32 accepts any numeric column type, for example a short 18 or a decimal
			// 18.0, and gives 18.
			m_DefaultWidth = ((int)Convert.ToInt32(dr[MEMBER_DEFAULTWIDTH]));
			m_DefaultPrecision = ((int)Convert.ToInt32(dr[MEMBER_DEFAULTPRECISION]));
			m_SQLDefinition = ((string)dr[MEMBER_SQLDEFINITION]);
		}

		/// <summary>
		/// Method used for preparing member data before an insert/update is going to take place
		/// </summary>
		/// <param name="dt">Datatable with columns</param>
		/// <param name="arr">Array of values that is going to be used in an update</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = m_IDDatabaseProvider;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null Description goes into the array as null rather than DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_NATIVETYPENAME)] = m_NativeTypeName;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTWIDTH)] = m_DefaultWidth;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTPRECISION)] = m_DefaultPrecision;
			arr[dt.Columns.IndexOf(MEMBER_SQLDEFINITION)] = m_SQLDefinition;

		}

		/// <summary>
		/// Method called when an insert/update has finished
		/// </summary>
		protected override void UpdateMemberFinished() {
		}

		/// <summary>
		/// Method used for populating a member variable during lazy loading.
		/// NOTE! Make sure, when adding code to this method, that the accessor properties for each member variables
		/// is using OnAccess. If not, an infinite loop may occur.
		/// </summary>
		/// <param name="dr">A data row with data</param>
		/// <param name="refresh">True if the object is being refreshed</param>
		protected override void LoadLazy(DataRow dr, bool refresh) {
			if (!IsValid) {
				return;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {

			if (IsValid) {
				// Only data types that are checked out or new are written; any other is a success
				// without a save.
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Property getting the ID
		/// </summary>
		public System.Guid ID {
			get {
				return m_ID;
			}
		}

		public global::ZalneZa.Common.ObjectId Oid {
			get {
				// The ObjectId is made from m_ID and reused on later reads until the ID changes.
				if ((_id == null)) {
					_id = new global::ZalneZa.Common.ObjectId(m_ID);
				}
				return _id;
			}
		}

		/// <summary>
		/// Property getting the History. The History collection can be used to load historical versions of the current object.
		/// </summary>
		public DatabaseProviderDataTypeHistories History {
			get {
				// A new history collection is built on every read.
				DatabaseProviderDataTypeHistories tmp = this.Root().Factory.CreateDatabaseProviderDataTypeHistories(this.Root(), this);
				return tmp;
			}
		}

		/// <summary>
		/// Property getting or setting the IDDatabaseProvider. Setting this property marks the object as changed.
		/// </summary>
		public System.Guid IDDatabaseProvider {
			get {
				OnAccess();
				return m_IDDatabaseProvider;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// When CanChange refuses, the new provider ID is dropped and the object stays
				// unchanged.
				if (CanChange(true)) {
					m_IDDatabaseProvider = value;
					// Change the Parent reference to a new DatabaseProviderDataTypes collection
					if ((DatabaseProvider != null) && (Parent != (DatabaseProvider.DatabaseProviderDataTypes))) {
						global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "DatabaseProviderDataType {0} is changing Parent to {1}", new object[] {
									Identification(),
									DatabaseProvider.Identification()});
						Parent = (DatabaseProvider.DatabaseProviderDataTypes);
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting the DatabaseProvider. It is taken from the cache or loaded on demand.
		/// </summary>
		public DatabaseProvider DatabaseProvider {
			get {
				if ((m_IDDatabaseProvider != System.Guid.Empty)) {
					// The cache is checked first; the provider is loaded by upper-case ID only on
					// a miss.
					global::ZalneZa.Common.ITreeBase c = this.Root().Cache.GetObject(m_IDDatabaseProvider);
					if ((c is DatabaseProvider)) {
						return ((DatabaseProvider)(c));
					}
					DatabaseProviders tmp = this.Root().Factory.CreateDatabaseProviders(null, IsReadOnly);
					// The filter uses the upper-case form of the GUID, for example ID='1A2B…'.
					tmp.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDDatabaseProvider.ToString().ToUpper() + "\'"))));
					return (tmp[m_IDDatabaseProvider]);
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Property getting or setting the Name. Setting this property marks the object as changed.
		/// </summary>
		public string Name {
			get {
				OnAccess();
				return m_Name;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the Description. Setting this property marks the object as changed.
		/// </summary>
		public string Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the NativeTypeName. Setting this property marks the object as changed.
		/// </summary>
		public string NativeTypeName {
			get {
				OnAccess();
				return m_NativeTypeName;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_NativeTypeName = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the DefaultWidth. Setting this property marks the object as changed.
		/// </summary>
		public int DefaultWidth {
			get {
				OnAccess();
				return m_DefaultWidth;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_DefaultWidth = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the DefaultPrecision. Setting this property marks the object as changed.
		/// </summary>
		public int DefaultPrecision {
			get {
				OnAccess();
				return m_DefaultPrecision;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_DefaultPrecision = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the SQLDefinition. Setting this property marks the object as changed.
		/// </summary>
		public string SQLDefinition {
			get {
				OnAccess();
				return m_SQLDefinition;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_SQLDefinition = value;
					SetChanged();
				}
			}
		}
	}
}
