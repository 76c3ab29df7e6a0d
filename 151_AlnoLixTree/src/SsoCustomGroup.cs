/*
 * A custom SSO group record with eight columns, plus three child collections built lazily and
 * filtered by this group's ID. RefreshMember fills the fields from a DataRow, and UpdateMember
 * writes them into an object array at each column's index. Clear resets the fields and drops the
 * child collections, so the next property access rebuilds them. UpdateWithChildCollections saves
 * the group's own row before any child collection. ValidityDate wraps the Validity string through
 * Serialize and Deserialize, and GetProviderName resolves SSOType through the root's provider
 * table.
 */
using ZalneZa.Repository.Sso;
using AlnoLix.Tools;
using AlnoLix.Tools.SSO;
using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree {
	public class SsoCustomGroup : DataObjectBase {
		internal const string CLASSNAME = "SsoCustomGroup";
		internal const string OBJECT_TYPE = "SsoCustomGroup";
		/// <summary>
		/// Returned by IsSsoMember; unlike SettingType, this object class is flagged as an SSO
		/// member.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_SSOTYPE = "SSOType";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ORIGINAL = "Original";
		internal const string MEMBER_IDENTIFIER = "Identifier";
		internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
		internal const string MEMBER_VALIDITY = "Validity";
		/// <summary>
		/// Clear leaves this unchanged, so the linked-collection getters can rebuild their filters
		/// from it after a clear.
		/// </summary>
		Guid m_ID;
		string m_Name = System.String.Empty;
		Guid m_SSOType;
		string m_Description;
		string m_Original;
		string m_Identifier = System.String.Empty;
		bool m_AccountDisabled;
		string m_Validity;
		// Child classes
		SsoCustomGroupManualGroups m_SsoCustomGroupManualGroups;
		/// <summary>
		/// Like m_SsoCustomGroupManualGroups, these stay null until their property is first read
		/// with a non-empty ID, and Clear sets them back to null.
		/// </summary>
		SsoCustomGroupRoles m_SsoCustomGroupRoles;
		SsoCustomGroupPropertyValues m_SsoCustomGroupPropertyValues;

		#region Constructors
		protected internal SsoCustomGroup(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion Constructors
		#region Property_xxx
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_SSOType { get { return MEMBER_SSOTYPE; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Original { get { return MEMBER_ORIGINAL; } }
		public static string Property_Identifier { get { return MEMBER_IDENTIFIER; } }
		public static string Property_AccountDisabled { get { return MEMBER_ACCOUNTDISABLED; } }
		public static string Property_Validity { get { return MEMBER_VALIDITY; } }

		#endregion Property_xxx
		#region Abstract methods
		internal override StringCollection DataMembers() {
			return new StringCollection { MEMBER_ID, MEMBER_SSOTYPE, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ORIGINAL, MEMBER_IDENTIFIER, MEMBER_ACCOUNTDISABLED, MEMBER_VALIDITY };
		}
		public override Guid Identification() {
			return m_ID;
		}
		internal override void Identification(Guid ID) {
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
			if (ID == Guid.Empty) return;
			// Only collections that already exist are refreshed; any that are still null are
			// loaded fresh when first accessed.
			if (m_SsoCustomGroupManualGroups != null) m_SsoCustomGroupManualGroups.ForceRefresh();
			if (m_SsoCustomGroupRoles != null) m_SsoCustomGroupRoles.ForceRefresh();
			if (m_SsoCustomGroupPropertyValues != null) m_SsoCustomGroupPropertyValues.ForceRefresh();
		}
		protected override bool MakeNameUnique() {
			return false;
		}
		protected internal override void Clear() {
			base.Clear();
			m_SSOType = Guid.Empty;
			m_Name = System.String.Empty;
			m_Description = null;
			m_Original = null;
			m_Identifier = System.String.Empty;
			m_AccountDisabled = false;
			m_Validity = null;
			// Dropping the child collections makes the getters create and Init new ones, so no
			// collection built for earlier data is reused.
			m_SsoCustomGroupManualGroups = null;
			m_SsoCustomGroupRoles = null;
			m_SsoCustomGroupPropertyValues = null;
		}
		internal override bool SupportLazyLoading() {
			return false;
		}
		/// <summary>
		/// Reading ID, SSOType, Name, Identifier and AccountDisabled expects non-null values;
		/// Description, Original and Validity map DBNull to null.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) m_Description = (String)dr[MEMBER_DESCRIPTION];
			else m_Description = null;
			if (!(dr[MEMBER_ORIGINAL] is DBNull)) m_Original = (String)dr[MEMBER_ORIGINAL];
			else m_Original = null;
			m_Identifier = (String)dr[MEMBER_IDENTIFIER];
			m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
			if (!(dr[MEMBER_VALIDITY] is DBNull)) m_Validity = (String)dr[MEMBER_VALIDITY];
			else m_Validity = null;
		}
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ORIGINAL)] = m_Original;
			arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
			arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
			arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
		}
		protected override void UpdateMemberFinished() {
		}
		protected override void LoadLazy(DataRow dr, bool refresh) {
			if (!IsValid) return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive) {
			if (recursive) {
				// Child collections are unloaded only on a recursive call; the group itself has
				// nothing lazy, since SupportLazyLoading returns false.
				if (m_SsoCustomGroupManualGroups != null) m_SsoCustomGroupManualGroups.UnloadLazyProperties(true);
				if (m_SsoCustomGroupRoles != null) m_SsoCustomGroupRoles.UnloadLazyProperties(true);
				if (m_SsoCustomGroupPropertyValues != null) m_SsoCustomGroupPropertyValues.UnloadLazyProperties(true);
			}
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					// The group's own row is saved first; if that fails, false is returned and no
					// child collection is written.
					if (!Update(throwException)) return false;
				}
				// Property values and roles are saved on every call, but manual groups only when
				// recursive is true. The first collection that fails stops the remaining ones and
				// makes the method return false.
				if (m_SsoCustomGroupPropertyValues != null) if (!m_SsoCustomGroupPropertyValues.UpdateChilds(recursive, throwException)) return false;
				if (recursive) {
					if (m_SsoCustomGroupManualGroups != null) if (!m_SsoCustomGroupManualGroups.UpdateChilds(recursive, throwException)) return false;
				}

				if (m_SsoCustomGroupRoles != null) if (!m_SsoCustomGroupRoles.UpdateChilds(recursive, throwException)) return false;
			}
			return true;
		}
		#endregion Abstract methods
		#region Getter/Setter
		public Guid ID {
			get {
				return m_ID;
			}
		}
		public SsoCustomGroups Parent {
			get {
				OnAccess();
				return (SsoCustomGroups)m_Parent;
			}
		}
		/// <summary>
		/// Each read asks the factory for a new history collection; nothing is cached on this
		/// object.
		/// </summary>
		public SsoCustomGroupHistories History {
			get {
				SsoCustomGroupHistories historyCollection = this.Root().Factory.CreateSsoCustomGroupHistories(this.Root(), this);
				return historyCollection;
			}
		}
		public Guid SSOType {
			get {
				OnAccess();
				return m_SSOType;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_SSOType = value;
					SetChanged();
				}
			}
		}
		public string Name {
			get {
				OnAccess();
				return m_Name;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}
		public string Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}
		public string Original {
			get {
				OnAccess();
				return m_Original;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Original = value;
					SetChanged();
				}
			}
		}
		public string Identifier {
			get {
				OnAccess();
				return m_Identifier;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Identifier = value;
					SetChanged();
				}
			}
		}
		public bool AccountDisabled {
			get {
				OnAccess();
				return m_AccountDisabled;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_AccountDisabled = value;
					SetChanged();
				}
			}
		}
		public string Validity {
			get {
				OnAccess();
				return m_Validity;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Validity = value;
					SetChanged();
				}
			}
		}

		#endregion Getter/Setter
		#region LinkedObjectCollections
		/// <summary>
		/// Manual members of this group
		/// </summary>
		public SsoCustomGroupManualGroups SsoCustomGroupManualGroups {
			get {
				// A group without an ID gets null here. For an ID of
				// 0f8fad5b-d9cb-469f-a165-70867728950e the filter becomes WC_PREFIX followed by
				// IDCustomGroup='0F8FAD5B-D9CB-469F-A165-70867728950E'. The second Init argument
				// is false for a new group.
				if ((m_SsoCustomGroupManualGroups == null) && (Identification() != Guid.Empty)) {
					m_SsoCustomGroupManualGroups = this.Root().Factory.CreateSsoCustomGroupManualGroups(this, this.IsReadOnly);
					m_SsoCustomGroupManualGroups.Init(WC_PREFIX + @"IDCustomGroup='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_SsoCustomGroupManualGroups;
			}
		}
		/// <summary>
		/// Roles of combined authorization objects assigned to this combined authorization object 
		/// </summary>
		public SsoCustomGroupRoles SsoCustomGroupRoles {
			get {
				if ((m_SsoCustomGroupRoles == null) && (Identification() != Guid.Empty)) {
					m_SsoCustomGroupRoles = this.Root().Factory.CreateSsoCustomGroupRoles(this, this.IsReadOnly);
					// This collection and the property values below filter on the IDCombAuthObj
					// column, not IDCustomGroup, but they use the same upper-cased ID of this
					// group.
					m_SsoCustomGroupRoles.Init(WC_PREFIX + @"IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_SsoCustomGroupRoles;
			}
		}
		/// <summary>
		/// Setting values for combined authorization object
		/// </summary>
		public SsoCustomGroupPropertyValues SsoCustomGroupPropertyValues {
			get {
				if ((m_SsoCustomGroupPropertyValues == null) && (Identification() != Guid.Empty)) {
					m_SsoCustomGroupPropertyValues = this.Root().Factory.CreateSsoCustomGroupPropertyValues(this, this.IsReadOnly);
					m_SsoCustomGroupPropertyValues.Init(WC_PREFIX + @"IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_SsoCustomGroupPropertyValues;
			}
		}
		#endregion LinkedObjectCollections

		#region advanced methodes
		public ValidityDate ValidityDate {
			get {
				ValidityDate date = new ValidityDate();
				// Each read builds a new ValidityDate from the stored string, so changing the
				// returned object has no effect until it is assigned back through the setter.
				date.Deserialize(Validity);
				return date;
			}
			set {
				ValidityDate date = value;
				// Going through the Validity property means the setter's CanChange check and
				// SetChanged call apply here as well.
				Validity = date.Serialize();
			}
		}

		#endregion advanced methodes

        #region legacy methods

        public String GetProviderName()
        {
            // Providers are looked up by this group's SSOType; if no provider is found, an empty
            // string is returned instead of a name.
            ISsoProviderInformation prviderInformation = this.Root().SsoManagement.Providers[this.SSOType];
            if(prviderInformation==null)return string.Empty;
            return prviderInformation.Name;
        }

        #endregion legacy methods
    }
}
