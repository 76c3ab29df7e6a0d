/*
 * Holds two object types as fields mapped to data rows. DashboardWidgetNetworkNode ties a widget
 * to a widget network through a parameter name and an integer orientation. It has no lazy columns
 * and no child collections, so its lazy-loading and collection hooks are empty. Its two references
 * are mandatory: the getters throw when the stored GUID is empty, and the setters throw on null or
 * on an object from another root. DashboardThemeHistory is a read-only snapshot of a theme row,
 * and each of its getters calls GetMembers before the first read so the fields are filled from
 * RefreshMember.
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
	/// A node of a dashboard widget network, linking a widget by parameter name and orientation.
	/// </summary>
	///-------------------------------------------------------------------------
	public class DashboardWidgetNetworkNode : DataObjectBase
	{


		#region Constants


		internal const string CLASSNAME = "DashboardWidgetNetworkNode";
		internal const string OBJECT_TYPE = "DashboardWidgetNetworkNode";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These are the column names used both as DataRow keys in RefreshMember and for position
		/// lookups in UpdateMember.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDDASHBOARDWIDGETNETWORK = "IDDashboardWidgetNetwork";
		internal const string MEMBER_IDDASHBOARDWIDGET = "IDDashboardWidget";
		internal const string MEMBER_PARAMETERNAME = "ParameterName";
		internal const string MEMBER_ORIENTATION = "Orientation";

		#endregion


		#region Private Fields

		/// <summary>
		/// Caches the ObjectId created from m_ID on the first read of Oid.
		/// </summary>
		private ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDDashboardWidgetNetwork;
		private System.Guid m_IDDashboardWidget;
		private string m_ParameterName = "";
		private int m_Orientation;

		#endregion


		#region Property names

		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}
		public static string Property_IDDashboardWidgetNetwork {
			get {
				return MEMBER_IDDASHBOARDWIDGETNETWORK;
			}
		}
		public static string Property_IDDashboardWidget {
			get {
				return MEMBER_IDDASHBOARDWIDGET;
			}
		}
		public static string Property_ParameterName {
			get {
				return MEMBER_PARAMETERNAME;
			}
		}
		public static string Property_Orientation {
			get {
				return MEMBER_ORIENTATION;
			}
		}

		internal override StringCollection DataMembers()
		{
			// There are five columns, and all of them are read and written eagerly.
			return new StringCollection() { MEMBER_ID, MEMBER_IDDASHBOARDWIDGETNETWORK, MEMBER_IDDASHBOARDWIDGET, MEMBER_PARAMETERNAME, MEMBER_ORIENTATION };
		}

		#endregion


		#region Instance Constructors

		protected internal DashboardWidgetNetworkNode(DataCollectionBase<DashboardWidgetNetworkNode> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
			return "DashboardWidgetNetworkNode";
		}

		public static string ObjectName()
		{
			return "DashboardWidgetNetworkNode";
		}

		/// <summary>
		/// This is empty because the node owns no child collections.
		/// </summary>
		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDDashboardWidgetNetwork = System.Guid.Empty;
			m_IDDashboardWidget = System.Guid.Empty;
			m_ParameterName = "";
			m_Orientation = 0;
		}

		/// <summary>
		/// With lazy loading off, LoadLazy, FreeUnchangedLazyProperties and UpdateMemberFinished
		/// have nothing to do.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// No column is checked for DBNull, so every one of the five is expected to hold a value;
		/// ParameterName is cast directly to string.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDDashboardWidgetNetwork = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDWIDGETNETWORK].ToString());
			m_IDDashboardWidget = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDWIDGET].ToString());
			m_ParameterName = (string)dr[MEMBER_PARAMETERNAME];
			m_Orientation = System.Convert.ToInt32(dr[MEMBER_ORIENTATION]);
		}

		/// <summary>
		/// Writes each field to the array slot found by column name, so the order of the table
		/// columns does not matter.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDWIDGETNETWORK)] = m_IDDashboardWidgetNetwork;
			arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDWIDGET)] = m_IDDashboardWidget;
			arr[dt.Columns.IndexOf(MEMBER_PARAMETERNAME)] = m_ParameterName;
			arr[dt.Columns.IndexOf(MEMBER_ORIENTATION)] = m_Orientation;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// The recursive flag has no effect here because there are no children. The node saves
		/// itself only when it is valid and either checked out or new, and the save result is the
		/// return value.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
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

		/// <summary>
		/// The ObjectId is created from m_ID on the first read and reused afterwards.
		/// </summary>
		public ObjectId Oid {
			get {
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}

		/// <summary>
		/// A new history collection is requested from the factory on every read.
		/// </summary>
		public DashboardWidgetNetworkNodeHistories History {
			get {
				DashboardWidgetNetworkNodeHistories histories = this.Root().Factory.CreateDashboardWidgetNetworkNodeHistories(this.Root(), this);
				return histories;
			}
		}

		/// <summary>
		/// This bypasses CanChange and SetChanged, so an internal assignment does not mark the node
		/// as changed.
		/// </summary>
		public System.Guid DashboardWidgetNetworkID {
			get {
				return m_IDDashboardWidgetNetwork;
			}
			internal set {
				m_IDDashboardWidgetNetwork = value;
			}
		}

		/// <summary>
		/// An empty network ID throws EmptyMemberPropertyException instead of returning null.
		/// Otherwise the cache is tried first, then a query on the upper-case GUID.
		/// </summary>
		public DashboardWidgetNetwork DashboardWidgetNetwork {
			get {
				if (m_IDDashboardWidgetNetwork != System.Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDDashboardWidgetNetwork);
					if (cached is DashboardWidgetNetwork) {
						return (DashboardWidgetNetwork)cached;
					}
					DashboardWidgetNetworks collection = this.Root().Factory.CreateDashboardWidgetNetworks(null, IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboardWidgetNetwork.ToString().ToUpper() + "'");
					return collection[m_IDDashboardWidgetNetwork];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardWidgetNetwork");
			}
			// A foreign-root value throws with both roots' CosID values, and null throws
			// DWCoreEmptyArgumentException. SetChanged runs only after a successful assignment.
			// When CanChange is false, nothing happens.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDDashboardWidgetNetwork = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("DashboardWidgetNetwork");
					}
					SetChanged();
				}
			}
		}

		public System.Guid DashboardWidgetID {
			get {
				return m_IDDashboardWidget;
			}
			internal set {
				m_IDDashboardWidget = value;
			}
		}

		/// <summary>
		/// Resolves the widget the same way as the network, including the exception on an empty ID.
		/// </summary>
		public DashboardWidget DashboardWidget {
			get {
				if (m_IDDashboardWidget != System.Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDDashboardWidget);
					if (cached is DashboardWidget) {
						return (DashboardWidget)cached;
					}
					DashboardWidgets collection = this.Root().Factory.CreateDashboardWidgets(null, IsReadOnly);
					collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboardWidget.ToString().ToUpper() + "'");
					return collection[m_IDDashboardWidget];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardWidget");
			}
			// Applies the same root check and null rejection as the DashboardWidgetNetwork setter.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDDashboardWidget = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("DashboardWidget");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Any string is accepted, with no length or content check.
		/// </summary>
		public string ParameterName {
			get {
				OnAccess();
				return m_ParameterName;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_ParameterName = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The value is stored as given, with no range check.
		/// </summary>
		public int Orientation {
			get {
				OnAccess();
				return m_Orientation;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Orientation = value;
					SetChanged();
				}
			}
		}

		#endregion
	}

	///-------------------------------------------------------------------------
	public class DashboardThemeHistory : HistoryBase
	{

		#region Private Fields

		/// <summary>
		/// These fields are filled only by RefreshMember. Each public getter returns one of them
		/// after ensuring the row has been loaded.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDDashboardCatalog;
		private System.Guid m_IDDashboardParentTheme;
		private string m_Name;
		private System.Guid m_IDNameProjectSharedString;
		private System.Guid m_IDDescProjectSharedString;
		private string m_XMLConfiguration;
		private System.Guid m_IDXMLConfigurationDefinition;
		#endregion


		#region Instance Constructors

		///-------------------------------------------------------------------------
		/// <summary>
		/// Constructor for DashboardThemeHistory.
		/// </summary>
		///-------------------------------------------------------------------------
		internal DashboardThemeHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#endregion



		#region Own methods

		///-------------------------------------------------------------------------
		/// <summary>
		/// Refreshes the content of this DashboardThemeHistory object.
		/// </summary>
		/// <param name="dr">A data row containing the new data.</param>
		///-------------------------------------------------------------------------
		internal override void RefreshMember(DataRow dr)
		{
			// The raw column object goes to DWConvertion.ToGuid without ToString. The three
			// optional ID columns map DBNull to Guid.Empty. IDDashboardCatalog, Name,
			// IDNameProjectSharedString and XMLConfiguration are read without a DBNull check.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDDashboardCatalog = DWConvertion.ToGuid(dr["IDDashboardCatalog"]);
			if (!(dr["IDDashboardParentTheme"] is System.DBNull)) {
				m_IDDashboardParentTheme = DWConvertion.ToGuid(dr["IDDashboardParentTheme"]);
			} else {
				m_IDDashboardParentTheme = System.Guid.Empty;
			}
			m_Name = (string)dr["Name"];
			m_IDNameProjectSharedString = DWConvertion.ToGuid(dr["IDNameProjectSharedString"]);
			if (!(dr["IDDescProjectSharedString"] is System.DBNull)) {
				m_IDDescProjectSharedString = DWConvertion.ToGuid(dr["IDDescProjectSharedString"]);
			} else {
				m_IDDescProjectSharedString = System.Guid.Empty;
			}
			m_XMLConfiguration = (string)dr["XMLConfiguration"];
			if (!(dr["IDXMLConfigurationDefinition"] is System.DBNull)) {
				m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr["IDXMLConfigurationDefinition"]);
			} else {
				m_IDXMLConfigurationDefinition = System.Guid.Empty;
			}

		}

		#endregion


		#region Public Properties

		/// <summary>
		/// Every getter calls GetMembers while Loaded is false, so the first read of any property
		/// fills all the fields.
		/// </summary>
		public System.Guid ID {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}
		public System.Guid IDDashboardCatalog {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDDashboardCatalog;
			}
		}
		public System.Guid IDDashboardParentTheme {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDDashboardParentTheme;
			}
		}
		public string Name {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_Name;
			}
		}
		public System.Guid IDNameProjectSharedString {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDNameProjectSharedString;
			}
		}
		public System.Guid IDDescProjectSharedString {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDDescProjectSharedString;
			}
		}
		public string XMLConfiguration {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_XMLConfiguration;
			}
		}
		public System.Guid IDXMLConfigurationDefinition {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDXMLConfigurationDefinition;
			}
		}

		#endregion
	}
}
