using System.Linq;

namespace AlnoLix.Tree {
	/// <summary>
	/// VisualFramework Rolle
	/// </summary>
	public class VisualFrameworkRole : DataObjectBase {
		
		/// <summary>
		/// Klassenname der Entity
		/// </summary>
		internal const string CLASSNAME = "VisualFrameworkRole";
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
	

		/// <summary>
		/// Property: Schlüsselattribut ID
		/// </summary>
		public static string Property_ID {
			get {
				return MEMBER_ID;
			}
		}
		/// <summary>
		/// Property: IDProjectOrModel
		/// </summary>
		public static string Property_IDProjectOrModel {
			get {
				return MEMBER_IDPROJECTORMODEL;
			}
		}
		/// <summary>
		/// Property: Name im Baum und im Dialog
		/// </summary>
		public static string Property_Name {
			get {
				return MEMBER_NAME;
			}
		}
		/// <summary>
		/// Property: Beschreibungsfeld
		/// </summary>
		public static string Property_Description {
			get {
				return MEMBER_DESCRIPTION;
			}
		}
		/// <summary>
		/// Property: Sortierfeld
		/// </summary>
		public static string Property_ChildOrder {
			get {
				return MEMBER_CHILDORDER;
			}
		}
		


		// members
		internal override System.Collections.Specialized.StringCollection DataMembers() {
			return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_CHILDORDER };
		}
		private string m_Name = "";
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		// constructor
		protected internal VisualFrameworkRole(
			AlnoLix.Tree.DataCollectionBase Parent,
			bool ReadOnly)
			: base(Parent, ReadOnly) {
		}
		// functions
		public override System.Guid Identification() {
			return m_ID;
		}
		internal override void Identification(System.Guid ID) {
			m_ID = ID;
		}
		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}
		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType() {
			return true;
		}
		public override string IdentificationName() {
			OnAccess();
			return m_Name;
		}
		public override string ObjectType() {
			return OBJECT_TYPE;
		}
		public static string ObjectName() {
			return OBJECT_TYPE;
		}
		protected override void RefreshCollections() {
			// A role without an ID has no child collections on the server, so there is nothing to
			// refresh.
			if (ID == System.Guid.Empty) return;
			if (m_VisualFrameworkRoleSettings != null) {
				m_VisualFrameworkRoleSettings.ForceRefresh();
			}
			if (m_RolePermissions != null) {
				m_RolePermissions.ForceRefresh();
			}
			if (m_RoleAuthorizationObjects != null) {
				m_RoleAuthorizationObjects.ForceRefresh();
			}
		}
		protected override bool MakeNameUnique() {
			return false;
		}
		protected internal override void Clear() {
			base.Clear();
			m_IDProjectOrModel = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_ChildOrder.SetNull();
			// Child collections are set back to null so the property getters rebuild them with the
			// current ID on the next access.
			m_VisualFrameworkRoleSettings = null;
			m_RolePermissions = null;
			m_RoleAuthorizationObjects = null;
		}
		internal override bool SupportLazyLoading() {
			return false;
		}
		internal override void RefreshMember(System.Data.DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_Name = (string)(dr[MEMBER_NAME]);
			// An empty Description column maps to null, and an empty ChildOrder to the null state,
			// so a save writes the same empty values back.
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			else
				m_Description = null;
			if (!(dr[MEMBER_CHILDORDER] is System.DBNull))
				m_ChildOrder.Value = System.Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();
		}
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// A null ChildOrder is written as DBNull so the column stays empty rather than getting
			// the default value.
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}
		protected override void UpdateMemberFinished() {
		}
		protected override void LoadLazy(
			System.Data.DataRow dr, bool refresh) {
			if (!IsValid) {
				return;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
			if (recursive) {
				if (m_VisualFrameworkRoleSettings != null) {
					m_VisualFrameworkRoleSettings.UnloadLazyProperties(true);
				}
				if (m_RolePermissions != null) {
					m_RolePermissions.UnloadLazyProperties(true);
				}
				if (m_RoleAuthorizationObjects != null) {
					m_RoleAuthorizationObjects.UnloadLazyProperties(true);
				}
			}
		}
		

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
				// The role itself is saved before its child collections, because their rows refer
				// to it through IDRole. Settings are saved only on a recursive update;
				// authorization objects and permissions are always saved.
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) return false;
				}
				if (m_RoleAuthorizationObjects != null) {
					if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive) {
					if (m_VisualFrameworkRoleSettings != null) {
						if (!m_VisualFrameworkRoleSettings.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (m_RolePermissions != null) {
					if (!m_RolePermissions.UpdateChilds(recursive, throwException)) return false;
				}
			}
			return true;
		}

		private System.Guid m_ID;
		/// <summary>
		/// IDVisualFramework Rolle
		/// </summary>
		public System.Guid ID {
			get {
				return m_ID;
			}
		}

		private global::ZalneZa.Common.ObjectId _id;
		/// <summary>
		/// object id
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid {
			get {
				// Created on first access from the current ID and reused afterwards.
				return _id == null ? _id = new global::ZalneZa.Common.ObjectId(m_ID) : _id;
			}
		}

		/// <summary>
		/// Versionshistorie
		/// </summary>
		public VisualFrameworkRoleHistories History {
			get {
				// A new history collection is created on every access.
				VisualFrameworkRoleHistories members = Root().Factory.CreateVisualFrameworkRoleHistories(Root(), this);
				return members;
			}
		}

		private System.Guid m_IDProjectOrModel;
		/// <summary>
		/// IDProjectOrModel
		/// </summary>
		public System.Guid VisualFrameworkID
		{
			get {
				return m_IDProjectOrModel;
			}
			internal set {
				m_IDProjectOrModel = value;
			}
		}
		/// <summary>
		/// VisualFramework-Objekt von dem die DWCoreProjektRolle abhängt
		/// </summary>
		public VisualFramework VisualFramework
		{
			get {
				// The shared cache is checked first; on a miss, a read-only-matching collection is
				// loaded with just this ID. An empty ID throws instead of returning null.
				if (m_IDProjectOrModel != System.Guid.Empty) {
					ITreeBase member = Root().Cache.GetObject(m_IDProjectOrModel);
					if (member is VisualFramework) {
						return (VisualFramework)(member);
					}
					VisualFrameworks members = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
					members.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return members[m_IDProjectOrModel];
				}
				throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFramework"));
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					if (value != null) {
						// The framework must belong to the same root as this role; a null value
						// throws before anything is marked changed.
						if (Root() == value.Root()) {
							m_IDProjectOrModel = value.Identification();
						} else {
							throw(new InconsistentMemberPropertyException(
							  InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID));
						}
					} else {
						throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFramework"));
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get {
				OnAccess();
				return m_Name;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}
		private string m_Description;
		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Sortierung
		/// </summary>
		public DoubleValue ChildOrder
		{
			get {
				OnAccess();
				return m_ChildOrder;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		public VisualFrameworkRoleSettings VisualFrameworkRoleSettings
		{
			get {
				// Created on first access and only once the role has an ID; until then the getter
				// returns null. A new role passes retrieveData false, because the server has no
				// rows for it yet.
				if (m_VisualFrameworkRoleSettings == null && Identification() != System.Guid.Empty) {
					m_VisualFrameworkRoleSettings = Root().Factory.CreateVisualFrameworkRoleSettings(this, IsReadOnly);
					m_VisualFrameworkRoleSettings.Init(
						WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'",
						!IsNew);
				}
				return m_VisualFrameworkRoleSettings;
			}
		} private VisualFrameworkRoleSettings m_VisualFrameworkRoleSettings;

		public VisualFrameworkRolePermissions VisualFrameworkRolePermissions
		{
			get
			{
				if (m_RolePermissions == null && Identification() != System.Guid.Empty)
				{
					m_RolePermissions = Root().Factory.CreateVisualFrameworkRolePermissions(this, IsReadOnly);
					m_RolePermissions.Init(
							WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'",
							!IsNew);
				}
				return m_RolePermissions;
			}
		} private VisualFrameworkRolePermissions m_RolePermissions;

		public VisualFrameworkRoleAuthorizationObjects VisualFrameworkRoleAuthorizationObjects
		{
			get {
				if (m_RoleAuthorizationObjects == null && Identification() != System.Guid.Empty) {
					m_RoleAuthorizationObjects = Root().Factory.CreateVisualFrameworkRoleAuthorizationObjects(this, IsReadOnly);
					m_RoleAuthorizationObjects.Init(
						WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'",
						!IsNew);
				}
				return m_RoleAuthorizationObjects;
			}
		} private VisualFrameworkRoleAuthorizationObjects m_RoleAuthorizationObjects;
	}
// DataCollectionBase<T>: another version of the collection base; 151_AlnoLixTree's DataCollectionBase builds, with its typed front in 151_AlnoLixTree/src/DataCollectionBaseOfT.cs.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// Abstrakte Basisklasse für Gruppierung von echten Datenobjekten
	/// </summary>
	/// <remarks>
	/// Die Collectionklasse bietet Zugriff auf Elemente über Index und kapselt die eigentlichen Daten.
	/// Die Collectionklasse verwaltet weiterhin einen Trash Can im der gelöschte Elemente vorgehalten werden,
	/// bis die Änderung gespeichert ist oder verworfen wird. Auf diese Weise kann ein DataObject sowohl in der Cachestruktur
	/// des Servers als auch in der Navigation verbleiben bis alle referenzierenden Elements gelöscht sind.
	/// Dann erst wird es deterministisch aus dem Cache entfernt. Änderungen werden nicht direkt an den Server übergeben. Die Änderungen werden im DataObject 
	/// aufbewahrt bis ein Commit erfolgt. Während eines offenen Datensatzes wird dieser Datensatz im Trashcan vorgehalten.
	/// Ebenso werden Elemente im Trashcan verwaltet, wenn sie gelöscht wurden. Grund dafür ist ebenfalls, dass kein Datensatz direktem Zugriff von außen erhalten soll.
	/// Eine Collection wird initialisiert mit einer Beschreibung von Where und Order Clause
	/// </remarks>
	public abstract class DataCollectionBase<T> : ITreeBase, IDataCollectionBase, System.Collections.Generic.IEnumerable<T> where T : DataObjectBase {


		private readonly bool _readOnly;
		private System.DateTime _timeStamp;
		private bool _withLazyloadProperties;
		private readonly DataObjectBase _parentObject;
		private bool _outOfDate;
		private System.Guid _id;
		private readonly System.Collections.Generic.IDictionary<System.Guid, T> _innerDictionary = new System.Collections.Generic.Dictionary<System.Guid, T>();
		private readonly System.Collections.Generic.IDictionary<System.Guid, T> _trashcan = new System.Collections.Generic.Dictionary<System.Guid, T>();

		private Root _root;

		protected internal abstract T CreateMember(System.Data.DataRow dr);
		internal abstract string IdentificationColumn();
		internal abstract bool MultipleParentType();
		internal abstract bool CheckoutEnabled();
		internal abstract bool IsSsoMember();
		public abstract string ObjectType();
		/// <summary>
		/// Aufbau der Collection 
		/// </summary>
		/// <remarks>
		/// Über den Konstruktor des abgeleiteten Typs werden ParentKlasse und Readonly gesetzt.
		/// </remarks>
		protected DataCollectionBase(
			AlnoLix.Tree.DataObjectBase parentObject,
			bool readOnly) {
			_parentObject = parentObject;
			_readOnly = readOnly;
		}
		public Tree.Root Root() {
			return _root;
		}
		public Root Metadata 
		{
			get { return _root; }
		}
		// funktion speziell für init des Datenbaumes
		internal void Root(Root root) {
			_root = root;
		}
		#region Identification
		internal void Identification(System.Guid id) {
			_id = id;
		}
		#endregion

		#region Funktionen
		protected System.Collections.Generic.IDictionary<System.Guid, T> InnerDictionary
		{
			get {
				CheckTimeStamp();
				OnAccess();
				return _innerDictionary;
			}
		}

		protected bool IsTrash { get; set; }

		protected System.Collections.Generic.IDictionary<System.Guid, T> TrashCan
		{
			get {
				return _trashcan;
			}
		}

		/// <summary>
		/// Anz. Elemente in im Container
		/// </summary>
		public int Count
		{
			get {
				CheckTimeStamp();
				OnAccess();
				return _innerDictionary.Count;
			}
		}

		/// <summary>
		/// Rückfrage ob der Container noch aktuell ist
		/// </summary>
		public bool IsOutOfDate
		{
			get {
				return _outOfDate;
			}
		}
		private bool _automaticRefresh = true;

		/// <summary>
		/// Lässt ein automatisches Nachladen von Daten zu
		/// </summary>
		/// <remarks>
		/// Beim Lesezugriff auf der Collcection, Status prüfen und/oder Aktualisierung
		/// </remarks>
		public bool AutomaticRefresh
		{
			get {
				return _automaticRefresh;
			}
			set {
				_automaticRefresh = value;
			}
		}

		/// <summary>
		/// Metadaten Zugriff deaktiviert
		/// </summary>
		public bool IsReadOnly {
			get { return _readOnly; }
		}

		/// <summary>
		/// Aktuelle Sprache
		/// </summary>
		public string Culture {
			get {
				// Without a root there is no culture, so an empty string is returned.
				if (_root != null) {
					return Root().Culture;
				} else {
					return string.Empty;
				}
			}
		}
		private string _whereClause = string.Empty;
		/// <summary>
		/// WhereClause der Datensätze in einer Collection wird gesetzt im Rahmen der init Funktion
		/// </summary>
		protected virtual string WhereClause
		{
			get {
				return _whereClause;
			}
			set {
				_whereClause = value;
			}
		}
		private string _orderClause = string.Empty;
		/// <summary>
		/// OrderClause der Datensätze in einer Collection wird gesetzt im Rahmen der init Funktion
		/// </summary>
		protected virtual string OrderClause
		{
			// Null is stored as an empty string so the server query always gets a string.
			set {
				_orderClause = value;
				if (_orderClause == null)
					_orderClause = string.Empty;
			}
			get {
				return _orderClause;
			}
		}

		protected virtual DataObjectBase ParentObject {
			get {
				return _parentObject;
			}
		}

		/// <summary>
		/// Überprüft, ob ein Datenobjekt mit einem bestimmten Schlüssel existiert.
		/// </summary>
		/// <param name="key">Schlüssel für den Datensatz im Container</param>
		/// <returns>Existenz des Elements im Container</returns>
		public bool Contains(
			System.Guid key) {
			return _innerDictionary.ContainsKey(key);
		}

		/// <summary>
		/// Initialisiert die Collection.
		/// </summary>
		/// <param name="parentWhereClause">WhereClause der zum Laden verwendet wird.</param>
		public void Init(string parentWhereClause) {
			Init(parentWhereClause, string.Empty);
		}
		/// <summary>
		/// Initialisiert die Collection.
		/// </summary>
		/// <param name="parentWhereClause">WhereClause der zum Laden verwendet wird.</param>
		/// <param name="orderClause">Sortierung</param>
		public void Init(
			string parentWhereClause,
			string orderClause) {
			_whereClause = parentWhereClause;
			_orderClause = orderClause;
			InitializeCollection(true);
		}
		/// <summary>
		/// Initialisiert die Collection.
		/// </summary>
		/// <param name="parentWhereClause">WhereClause der zum Laden verwendet wird.</param>
		/// <param name="retrieveData">Daten WhereClause über den Server ermitteln und die Members laden</param>
		public void Init(
			string parentWhereClause,
			bool retrieveData) {
			Init(parentWhereClause, retrieveData, false);
		}
		/// <summary>
		/// Initialisiert die Collection.
		/// </summary>
		/// <param name="parentWhereClause">WhereClause der zum Laden verwendet wird.</param>
		/// <param name="retrieveData">Daten WhereClause über den Server ermitteln und die Members laden</param>
		/// <param name="withLazyloadProperties">Lazyload Eigenschaften zusätzlich laden wenn möglich</param>
		public void Init(
			string parentWhereClause,
			bool retrieveData,
			bool withLazyloadProperties) {
			_whereClause = parentWhereClause;
			_withLazyloadProperties = withLazyloadProperties;
			InitializeCollection(retrieveData);
		}


		protected virtual bool InitializeCollection(bool retrieveData) {
			// Loads only into an empty collection. Reading InnerDictionary already runs the
			// timestamp check and OnAccess, so an existing filled collection is left unchanged and
			// false is returned.
			if (!(InnerDictionary.Count > 0)) {
				if (retrieveData) {
					GetMembers();
				}
				SetTimeStamp();
				return true;
			}
			return false;
		}


		protected void OnAccess() {
			// Refreshes with exceptions on, so a lost login surfaces on the reading call, unless
			// AutomaticRefresh is off.
			if (IsOutOfDate & _automaticRefresh) {
				Refresh(true);
			}
		}
		public void UnloadLazyProperties(bool recursive) {

			// The first call marks the collection out of date and unloads its valid items; any
			// further call does nothing until a refresh clears the flag.
			if (!_outOfDate) {
				_outOfDate = true;
				foreach (var pair in _innerDictionary.Where(pair => { var member = pair.Value; return member.IsValid; })) {

					if (recursive) {
						pair.Value.UnloadLazyPropertiesRecursive();
					} else {
						pair.Value.UnloadLazyProperties();
					}
				}
			}
		}
		public void ForceRefresh() {
			_outOfDate = true;
			// Items that are already out of date are skipped, so each one is marked only once.
			foreach (var pair in _innerDictionary.Where(pair => { var member = pair.Value; return !member.IsOutOfDate; })) {
				pair.Value.ForceRefresh();
			}
		}
		public bool Refresh() {
			return Refresh(false);
		}
		internal void AddMemberToCollection(
			T obj) {
			// Items the server already reports as deleted are moved straight into the trash can,
			// so they never show up in enumeration, Count or the indexers. A duplicate id makes
			// Add throw.
			_innerDictionary.Add(obj.Identification(), obj);
			if (obj.IsDeleted) {
				Terminate(obj.Identification(), false);
			}
		}
		/// <summary>
		/// Vom Server aktuellen Server Anfragen und in den Container legen
		/// </summary>
		private void GetMembers() {
			try {
				AlnoLix.ServerAPI.Database.IDWCoreDataObject refreshServer = null;
				// SSO types read from the SSO connection, all others from the main data
				// connection; with no connection there is no login.
				if (IsSsoMember()) {
					refreshServer = Root().SsoData;
				} else {
					refreshServer = Root().Data;
				}
				if (refreshServer == null) {
					throw (new NotLoggedInException());
				}
				using (System.Data.DataTable dt = refreshServer.SelectObjects(ObjectType(), _whereClause, _orderClause, _withLazyloadProperties)) {
					foreach (System.Data.DataRow dr in dt.Rows) {
						T member = CreateMember(dr);
						if (member != null) {
							if (_withLazyloadProperties)
								member.InitialLoadLazy(dr, false);
							AddMemberToCollection(member);
						}
					}
				}
				GetDeletedMembers();
			} catch (System.Exception ex) {
				throw ex;
			}
		}

		private void GetDeletedMembers() {
			// Deleted checked-out rows are fetched only for types that support checkout, and they
			// go into the trash can through AddMemberToCollection.
			if (CheckoutEnabled()) {
				AlnoLix.ServerAPI.Database.IDWCoreDataObject refreshServer = null;
				if (IsSsoMember()) {
					refreshServer = Root().SsoData;
				} else {
					refreshServer = Root().Data;
				}

				using (System.Data.DataTable dt = refreshServer.SelectCheckedOutObjects(
						ObjectType(), AlnoLix.ServerAPI.Database.ECheckoutType.Deleted, _whereClause, false)) {
					foreach (System.Data.DataRow dr in dt.Rows) {
						T member = CreateMember(dr);
						AddMemberToCollection(member);
					}
				}
			}
		}


		/// <summary>
		/// Only types that can hang under several parents are compared with the cache's per-type
		/// change time. Other types keep the default timestamp and never refresh this way.
		/// </summary>
		internal void CheckTimeStamp() {
			if ((MultipleParentType() && Root().Cache.ObjectTypeIsTimeNewer(ObjectType(), _timeStamp)) && !IsTrash) {
				Refresh();
			}
		}

		internal void SetTimeStamp() {


			if (MultipleParentType()) {
				// Uses local time, which has to match how the cache records its type change times.
				_timeStamp = System.DateTime.Now;
			}
		}

		public bool Refresh(bool throwException) {
			try {
				AlnoLix.ServerAPI.Database.IDWCoreDataObject refreshServer = null;
				if (IsSsoMember()) {
					refreshServer = Root().SsoData;
				} else {
					refreshServer = Root().Data;
				}
				if (refreshServer == null) {
					if (throwException) {
						throw (new NotLoggedInException());
					} else {
						return false;
					}
				}

				// While IsTrash is set, the main pass reads the deleted checked-out rows instead
				// of the live ones. Each row either refreshes the cached item or adds a new one,
				// so object identity is kept across refreshes.
				using (System.Data.DataTable dt = IsTrash ? refreshServer.SelectCheckedOutObjects(ObjectType(), AlnoLix.ServerAPI.Database.ECheckoutType.Deleted, _whereClause, false)
						: refreshServer.SelectObjects(ObjectType(), _whereClause, _orderClause, false)) {
					foreach (System.Data.DataRow dr in dt.Rows) {
						System.Guid guid = AlnoLix.Tools.DWConvertion.ToGuid(dr[IdentificationColumn()]);
						T current;
						if (_innerDictionary.TryGetValue(guid, out current) && current != null) {
							// Items that load lazily and have already loaded reload themselves
							// completely; all others take their values from the row just read.
							if (current.SupportLazyLoading() && current.LazyLoaded())
								current.Refresh(true);
							else
								current.Refresh(dr);
						} else {
							var member = CreateMember(dr);
							if (member == null) {
								continue;
							}
							AddMemberToCollection(member);
							current = member;
						}
						current.Refreshed();
					}
				}
				// Second pass: items already in the trash can are refreshed from the deleted rows,
				// but new ones are not added here.
				using (System.Data.DataTable dt = refreshServer.SelectCheckedOutObjects(
						ObjectType(), AlnoLix.ServerAPI.Database.ECheckoutType.Deleted, _whereClause, false)) {
					foreach (System.Data.DataRow dr in dt.Rows) {
						System.Guid guid = AlnoLix.Tools.DWConvertion.ToGuid(dr[IdentificationColumn()]);
						T current;
						if (_trashcan.TryGetValue(guid, out current) && current != null) {
							current.Refresh(dr);
							current.Refreshed();
						}
					}
				}
				// Übernommene Änderungen entfernen
				foreach (var pair in _innerDictionary.ToArray().Where(pair => { var member = pair.Value; return !member.IsAvailableInDatabase(); })) {
					_innerDictionary.Remove(pair.Value.Identification());
				}
				foreach (var pair in _trashcan.ToArray().Where(pair => { var member = pair.Value; return !member.IsAvailableInDatabase(); })) {
					_trashcan.Remove(pair.Value.Identification());
				}

				// Timestamp and flag are set only after both passes succeed, so a failed refresh
				// leaves the collection marked out of date and it is retried on the next access.
				SetTimeStamp();

				_outOfDate = false;
				return true;
			} catch (System.Exception ex) {
				if (throwException) throw (ex);
			}
			return false;

		}

		internal bool UpdateChilds(bool recursive, bool throwException) {
			// All stops at the first item whose save fails, so the items after it are not saved.
			return _innerDictionary.All(pair => { var member = pair.Value; return member.UpdateWithChildCollections(recursive, throwException); });
		}

		#endregion
		// Properties
		#region Properties

		public System.Guid Identification() {
			return _id;
		}
		public T this[System.Guid key] {
			get {
				CheckTimeStamp();
				OnAccess();
				T member;
				// When IndexerThrowsException is off, a missing key yields null instead of an
				// exception.
				if (!(InnerDictionary.TryGetValue(key, out member)) || member == null) {
					if (Root().IndexerThrowsException) {
						throw (new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key));
					}
				}
				return member;
			}
		}

		public T this[global::ZalneZa.Common.ObjectId id]
		{
			get {
				CheckTimeStamp();
				OnAccess();
				// The ObjectId is turned into a Guid through its string form, so that form has to
				// be a valid Guid.
				System.Guid key = new System.Guid(id.ToString());
				T member;

				if (!(InnerDictionary.TryGetValue(key, out member)) || member == null) {
					if (Root().IndexerThrowsException) {
						throw (new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key));
					}
				}
				return member;
			}
		}

		public T this[int Index]
		{
			get {
				// A linear walk in dictionary enumeration order, so each access costs O(n). A
				// negative or too large index returns null.
				int counter = -1;
				foreach (T member in this) {
					counter++;
					if (counter == Index) {
						return member;
					}
				}
				return null;
			}
		}
		#endregion
		// Functions
		#region ArrayList "Nachbauten"
		/// <summary>
		/// Reaktiviert ein im Trashcan eingelagertes Member der Collection
		/// </summary>
		/// <param name="guid">ID des Members</param>
		/// <returns>true wenn erfolgreich</returns>
		/// <remarks>
		/// eigentlich ist diese Funktion eine spezielle Implementierung des Jedem Members zur Verfügung stehenden Revert.
		/// Dies ist jedoch nicht möglich, da die Collection für jedes von ihr verwaltetes Member benötigt wird
		/// </remarks>
		public bool Undelete(System.Guid guid) {
			if (guid == System.Guid.Empty) {
				return false;
			}
			T member;
			if (_innerDictionary.TryGetValue(guid, out member) && member != null) {
				return false;
			}
			// An id that is not in the trash can cannot be restored.
			// Only items that are checked out and deleted can be restored.
			if (!_trashcan.ContainsKey(guid)) {
				return false;
			}
			var current = _trashcan[guid];
			if (!current.IsCheckedout) {
				return false;
			}
			current = _trashcan[guid];
			if (!current.IsDeleted) {
				return false;
			}
			_innerDictionary[guid] = _trashcan.TryGetValue(guid, out member) ? member : default(T);
			_trashcan.Remove(guid);
			return true;
		}

		/// <summary>
		/// Entfernt ein Element aus dem Container
		/// </summary>
		/// <param name="guid">ID des Elements</param>
		/// <param name="alsoTrashCan">Auch aus dem Trashcan entfernen</param>
		/// <returns>true wenn die Operation erfolgreich war</returns>
		/// <remarks>
		/// Derzeit wird alsoTrashCan auf true gesetzt bei externem Aufruf für MarkForDelete Objekte.
		/// </remarks>
		public bool Terminate(System.Guid guid, bool alsoTrashCan) {
			if (_readOnly) {
				return false;
			}
			if (guid == System.Guid.Empty) {
				return false;
			}
			try {
				T member;
				// A new item has never reached the server and is removed outright; a stored item
				// must be checked out first and then waits in the trash can until the change is
				// saved or reverted.
				if (_innerDictionary.TryGetValue(guid, out member) && member != null) {
					if (member.IsNew) {
						_innerDictionary.Remove(guid);
					} else {
						if (!member.IsCheckedout) {
							return false;
						}
						_trashcan[guid] = member;
						_innerDictionary.Remove(guid);
					}
				} else {
					if (!alsoTrashCan && _trashcan.ContainsKey(guid)) {
						return true;
					}
					var current = _trashcan[guid];
					_trashcan.Remove(guid);
					current.Clear();
				}
			} catch (System.NullReferenceException) {
				// Property Member is null

				T member;
				if (_trashcan.TryGetValue(guid, out member) && member != null) {
					if (alsoTrashCan) {
						_trashcan.Remove(guid);
					}
					return true;
				}
				Refresh(false);
				if (_innerDictionary.TryGetValue(guid, out member) && member != null) {
					return Terminate(guid, alsoTrashCan);
				}
				throw (new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), guid));
			} finally {
				// IsTrash lässt unlogische Überprüfungen zu. Durch vorzeitiges setzen von
				// CheckTimeStamp wäre es möglich gewesen Probleme zu verursachen. Soll auf jeden Fall nur geldt
				// innerhalb der Verwaltung.
				IsTrash = true;
				CheckTimeStamp();
				IsTrash = false;
			}
			return true;
		}
		/// <summary>
		/// Ersetzt alte Verknüpung in der Collection durch die neu erstellte im InnerDictionary
		/// </summary>
		/// <param name="original">bisheriges Objekt mit der gewünschten Guid</param>
		/// <param name="clone">neu erstelltes Klon Objekt</param>
		/// <returns>false wenn der Vorgang fehlschlagen soll, sonst true</returns>
		public bool Replace(T original, T clone) {
			if (_readOnly)
				return false;
			if (original == null)
				return false;
			if (clone == null)
				return false;

			T member;
			// The clone takes the original's place and may carry a different id. Add throws if
			// that id is already present.
			if (_innerDictionary.TryGetValue(original.Identification(), out member)) {
				_innerDictionary.Remove(original.Identification());
				_innerDictionary.Add(clone.Identification(), clone);
				return true;
			}
			
			return false;
		}
		#endregion

		
		#region IEnumerable<T> Members

		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator() {
			CheckTimeStamp();
			OnAccess();
			return _innerDictionary.Select(pair => pair.Value).GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			CheckTimeStamp();
			OnAccess();
			return _innerDictionary.Select(pair => pair.Value).GetEnumerator();
		}

		#endregion
	}
#endif
}
