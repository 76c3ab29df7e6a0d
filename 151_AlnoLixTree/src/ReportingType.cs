/*
 * Maps one reporting type row (ID, Name, Description, Enum, EnableUniqueName) to fields and back.
 * RefreshMember fills the fields from a DataRow. UpdateMember writes them into an object array
 * placed by the table's column positions. Getters call OnAccess before reading, and setters change
 * a field only when CanChange(true) allows it, then call SetChanged. Lazy loading is switched off,
 * and the collection, lazy-load and unique-name hooks do no work. GetEnumID looks up a type's Guid
 * from an attribute on an EReportingType enum field.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Reflection;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ReportingType : DataObjectBase
	{
		#region "class constants"
		internal const string CLASSNAME = "ReportingType";
		internal const string OBJECT_TYPE = "ReportingType";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		internal const string MEMBER_ENABLEUNIQUENAME = "EnableUniqueName";

		public static string Property_ID {
			get { return MEMBER_ID; }
		}
		public static string Property_Name {
			get { return MEMBER_NAME; }
		}
		public static string Property_Description {
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_Enum {
			get { return MEMBER_ENUM; }
		}
		public static string Property_EnableUniqueName {
			get { return MEMBER_ENABLEUNIQUENAME; }
		}
		
		/// <summary>
		/// Returns a new collection on each call, listing the five column names in the same order
		/// as the fields.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM, MEMBER_ENABLEUNIQUENAME};
		}
		#endregion

		#region "local member variables
		private System.Guid m_ID;
		/// <summary>
		/// Starts as the empty string so Name is not null before a row is loaded, and Clear resets
		/// it to the same value.
		/// </summary>
		private string m_Name = string.Empty;
		private string m_Description;
		private int m_Enum;
		private bool m_EnableUniqueName;
		#endregion

		#region Constructor
		protected internal ReportingType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion
		
		#region Object Properties & Methods
		/// <summary>
		/// 取得ID
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public override System.Guid Identification()
		{
			// Returns the raw field without calling OnAccess, unlike IdentificationName below.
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
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

        /// <summary>
        /// 对象的显示名
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		

		/// <summary>
		/// Refresh immediate owned Collections' Parent
		/// called in the RefreshMember() and Preceding Property_Changed Event
		/// </summary>
		protected override void RefreshCollections()
		{
			// Returns early when the ID is still empty. Otherwise it also changes nothing, because
			// this type holds no collections to re-parent.
			if (this.ID == System.Guid.Empty)
			{
				//not yet set, do nothing now
				return;
			}
		}

		/// <summary>
		/// Refresh name to make it unique
		/// </summary>
		/// <remarks></remarks>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		#endregion

		#region "Populate Data Member"
		protected internal override void Clear()
		{
			// Calls the base reset first. m_ID is not touched here, and Description goes back to
			// null rather than empty, which matches how RefreshMember maps DBNull.
			base.Clear();
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
			m_EnableUniqueName = false;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		#endregion

		internal override void RefreshMember(DataRow dr)
		#region Member
		{
			// ID passes through ToString before parsing. Name is cast directly, so that column
			// must hold a string, because a DBNull would fail the cast.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			// Convert.ToInt32 accepts any numeric column type, but it throws InvalidCastException
			// on DBNull, so Enum must not be null.
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
			m_EnableUniqueName = DWConvertion.ToBoolean(dr[MEMBER_ENABLEUNIQUENAME]);
		}
		#endregion

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the slot of its column in dt. If a column is missing, IndexOf
			// returns -1 and the assignment throws, so the table needs all five columns. A null
			// Description is stored as a null reference.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
			arr[dt.Columns.IndexOf(MEMBER_ENABLEUNIQUENAME)] = m_EnableUniqueName;
		}

		protected override void UpdateMemberFinished()
		{
		}

		#region "Commit Delayed Load - must be reserved but not be necessarily overridden"
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Returns at once when the object is invalid. A valid object has nothing lazy to load
			// either, so both paths return without work.
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only this object is written, and only when it is valid and either checked out or
			// new. Other states return true without an update. False comes back only when Update
			// reports failure.
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}

			return true;
		}

		#region Public Member
		/// <summary>
		/// 取得ID
		/// </summary>
		public System.Guid ID {
			// Unlike the other getters, ID skips OnAccess and returns whatever m_ID currently
			// holds.
			get { return m_ID; }
		}

		/// <summary>
		/// 取得持有對象
		/// </summary>
		public ReportingTypes Parent {
			get {
				OnAccess();
				return (ReportingTypes)m_Parent;
			}
		}

		/// <summary>
		/// 報表類型名稱
		/// </summary>
		public string Name {
			get {
				OnAccess();
				return m_Name;
			}
			set {
				//for LazyLoad
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// 報表類型描述
		/// </summary>
		public string Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				//for LazyLoad
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// 數字
		/// </summary>
		public int Enum {
			get {
				OnAccess();
				return m_Enum;
			}
			set {
				//for LazyLoad
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}

		public bool EnableUniqueName {
			get {
				OnAccess();
				return m_EnableUniqueName;
			}
			set {
				//for LazyLoad
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_EnableUniqueName = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// GetEnumID
		/// </summary>
		/// <param name="enumKey"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static System.Guid GetEnumID(EReportingType enumKey)
		{
			System.Guid idValue = System.Guid.Empty;

			Type enumType;
			enumType = enumKey.GetType();
			FieldInfo fieldInfo;
			// Finds the public static field whose name equals enumKey.ToString(). A numeric value
			// with no named member, such as (EReportingType)99, renders as "99", so no field is
			// found and Guid.Empty is returned.
			fieldInfo = enumType.GetField(enumKey.ToString(), BindingFlags.Public | BindingFlags.Static);
			if (fieldInfo != null)
			{
				foreach (Object attribute in fieldInfo.GetCustomAttributes(false))
				{
					// The match is on the exact attribute type, so subclasses of
					// EnumMetaIdentificationAttribute are not matched. The first match ends the
					// scan.
					if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						EnumMetaIdentificationAttribute metaIdAttr;
						metaIdAttr = (EnumMetaIdentificationAttribute)attribute;
						idValue = new System.Guid( metaIdAttr.ID );
						break;
					}
				}
			}

			return idValue;
		}
		#endregion
	}
}
