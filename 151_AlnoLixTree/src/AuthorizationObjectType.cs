/*
 * Represents one authorization object type row as a tree data object. RefreshMember copies a
 * DataRow's ID, Name, Description, Enum, SsoType and Type columns into private fields, the
 * property setters change those fields and mark the object changed, and UpdateMember writes them
 * back into a row array ordered by the table's columns. DataMembers and the MEMBER_ constants
 * supply the column names that both directions rely on. The object holds no child collections, so
 * saving it saves only its own row. GetEnumID separately maps an EAuthorizationObjectType value to
 * the Guid attached to that enum member.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Used from class 'AuthorizationObjectTypes'.
	/// 
	/// </summary>
	public class AuthorizationObjectType : DataObjectBase
	{
		/// <summary>
		/// These constants are declared with new, so they hide base members of the same name: code
		/// typed as this class sees these values, while code typed as the base sees the base ones.
		/// </summary>
		internal new const string CLASSNAME = "AuthorizationObjectType";
		internal new const string OBJECT_TYPE = "AuthorizationObjectType";
		internal new const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names of the backing table; DataMembers, RefreshMember, UpdateMember and the
		/// Property_ accessors all key on these, so changing one changes every mapping at once.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		internal const string MEMBER_SSOTYPE = "SsoType";
		internal const string MEMBER_TYPE = "Type";
	
		private Guid	m_ID;
		private String	m_Description;
		private Int32	m_Enum;
		private Guid	m_SsoType;
		private Int32	m_Type;
	
		#region Property-Name
		public static new string Property_ID
		{
			 get { return MEMBER_ID; }
		}

		public static new string Property_Name
		{
			 get { return MEMBER_NAME; }
		}

		public static new string Property_Description
		{
			 get { return MEMBER_DESCRIPTION; }
		}

		public static new string Property_Enum
		{
			 get { return MEMBER_ENUM; }
		}

		public static new string Property_SsoType
		{
			 get { return MEMBER_SSOTYPE; }
		}

		public static new string Property_Type
		{
			 get { return MEMBER_TYPE; }
		}
		#endregion
	
		#region ObjectBase-Members
		/// <summary>
		/// Lists the six columns this object reads and writes, and must stay in step with
		/// RefreshMember and UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers() {
			return new StringCollection {
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_ENUM,
				MEMBER_SSOTYPE,
				MEMBER_TYPE};
		}
		/// <summary>
		/// Starts as an empty string rather than null, and Clear resets it to the same value, so
		/// IdentificationName returns "" before any row has been loaded.
		/// </summary>
		private String m_Name = String.Empty;
		#endregion
	
		
		#region Construction
		internal protected AuthorizationObjectType(DataCollectionBase Parent, Boolean ReadOnly)
			: base(Parent, ReadOnly) {
		}
		#endregion

		#region ObjectBase implementations
		/// <summary>
		/// Returns the identification of the business object (usually 'ID').
		/// </summary>
		public override Guid Identification() {
			return m_ID;
		}
		
		/// <summary>
		/// Sets the key directly, without going through CanChange or SetChanged as the public
		/// setters do.
		/// </summary>
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType(){
			return true;
		}
		
		/// <summary>
		/// Returns a name to identify the business object (see NameColumn).
		/// </summary>
		public override string IdentificationName() {
			// Calls OnAccess before returning the name, like the other member getters, whereas
			// Identification returns m_ID with no such call.
			OnAccess();
			return m_Name;
		}
	
		/// <summary>
		/// Returns the object type of the business object.
		/// </summary>
		public override string ObjectType() {
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// Returns the object type of the business object.
		/// </summary>
		public static string  ObjectName() {
			return OBJECT_TYPE;
		}
		

		
		protected override void RefreshCollections() {
			if (ID == Guid.Empty) {
				return;
			}
		}

		protected override Boolean MakeNameUnique() {
			return false;
		}
		
		/// <summary>
		/// Runs the base Clear first, then resets every member except m_ID. Description becomes
		/// null and SsoType becomes Guid.Empty, which are the same values RefreshMember stores for
		/// a DBNull column.
		/// </summary>
		protected internal override void Clear() {
			base.Clear();
			
			m_Name = String.Empty;
			m_Description = null;
			m_Enum = 0;
			m_SsoType = Guid.Empty;
			m_Type = 0;
		}
		
		internal override Boolean SupportLazyLoading() {
			return false;
		}

		/// <summary>
		/// ID and SsoType are read through their string form and passed to DWConvertion.ToGuid.
		/// Name is cast directly with no DBNull check, so that column must hold a string.
		/// Description and SsoType map DBNull to null and Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			}
			else {
				m_Description = null;
			}
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
			if (!(dr[MEMBER_SSOTYPE] is System.DBNull)) {
				m_SsoType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			}
			else {
				m_SsoType = Guid.Empty;
			}
			m_Type = Convert.ToInt32(dr[MEMBER_TYPE]);
		}
		
		/// <summary>
		/// Each value is placed at the index dt reports for its column name, so the array follows
		/// the table's column order rather than the order of these lines.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
			// Guid.Empty is written as DBNull, the reverse of RefreshMember, so an empty SsoType
			// round-trips as a database null.
			if (m_SsoType == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SsoType;
			}
			arr[dt.Columns.IndexOf(MEMBER_TYPE)] = m_Type;
		}
		
		
		protected override void UpdateMemberFinished() {
		}
		
		protected override void LoadLazy(DataRow dr, Boolean refresh) {
			if (!IsValid) {
				return;
			}
		}
		
		protected override void FreeUnchangedLazyProperties(Boolean recursive) {
		}
		
		/// <summary>
		/// Saves the object only when it is checked out or new; with no child collections,
		/// recursive has no effect, and an invalid or unchanged object reports true.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) {
			if (IsValid) {
				if ((IsCheckedout) || (IsNew)) {
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion

		#region Properties
	
		public Guid ID {
			get {
				// no OnAccess() for identity-property!
				return m_ID;
			}
		}
		public new AuthorizationObjectTypes Parent {
			get {
				OnAccess();
				return (AuthorizationObjectTypes)m_Parent;
			}
		}
	
		public String Name {
			get {
				OnAccess();
				return m_Name;
			}
			// When the root allows it, OnAccess runs before the write. The value is stored and
			// SetChanged is called only if CanChange(true) returns true; otherwise the field keeps
			// its old value. The same pattern applies to every setter below.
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
	
		public Int32 Enum  {
			get {
				OnAccess();
				return m_Enum;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Enum = value;
					SetChanged();		
				}
			}
		}
	
		public Guid SsoType  {
			get {
				OnAccess();
				return m_SsoType;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_SsoType = value;
					SetChanged();		
				}
			}
		}
	
		public Int32 Type  {
			get {
				OnAccess();
				return m_Type;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Type = value;
					SetChanged();		
				}
			}
		}

		#endregion

		#region Special

		/// <summary>
		/// properties should not be accessed because it can be in an uninitialized state for a newly created object.
		/// </summary>
		/// <param name="enumKey"></param>
		/// <returns></returns>
		public static Guid GetEnumID(EAuthorizationObjectType enumKey) {
			// Finds the public static field named by the enum value's text and builds a Guid from
			// the ID of its matching attribute. If there is no such field (for example, an
			// undefined value whose ToString is just digits) or no matching attribute, the result
			// stays Guid.Empty.
			Guid result  = Guid.Empty;

			Type type = enumKey.GetType();
			System.Reflection.FieldInfo fi = type.GetField(enumKey.ToString(),
				System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (fi!= null) {
				object[] attrs = fi.GetCustomAttributes(false);
				for (int i = 0; i < attrs.Length; i++) {
					// The comparison is on the exact runtime type, so an attribute derived from
					// EnumMetaIdentificationAttribute is not matched; the first match ends the
					// scan.
					if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
						result = new Guid(((EnumMetaIdentificationAttribute) attrs[i]).ID);
						break;
					}
				}
			}

			return result;
		}

		#endregion
	}
}
