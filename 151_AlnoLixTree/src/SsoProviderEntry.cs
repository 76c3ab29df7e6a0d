/*
 * Maps database rows for single sign-on provider entries onto objects and writes them back.
 * SsoProviderEntryHistory is a read-only snapshot: each getter calls GetMembers while Loaded is
 * false, and RefreshMember then fills every field from one row. SsoProviderEntry is the editable
 * form. RefreshMember fills it from a row, setters record edits through CanChange and SetChanged,
 * and UpdateMember copies the fields into a row array by column name. Its Assembly bytes are lazy:
 * only LoadLazy reads them, two flags track loaded and edited state, and
 * FreeUnchangedLazyProperties drops them again when unedited.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using System.IO;
    using QuateTo.Tools;
    using System.Data.SqlClient;
    using System.ComponentModel;

    /// <summary>
    /// Read-only snapshot of one stored entry; unlike SsoProviderEntry, it has no setters and reads
    /// Assembly directly in RefreshMember, with no lazy loading.
    /// </summary>
    public class SsoProviderEntryHistory: HistoryBase
    {
        private System.Guid m_ID;

        private System.Guid m_SSOType;

        private System.String m_Path;

        private System.String m_Version;
        private System.Byte[] m_Assembly;
        private System.String m_Parameter;
        private System.Byte[] m_Information;
        private System.Guid m_IDVersion;
        

        internal SsoProviderEntryHistory(DataObjectBase Parent) : 
                base(Parent)
        {
        }
        /// <summary>
        /// Copies one row into the fields using literal column names that match SsoProviderEntry's
        /// MEMBER_ constants; Parameter is the only column mapped from DBNull to null here.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The raw cell is handed to DWConvertion.ToGuid, whereas
            // SsoProviderEntry.RefreshMember passes the cell's ToString() result.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
            m_Path = ((System.String)(dr["Path"]));
            m_Version = ((System.String)(dr["Version"]));
            m_Assembly = ((System.Byte[])(dr["Assembly"]));
            if (!(dr["Parameter"] is System.DBNull)) m_Parameter = ((System.String)(dr["Parameter"]));
			  else m_Parameter = null;
            m_Information = ((System.Byte[])(dr["Information"]));
            m_IDVersion = DWConvertion.ToGuid(dr["IDVersion"]);
        }

        /// <summary>
        /// Every getter in this class follows the same pattern: the first read of any property
        /// triggers GetMembers, and later reads return the cached field.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public System.Guid SSOType
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_SSOType;
            }
        }
        public System.String Path
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Path;
            }
        }
        public System.String Version
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Version;
            }
        }
        public System.Byte[] Assembly
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Assembly;
            }
        }
        public System.String Parameter
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Parameter;
            }
        }
        public System.Byte[] Information
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Information;
            }
        }
        public System.Guid IDVersion
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDVersion;
            }
        }
    }

    /// <summary>
    /// Editable entry object; Path, Version, Parameter and Information are eager, while Assembly is
    /// loaded on demand and tracked separately.
    /// </summary>
    public class SsoProviderEntry: DataObjectBase
    {
        #region Public Properties
        internal const string CLASSNAME = "SsoProviderEntry";
        internal const string OBJECT_TYPE = "SsoProviderEntry";
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// Column names shared by DataMembers, RefreshMember, UpdateMember and LoadLazy; a renamed
        /// column must change here only.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_SSOTYPE = "SSOType";
        internal const string MEMBER_PATH = "Path";
        internal const string MEMBER_VERSION = "Version";
        internal const string MEMBER_ASSEMBLY = "Assembly";
        internal const string MEMBER_PARAMETER = "Parameter";
        internal const string MEMBER_INFORMATION = "Information";
        internal const string MEMBER_IDVERSION = "IDVersion";

        private System.Guid m_ID;

        private System.Guid m_SSOType;

        private System.Byte[] m_Assembly;
        /// <summary>
        /// True once m_Assembly holds a value read by LoadLazy or assigned by the setter;
        /// FreeUnchangedLazyProperties sets it back to false.
        /// </summary>
        private bool m_Lazy_Assembly;
        /// <summary>
        /// True only between an Assembly assignment and the next UpdateMemberFinished or LoadLazy
        /// reload; while true, FreeUnchangedLazyProperties keeps the array.
        /// </summary>
        private bool m_Changed_Assembly;
        private System.String m_Parameter;
        private System.Byte[] m_Information;
        private System.Guid m_IDVersion;
        
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_SSOType { get { return MEMBER_SSOTYPE; } }
        public static string Property_Path { get { return MEMBER_PATH; } }
        public static string Property_Version { get { return MEMBER_VERSION; } }
        public static string Property_Assembly { get { return MEMBER_ASSEMBLY; } }
        public static string Property_Parameter { get { return MEMBER_PARAMETER; } }
        public static string Property_Information { get { return MEMBER_INFORMATION; } }
        public static string Property_IDVersion { get { return MEMBER_IDVERSION; } }

         /// <summary>
         /// Builds a new collection on each call, listing all eight columns in the same order as
         /// the MEMBER_ constants.
         /// </summary>
         internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { MEMBER_ID , MEMBER_SSOTYPE , MEMBER_PATH , MEMBER_VERSION , MEMBER_ASSEMBLY , MEMBER_PARAMETER , MEMBER_INFORMATION , MEMBER_IDVERSION  };
        }
        #endregion
        /// <summary>
        /// Path and Version start as empty strings and Clear resets them to empty, while Parameter
        /// starts and is reset to null.
        /// </summary>
        private System.String m_Path = string.Empty;
        private System.String m_Version = string.Empty;

        #region Constructor/Destructor
        protected internal SsoProviderEntry(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Virtual Functions
        /// <summary>
        /// Returns m_ID without calling OnAccess, so the key is readable before the other members
        /// are loaded.
        /// </summary>
        public override System.Guid Identification()
        {
            return m_ID;
        }
        internal override void          Identification(System.Guid ID)
        {
            m_ID = ID;
        }
        internal override string        IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override bool          IsSsoMember()
        {
            return true;
        }
        internal override bool          MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Entries have no display name: IdentificationName returns an empty string and
        /// MakeNameUnique returns false.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
        }
        public override string ObjectType()
        {
            return CLASSNAME;
        }
        #endregion

        #region Static Functions
        public static string ObjectName()
        {
            return CLASSNAME;
        }
        #endregion

        #region Protected Virtual Function
        protected override void         RefreshCollections()
        {
            if (ID == Guid.Empty) return; 
        }
        protected override bool         MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets SSOType, Path, Version, Parameter and IDVersion after base.Clear; m_ID,
        /// m_Assembly, m_Information and the two Assembly flags are not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_SSOType = Guid.Empty;
            m_Path = string.Empty;
            m_Version = string.Empty;
            m_Parameter = null;
            m_IDVersion = Guid.Empty;
        }
        /// <summary>
        /// Returns true, unlike SsoRole; Assembly is the only member handled by LoadLazy and
        /// FreeUnchangedLazyProperties.
        /// </summary>
        internal override bool			SupportLazyLoading()
        {
            return true;
        }
        /// <summary>
        /// Reads every column except Assembly, so a refresh leaves m_Assembly and its flags as they
        /// were; Parameter becomes null on DBNull.
        /// </summary>
        internal override void			RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
            m_Path = ((System.String)(dr[MEMBER_PATH]));
            m_Version = ((System.String)(dr[MEMBER_VERSION]));
			if (!(dr[MEMBER_PARAMETER] is System.DBNull)) m_Parameter = ((System.String)(dr[MEMBER_PARAMETER]));
			  else m_Parameter = null;
            m_Information = ((System.Byte[])(dr[MEMBER_INFORMATION]));
            m_IDVersion = DWConvertion.ToGuid(dr[MEMBER_IDVERSION].ToString());
        }

        /// <summary>
        /// Loads lazy properties first when they are not loaded, so the Assembly slot receives the
        /// stored bytes rather than the null of an unloaded field; each slot is found by column
        /// name, so the order of arr follows dt.
        /// </summary>
        protected override void          UpdateMember(System.Data.DataTable dt, ref object[] arr) 
        {
            if (!LazyLoaded()) LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
            arr[dt.Columns.IndexOf(MEMBER_PATH)] = m_Path;
            arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;
            arr[dt.Columns.IndexOf(MEMBER_ASSEMBLY)] = m_Assembly;   
            arr[dt.Columns.IndexOf(MEMBER_PARAMETER)] = m_Parameter;   
            arr[dt.Columns.IndexOf(MEMBER_INFORMATION)] = m_Information;
            arr[dt.Columns.IndexOf(MEMBER_IDVERSION)] = m_IDVersion; 
        }
        /// <summary>
        /// Once the row is written the edit is stored, so the array counts as unchanged and
        /// FreeUnchangedLazyProperties may release it again.
        /// </summary>
        protected override void         UpdateMemberFinished()
        {
            m_Changed_Assembly = false;
        }
        /// <summary>
        /// Reads Assembly from the row, mapping DBNull to null, and marks it loaded and unchanged.
        /// If the bytes are already loaded and refresh is false, the method keeps the current
        /// value, including an unsaved assignment; with refresh true, that assignment is
        /// overwritten.
        /// </summary>
        protected override void			LoadLazy(System.Data.DataRow dr, bool refresh)
        {      
            if (!IsValid) return;

            // Equivalent to (!m_Lazy_Assembly || refresh).
            if (!m_Lazy_Assembly || (m_Lazy_Assembly && refresh))
            {
                if (!(dr[MEMBER_ASSEMBLY] is System.DBNull)) m_Assembly = ((System.Byte[])(dr[MEMBER_ASSEMBLY]));
				  else m_Assembly = null;
                m_Lazy_Assembly = true;
                m_Changed_Assembly = false;
            }
        }
        /// <summary>
        /// Releases the array only when it is loaded and not edited; an assigned but unsaved value
        /// survives. recursive is unused because the entry has no child collections.
        /// </summary>
        protected override void			FreeUnchangedLazyProperties(bool recursive)
        {      
            if (m_Lazy_Assembly && !m_Changed_Assembly)
            {
                m_Lazy_Assembly = false;
                m_Assembly = null;
            }
        }
        /// <summary>
        /// Saves the entry only when it is valid and either checked out or new. It returns false
        /// only when Update returns false; invalid or unchanged entries return true without
        /// writing.
        /// </summary>
        internal override bool      UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                    
                }
            }

            return true;  
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns m_ID without OnAccess, like Identification().
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }
        public SsoProviderEntrys Parent
        {
            get
            {
                OnAccess();
                return (SsoProviderEntrys)m_Parent;
            }
        }
        /// <summary>
        /// Asks the factory for a new history collection on every read; it is not cached.
        /// </summary>
        public SsoProviderEntryHistories History
        {
            get
            {
                SsoProviderEntryHistories Histories = Root().Factory.CreateSsoProviderEntryHistories(Root(), this);
                return Histories;
            }
        }

        /// <summary>
        /// Setter pattern shared by the editable properties: OnAccess runs first only when
        /// Root().AllowSetterToRefreshMember is set, and the value is stored and flagged only when
        /// CanChange(true) returns true.
        /// </summary>
        public System.Guid SSOType
        {
            get
            {
                OnAccess();
                return m_SSOType;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_SSOType = value;
                    SetChanged();
                }
            }
        }
        public System.String Path
        {
            get
            {
                OnAccess();
                return m_Path;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Path = value;
                    SetChanged();
                }
            }
        }
        public System.String Version
        {
            get
            {
                OnAccess();
                return m_Version;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Version = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// The getter pulls in the bytes on first read. The setter sets both flags, so a later
        /// LoadLazy without refresh keeps the new array and FreeUnchangedLazyProperties does not
        /// drop it.
        /// </summary>
        public System.Byte[] Assembly
        {
            get
            {
                OnAccess();
                // Skips loading when this member is already loaded, or when LazyLoaded() reports
                // all lazy members are in.
                if (!m_Lazy_Assembly && !LazyLoaded()) LoadLazyProperties(true);
                return m_Assembly;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Assembly = value;
                    m_Lazy_Assembly = true;
                    m_Changed_Assembly = true;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Opens the Assembly column as a stream by passing oCustomSSO, the Assembly column name
        /// and key column IDCustomSSO with m_ID to GetBlobStream; it neither reads nor updates
        /// m_Assembly or its flags.
        /// </summary>
        public Stream GetAssemblyAsBlobStream(ServerAPI.Database.BlobAccess access)
        {
            Stream strm = GetBlobStream("oCustomSSO", SsoProviderEntry.MEMBER_ASSEMBLY, "IDCustomSSO", m_ID, access);
            return strm;
        }
        public System.String Parameter
        {
            get
            {
                OnAccess();
                return m_Parameter;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Parameter = value;
                    SetChanged();
                }
            }
        }
        public System.Byte[] Information
        {
            get
            {
                OnAccess();
                return m_Information;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Information = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Exposes the IDVersion column; unlike the other properties, the getter skips OnAccess and
        /// the setter skips the AllowSetterToRefreshMember check.
        /// </summary>
        public System.Guid VersionID
        {
            get
            { 
                return m_IDVersion; 
            }
            set
            {                
                if (CanChange(true))
                {
                    m_IDVersion = value;
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
