namespace AlnoLix.Tree {

	using ZalneZa.Common;
	using System;
	using System.Data;

	/// <summary>
	/// A ModelDocumentationExcelStep can be described with the following properties:
	/// 
	/// - History: Gets the history.
	/// - ModelDocumentationExcel: Gets the ModelDocumentationExcel.
	/// - Name: Gets or sets the name.
	/// - Description: Gets or sets the description.
	/// - Range: Gets or sets the range.
	/// - GroupLevel: Gets or sets the groupLevel.
	/// - PageBreakLevel: Gets or sets the pageBreakLevel.
	/// - HasHeader: Gets or sets the hasHeader.
	/// - ConvertToValue: Gets or sets the convertToValue.
	/// - ProjectCommand: Gets or sets the ProjectCommand.
	/// </summary> 
	public class ModelDocumentationExcelStep : DataObjectBase {

		/// <summary>
		/// Name starts as an empty string rather than null, and Clear resets it to one, so
		/// IdentificationName never returns null for a fresh or cleared step.
		/// </summary>
		private string m_Name = "";
		/// <summary>
		/// GroupLevel is nullable through IntValue: SetNull marks it empty and UpdateMember then
		/// writes DBNull, so callers must check Null before reading Value.
		/// </summary>
		private IntValue m_GroupLevel = new IntValue(IntValue.DefaultValue, false);

		internal const string CLASSNAME = "ModelDocumentationExcelStep";

		/// <summary>
		/// Property returning the name of the ID member.
		/// </summary>
		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}

