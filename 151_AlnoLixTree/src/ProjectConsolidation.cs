/*
 * ProjectConsolidation maps one table row onto fields, with the column list given by DataMembers.
 * RefreshMember copies a DataRow into those fields, and UpdateMember writes them back into an
 * object array ordered by the DataTable's columns. For IDProject, IDProjectNameSharedString and
 * IDXMLObjectDefinition, Guid.Empty stands for DBNull in both directions. The XML column is lazy:
 * RefreshMember skips it, LoadLazy fills it, FreeUnchangedLazyProperties drops it again unless it
 * was edited, and UpdateMemberFinished clears the edit flag after a write. Reference properties
 * turn a stored ID into an object through the root's cache, or else through a factory-built
 * collection filtered on that ID.
 */
namespace AlnoLix.Tree {
    using System;
    using System.Data;
    using System.Collections.Specialized;
    using AlnoLix.Tools;
    using AlnoLix.Resource;
    using AlnoLix.ServerConnect;
    
    
    /// <summary>
    /// Overrides of DataObjectBase hooks supply the column list, identity, lazy-loading steps and
    /// save behaviour for this row type.
    /// </summary>
    public class ProjectConsolidation : DataObjectBase {
        
        internal const string CLASSNAME = "ProjectConsolidation";
        
        internal const string OBJECT_TYPE = "ProjectConsolidation";
        
        /// <summary>
        /// Returned by IsSsoMember, so this type reports itself as not belonging to the SSO object
        /// group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        
        // User defined constants
        internal const string MEMBER_ID = "ID";
        
        /// <summary>
        /// Each MEMBER_ constant is a column name used both as the DataRow key in RefreshMember and
        /// as the DataTable column lookup in UpdateMember, so changing one changes which column is
        /// read and written.
        /// </summary>
        internal const string MEMBER_IDPROJECT = "IDProject";
        
        internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
        
        internal const string MEMBER_NAME = "Name";
        
        internal const string MEMBER_DESCRIPTION = "Description";
        
        internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
        
        /// <summary>
        /// The only column left out of RefreshMember; it is read through LoadLazy instead.
        /// </summary>
        internal const string MEMBER_XML = "XML";
        
        internal const string MEMBER_IDXMLOBJECTDEFINITION = "IDXMLObjectDefinition";


        /// <summary>
        /// Identity returned by Identification and ID; filled from the row or through the internal
        /// Identification(Guid) overload.
        /// </summary>
        private System.Guid m_ID;
        
        private System.Guid m_IDProject;
        
        private System.Guid m_IDApplicationBookingStore;
        
        private string m_Description;
        
        private System.Guid m_IDProjectNameSharedString;
        
        private string m_XML;
        
        /// <summary>
        /// True once m_XML holds a value loaded from a row or assigned through the XML setter;
        /// false means m_XML has not been loaded.
        /// </summary>
        private bool m_Lazy_XML;
        
        /// <summary>
        /// True after the XML setter until UpdateMemberFinished runs; while set,
        /// FreeUnchangedLazyProperties keeps m_XML instead of discarding an unsaved edit.
        /// </summary>
        private bool m_Changed_XML;
        
        private System.Guid m_IDXMLObjectDefinition;

        /// <summary>
        /// The static Property_ accessors expose the column names to callers outside the assembly,
        /// where the internal constants cannot be seen.
        /// </summary>
        public static string Property_ID {
            get {
                return MEMBER_ID;
            }
        }

        public static string Property_IDProject {
            get {
                return MEMBER_IDPROJECT;
            }
        }

        public static string Property_IDApplicationBookingStore {
            get {
                return MEMBER_IDAPPLICATIONBOOKINGSTORE;
            }
        }

        public static string Property_Name {
            get {
                return MEMBER_NAME;
            }
        }

        public static string Property_Description {
            get {
                return MEMBER_DESCRIPTION;
            }
        }

        public static string Property_IDProjectNameSharedString {
            get {
                return MEMBER_IDPROJECTNAMESHAREDSTRING;
            }
        }

        public static string Property_XML {
            get {
                return MEMBER_XML;
            }
        }

