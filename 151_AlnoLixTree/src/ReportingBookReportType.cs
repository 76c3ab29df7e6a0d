/*
 * Maps one row with ID, Name, Description and Enum columns onto a data object. RefreshMember reads
 * those columns from a DataRow, and UpdateMember writes the fields back into an object array at
 * the positions of the same-named table columns. The public getters call OnAccess before returning
 * a field. Setters change a value only when CanChange(true) allows it, and then mark the object
 * changed. GetEnumID turns an EReportingBookReportType value into the Guid held in its attribute.
 */
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree{
	public class ReportingBookReportType : DataObjectBase{
		#region Internal constants
		internal const string CLASSNAME = "ReportingBookReportType";
		internal const string OBJECT_TYPE = "ReportingBookReportType";
        internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		#endregion Internal constants

		#region Public Constants
		/// <summary>
		/// These static accessors expose the column names, so callers can name columns without
		/// reaching the internal constants.
		/// </summary>
		public static string Property_ID { get { return ReportingBookReportType.MEMBER_ID; } }
		public static string Property_Name { get { return ReportingBookReportType.MEMBER_NAME; } }
		public static string Property_Description { get { return ReportingBookReportType.MEMBER_DESCRIPTION; } }
		public static string Property_Enum { get { return ReportingBookReportType.MEMBER_ENUM; } }
		#endregion Public Constants

		#region Member Variables
		private System.Guid m_ID;
		private string m_Description;
		private int m_Enum;
		#endregion Member Variables

		/// <summary>
		/// The same four names are read in RefreshMember and written in UpdateMember, so adding a
		/// column means changing all three places.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers(){
			return new System.Collections.Specialized.StringCollection(){
				ReportingBookReportType.MEMBER_ID, 
				ReportingBookReportType.MEMBER_NAME, 
				ReportingBookReportType.MEMBER_DESCRIPTION, 
				ReportingBookReportType.MEMBER_ENUM};
		}

		/// <summary>
		/// Name starts as an empty string rather than null, and Clear resets it to empty while
		/// Description goes back to null.
		/// </summary>
		private string m_Name = string.Empty ;
		#region Constructors
		protected internal ReportingBookReportType ( DataCollectionBase Parent, bool ReadOnly ) : base ( Parent, ReadOnly ) {
		}
		#endregion Constructors

		#region Identification
		public override System.Guid Identification(){ return this.m_ID; }
		internal override void Identification (System.Guid ID) { this.m_ID = ID; }
		internal override string IdentificationColumn() { return ReportingBookReportType.MEMBER_ID; }
		internal override bool IsSsoMember(){ return ReportingBookReportType.OBJECTGROUP_SSO; }
		internal override bool MultipleParentType() { return true; }
		public override string IdentificationName(){ 
			this.OnAccess();
			return this.m_Name; 
		}
		#endregion

		#region ObjectType
		public override string ObjectType(){ return ReportingBookReportType.OBJECT_TYPE; }
		public static string ObjectName(){ return ReportingBookReportType.OBJECT_TYPE; }
		#endregion ObjectType

		#region Collections
		protected override void RefreshCollections() {
			if(this.ID == System.Guid.Empty)return;
		}
		#endregion

		#region Identity Validation
		protected override bool MakeNameUnique(){
			return false;
		}
		#endregion

		#region Clear
		protected internal override void Clear(){
			base.Clear();

			this.m_Name = string.Empty;
			this.m_Description = null;
			this.m_Enum = 0;
		}
		#endregion Clear

		#region Lazy Loading
		internal override bool SupportLazyLoading () { return false; }
		#endregion Lazy Loading

		#region Refresh
		internal override void RefreshMember(System.Data.DataRow dr){

			// ID is parsed from the column's string form. Name is cast directly, so a DBNull there
			// fails the cast, while Description turns DBNull into null.
			this.m_ID = DWConvertion.ToGuid(dr[ReportingBookReportType.MEMBER_ID].ToString());
			this.m_Name = (string)dr[ReportingBookReportType.MEMBER_NAME];

			if(!(dr[ReportingBookReportType.MEMBER_DESCRIPTION] is System.DBNull)){
				this.m_Description = (string)dr[ReportingBookReportType.MEMBER_DESCRIPTION];
			}
			else this.m_Description = null;
			// Convert.ToInt32 accepts any numeric column type, so a long or decimal 3 becomes 3; a
			// DBNull Enum throws InvalidCastException.
			this.m_Enum = System.Convert.ToInt32(dr[ReportingBookReportType.MEMBER_ENUM]);

		}
		#endregion Refresh

		#region Update
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr){

			// Positions come from column names; IndexOf returns -1 for a missing column, and
			// indexing the array with -1 throws.
			arr[dt.Columns.IndexOf(ReportingBookReportType.MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(ReportingBookReportType.MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(ReportingBookReportType.MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(ReportingBookReportType.MEMBER_ENUM)] = this.m_Enum;

		}
		protected override void UpdateMemberFinished(){
			}
		#endregion Update

		#region Lazy Loading
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh){
			if(!this.IsValid)return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive){
		}
		#endregion Lazy Loading

		#region Update

		/// <summary>
		/// Only a valid object that is checked out or new is saved. Any other state reports success
		/// without writing, and false comes back only when Update fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException){
			if(this.IsValid && (this.IsCheckedout || this.IsNew))
				if(!this.Update(throwException)) return false;
			return true;
		}
		#endregion Update

		#region Properties
		public System.Guid ID { get { return this.m_ID; } }
		/// <summary>
		/// The base parent collection is cast to ReportingBookReportTypes, so a parent of another
		/// collection type makes this getter throw.
		/// </summary>
		public new ReportingBookReportTypes Parent { get { this.OnAccess(); return (ReportingBookReportTypes)this.m_Parent; } }

		public string Name { 
			get { 
				this.OnAccess();
				return m_Name; }
			set{
				// When the root allows it, the object refreshes before a write. If CanChange
				// refuses the write, the value is dropped without an error and the object is not
				// marked changed.
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if(this.CanChange(true)){
					this.m_Name = value;
					this.SetChanged();
				}
			}
		}

		public string Description { 
			get { 
				this.OnAccess();
				return m_Description; }
			set{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if(this.CanChange(true)){
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}

		public int Enum { 
			get { 
				this.OnAccess();
				return m_Enum; }
			set{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if(this.CanChange(true)){
					this.m_Enum = value;
					this.SetChanged();
				}
			}
		}

		#region EnumMetaIdentification methods
		/// <summary>
		/// Looks up the public static field whose name matches the enum value. An undefined numeric
		/// value formats as a number, finds no field and yields Guid.Empty. Only an attribute whose
		/// exact type is EnumMetaIdentificationAttribute counts, so derived attribute types are
		/// ignored. A malformed ID string makes the Guid constructor throw FormatException.
		/// </summary>
		public static System.Guid GetEnumID(
				AlnoLix.Tree.EReportingBookReportType enumKey) {
			object _obj = enumKey;
			System.Guid _ID = System.Guid.Empty;

			System.Type enumType = _obj.GetType();
			System.Reflection.FieldInfo fi = enumType.GetField(_obj.ToString(),
				System.Reflection.BindingFlags.Static |
				System.Reflection.BindingFlags.Public);
			if (fi != null) {
				object[] val = fi.GetCustomAttributes(false);
				for (int iValue = 0; iValue < val.Length; iValue++) {
					if (val[iValue].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute)) {
						_ID = new System.Guid(((AlnoLix.Tree.EnumMetaIdentificationAttribute)val[iValue]).ID);
						break;
					}
				}
			}
					
			return _ID;
		}
		#endregion EnumMetaIdentification methods

		#endregion Properties

	}
}
