/*
 * Holds one database provider record in the object tree: a GUID id, a name, an optional
 * description and five flags, each mapped to a column named by a MEMBER_ constant. RefreshMember
 * copies a DataRow into the fields and UpdateMember writes them back into a row array, while the
 * base class drives loading, checkout and saving. Property reads go through OnAccess, and writes
 * go through CanChange and SetChanged. Two child collections, data types and authentications, are
 * created on first access and filtered by this provider's id. They are then refreshed, unloaded
 * and saved together with the provider.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree {
	public class DatabaseProvider : DataObjectBase {
		/* class constants */
		internal const String CLASSNAME = "DatabaseProvider";
		internal const String OBJECT_TYPE = "DatabaseProvider";
		internal const Boolean OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names in the provider's table; DataMembers, RefreshMember and UpdateMember all
		/// index rows by these, so each must match a real column.
		/// </summary>
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_NAME = "Name";
		internal const String MEMBER_DESCRIPTION = "Description";
		internal const String MEMBER_USEODBO = "UseODBO";
		internal const String MEMBER_NTAUTHPOSSIBLE = "NTAuthPossible";
		internal const String MEMBER_ISRDBMS = "IsRDBMS";
		internal const String MEMBER_ISOLAP = "IsOLAP";
		internal const String MEMBER_ISSAP = "IsSAP";

		/* member variables */
		private ZalneZa.Common.ObjectId _id;
		/// <summary>
		/// Guid.Empty means no id yet, which stops the child collections from being created or
		/// refreshed.
		/// </summary>
		private Guid m_ID = Guid.Empty;
		private String m_Name = "";
		/// <summary>
		/// Null stands for a DBNull description, unlike m_Name, which starts as an empty string.
		/// </summary>
		private String m_Description = null;
		private Boolean m_UseODBO = false;
		private Boolean m_NTAuthPossible = false;
		private Boolean m_IsRDBMS = false;
		private Boolean m_IsOLAP = false;
		private Boolean m_IsSAP = false;
		/// <summary>
		/// Stays null until the matching getter first runs with a non-empty id; Clear sets it back
		/// to null.
		/// </summary>
		private DatabaseProviderDataTypes m_DatabaseProviderDataTypes = null;
		private DatabaseProviderAuthentications m_DatabaseProviderAuthentications = null;

		/* getter property constants */
		public static String Property_ID {
			get {
				// Static accessors expose the column names to callers outside the assembly without
				// the internal constants.
				return MEMBER_ID;
			}
		}

		public static String Property_Name {
			get {
				return MEMBER_NAME;
			}
		}

		public static String Property_Description {
			get {
				return MEMBER_DESCRIPTION;
			}
		}

		public static String Property_UseODBO {
			get {
				return MEMBER_USEODBO;
			}
		}

		public static String Property_NTAuthPossible {
			get {
				return MEMBER_NTAUTHPOSSIBLE;
			}
		}

		public static String Property_IsRDBMS {
			get {
				return MEMBER_ISRDBMS;
			}
		}

		public static String Property_IsOLAP {
			get {
				return MEMBER_ISOLAP;
			}
		}

		public static String Property_IsSAP {
			get {
				return MEMBER_ISSAP;
			}
		}

		/* methods */
		internal override StringCollection DataMembers() {
			// A new collection is built on each call, listing all eight columns in the same order
			// as the fields.
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_USEODBO);
			members.Add(MEMBER_NTAUTHPOSSIBLE);
			members.Add(MEMBER_ISRDBMS);
			members.Add(MEMBER_ISOLAP);
			members.Add(MEMBER_ISSAP);
			return members;
		}

		/* constructor */
		protected internal DatabaseProvider(DataCollectionBase<DatabaseProvider> Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		/* ITreeBase implementation */
		public override Guid Identification() {
			return m_ID;
		}

		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		internal override String IdentificationColumn() {
			return MEMBER_ID;
		}

		internal override Boolean IsSsoMember() {
			return OBJECTGROUP_SSO;
		}

		internal override Boolean MultipleParentType() {
			return true;
		}

		public override String IdentificationName() {
			OnAccess();
			return m_Name;
		}

		public override String ObjectType() {
			return DatabaseProvider.OBJECT_TYPE;
		}

		public static String ObjectName() {
			return DatabaseProvider.CLASSNAME;
		}

		/* Implentations */
		protected override void RefreshCollections() {
			// Only collections already created are refreshed; ones never accessed stay null and
			// load on first access. Nothing happens while ID is Guid.Empty.
			if (ID != Guid.Empty) {
				if (m_DatabaseProviderDataTypes != null) {
					m_DatabaseProviderDataTypes.ForceRefresh();
				}
				if (m_DatabaseProviderAuthentications != null) {
					m_DatabaseProviderAuthentications.ForceRefresh();
				}
			}
		}

		protected override Boolean MakeNameUnique() {
			return false;
		}

		protected internal override void Clear() {
			// Every field except m_ID returns to its initial value, so Identification() still
			// returns the old id. Dropping both child collections makes their getters rebuild them
			// on next access.
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_UseODBO = false;
			m_NTAuthPossible = false;
			m_IsRDBMS = false;
			m_IsOLAP = false;
			m_IsSAP = false;
			m_DatabaseProviderDataTypes = null;
			m_DatabaseProviderAuthentications = null;
		}

		internal override Boolean SupportLazyLoading() {
			return false; // LazyLoading-Properties werden für dieses Objekt nicht unterstützt
		}

		/// <summary>
		/// The id column is turned into text before DWConvertion.ToGuid converts it, and the five
		/// flag columns go through DWConvertion.ToBoolean instead of a cast.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			// Refresh-Member generieren
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Name is cast directly, so the row must carry a string here; Description is the only
			// column checked for DBNull.
			m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) {
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			}
			else {
				m_Description = null;
			}
			m_UseODBO = DWConvertion.ToBoolean(dr[MEMBER_USEODBO]);
			m_NTAuthPossible = DWConvertion.ToBoolean(dr[MEMBER_NTAUTHPOSSIBLE]);
			m_IsRDBMS = DWConvertion.ToBoolean(dr[MEMBER_ISRDBMS]);
			m_IsOLAP = DWConvertion.ToBoolean(dr[MEMBER_ISOLAP]);
			m_IsSAP = DWConvertion.ToBoolean(dr[MEMBER_ISSAP]);
		}

		/// <summary>
		/// Each value lands at the index of its named column, so the table's column order does not
		/// matter. DataColumnCollection.IndexOf returns -1 for a missing column, so the table must
		/// contain all eight.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref Object[] arr) {
			// Update-Member generieren
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_USEODBO)] = m_UseODBO;
			arr[dt.Columns.IndexOf(MEMBER_NTAUTHPOSSIBLE)] = m_NTAuthPossible;
			arr[dt.Columns.IndexOf(MEMBER_ISRDBMS)] = m_IsRDBMS;
			arr[dt.Columns.IndexOf(MEMBER_ISOLAP)] = m_IsOLAP;
			arr[dt.Columns.IndexOf(MEMBER_ISSAP)] = m_IsSAP;
		}

		protected override void UpdateMemberFinished() {
			// Update Members finished
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh) {
			if (this.IsValid) {
				// nothing to do
			}
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive) {
			// Only a recursive call reaches the child collections, and only those already created;
			// the provider has no lazy properties of its own.
			if (recursive) {
				if (m_DatabaseProviderDataTypes != null) {
					m_DatabaseProviderDataTypes.UnloadLazyProperties(true);
				}
				if (m_DatabaseProviderAuthentications != null) {
					m_DatabaseProviderAuthentications.UnloadLazyProperties(true);
				}
			}
		}

		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) {
			// An invalid object is skipped and reported as success.
			if (IsValid) {
				// The provider's own row is saved only when checked out or new, and before either
				// child collection.
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
				// Authentications are saved before data types. The first false result stops the
				// walk and is returned, leaving later collections unsaved.
				if (recursive && m_DatabaseProviderAuthentications != null) {
					if (!m_DatabaseProviderAuthentications.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive && m_DatabaseProviderDataTypes != null) {
					if (!m_DatabaseProviderDataTypes.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
			}
			return true;
		}


		/* Implementations */
		public Guid ID {
			get {
				return m_ID;
			}
		}

		public ZalneZa.Common.ObjectId Oid {
			get {
				// Built once from m_ID on the first read and reused afterwards.
				if (_id == null) {
					_id = new ZalneZa.Common.ObjectId(m_ID);
				}
				return _id;
			}
		}

		public DatabaseProviderHistories History {
			get {
				// A new history collection is created on every read; none is cached.
				DatabaseProviderHistories history = Root().Factory.CreateDatabaseProviderHistories(Root(), this);
				return history;
			}
		}

		/// <summary>
		/// Name des Members.
		/// </summary>
		public String Name {
			get {
				OnAccess();
				return m_Name;
			}
			// OnAccess runs in the setter only when the root allows it. The value is stored and
			// SetChanged called only if CanChange(true) returns true; otherwise the field keeps
			// its old value. All the other setters follow this pattern.
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Description des Members.
		/// </summary>
		public String Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}

		public Boolean UseODBO {
			get {
				OnAccess();
				return m_UseODBO;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_UseODBO = value;
					SetChanged();
				}
			}
		}

		public Boolean NTAuthPossible {
			get {
				OnAccess();
				return m_NTAuthPossible;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_NTAuthPossible = value;
					SetChanged();
				}
			}
		}

		public Boolean IsRDBMS {
			get {
				OnAccess();
				return m_IsRDBMS;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IsRDBMS = value;
					SetChanged();
				}
			}
		}

		public Boolean IsOLAP {
			get {
				OnAccess();
				return m_IsOLAP;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IsOLAP = value;
					SetChanged();
				}
			}
		}

		public Boolean IsSAP {
			get {
				OnAccess();
				return m_IsSAP;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IsSAP = value;
					SetChanged();
				}
			}
		}

		public DatabaseProviderDataTypes DatabaseProviderDataTypes {
			get {
				// With Guid.Empty as id, the getter returns null instead of creating a collection.
				// The filter compares IDDatabaseProvider with the upper-case id text. For id
				// 0f8fad5b-d9cb-469f-a165-70867728950e, it ends in
				// IDDatabaseProvider='0F8FAD5B-D9CB-469F-A165-70867728950E'. The second Init
				// argument is true unless the provider is new.
				if ((m_DatabaseProviderDataTypes == null) && (Identification() != Guid.Empty)) {
					m_DatabaseProviderDataTypes = Root().Factory.CreateDatabaseProviderDataTypes(this, IsReadOnly);
					m_DatabaseProviderDataTypes.Init(WC_PREFIX + "IDDatabaseProvider='" + Identification().ToString().ToUpper() + "'", (!IsNew));
				}
				return m_DatabaseProviderDataTypes;
			}
		}

		public DatabaseProviderAuthentications DatabaseProviderAuthentications {
			get {
				// Built the same way as DatabaseProviderDataTypes, with the same
				// IDDatabaseProvider filter.
				if ((m_DatabaseProviderAuthentications == null) && (Identification() != Guid.Empty)) {
					m_DatabaseProviderAuthentications = Root().Factory.CreateDatabaseProviderAuthentications(this, IsReadOnly);
					m_DatabaseProviderAuthentications.Init(WC_PREFIX + "IDDatabaseProvider='" + Identification().ToString().ToUpper() + "'", (!IsNew));
				}
				return m_DatabaseProviderAuthentications;
			}
		}
	}
}
