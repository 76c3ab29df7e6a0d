using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using ServerAPI = AlnoLix.ServerAPI;


namespace AlnoLix.Tree
// GENERATOR VERSION: 10.0.0.45
{
    #region ---------------------- XMLType  ----------------------
    /// <summary>
    /// Class XMLType.
    /// </summary>
    public class XMLType : DataObjectBase
    {
        #region --------------------- member variables --------------------
        //Member variables stores the actual values.
        private Guid m_ID;

        /// <summary>
        /// These names must equal the database column names, because rows are indexed with them.
        /// </summary>
        internal const string CLASSNAME = "XMLType";
        internal const string OBJECT_TYPE = "XMLType";
        internal const bool OBJECTGROUP_SSO = false;
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_NAME = "Name";
        internal const String MEMBER_VERSION = "Version";
        internal const String MEMBER_DESCRIPTION = "Description";
        internal const String MEMBER_XSD = "XSD";
        internal const String MEMBER_DEFAULTXML = "DefaultXML";
        private string m_Description;
        /// <summary>
        /// The m_Lazy flag means the value is present in memory. The m_Changed flag means it was
        /// set by the caller and has not been saved yet.
        /// </summary>
        private bool m_Lazy_XSD;
        private bool m_Changed_XSD;
        private string m_DefaultXML;
        private bool m_Lazy_DefaultXML;
        private bool m_Changed_DefaultXML;
        #endregion //member variables (actual values)

        #region --------------------- static property names --------------------
        // This property returns the name for the property ID
        public static string Property_ID { get { return MEMBER_ID; } }
        // This property returns the name for the property Name
        public static string Property_Name { get { return MEMBER_NAME; } }
        // This property returns the name for the property Version
        public static string Property_Version { get { return MEMBER_VERSION; } }
        // This property returns the name for the property Description
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        // This property returns the name for the property XSD
        public static string Property_XSD { get { return MEMBER_XSD; } }
        // This property returns the name for the property DefaultXML
        public static string Property_DefaultXML { get { return MEMBER_DEFAULTXML; } }
        #endregion //static property names

        internal override StringCollection DataMembers()
        {
            // The order here has no effect on UpdateMember, which finds columns by name.
            return new StringCollection() { XMLType.MEMBER_ID, XMLType.MEMBER_NAME, XMLType.MEMBER_VERSION, XMLType.MEMBER_DESCRIPTION, XMLType.MEMBER_XSD, XMLType.MEMBER_DEFAULTXML };
        }

        private string m_Name = string.Empty;
        private string m_Version = string.Empty;
        /// <summary>
        /// XSD starts as an empty string while DefaultXML starts as null. Clear keeps this same
        /// difference.
        /// </summary>
        private string m_XSD = string.Empty;

        /// <summary>
        /// The constructor for XMLType.
        /// </summary>
        protected internal XMLType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #region --------------------- custom code --------------------
        /// <summary>
        /// Returns a Guid that uniquely identifies this object. Needed for internal framework purposes.
        /// </summary>
        /// <returns>The objects primary key.</returns>
        public override System.Guid Identification()
        {
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn() { return XMLType.MEMBER_ID; }
        internal override bool IsSsoMember() { return XMLType.OBJECTGROUP_SSO; }
        /// <summary>
        /// The XMLType name is used in more than one parent role, so the framework must not assume
        /// a single parent type.
        /// </summary>
        internal override bool MultipleParentType() { return true; }
        // Returns the value for identifying attribute, eg. "Name"
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        /// <summary>
        /// Returns the type of the current object.
        /// </summary>
        /// <returns>A string specifying the type.</returns>
        public override string ObjectType()
        {
            return "XMLType";
        }
        /// <summary>
        /// Returns the type of the object.
        /// </summary>
        /// <returns>A string specifying the type.</returns>
        public static string ObjectName()
        {
            return "XMLType";
        }
        // Method is called after Dataset is updated. It is used for eg. creating auto generated values, creation of child foreign key value, and similar.
        protected override void RefreshCollections()
        {
        }

        // Method that can rename the object to make the name fit for saving.
        // When returning false any error raised by the database will not be caught, and BusinessException will not be thrown.
        protected override bool MakeNameUnique()
        {
            // Returning false means a duplicate name fails on save with the database error, not by
            // renaming.
            return false;
        }

        /// <summary>
        /// Clears the current object of all values.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = string.Empty;
            m_Version = string.Empty;
            m_Description = null;
            m_XSD = string.Empty;
            m_DefaultXML = null;
            m_Lazy_XSD = false;
            m_Lazy_DefaultXML = false;
        }

        // This class supports lazy loading
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        #region --------------------- reader methods --------------------
        internal override void RefreshMember(DataRow dr)
        {
            // The value is turned into text before conversion, so the column may be a Guid or a
            // string form of one.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            // Name and Version are cast directly, so a NULL in either throws here.
            m_Name = (string)dr[MEMBER_NAME];

            m_Version = (string)dr[MEMBER_VERSION];

            // Only Description among the eager columns may be NULL. XSD and DefaultXML are left
            // out on purpose and read later in LoadLazy.
            if (dr[MEMBER_DESCRIPTION] is System.DBNull)
                m_Description = null;
            else
                m_Description = (string)dr[MEMBER_DESCRIPTION];

        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Loading the lazy columns first keeps unloaded XSD and DefaultXML from being written
            // as null or empty over the stored text.
            if (!this.LazyLoaded())
                LoadLazyProperties(true);
            // Columns are found by name, so the row array only has to match the table's column
            // set, not any set order.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_XSD)] = m_XSD;
            arr[dt.Columns.IndexOf(MEMBER_DEFAULTXML)] = m_DefaultXML;
        }

        /// <summary>
        /// Runs after a successful write. Clearing the changed flags lets
        /// FreeUnchangedLazyProperties drop the values again.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            m_Changed_XSD = false;
            m_Changed_DefaultXML = false;
        }


        /// <summary>
        /// The refresh flag decides whether a value already loaded is read again.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // It is possible that the object was deleted before it was loaded. If so, don't load it.
            if (IsValid)
            {
                // This equals "!m_Lazy_XSD || refresh". A value already in memory is re-read only
                // on refresh, and that refresh also throws away unsaved edits.
                if (!m_Lazy_XSD || (m_Lazy_XSD && refresh != false))
                {
                    // Unlike Clear, a NULL column gives null here, not an empty string.
                    if (dr[MEMBER_XSD] is System.DBNull)
                        m_XSD = null;
                    else
                        m_XSD = (string)dr[MEMBER_XSD];
                    m_Lazy_XSD = true;
                    m_Changed_XSD = false;
                 }
                if (!m_Lazy_DefaultXML || (m_Lazy_DefaultXML && refresh != false))
                {
                    if (dr[MEMBER_DEFAULTXML] is System.DBNull)
                        m_DefaultXML = null;
                    else
                        m_DefaultXML = (string)dr[MEMBER_DEFAULTXML];
                    m_Lazy_DefaultXML = true;
                    m_Changed_DefaultXML = false;
                 }
            }
        }

        /// <summary>
        /// Only values that are loaded and unchanged are released. Edited text stays until it is
        /// saved, so freeing memory never loses edits.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (m_Lazy_XSD && !m_Changed_XSD)
            {
                m_Lazy_XSD = false;
                // Setting m_Lazy_XSD to false makes the next read of XSD fetch it from the row
                // again.
                m_XSD = null;
            }
            if (m_Lazy_DefaultXML && !m_Changed_DefaultXML)
            {
                m_Lazy_DefaultXML = false;
                m_DefaultXML = null;
            }
        }
        #endregion //reader methods
        #region --------------------- writer methods --------------------
        /// <summary>
        /// A deleted or invalid object is skipped but still counts as success. Only new or
        /// checked-out objects are written.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            // The object is only updated if it has changed
            if (this.IsValid)
            {
                // It is no use trying to update an item marked as DELETED
                if (this.IsCheckedout || this.IsNew)
                {
                    // A failed update returns false, and throws only when throwException causes
                    // Update to throw.
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion //writer methods
        #endregion //custom code

        #region --------------------- public properties --------------------
        /// <summary>
        /// Gets the ID property.
        /// </summary>
        /// <returns>Returns the value of the ID property.</returns>
        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Returns parent object of type XMLTypes
        /// </summary>
        public new XMLTypes Parent
        {
            get
            {
                OnAccess();
                return (XMLTypes)m_Parent;
            }
        }
        /// <summary>
        /// Gets the History property.
        /// </summary>
        /// <returns>Returns the collection of history objects belonging to this object.</returns>
        // History
        public XMLTypeHistories History
        {
            get
            {
                // Every read builds a new history collection, so callers should keep the result
                // rather than read the property in a loop.
                XMLTypeHistories h = this.Root().Factory.CreateXMLTypeHistories(this.Root(), this);
                return h;
            }
        }
        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        /// <returns>Returns or sets the value of the Name property.</returns>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                // Setter is set to refresh the object
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                // When CanChange is false, the assignment is dropped without notice.
                if (this.CanChange(true))
                {
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Version property.
        /// </summary>
        /// <returns>Returns or sets the value of the Version property.</returns>
        public string Version
        {
            get
            {
                OnAccess();
                return m_Version;
            }
            set
            {
                // Setter is set to refresh the object
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (this.CanChange(true))
                {
                    m_Version = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Description property.
        /// </summary>
        /// <returns>Returns or sets the value of the Description property.</returns>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                // Setter is set to refresh the object
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (this.CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the XSD property.
        /// </summary>
        /// <returns>Returns or sets the value of the XSD property.</returns>
        public string XSD
        {
            get
            {
                OnAccess();
                // Lazy loading
                if (!m_Lazy_XSD && !LazyLoaded())
                    LoadLazyProperties(true);
                return m_XSD;
            }
            set
            {
                // Setter is set to refresh the object
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (this.CanChange(true))
                {
                    m_XSD = value;
                    // Marking the value as loaded stops a later LoadLazy without refresh from
                    // replacing the new text with the stored one.
                    m_Lazy_XSD = true;
                    // Keeps the new value in place when unchanged lazy values are freed, until
                    // UpdateMemberFinished clears the flag.
                    m_Changed_XSD = true;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the DefaultXML property.
        /// </summary>
        /// <returns>Returns or sets the value of the DefaultXML property.</returns>
        public string DefaultXML
        {
            get
            {
                OnAccess();
                // Lazy loading
                if (!m_Lazy_DefaultXML && !LazyLoaded())
                    LoadLazyProperties(true);
                return m_DefaultXML;
            }
            set
            {
                // Setter is set to refresh the object
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (this.CanChange(true))
                {
                    m_DefaultXML = value;
                    // Works the same way as the XSD setter: the new text counts as loaded and
                    // changed until it is saved.
                    m_Lazy_DefaultXML = true;
                    m_Changed_DefaultXML = true;
                    this.SetChanged();
                }
            }
        }
        #endregion //Public properties
    }
    #endregion //XMLType
}
