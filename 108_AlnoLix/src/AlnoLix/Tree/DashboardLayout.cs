/*
 * Represents one stored dashboard layout row and keeps its fields in step with a data table.
 * RefreshMember reads the eager columns, and UpdateMember writes every column back into an object
 * array indexed by column position. XMLTheme is loaded on its own through LoadLazy and tracked by
 * two flags, so it can be dropped and reloaded later unless it has been edited. The Dashboard,
 * DashboardTheme and XMLThemeDefinition references are stored as GUIDs and resolved on read, first
 * through the root cache and then through a collection query on one ID. The child
 * DashboardWidgetLayouts collection is built on first access and takes part in refresh, unload and
 * recursive saves.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Specialized;
	using System.Data;
	using ZalneZa.Common;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;

	///-------------------------------------------------------------------------
	/// <summary>
	/// The dashboard layout is one part of a dashboard definition. The layout determines the width and height of the
	/// dashboard.
	/// </summary>
	///-------------------------------------------------------------------------
	public class DashboardLayout : DataObjectBase
	{


		#region Constants


		internal const string CLASSNAME = "DashboardLayout";
		internal const string OBJECT_TYPE = "DashboardLayout";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These are the data table column names. RefreshMember uses them as DataRow keys and
		/// UpdateMember uses them to find column positions, and the Property_* getters expose the
		/// same strings.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDDASHBOARD = "IDDashboard";
		internal const string MEMBER_TYPE = "Type";
		internal const string MEMBER_WIDTH = "Width";
		internal const string MEMBER_HEIGHT = "Height";
		internal const string MEMBER_SHOWHEADERS = "ShowHeaders";
		internal const string MEMBER_SHOWBORDERS = "ShowBorders";
		internal const string MEMBER_WIDGETSPACING = "WidgetSpacing";
		internal const string MEMBER_IDDASHBOARDTHEME = "IDDashboardTheme";
		internal const string MEMBER_XMLTHEME = "XMLTheme";
		internal const string MEMBER_IDXMLTHEMEDEFINITION = "IDXMLThemeDefinition";

		#endregion


		#region Private Fields

		/// <summary>
		/// Holds the ObjectId built from m_ID on the first read of Oid, and that instance is
		/// returned from then on.
		/// </summary>
		private ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDDashboard;
		private string m_Type = "";
		private int m_Width;
		private int m_Height;
		private bool m_ShowHeaders;
		private bool m_ShowBorders;
		private int m_WidgetSpacing;
		private System.Guid m_IDDashboardTheme;
		private string m_XMLTheme;
		/// <summary>
		/// m_Lazy_XMLTheme is true once m_XMLTheme holds a loaded or assigned value.
		/// m_Changed_XMLTheme is true from a setter assignment until UpdateMemberFinished or a
		/// reload clears it.
		/// </summary>
		private bool m_Lazy_XMLTheme;
		private bool m_Changed_XMLTheme;
		private System.Guid m_IDXMLThemeDefinition;
		/// <summary>
		/// Stays null until the DashboardWidgetLayouts getter runs while the identification is
		/// non-empty.
		/// </summary>
		private DashboardWidgetLayouts m_DashboardWidgetLayouts;

		#endregion


		#region Property names

		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}
		public static string Property_IDDashboard {
			get {
				return MEMBER_IDDASHBOARD;
			}
		}
		public static string Property_Type {
			get {
				return MEMBER_TYPE;
			}
		}
		public static string Property_Width {
			get {
				return MEMBER_WIDTH;
			}
		}
		public static string Property_Height {
			get {
				return MEMBER_HEIGHT;
			}
		}
		public static string Property_ShowHeaders {
			get {
				return MEMBER_SHOWHEADERS;
			}
		}
		public static string Property_ShowBorders {
			get {
				return MEMBER_SHOWBORDERS;
			}
		}
		public static string Property_WidgetSpacing {
			get {
				return MEMBER_WIDGETSPACING;
			}
		}
		public static string Property_IDDashboardTheme {
			get {
				return MEMBER_IDDASHBOARDTHEME;
			}
		}
		public static string Property_XMLTheme {
			get {
				return MEMBER_XMLTHEME;
			}
		}
		public static string Property_IDXMLThemeDefinition {
			get {
				return MEMBER_IDXMLTHEMEDEFINITION;
			}
		}

		internal override StringCollection DataMembers()
		{
			// Lists all eleven columns, including XMLTheme, even though RefreshMember skips it and
			// LoadLazy fills it separately.
			return new StringCollection() { MEMBER_ID, MEMBER_IDDASHBOARD, MEMBER_TYPE, MEMBER_WIDTH, MEMBER_HEIGHT, MEMBER_SHOWHEADERS, MEMBER_SHOWBORDERS, MEMBER_WIDGETSPACING, MEMBER_IDDASHBOARDTHEME, MEMBER_XMLTHEME, MEMBER_IDXMLTHEMEDEFINITION };
		}

		#endregion


		#region Instance Constructors

		protected internal DashboardLayout(DataCollectionBase<DashboardLayout> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion


		#region Object related methods

		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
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
			return "DashboardLayout";
		}

		public static string ObjectName()
		{
			return "DashboardLayout";
		}

		/// <summary>
		/// A layout with an empty ID has no child rows to refresh. A child collection that was
		/// never created needs no refresh, because its getter builds it fresh from the store.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty) {
				return;
			}
			if (m_DashboardWidgetLayouts != null) {
				m_DashboardWidgetLayouts.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every data field to its default after the base reset; m_ID and the cached _id are
		/// not touched here.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDDashboard = System.Guid.Empty;
			m_Type = "";
			m_Width = 0;
			m_Height = 0;
			m_ShowHeaders = false;
			m_ShowBorders = false;
			m_WidgetSpacing = 0;
			m_IDDashboardTheme = System.Guid.Empty;
			m_XMLTheme = null;
			m_Lazy_XMLTheme = false;
			m_IDXMLThemeDefinition = System.Guid.Empty;
			m_DashboardWidgetLayouts = null;
		}

		/// <summary>
		/// Returning true lets the base class treat XMLTheme as a lazily loaded column handled by
		/// LoadLazy and FreeUnchangedLazyProperties.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Fills every field except XMLTheme. Only the two theme ID columns are checked for DBNull,
		/// and a null there becomes Guid.Empty; the other columns are converted directly and are
		/// expected to hold values.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDDashboard = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARD].ToString());
			m_Type = (string)dr[MEMBER_TYPE];
			m_Width = System.Convert.ToInt32(dr[MEMBER_WIDTH]);
			m_Height = System.Convert.ToInt32(dr[MEMBER_HEIGHT]);
			m_ShowHeaders = DWConvertion.ToBoolean(dr[MEMBER_SHOWHEADERS]);
			m_ShowBorders = DWConvertion.ToBoolean(dr[MEMBER_SHOWBORDERS]);
			m_WidgetSpacing = System.Convert.ToInt32(dr[MEMBER_WIDGETSPACING]);
			if (!(dr[MEMBER_IDDASHBOARDTHEME] is System.DBNull)) {
				m_IDDashboardTheme = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDTHEME].ToString());
			} else {
				m_IDDashboardTheme = System.Guid.Empty;
			}
			if (!(dr[MEMBER_IDXMLTHEMEDEFINITION] is System.DBNull)) {
				m_IDXMLThemeDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLTHEMEDEFINITION].ToString());
			} else {
				m_IDXMLThemeDefinition = System.Guid.Empty;
			}
		}

		/// <summary>
		/// Lazy properties are loaded before the array is filled. Otherwise an unloaded m_XMLTheme,
		/// which is null, would be written into the XMLTheme column.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded()) {
				LoadLazyProperties(true);
			}
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARD)] = m_IDDashboard;
			arr[dt.Columns.IndexOf(MEMBER_TYPE)] = m_Type;
			arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = m_Width;
			arr[dt.Columns.IndexOf(MEMBER_HEIGHT)] = m_Height;
			arr[dt.Columns.IndexOf(MEMBER_SHOWHEADERS)] = m_ShowHeaders;
			arr[dt.Columns.IndexOf(MEMBER_SHOWBORDERS)] = m_ShowBorders;
			arr[dt.Columns.IndexOf(MEMBER_WIDGETSPACING)] = m_WidgetSpacing;
			// This mirrors RefreshMember: Guid.Empty is stored as DBNull, so an unset theme
			// survives a round trip. For example, Empty goes out as DBNull and comes back as
			// Empty.
			if (m_IDDashboardTheme == System.Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDTHEME)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDTHEME)] = m_IDDashboardTheme;
			}
			arr[dt.Columns.IndexOf(MEMBER_XMLTHEME)] = m_XMLTheme;
			if (m_IDXMLThemeDefinition == System.Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTHEMEDEFINITION)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTHEMEDEFINITION)] = m_IDXMLThemeDefinition;
			}
		}

		/// <summary>
		/// Once the row has been written, the XMLTheme value counts as unchanged again, so
		/// FreeUnchangedLazyProperties may drop it afterwards.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XMLTheme = false;
		}

		/// <summary>
		/// The column is read only when the object is valid, and only if it is not yet loaded or
		/// refresh is true. With refresh set, an unsaved edit is overwritten and its changed flag
		/// is cleared.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid) {
				if (!m_Lazy_XMLTheme || refresh) {
					if (!(dr[MEMBER_XMLTHEME] is System.DBNull)) {
						m_XMLTheme = (string)dr[MEMBER_XMLTHEME];
					} else {
						m_XMLTheme = null;
					}
					m_Lazy_XMLTheme = true;
					m_Changed_XMLTheme = false;
				}
			}
		}

		/// <summary>
		/// Only a loaded, unedited XMLTheme is released, so a pending edit is never thrown away
		/// before it is saved. With recursive, the request is passed on to the child widget layouts
		/// if they exist.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XMLTheme && !m_Changed_XMLTheme) {
				m_Lazy_XMLTheme = false;
				m_XMLTheme = null;
			}
			if (recursive && m_DashboardWidgetLayouts != null) {
				m_DashboardWidgetLayouts.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// The layout itself is saved only when it is checked out or new, and the children are
		/// saved afterwards. The method returns false at the first failed step. An invalid object
		/// returns true without saving anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
				if (recursive && m_DashboardWidgetLayouts != null && !m_DashboardWidgetLayouts.UpdateChilds(recursive, throwException)) {
					return false;
				}
			}
			return true;
		}

		#endregion


		#region Public Properties

		public System.Guid ID {
			get {
				return m_ID;
			}
		}

		public ObjectId Oid {
			get {
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}

		/// <summary>
		/// Each read asks the factory for a new history collection bound to this layout.
		/// </summary>
		public DashboardLayoutHistories History {
			get {
				DashboardLayoutHistories histories = this.Root().Factory.CreateDashboardLayoutHistories(this.Root(), this);
				return histories;
			}
		}

		public System.Guid IDDashboard {
			get {
				OnAccess();
				return m_IDDashboard;
			}
			// The ID is assigned before the Dashboard lookup, because that lookup reads
			// m_IDDashboard. If the new dashboard resolves and its DashboardLayouts collection is
			// not the current Parent, the layout is moved into that collection and the move is
			// logged.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IDDashboard = value;
					if (this.Dashboard != null && !Parent.Equals(this.Dashboard.DashboardLayouts)) {
						ApplicationContext.Log.Debug(GetType(), 101, "DashboardLayout {0} is changing Parent to {1}", new object[] { Identification(), this.Dashboard.Identification() });
						Parent = this.Dashboard.DashboardLayouts;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Unlike the scalar getters, this does not call OnAccess. A cache hit that is not a
		/// Dashboard falls through to a query on the upper-case GUID string. An empty ID yields
		/// null.
		/// </summary>
		public Dashboard Dashboard {
			get {
				if (m_IDDashboard != System.Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDDashboard);
					if (cached is Dashboard) {
						return (Dashboard)cached;
					}
					Dashboards collection = this.Root().Factory.CreateDashboards(null, IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboard.ToString().ToUpper() + "'");
					return collection[m_IDDashboard];
				}
				return null;
			}
		}

		public string Type {
			get {
				OnAccess();
				return m_Type;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Type = value;
					SetChanged();
				}
			}
		}

		public int Width {
			get {
				OnAccess();
				return m_Width;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Width = value;
					SetChanged();
				}
			}
		}

		public int Height {
			get {
				OnAccess();
				return m_Height;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Height = value;
					SetChanged();
				}
			}
		}

		public bool ShowHeaders {
			get {
				OnAccess();
				return m_ShowHeaders;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_ShowHeaders = value;
					SetChanged();
				}
			}
		}

		public bool ShowBorders {
			get {
				OnAccess();
				return m_ShowBorders;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_ShowBorders = value;
					SetChanged();
				}
			}
		}

		public int WidgetSpacing {
			get {
				OnAccess();
				return m_WidgetSpacing;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_WidgetSpacing = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Reads and writes the raw GUID without OnAccess, CanChange or SetChanged, so an internal
		/// assignment here does not mark the object as changed.
		/// </summary>
		public System.Guid DashboardThemeID {
			get {
				return m_IDDashboardTheme;
			}
			internal set {
				m_IDDashboardTheme = value;
			}
		}

		public DashboardTheme DashboardTheme {
			get {
				OnAccess();
				if (m_IDDashboardTheme != System.Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDDashboardTheme);
					if (cached is DashboardTheme) {
						return (DashboardTheme)cached;
					}
					DashboardThemes collection = this.Root().Factory.CreateDashboardThemes(null, IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboardTheme.ToString().ToUpper() + "'");
					return collection[m_IDDashboardTheme];
				}
				return null;
			}
			// A null theme, or a theme from a different root, quietly stores Guid.Empty and still
			// marks the object as changed. No exception is raised.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDDashboardTheme = value.Identification();
						} else {
							m_IDDashboardTheme = System.Guid.Empty;
						}
					} else {
						m_IDDashboardTheme = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The first read triggers the lazy load unless the value is already loaded or the object
		/// reports itself as lazily loaded.
		/// </summary>
		public string XMLTheme {
			get {
				OnAccess();
				if (!m_Lazy_XMLTheme && !LazyLoaded()) {
					LoadLazyProperties(true);
				}
				return m_XMLTheme;
			}
			// The value is flagged as both loaded and changed. That stops LoadLazy without refresh
			// from overwriting it and stops FreeUnchangedLazyProperties from discarding it.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_XMLTheme = value;
					m_Lazy_XMLTheme = true;
					m_Changed_XMLTheme = true;
					SetChanged();
				}
			}
		}

		public System.Guid XMLThemeDefinitionID {
			get {
				return m_IDXMLThemeDefinition;
			}
			internal set {
				m_IDXMLThemeDefinition = value;
			}
		}

		/// <summary>
		/// Follows the same cache-then-query resolution and the same Guid.Empty fallback on a null
		/// or foreign-root value as DashboardTheme.
		/// </summary>
		public XMLType XMLThemeDefinition {
			get {
				OnAccess();
				if (m_IDXMLThemeDefinition != System.Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDXMLThemeDefinition);
					if (cached is XMLType) {
						return (XMLType)cached;
					}
					XMLTypes collection = this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDXMLThemeDefinition.ToString().ToUpper() + "'");
					return collection[m_IDXMLThemeDefinition];
				}
				return null;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDXMLThemeDefinition = value.Identification();
						} else {
							m_IDXMLThemeDefinition = System.Guid.Empty;
						}
					} else {
						m_IDXMLThemeDefinition = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The collection is built once the identification is non-empty and is filtered on
		/// IDDashboardLayout. The second Init argument is !IsNew, so a layout that is still new
		/// passes false.
		/// </summary>
		public DashboardWidgetLayouts DashboardWidgetLayouts {
			get {
				if (m_DashboardWidgetLayouts == null && Identification() != System.Guid.Empty) {
					m_DashboardWidgetLayouts = this.Root().Factory.CreateDashboardWidgetLayouts(this, IsReadOnly);
					m_DashboardWidgetLayouts.Init(DataObjectBase.WC_PREFIX + "IDDashboardLayout='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardWidgetLayouts;
			}
		}

		#endregion
	}

}