        public static string Property_IDXMLObjectDefinition {
            get {
                return MEMBER_IDXMLOBJECTDEFINITION;
            }
        }
        /// <summary>
        /// Lists all eight columns, XML included, even though XML is loaded lazily rather than in
        /// RefreshMember.
        /// </summary>
        internal override StringCollection DataMembers() {
            return new StringCollection() {
                        MEMBER_ID,
                        MEMBER_IDPROJECT,
                        MEMBER_IDAPPLICATIONBOOKINGSTORE,
                        MEMBER_NAME,
                        MEMBER_DESCRIPTION,
                        MEMBER_IDPROJECTNAMESHAREDSTRING,
                        MEMBER_XML,
                        MEMBER_IDXMLOBJECTDEFINITION};
        }
        /// <summary>
        /// Starts as an empty string and Clear resets it to empty, whereas Description and XML
        /// reset to null.
        /// </summary>
        private string m_Name = System.String.Empty;


        // implementation of constructors
        protected internal ProjectConsolidation(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }
        
        public override Guid Identification() {
            return m_ID;
        }
        
        internal override void Identification(System.Guid ID) {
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
            return "ProjectConsolidation";
        }

        public static string ObjectName() {
            return "ProjectConsolidation";
        }
        
        protected override void RefreshCollections() {
        }
        
        protected override bool MakeNameUnique() {
            return false;
        }
        
        /// <summary>
        /// After base.Clear, reference IDs go to Guid.Empty, Name to an empty string, and
        /// Description and XML to null; m_ID is not touched here.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            // Init user members
            m_IDProject = System.Guid.Empty;
            m_IDApplicationBookingStore = System.Guid.Empty;
            m_Name = System.String.Empty;
            m_Description = null;
            m_IDProjectNameSharedString = System.Guid.Empty;
            m_XML = null;
            m_IDXMLObjectDefinition = System.Guid.Empty;
        }
        /// <summary>
        /// Returning true lets the base class drive the LoadLazy and FreeUnchangedLazyProperties
        /// steps for the XML column.
        /// </summary>
        internal override bool SupportLazyLoading() {
            return true;
        }
        
