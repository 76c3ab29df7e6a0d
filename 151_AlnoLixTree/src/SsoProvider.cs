/*
 * Represents a stored SSO provider record: a type GUID, path, version, assembly bytes, parameter
 * string and information bytes, bound to row columns named by the MEMBER_ constants. RefreshMember
 * fills every field except the assembly. LoadLazy loads the assembly on demand, tracked by
 * m_Lazy_Assembly and m_Changed_Assembly, and FreeUnchangedLazyProperties drops it again while it
 * is unchanged. Setters change a field only when CanChange(true) allows it, then call SetChanged.
 * UpdateMember writes every field into an array by column index, and UpdateMemberFinished then
 * clears the assembly's changed flag.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System.Collections.Specialized;
using System.IO;

namespace AlnoLix.Tree
{
	public class SsoProvider : DataObjectBase
	{
		internal const string CLASSNAME = "SsoProvider";
		internal const string OBJECT_TYPE = "SsoProvider";
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_SSOTYPE = "SSOType";
		internal const string MEMBER_PATH = "Path";
		internal const string MEMBER_VERSION = "Version";
		internal const string MEMBER_ASSEMBLY = "Assembly";
		internal const string MEMBER_PARAMETER = "Parameter";
		internal const string MEMBER_INFORMATION = "Information";
		
		private System.Guid m_ID;
		private System.Guid m_SSOType;
		private string m_Path = string.Empty;
		private string m_Version = string.Empty;
		private Byte[] m_Assembly;
		
		/// <summary>
		/// m_Lazy_Assembly is true once m_Assembly holds loaded or assigned bytes.
		/// m_Changed_Assembly is true after an assignment that has not been saved yet, and it keeps
		/// the bytes from being freed.
		/// </summary>
		private bool m_Lazy_Assembly;
		private bool m_Changed_Assembly;
		private string m_Parameter;
		
		private Byte[] m_Information;

		public static string Property_ID {
			get { return MEMBER_ID; }
		}

		public static string Property_SSOType {
			get { return MEMBER_SSOTYPE; }
		}

		public static string Property_Path {
			get { return MEMBER_PATH; }
		}

		public static string Property_Version {
			get { return MEMBER_VERSION; }
		}

		public static string Property_Assembly {
			get { return MEMBER_ASSEMBLY; }
		}

		public static string Property_Parameter {
			get { return MEMBER_PARAMETER; }
		}

		public static string Property_Information {
			get { return MEMBER_INFORMATION; }
		}

		/// <summary>
		/// Lists the column names bound to this object's fields, from MEMBER_ID through
		/// MEMBER_INFORMATION.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers(){
			return new StringCollection() {MEMBER_ID, MEMBER_SSOTYPE, MEMBER_PATH, MEMBER_VERSION, MEMBER_ASSEMBLY, MEMBER_PARAMETER, MEMBER_INFORMATION };
		}

		
        protected internal SsoProvider(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        // Returns the identification of the object.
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

        internal override bool IsSsoMember(){
			return true;
		}

        internal override bool MultipleParentType()
        {
            return true;
        }

        // Returns the objectname name.
        public override string IdentificationName(){
			return string.Empty;
		}

		// Return the objecttype.
		public override string ObjectType(){
			return OBJECT_TYPE;
		}

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections(){
		}

		protected override bool MakeNameUnique(){
			return false;
		}

        protected internal override void Clear(){
			base.Clear();
			
			m_SSOType = System.Guid.Empty;
			m_Path = string.Empty;
			m_Version = string.Empty;
			m_Parameter = null;
			m_Assembly = null;
			// Clearing both flags makes the next Assembly read load the bytes again.
			m_Lazy_Assembly = false;
			m_Changed_Assembly = false;
		}
		
		internal override bool SupportLazyLoading(){
			return true;
		}

        internal override void RefreshMember(DataRow dr)
        {
            // Both GUID columns are converted from their string form.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
						
			// The casts throw on DBNull, so Path and Version must be non-null in the row;
			// Parameter and Information may be null.
			m_Path = ((string)(dr[MEMBER_PATH]));
			m_Version = ((string)(dr[MEMBER_VERSION]));
			if (!(dr[MEMBER_PARAMETER]is DBNull)) {
				m_Parameter = ((string)(dr[MEMBER_PARAMETER]));
			}else{
				m_Parameter = null;
			}
			if (!(dr[MEMBER_INFORMATION]is DBNull)) {
				m_Information = ((Byte[])(dr[MEMBER_INFORMATION]));
			}else{
				m_Information = null;
			}
			return;
		}

		/// <summary>
		/// Loads the lazy assembly first. Otherwise an unloaded m_Assembly is null, and that null
		/// would be written into the Assembly column.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // DataColumnCollection.IndexOf returns -1 for a missing column, so a table without one
            // of these columns makes the assignment throw IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
			arr[dt.Columns.IndexOf(MEMBER_PATH)] = (this.m_Path);
			arr[dt.Columns.IndexOf(MEMBER_VERSION)] = (this.m_Version);
			arr[dt.Columns.IndexOf(MEMBER_ASSEMBLY)] = (this.m_Assembly);
			arr[dt.Columns.IndexOf(MEMBER_PARAMETER)] = (this.m_Parameter);
			arr[dt.Columns.IndexOf(MEMBER_INFORMATION)] = (this.m_Information);
		}

		protected override void UpdateMemberFinished(){
			m_Changed_Assembly = false;
		}

		/// <summary>
		/// On a first load the flag is false, so the column is read. A later call with refresh
		/// false keeps the current bytes, including assigned and unsaved ones. A call with refresh
		/// true reads the column again and resets the changed flag.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh){
			if (IsValid){
				if (((!m_Lazy_Assembly) 
							|| ((m_Lazy_Assembly 
							&& refresh)))){
					if ((!(dr[MEMBER_ASSEMBLY] is DBNull))) {
						m_Assembly = ((Byte[])(dr[MEMBER_ASSEMBLY]));
					}else{
						m_Assembly = null;
					}
					m_Lazy_Assembly = true;
					m_Changed_Assembly = false;
				}
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive){
			if (m_Lazy_Assembly
						&& !m_Changed_Assembly){
				m_Lazy_Assembly = false;
				m_Assembly = null;
			}
		}

		/// <summary>
		/// Saves only objects that are checked out or new, and returns false only when that Update
		/// fails. Invalid or untouched objects count as success.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException){
			if (IsValid){
				if ((IsCheckedout || IsNew)){
					if (!(Update(throwException))){
						return false;
					}
				}
			}
			return true;
		}

		public System.Guid ID
        {
			get {
				return m_ID;
			}
		}

		public SsoProviders Parent
        {
			get {
				OnAccess();
				return ((SsoProviders)(m_Parent));
			}
		}

		public SsoProviderHistories History
        {
            get
            {
                // Each read asks the factory for a new collection, so nothing is cached between
                // calls.
                SsoProviderHistories collist = Root().Factory.CreateSsoProviderHistories(Root(), this);
                return collist;
            }
        }

        public System.Guid SSOType {
			get {
				OnAccess();
				return m_SSOType;
			}
			set {
				// OnAccess runs before the change only when the root's AllowSetterToRefreshMember
				// flag is set.
				if (Root().AllowSetterToRefreshMember){
					OnAccess();
				}
				if (CanChange(true)){
					m_SSOType = value;
					SetChanged();
				}
			}
		}
		public string Path {
			get {
				OnAccess();
				return m_Path;
			}
			set {
				if (Root().AllowSetterToRefreshMember){
					OnAccess();
				}
				if (CanChange(true)){
					m_Path = value;
					SetChanged();
				}
			}
		}
		public string Version {
			get {
				OnAccess();
				return m_Version;
			}
			set {
				if (Root().AllowSetterToRefreshMember){
					OnAccess();
				}
				if (CanChange(true)){
					m_Version = value;
					SetChanged();
				}
			}
		}
		public Byte[] Assembly {
			get {
				OnAccess();
				// A load happens only when neither this property nor the object's lazy data has
				// been loaded yet.
				if ((!m_Lazy_Assembly 
							&& !LazyLoaded())){
					LoadLazyProperties(true);
				}
				return m_Assembly;
			}
			set {
				if (Root().AllowSetterToRefreshMember){
					OnAccess();
				}
				if (CanChange(true)){
					m_Assembly = value;
					// Marking the bytes as loaded and changed stops LoadLazy without refresh from
					// overwriting them, and stops FreeUnchangedLazyProperties from dropping them.
					m_Lazy_Assembly = true;
					m_Changed_Assembly = true;
					SetChanged();
				}
			}
		}

		public Stream GetAssemblyAsBlobStream(BlobAccess access)
        {
			// Streams the assembly column straight from the database row whose IDCustomSSO equals
			// m_ID, without going through m_Assembly.
			string table = "oCustomSSO";
			string column = MEMBER_ASSEMBLY;
			string idcolumn = "IDCustomSSO";
            Stream stream = GetBlobStream(table, column, idcolumn, m_ID, access);
            return stream;
        }

		public string Parameter {
			get {
				OnAccess();
				return m_Parameter;
			}
			set {
				if (Root().AllowSetterToRefreshMember){
					OnAccess();
				}
				if (CanChange(true)){
					m_Parameter = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Unlike Assembly, these bytes are read eagerly in RefreshMember and have no lazy flags.
		/// </summary>
		public Byte[] Information {
			get {
				OnAccess();
				return m_Information;
			}
			set {
				if (Root().AllowSetterToRefreshMember){
					OnAccess();
				}
				if (CanChange(true)){
					m_Information = value;
					SetChanged();
				}
			}
		}
	}
}