		public static string Property_IDModelDocumentationExcel {
			get {
				return MEMBER_IDMODELDOCUMENTATIONEXCEL;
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

		public static string Property_Range {
			get {
				return MEMBER_RANGE;
			}
		}

		public static string Property_GroupLevel {
			get {
				return MEMBER_GROUPLEVEL;
			}
		}

		public static string Property_PageBreakLevel {
			get {
				return MEMBER_PAGEBREAKLEVEL;
			}
		}

		public static string Property_HasHeader {
			get {
				return MEMBER_HASHEADER;
			}
		}

		public static string Property_ConvertToValue {
			get {
				return MEMBER_CONVERTTOVALUE;
			}
		}

		public static string Property_IDProjectCommand {
			get {
				return MEMBER_IDPROJECTCOMMAND;
			}
		}

		#region private const string definitions

		/// <summary>
		/// This constant is the type of the object property. It is normally set to ModelDocumentationExcelStep
		/// </summary>
		internal const string OBJECT_TYPE = "ModelDocumentationExcelStep";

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
		internal const string MEMBER_IDMODELDOCUMENTATIONEXCEL = "IDModelDocumentationExcel";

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
		internal const string MEMBER_RANGE = "Range";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_GROUPLEVEL = "GroupLevel";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_PAGEBREAKLEVEL = "PageBreakLevel";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_HASHEADER = "HasHeader";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_CONVERTTOVALUE = "ConvertToValue";

		/// <summary>
		/// This constant is the name of a member in the database.
		/// </summary>
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";

		#endregion

		/// <summary>
		/// Built lazily by Oid from m_ID; it is never rebuilt, so it keeps the ID that was current
		/// when Oid was first read.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDModelDocumentationExcel;
		private string m_Description;
		private string m_Range;
		private string m_PageBreakLevel;
		private bool m_HasHeader;
		private bool m_ConvertToValue;
		private System.Guid m_IDProjectCommand;

		internal override System.Collections.Specialized.StringCollection DataMembers() {

            // The column names in this list must match the members read in RefreshMember and
            // written in UpdateMember, or a save or load will miss a column.
            return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDMODELDOCUMENTATIONEXCEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_RANGE, MEMBER_GROUPLEVEL, MEMBER_PAGEBREAKLEVEL, MEMBER_HASHEADER, MEMBER_CONVERTTOVALUE, MEMBER_IDPROJECTCOMMAND };
        }

		#region Constructors

		/// <summary>
		/// Constructor. It is marked as protected internal, so that the class factory can create new instances.
		/// </summary>
		/// <param name="Parent">Parent DataCollectionBase</param>
		/// <param name="ReadOnly">Indicator saying if the object shall be read only</param>
		protected internal ModelDocumentationExcelStep(DataCollectionBase<ModelDocumentationExcelStep> Parent, bool ReadOnly) : base(Parent, ReadOnly) {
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
			// Only the key is changed here; the cached Oid keeps the old ID if it has already been
			// built.
			m_ID = ID;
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
			// True lets a step move between parent collections; the IDModelDocumentationExcel
			// setter relies on this when it reassigns Parent.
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

			// A step without an ID has never been saved and so has nothing to refresh.
			if (ID == System.Guid.Empty) {
				return;
			}

		}

		protected override bool MakeNameUnique() {
			// Returning false leaves duplicate step names as they are instead of renaming them.
			return false;
		}

		/// <summary>
		/// Method setting the object to a clean state (not valid)
		/// </summary>
		protected internal override void Clear() {

			// The base state is reset first, then every field goes back to its empty value:
			// Guid.Empty for links, null for optional text, false for flags.
			base.Clear();
			m_IDModelDocumentationExcel = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_Range = null;
			m_GroupLevel.SetNull();
			m_PageBreakLevel = null;
			m_HasHeader = false;
			m_ConvertToValue = false;
			m_IDProjectCommand = System.Guid.Empty;
		}

		#endregion

		#region Populate / update data and supporting methods

		/// <summary>
		/// Method telling if lazy loading shall be used for the object.
		/// </summary>
		/// <returns>True/False</returns>
		internal override bool SupportLazyLoading() {

			// Lazy loading is off, so RefreshMember fills every field at once and LoadLazy has
			// nothing to load.
			return false;
		}

		/// <summary>
		/// Method used for populating the member variables of the object
		/// </summary>
		/// <param name="dr">A data row with data</param>
		internal override void RefreshMember(DataRow dr) {
			// ID and IDModelDocumentationExcel have no DBNull check, so the row must always carry
			// both; the same holds for Name, HasHeader and ConvertToValue below.
			m_ID = ((System.Guid)Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString()));
			m_IDModelDocumentationExcel = ((System.Guid)Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELDOCUMENTATIONEXCEL].ToString()));
			m_Name = ((string)dr[MEMBER_NAME]);
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = ((string)dr[MEMBER_DESCRIPTION]);
			} else {
				m_Description = null;
			}
			if (!(dr[MEMBER_RANGE] is System.DBNull)) {
				m_Range = ((string)dr[MEMBER_RANGE]);
			} else {
				m_Range = null;
			}
			if (!(dr[MEMBER_GROUPLEVEL] is System.DBNull)) {
				m_GroupLevel.Value = Convert.ToInt32(dr[MEMBER_GROUPLEVEL]);
			} else {
				m_GroupLevel.SetNull();
			}
			if (!(dr[MEMBER_PAGEBREAKLEVEL] is System.DBNull)) {
				m_PageBreakLevel = ((string)dr[MEMBER_PAGEBREAKLEVEL]);
			} else {
				m_PageBreakLevel = null;
			}
			m_HasHeader = ((bool)Tools.DWConvertion.ToBoolean(dr[MEMBER_HASHEADER]));
			m_ConvertToValue = ((bool)Tools.DWConvertion.ToBoolean(dr[MEMBER_CONVERTTOVALUE]));
			// A DBNull project command is read back as Guid.Empty, the same value UpdateMember
			// turns into DBNull, so an unset link survives a load and save unchanged.
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull)) {
				m_IDProjectCommand = ((System.Guid)Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString()));
			} else {
				m_IDProjectCommand = System.Guid.Empty;
			}
		}

		/// <summary>
		/// Method used for preparing member data before an insert/update is going to take place
		/// </summary>
		/// <param name="dt">Datatable with columns</param>
		/// <param name="arr">Array of values that is going to be used in an update</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELDOCUMENTATIONEXCEL)] = m_IDModelDocumentationExcel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_RANGE)] = m_Range;
			// A null GroupLevel is stored as DBNull, not as the IntValue default number.
			if (m_GroupLevel.Null) {
				arr[dt.Columns.IndexOf(MEMBER_GROUPLEVEL)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_GROUPLEVEL)] = m_GroupLevel.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_PAGEBREAKLEVEL)] = m_PageBreakLevel;
			arr[dt.Columns.IndexOf(MEMBER_HASHEADER)] = m_HasHeader;
			arr[dt.Columns.IndexOf(MEMBER_CONVERTTOVALUE)] = m_ConvertToValue;
			// Guid.Empty stands for no linked project command and is saved as DBNull; Description,
			// Range and PageBreakLevel pass null straight through instead.
			if ((m_IDProjectCommand == System.Guid.Empty)) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
			}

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
			// Returns early for an object that is not valid; it has no lazy members to load
			// otherwise.
			if (!IsValid) {
				return;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {

			if (IsValid) {
				// Only steps that are checked out or new are written; any other step counts as a
				// success without a save.
				if (IsCheckedout || IsNew) {
					// A failed update returns false unless throwException makes Update throw
					// instead.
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
				// The ObjectId is made once from m_ID and reused on later reads.
				if ((_id == null)) {
					_id = new global::ZalneZa.Common.ObjectId(m_ID);
				}
				return _id;
			}
		}

		/// <summary>
		/// Property getting the History. The History collection can be used to load historical versions of the current object.
		/// </summary>
		public ModelDocumentationExcelStepHistories History {
			get {
				// A new history collection is built on every read, so each access starts fresh.
				ModelDocumentationExcelStepHistories tmp = this.Root().Factory.CreateModelDocumentationExcelStepHistories(this.Root(), this);
				return tmp;
			}
		}

		/// <summary>
		/// Property getting or setting the IDModelDocumentationExcel. Setting this property marks the object as changed.
		/// </summary>
		public System.Guid IDModelDocumentationExcel {
			get {
				OnAccess();
				return m_IDModelDocumentationExcel;
			}
			set {
				// Setters call OnAccess only when the root allows it, so a setter can change a
				// field without reloading the object first.
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// CanChange(true) gates the write; when it refuses, the value is dropped and the
				// object is not marked changed.
				if (CanChange(true)) {
					m_IDModelDocumentationExcel = value;
					// Change the Parent reference to a new ModelDocumentationExcelSteps collection
					if ((ModelDocumentationExcel != null) && (Parent != (ModelDocumentationExcel.ModelDocumentationExcelSteps))) {
						global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ModelDocumentationExcelStep {0} is changing Parent to {1}", new object[] {
									Identification(),
									ModelDocumentationExcel.Identification()});
						Parent = (ModelDocumentationExcel.ModelDocumentationExcelSteps);
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting the ModelDocumentationExcel. It is taken from the cache or loaded on demand.
		/// </summary>
		public ModelDocumentationExcel ModelDocumentationExcel {
			get {
				// Like ProjectCommand, this getter calls OnAccess so the ID is loaded before use.
				OnAccess();
				if ((m_IDModelDocumentationExcel != System.Guid.Empty)) {
					// The cache is checked first; a database load happens only on a miss or when
					// the cached object is of another type.
					global::ZalneZa.Common.ITreeBase c = this.Root().Cache.GetObject(m_IDModelDocumentationExcel);
					if ((c is ModelDocumentationExcel)) {
						return ((ModelDocumentationExcel)(c));
					}
					ModelDocumentationExcels tmp = this.Root().Factory.CreateModelDocumentationExcels(null, IsReadOnly);
					// The filter uses the upper-case form of the GUID, for example ID='1A2B…'.
					tmp.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDModelDocumentationExcel.ToString().ToUpper() + "\'"))));
					// Returns whatever the loaded collection holds for this ID, which may be
					// nothing if the row no longer exists.
					return (tmp[m_IDModelDocumentationExcel]);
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
		/// Property getting or setting the Range. Setting this property marks the object as changed.
		/// </summary>
		public string Range {
			get {
				OnAccess();
				return m_Range;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Range = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the GroupLevel. Setting this property marks the object as changed.
		/// </summary>
		public IntValue GroupLevel {
			get {
				OnAccess();
				return m_GroupLevel;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_GroupLevel = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the PageBreakLevel. Setting this property marks the object as changed.
		/// </summary>
		public string PageBreakLevel {
			get {
				OnAccess();
				return m_PageBreakLevel;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_PageBreakLevel = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the HasHeader. Setting this property marks the object as changed.
		/// </summary>
		public bool HasHeader {
			get {
				OnAccess();
				return m_HasHeader;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_HasHeader = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the ConvertToValue. Setting this property marks the object as changed.
		/// </summary>
		public bool ConvertToValue {
			get {
				OnAccess();
				return m_ConvertToValue;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_ConvertToValue = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property getting or setting the IDProjectCommand.
		/// </summary>
		public System.Guid ProjectCommandID {
			// Reading and setting this property skips OnAccess, CanChange and SetChanged, so an
			// internal set does not mark the step as changed.
			get {
				return m_IDProjectCommand;
			}
			internal set {
				m_IDProjectCommand = value;
			}
		}

		/// <summary>
		/// Property getting or setting the ProjectCommand. It is taken from the cache or loaded on demand. Setting this property marks the object as changed.
		/// </summary>
		public AlnoLix.Tree.ProjectCommand ProjectCommand {
			get {
				OnAccess();
				// Guid.Empty means no project command is linked, and null is returned.
				if ((m_IDProjectCommand != System.Guid.Empty)) {
					global::ZalneZa.Common.ITreeBase c = this.Root().Cache.GetObject(m_IDProjectCommand);
					if ((c is ProjectCommand)) {
						return ((ProjectCommand)(c));
					}
					ProjectCommands tmp = this.Root().Factory.CreateProjectCommands(null, IsReadOnly);
					tmp.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDProjectCommand.ToString().ToUpper() + "\'"))));
					return (tmp[m_IDProjectCommand]);
				} else {
					return null;
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					if ((value != null)) {
						// A command from another root is not linked; the link is cleared to
						// Guid.Empty while the step is still marked changed.
						if (Root() == (value.Root())) {
							m_IDProjectCommand = value.Identification();
						} else {
							m_IDProjectCommand = System.Guid.Empty;
						}
					} else {
						// Setting null clears the link, and it is saved as DBNull.
						m_IDProjectCommand = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
	}
}