        /// <summary>
        /// ID, IDApplicationBookingStore and Name are read without a DBNull check, so those columns
        /// must hold values; a DBNull Name would fail the string cast. Each Guid is read as text
        /// and parsed by DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            // ID
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // IDProject
            if ((dr[MEMBER_IDPROJECT] is System.DBNull)) {
                // A DBNull IDProject becomes Guid.Empty here, and UpdateMember turns Guid.Empty
                // back into DBNull, so a null column survives a load-and-save round trip.
                m_IDProject = System.Guid.Empty;
            }
            else {
                m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
            }
            // IDApplicationBookingStore
            m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
            // Name
            m_Name = ((string)(dr[MEMBER_NAME]));
            // Description
            if ((dr[MEMBER_DESCRIPTION] is System.DBNull)) {
                m_Description = null;
            }
            else {
                m_Description = ((string)(dr[MEMBER_DESCRIPTION]));
            }
            // IDProjectNameSharedString
            if ((dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull)) {
                m_IDProjectNameSharedString = System.Guid.Empty;
            }
            else {
                m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
            }
            // IDXMLObjectDefinition
            if ((dr[MEMBER_IDXMLOBJECTDEFINITION] is System.DBNull)) {
                m_IDXMLObjectDefinition = System.Guid.Empty;
            }
            else {
                m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLOBJECTDEFINITION].ToString());
            }
        }
        
        /// <summary>
        /// Loading the lazy properties first ensures m_XML holds the stored value before it is
        /// copied into arr; otherwise an unloaded null would be written over the saved XML. Each
        /// value goes to the position that dt.Columns.IndexOf finds for its column name.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
            if ((LazyLoaded() == false)) {
                LoadLazyProperties(true);
            }
            
            // ID
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            // IDProject
            if ((m_IDProject == System.Guid.Empty)) {
                // Guid.Empty is written as DBNull, the reverse of the mapping in RefreshMember.
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
            }
            // IDApplicationBookingStore
            arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
            // Name
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // Description
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // IDProjectNameSharedString
            if ((m_IDProjectNameSharedString == System.Guid.Empty)) {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
            }
            // XML
            arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
            // IDXMLObjectDefinition
            if ((m_IDXMLObjectDefinition == System.Guid.Empty)) {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = m_IDXMLObjectDefinition;
            }
        }
        
        /// <summary>
        /// Runs after a write, so an XML edit counts as saved and FreeUnchangedLazyProperties may
        /// release it again.
        /// </summary>
        protected override void UpdateMemberFinished() {
            m_Changed_XML = false;
        }
        
        /// <summary>
        /// The condition reduces to "not yet loaded, or refresh requested". For example, with
        /// m_Lazy_XML true and refresh false, the current value, including an unsaved edit, is
        /// kept. With refresh true, the row's value replaces it and the edit flag is cleared.
        /// Nothing happens while IsValid is false.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
            if ((IsValid == true)) {
                // XML
                if (((m_Lazy_XML == false) 
                            || ((m_Lazy_XML 
                            && (refresh != false))))) {
                    if ((dr[MEMBER_XML] is System.DBNull)) {
                        m_XML = null;
                    }
                    else {
                        m_XML = ((string)(dr[MEMBER_XML]));
                    }
                    // Marks XML as loaded and matching the row, so later reads skip the load.
                    m_Lazy_XML = true;
                    m_Changed_XML = false;
                }
            }
        }
        
        /// <summary>
        /// Releases the XML text only when it was loaded and not edited; the next XML get then
        /// loads it again through LoadLazyProperties.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive) {
            // XML
            if ((m_Lazy_XML && (m_Changed_XML == false))) {
                m_Lazy_XML = false;
                m_XML = null;
            }
        }
        
        /// <summary>
        /// Writes this object only when it is valid and either checked out or new. It returns false
        /// only if that Update fails, and true in every other case, including when nothing was
        /// written.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if ((IsValid == true)) {
                if (((IsCheckedout == true) 
                    || (IsNew == true))) {
                    if ((Update(throwException) == false)) {
                        return false;
                    }
                }
            }
            return true;
        }
        
        // Properties section
        public System.Guid ID {
            get {
                return m_ID;
            }
        }

        // MemberType = Parent
        public ProjectConsolidations Parent {
            get {
                OnAccess();
                // The stored parent is cast to ProjectConsolidations, so a parent collection of
                // another type makes this getter throw InvalidCastException.
                return ((ProjectConsolidations)(this.m_Parent));
            }
        }

        // MemberType = Child
        public ProjectConsolidationHistories History {
            get {
                // Asks the root's factory for the history collection on each access; no reference
                // to it is kept in this object.
                ProjectConsolidationHistories m = this.Root().Factory.CreateProjectConsolidationHistories(this.Root(), this);
                return m;
            }
        }

        // MemberType = Attribute
        public System.Guid IDProject {
            get {
                OnAccess();
                return m_IDProject;
            }
            set {
                // Setter pattern shared by the attribute properties: OnAccess runs only when the
                // root allows it, and if CanChange(true) is false the new value is dropped without
                // an error; otherwise the field is set and SetChanged marks the object as
                // modified.
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    m_IDProject = value;
                    SetChanged();
                }
            }
        }

        public System.Guid IDApplicationBookingStore {
            get {
                OnAccess();
                return m_IDApplicationBookingStore;
            }
            set {
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    m_IDApplicationBookingStore = value;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Looks up the booking store in the shared cache first; on a miss it builds a new
        /// collection filtered on the ID and returns the matching entry. An empty ID gives null.
        /// </summary>
        public ApplicationBookingStore ApplicationBookingStore {
            get {
                OnAccess();
                if ((m_IDApplicationBookingStore != System.Guid.Empty)) {
                    ITreeBase tmp = this.Root().Cache.GetObject(m_IDApplicationBookingStore);
                    if ((tmp is ApplicationBookingStore)) {
                        return ((ApplicationBookingStore)(tmp));
                    }
                    ApplicationBookingStores obj = this.Root().Factory.CreateApplicationBookingStores(null, this.IsReadOnly);
                    // The filter text is WC_PREFIX followed by ID='<guid>', with the Guid's hex
                    // digits in upper case, so the match does not depend on the lower-case form
                    // that Guid.ToString produces.
                    obj.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDApplicationBookingStore.ToString().ToUpper() + "\'"))));
                    return obj[m_IDApplicationBookingStore];
                }
                return null;
            }
        }

        // MemberType = Attribute
        public string Name {
            get {
                OnAccess();
                return m_Name;
            }
            set {
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        // MemberType = Attribute
        public string Description {
            get {
                OnAccess();
                return m_Description;
            }
            set {
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        
        // MemberType = Attribute method
        public System.Guid ProjectNameSharedStringID {
            // Unlike the other getters, this reads the raw field without OnAccess. The internal
            // setter bypasses CanChange and SetChanged, so assigning through it does not mark the
            // object as modified.
            get {
                return m_IDProjectNameSharedString;
            }
            internal set {
                m_IDProjectNameSharedString = value;
            }
        }

        // MemberType = Reference
        public ProjectSharedString ProjectNameSharedString {
            get {
                OnAccess();
                // Resolved the same way as ApplicationBookingStore: cache hit first, then a
                // collection built by the factory and filtered on this ID; Guid.Empty gives null.
                if ((m_IDProjectNameSharedString != System.Guid.Empty)) {
                    ITreeBase tmp = this.Root().Cache.GetObject(m_IDProjectNameSharedString);
                    if ((tmp is ProjectSharedString)) {
                        return ((ProjectSharedString)(tmp));
                    }
                    ProjectSharedStrings obj = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
                    obj.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDProjectNameSharedString.ToString().ToUpper() + "\'"))));
                    return obj[m_IDProjectNameSharedString];
                }
                return null;
            }
            set {
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    if ((value != null)) {
                        // Only an object from the same root is linked. One from a different root,
                        // or null, stores Guid.Empty, and SetChanged still runs in both cases.
                        if ((this.Root() == value.Root())) {
                            m_IDProjectNameSharedString = value.Identification();
                        }
                        else {
                            m_IDProjectNameSharedString = System.Guid.Empty;
                        }
                    }
                    else {
                        m_IDProjectNameSharedString = System.Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        // MemberType = Attribute
        public string XML {
            get {
                OnAccess();
                // Loads only when neither this field nor the object as a whole has been lazily
                // loaded yet, so repeated reads do not query again.
                if (((m_Lazy_XML == false) 
                            && (LazyLoaded() == false))) {
                    LoadLazyProperties(true);
                }
                return m_XML;
            }
            set {
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    // Setting both flags makes the new text count as loaded and edited, so
                    // LoadLazy without refresh will not overwrite it and
                    // FreeUnchangedLazyProperties will not discard it before it is saved.
                    m_XML = value;
                    m_Lazy_XML = true;
                    m_Changed_XML = true;
                    SetChanged();
                }
            }
        }
        
        // MemberType = Attribute method
        public System.Guid XMLObjectDefinitionID {
            get {
                // Like ProjectNameSharedStringID, this returns the raw field, and its internal
                // setter skips CanChange and SetChanged.
                return m_IDXMLObjectDefinition;
            }
            internal set {
                m_IDXMLObjectDefinition = value;
            }
        }

        // MemberType = Reference
        public XMLType XMLObjectDefinition {
            get {
                OnAccess();
                // Uses the same cache-then-factory lookup as ProjectNameSharedString, here
                // resolving to an XMLType.
                if ((m_IDXMLObjectDefinition != System.Guid.Empty)) {
                    ITreeBase tmp = this.Root().Cache.GetObject(m_IDXMLObjectDefinition);
                    if ((tmp is XMLType)) {
                        return ((XMLType)(tmp));
                    }
                    XMLTypes obj = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                    obj.Init((DataObjectBase.WC_PREFIX + ("ID=\'" + (m_IDXMLObjectDefinition.ToString().ToUpper() + "\'"))));
                    return obj[m_IDXMLObjectDefinition];
                }
                return null;
            }
            set {
                if ((Root().AllowSetterToRefreshMember == true)) {
                    OnAccess();
                }
                if ((CanChange(true) == true)) {
                    if ((value != null)) {
                        // As with ProjectNameSharedString, an XMLType from a different root, or
                        // null, clears the link to Guid.Empty.
                        if ((this.Root() == value.Root())) {
                            m_IDXMLObjectDefinition = value.Identification();
                        }
                        else {
                            m_IDXMLObjectDefinition = System.Guid.Empty;
                        }
                    }
                    else {
                        m_IDXMLObjectDefinition = System.Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
    }
}
