/*
 * Represents one authentication level setting, stored as a row keyed by ID, with a name, a
 * description and an integer enum value. RefreshMember copies a DataRow into the fields, and
 * UpdateMember writes them back into a row array by column index. Both work over the four columns
 * named by DataMembers. Getters call OnAccess before reading; setters pass through CanChange and
 * then SetChanged. GetEnumID maps an ESettingAuthenticationLevel value to the Guid declared on its
 * enum field.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Security.Permissions;
using System.Reflection;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Report;
using AlnoLix.Tools.Collections;
using AlnoLix.Tools.Database;
using AlnoLix.Tools.Extensions;
using TDatabase = AlnoLix.Tools.Database.Database;
using TObjectId = ZalneZa.Common.ObjectId;

// ------------------------------------------------------------------------------
namespace AlnoLix.Tree {
	public class SettingAuthenticationLevel : DataObjectBase {
		internal const string CLASSNAME = "SettingAuthenticationLevel";
		internal const string OBJECT_TYPE = "SettingAuthenticationLevel";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		private TObjectId _id;
		private Guid m_ID;
		private string m_Description;
		private int m_Enum;
		#region properties
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; }  }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; }  }
		public static string Property_Enum { get { return MEMBER_ENUM; }  }

		public Guid ID {
			get { return m_ID; }
		}

		public TObjectId Oid {
			get { return _id ?? (_id = new TObjectId(m_ID)); }
		}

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

		public int Enum {
			get {
				OnAccess();
				return m_Enum;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Enum = value;
					SetChanged();
				}
			}
		}
		#endregion
		
		#region public methods
		/// <summary>
		/// Looks up the public static field named after the enum value. It returns the Guid from
		/// the first attribute whose type is exactly EnumMetaIdentificationAttribute, so subclasses
		/// of that attribute do not match. Returns Guid.Empty when the value has no named field,
		/// for example an integer cast to the enum outside its defined values, or when the field
		/// has no such attribute.
		/// </summary>
		public static Guid GetEnumID(ESettingAuthenticationLevel enumKey) {
			Guid id = Guid.Empty;
			Type enumType = enumKey.GetType();
			FieldInfo field = enumType.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);
			if (field != null) {
				foreach (object attribute in field.GetCustomAttributes(false)) {
					if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute)) {
						id = new Guid(((EnumMetaIdentificationAttribute)attribute).ID);
						break;
					}
				}
			}
			return id;
		}
		#endregion
		
		
		
		#region internals of DataObjectBase
		internal override StringCollection DataMembers() {
			return new StringCollection { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
		}

		/// <summary>
		/// Starts as an empty string, while m_Description starts as null.
		/// </summary>
		private string m_Name = "";
		protected internal SettingAuthenticationLevel(DataCollectionBase<SettingAuthenticationLevel> Parent, bool ReadOnly) : base (Parent, ReadOnly) {}

		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true; }

		/// <summary>
		/// Uses the name as the display name, calling OnAccess first so the name is loaded.
		/// </summary>
		public override string IdentificationName() {
			OnAccess();
			return m_Name;
		}

		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return CLASSNAME; }

		protected override void RefreshCollections() {
		}

		protected override bool MakeNameUnique() { return false; }

		/// <summary>
		/// Resets the fields to the defaults they start with: empty name, null description and enum
		/// 0.
		/// </summary>
		protected internal override void Clear() {
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading() { return false; }

		/// <summary>
		/// Name and Enum must have values in the row, since Name is cast directly to string and
		/// Enum goes through Convert.ToInt32. Only Description maps DBNull to null.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) {
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished() { }

		protected override void LoadLazy(DataRow dr, bool refresh) {
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
		}

		/// <summary>
		/// Saves only when the object is valid and also checked out or new; otherwise it reports
		/// success without writing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (this.IsValid) {
				if (this.IsCheckedout || this.IsNew) {
					if (!this.Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion
	}
}
