/*
 * Represents one SsoProvider record: a GUID identification, an SSOType GUID, a path, a version
 * text, a binary assembly, a parameter text and a binary information block. RefreshMember copies a
 * data row into the fields, except the assembly, which LoadLazy reads on demand and records in
 * m_Lazy_Assembly. UpdateMember writes every field back into a row array by column name, loading
 * the lazy properties first. Property getters call OnAccess. Setters change a field only when
 * CanChange(true) allows it, then call SetChanged.
 */
namespace FendeZo
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using AlnoLix.Resource;
    using AlnoLix.ServerConnect;
    using AlnoLix.Tools;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("ee8c3bac-bc51-49f3-84e2-8cecc4c8072b")]
    [ComVisible(true)]
    [Description("Object to register custom sso authentication assembly DB interface specific")]
    public class SsoProvider : DataObjectBase
    {
        /// <summary>
        /// Column names in the data row; RefreshMember, LoadLazy and UpdateMember locate every
        /// value through them, so they must match the table's columns.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoProvider";
        internal const bool OBJECTGROUP_SSO = true;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_SSOTYPE = "SSOType";
        internal const string MEMBER_PATH = "Path";
        internal const string MEMBER_VERSION = "Version";
        internal const string MEMBER_ASSEMBLY = "Assembly";
        internal const string MEMBER_PARAMETER = "Parameter";
        internal const string MEMBER_INFORMATION = "Information";

        private Guid m_ID;
        private Guid m_SSOType = Guid.Empty;
        private string m_Path = String.Empty;
        private string m_Version = String.Empty;
        private byte[] m_Assembly;
        /// <summary>
        /// True once m_Assembly holds the row's value or a value set through the Assembly property;
        /// LoadLazy skips reloading while it is true unless asked to refresh.
        /// </summary>
        private bool m_Lazy_Assembly;
        private string m_Parameter;
        private byte[] m_Information;

        protected internal SsoProvider(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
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
        /// Provider records have no display name; this always returns an empty string.
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName()
        {
            return String.Empty;
        }

        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        #region member methods
        /// <summary>
        /// m_ID is kept as well, so a cleared object still reports its identification; resetting
        /// the lazy flag makes the next Assembly read fetch the column again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_SSOType = Guid.Empty;
            m_Path = String.Empty;
            m_Version = String.Empty;
            // m_Information is not reset here.
            m_Parameter = null;
            m_Assembly = null;
            m_Lazy_Assembly = false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Identification and SSOType are read as text and converted with DWConvertion.ToGuid;
            // the Assembly column is not read here, since LoadLazy fetches it.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
            // Path and Version are cast directly, so a DBNull in either column throws
            // InvalidCastException; only Parameter and Information tolerate DBNull.
            m_Path = (String)dr[MEMBER_PATH];
            m_Version = (String)dr[MEMBER_VERSION];
            if (!(dr[MEMBER_PARAMETER] is DBNull))
                m_Parameter = (String)dr[MEMBER_PARAMETER];
            else
                m_Parameter = null;
            // A DBNull Information column is read as null.
            if (!(dr[MEMBER_INFORMATION] is DBNull))
                m_Information = (byte[])dr[MEMBER_INFORMATION];
            else
                m_Information = null;
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // When LazyLoaded reports the lazy properties as not loaded, LoadLazyProperties(true)
            // runs before m_Assembly is written out.
            if (!LazyLoaded())
                LoadLazyProperties(true);

            // Each value goes to the index of its named column; a column missing from dt makes
            // IndexOf return -1, and the assignment then throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
            arr[dt.Columns.IndexOf(MEMBER_PATH)] = m_Path;
            arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;
            arr[dt.Columns.IndexOf(MEMBER_ASSEMBLY)] = m_Assembly;
            arr[dt.Columns.IndexOf(MEMBER_PARAMETER)] = m_Parameter;
            arr[dt.Columns.IndexOf(MEMBER_INFORMATION)] = m_Information;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
                // The test reduces to !m_Lazy_Assembly || refresh: with the flag true and refresh
                // false the row is skipped, and with refresh true the assembly is re-read.
                if (!m_Lazy_Assembly || (m_Lazy_Assembly && refresh != false))
                {
                    // A DBNull column becomes null and the flag is still set, so an empty assembly
                    // is not fetched again.
                    if (!(dr[MEMBER_ASSEMBLY] is DBNull))
                        m_Assembly = (byte[])dr[MEMBER_ASSEMBLY];
                    else
                        m_Assembly = null;
                    m_Lazy_Assembly = true;
                }

            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // The object has no child collections, so only the object itself is saved. An invalid
            // object, or one neither checked out nor new, returns true without calling Update;
            // false comes only from a failed Update.
            if (IsValid)
            {
                if ((IsCheckedout || IsNew))
                {
                    if (!Update(throwException))
                        return false;
                }
            }

            return true;
        }


        public String ID
        {
            [DispId(50000)]
            [Description("read-only ID of the data object")]
            get
            {
                // Read without OnAccess, unlike the other members.
                return m_ID.ToString();
            }
        }

        public SsoProviders Parent
        {
            [DispId(50001)]
            [Description("Returns the parent object.")]
            get
            {
                OnAccess();
                // The stored parent is cast to SsoProviders; a parent of another type throws
                // InvalidCastException.
                return (SsoProviders)m_Parent;
            }
        }

        public SsoProviderHistories History
        {
            [DispId(50002)]
            [Description("return the SsoProviderHistories collection")]
            get
            {
                try
                {
                    // A new collection is built and loaded on every read, so each access queries
                    // the history again and returns a separate object; failures come out as
                    // COMTreeException.
                    SsoProviderHistories members = new SsoProviderHistories(Root);
                    members.Init(this);
                    return members;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        #endregion

        #region MEMBERS

        public String SSOType
        {
            [DispId(110)]
            [Description("Internal unique identification of the assembly")]
            get
            {
                OnAccess();
                return m_SSOType.ToString();
            }
            set
            {
                if (CanChange(true))
                {
                    // The text must parse as a GUID; new Guid throws on null or malformed input
                    // before SetChanged, and the field then stays unchanged.
                    m_SSOType = new Guid(value);
                    SetChanged();
                }
            }
        }

        public String Path
        {
            [DispId(120)]
            [Description("Latets fully qualified path of the assembly")]
            get
            {
                OnAccess();
                return m_Path;
            }
            set
            {
                if (CanChange(true))
                {
                    m_Path = value;
                    SetChanged();
                }
            }
        }

        public String Version
        {
            [DispId(130)]
            [Description("Version information about the assembly")]
            get
            {
                OnAccess();
                return m_Version;
            }
            set
            {
                if (CanChange(true))
                {
                    m_Version = value;
                    SetChanged();
                }
            }
        }

        public byte[] Assembly
        {
            [DispId(140)]
            [Description("binary field containing the assembly")]
            get
            {
                try
                {

                    OnAccess();
                    // The lazy load is triggered only while the assembly has not been loaded;
                    // after that the flag lets later reads return m_Assembly directly.
                    if (!m_Lazy_Assembly)
                    {
                        if (!LazyLoaded())
                            LoadLazyProperties(true);
                    }
                    return m_Assembly;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
            set
            {
                if (CanChange(true))
                {
                    m_Assembly = value;
                    // Setting the flag marks the new bytes as loaded, so a later LoadLazy without
                    // refresh does not replace them with the stored column.
                    m_Lazy_Assembly = true;
                    SetChanged();
                }
            }
        }

        public String Parameter
        {
            [DispId(150)]
            [Description("XML based parameter block")]
            get
            {
                OnAccess();
                return m_Parameter;
            }
            set
            {
                if (CanChange(true))
                {
                    // Stored as given; the text is not parsed here.
                    m_Parameter = value;
                    SetChanged();
                }
            }
        }

        public byte[] Information
        {
            [DispId(160)]
            [Description("Stream containing preloaded info of the assembly.")]
            get
            {
                OnAccess();
                return m_Information;
            }
            set
            {
                if (CanChange(true))
                {
                    // Because Clear leaves Information untouched, a value set here survives a
                    // Clear until the next RefreshMember.
                    m_Information = value;
                    SetChanged();
                }
            }
        }

        #endregion

    }
}
