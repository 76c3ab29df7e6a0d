/*
 * A setting type record with an ID, a name, an optional description and an integer enum value,
 * moved to and from a database row. RefreshMember fills the fields from a DataRow, and
 * UpdateMember writes the same fields into an object array at each column's index. DataMembers
 * lists those four columns, and all three use the same MEMBER_ constants. Getters call OnAccess
 * before returning a value. Setters assign only when CanChange(true) allows it, then call
 * SetChanged. The static GetEnumID reads a GUID attached by attribute to an ESettingType value.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using System.Reflection;

namespace AlnoLix.Tree {
	public class SettingType : DataObjectBase {
		internal const string CLASSNAME = "SettingType";
		internal const string OBJECT_TYPE = "SettingType";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		/// <summary>
		/// Clear does not reset this field, so the object keeps its identity while the other
		/// members return to their defaults.
		/// </summary>
		Guid m_ID;
		string m_Name = System.String.Empty;
		string m_Description;
		int m_Enum;
		#region Constructors
		protected internal SettingType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
		}

		#endregion Constructors
		#region Property_xxx
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Enum { get { return MEMBER_ENUM; } }

		#endregion Property_xxx
		#region Abstract methods
		internal override StringCollection DataMembers() {
			// These names must be the same column names that RefreshMember and UpdateMember use;
			// sharing the constants keeps the three in step.
			return new StringCollection { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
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
			// This type has no child collections, so apart from returning early on an empty ID
			// there is nothing to refresh.
			if (ID == Guid.Empty) return;
		}
		protected override bool MakeNameUnique() {
			return false;
		}
		protected internal override void Clear() {
			base.Clear();
			m_Name = System.String.Empty;
			m_Description = null;
			m_Enum = 0;
		}
		internal override bool SupportLazyLoading() {
			return false;
		}
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			// A DBNull description becomes null, the same value Clear sets; Name has no such check
			// and is cast directly.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) m_Description = (String)dr[MEMBER_DESCRIPTION];
			else m_Description = null;
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			// DataColumnCollection.IndexOf returns -1 for a column the table lacks, so every
			// MEMBER_ column must exist in dt or the array write throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}
		protected override void UpdateMemberFinished() {
		}
		protected override void LoadLazy(DataRow dr, bool refresh) {
			if (!IsValid) return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive) {
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
				// Only checked-out or new objects are written; any other valid or invalid object
				// counts as success without touching the database.
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) return false;
				}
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
		public SettingTypes Parent {
			get {
				OnAccess();
				return (SettingTypes)m_Parent;
			}
		}
		public string Name {
			get {
				OnAccess();
				return m_Name;
			}
			set {
				// The refresh before a write happens only when the root allows it; otherwise the
				// value is set on whatever is currently loaded.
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
		public int Enum {
			get {
				OnAccess();
				return m_Enum;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Enum = value;
					SetChanged();
				}
			}
		}

		#endregion Getter/Setter

		/// <summary>
		/// Looks up the public static field named after the enum value and returns the GUID from
		/// its first EnumMetaIdentificationAttribute. A value with no named field, such as an
		/// undefined number cast to ESettingType, or a field without that attribute, yields
		/// Guid.Empty.
		/// </summary>
		public static Guid GetEnumID(ESettingType enumKey)
		{
		    var id = Guid.Empty;
		    var refType = enumKey.GetType();
            var memInfo = refType.GetField(enumKey.ToString(),
                                           BindingFlags.Static | BindingFlags.Public);
            if (memInfo != null)
		    {
                object[] arrCustAttribs = memInfo.GetCustomAttributes(false);

                for (int i = 0; i < arrCustAttribs.Length; i++)
		        {
		            // Exact type comparison, so an attribute derived from
		            // EnumMetaIdentificationAttribute is not matched.
		            if (arrCustAttribs[i].GetType() == typeof (EnumMetaIdentificationAttribute))
		            {
		                id = new Guid(((EnumMetaIdentificationAttribute) arrCustAttribs[i]).ID);
		                break;
		            }

		        }
		    }
		    return id;
		}
	}
}
