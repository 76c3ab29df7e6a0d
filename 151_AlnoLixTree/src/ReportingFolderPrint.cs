/*
 * Maps one row of a reporting folder print table to an object in the AlnoLix tree. RefreshMember
 * copies the plain columns from a DataRow, while the two large XML layout columns are only read on
 * demand through LoadLazy. UpdateMember writes every member back into a row array, and
 * UpdateMemberFinished then resets the per-column change flags. Each lazy XML column carries two
 * flags: one saying the value is in memory and one saying it was edited.
 * FreeUnchangedLazyProperties uses these flags to drop only values that were never edited.
 * References to the folder and the two layout definitions are held as Guids and resolved through
 * the root cache or a filtered query on demand.
 */
namespace AlnoLix.Tree {
    
    /// <summary>
    /// Public setters only store a value when CanChange(true) returns true, and then call
    /// SetChanged so the base class knows the row must be written.
    /// </summary>
    public class ReportingFolderPrint : DataObjectBase {
        internal const string CLASSNAME = "ReportingFolderPrint";
        
        internal const string OBJECT_TYPE = "ReportingFolderPrint";
        
        /// <summary>
        /// Returned unchanged by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        
        /// <summary>
        /// Each MEMBER_ constant is both a DataRow column name and an entry in DataMembers, so
        /// renaming one changes the column that is read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        
        internal const string MEMBER_IDREPORTINGFOLDER = "IDReportingFolder";
        
        internal const string MEMBER_NAME = "Name";
        
        internal const string MEMBER_DESCRIPTION = "Description";
        
        internal const string MEMBER_XMLPRINTLAYOUT = "XMLPrintLayout";
        
        internal const string MEMBER_IDXMLPRINTLAYOUTDEFINITION = "IDXMLPrintLayoutDefinition";
        
        internal const string MEMBER_XMLPAGELAYOUT = "XMLPageLayout";
        
        internal const string MEMBER_IDXMLPAGELAYOUTDEFINITION = "IDXMLPageLayoutDefinition";
        
        private System.Guid m_ID = System.Guid.Empty;
        
        private System.Guid m_IDReportingFolder = System.Guid.Empty;
        
        private string m_Name = System.String.Empty;
        
        /// <summary>
        /// Null here stands for a DBNull Description column, and UpdateMember writes the null back
        /// as it is.
        /// </summary>
        private string m_Description = null;
        
        private string m_XMLPrintLayout = null;
        
        /// <summary>
        /// True once m_XMLPrintLayout holds the column value or a value set through the property;
        /// false means the field has not been loaded and its null says nothing about the stored
        /// column.
        /// </summary>
        private bool m_Lazy_XMLPrintLayout = false;
        
        /// <summary>
        /// Set only by the XMLPrintLayout setter and cleared after a load or a finished update;
        /// while set, FreeUnchangedLazyProperties keeps the value in memory.
        /// </summary>
        private bool m_Changed_XMLPrintLayout = false;
        
        /// <summary>
        /// Guid.Empty means no definition is set; UpdateMember writes it as DBNull and
        /// RefreshMember maps DBNull back to Guid.Empty.
        /// </summary>
        private System.Guid m_IDXMLPrintLayoutDefinition = System.Guid.Empty;
        
        private string m_XMLPageLayout = null;
        
        private bool m_Lazy_XMLPageLayout = false;
        
        private bool m_Changed_XMLPageLayout = false;
        
        private System.Guid m_IDXMLPageLayoutDefinition = System.Guid.Empty;

        /// <summary>
        /// Stays null until the ReportingReportPrints getter first builds it, so RefreshCollections
        /// and the recursive update and unload calls skip it while null.
        /// </summary>
        private ReportingReportPrints m_ReportingReportPrints;
        
        public static string Property_ID {
            get {
                return MEMBER_ID;
            }
        }
        
        public static string Property_IDReportingFolder {
            get {
                return MEMBER_IDREPORTINGFOLDER;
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
        
        public static string Property_XMLPrintLayout {
            get {
                return MEMBER_XMLPRINTLAYOUT;
            }
        }
        
        public static string Property_IDXMLPrintLayoutDefinition {
            get {
                return MEMBER_IDXMLPRINTLAYOUTDEFINITION;
            }
        }
        
        public static string Property_XMLPageLayout {
            get {
                return MEMBER_XMLPAGELAYOUT;
            }
        }
        
        public static string Property_IDXMLPageLayoutDefinition {
            get {
                return MEMBER_IDXMLPAGELAYOUTDEFINITION;
            }
        }
        
        /// <summary>
        /// Lists all eight columns, including the two lazy XML columns that RefreshMember does not
        /// read.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers() {
            return new System.Collections.Specialized.StringCollection {MEMBER_ID, MEMBER_IDREPORTINGFOLDER, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_XMLPRINTLAYOUT, MEMBER_IDXMLPRINTLAYOUTDEFINITION, MEMBER_XMLPAGELAYOUT, MEMBER_IDXMLPAGELAYOUTDEFINITION};
        }
        
        protected internal ReportingFolderPrint(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }
        
        public override System.Guid Identification() {
            return m_ID;
        }
        
        /// <summary>
        /// Internal so that only code in this assembly can assign the key, which the ID property
        /// exposes read-only.
        /// </summary>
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
        
        /// <summary>
        /// Calls OnAccess before reading m_Name, so the returned name is the one the base class
        /// refresh logic provides.
        /// </summary>
        public override string IdentificationName() {
            OnAccess();
            return m_Name;
        }
        
        public override string ObjectType() {
            return OBJECT_TYPE;
        }
        
        public static string ObjectName() {
            return CLASSNAME;
        }
        
        /// <summary>
        /// An object with an empty ID has no stored children, so nothing is refreshed; a collection
        /// that was never accessed is also left unbuilt rather than created here.
        /// </summary>
        protected override void RefreshCollections() {
            if ((ID == System.Guid.Empty)) {
                return;
            }
            if ((m_ReportingReportPrints != null)) {
                m_ReportingReportPrints.ForceRefresh();
            }
        }
        
        protected override bool MakeNameUnique() {
            return false;
        }
        
        /// <summary>
        /// m_ID is left as it is, and so are the lazy and changed flags; the child collection
        /// reference is dropped so the next access builds a new one.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            m_IDReportingFolder = System.Guid.Empty;
            m_Name = System.String.Empty;
            m_Description = null;
            m_XMLPrintLayout = null;
            m_IDXMLPrintLayoutDefinition = System.Guid.Empty;
            m_XMLPageLayout = null;
            m_IDXMLPageLayoutDefinition = System.Guid.Empty;
            m_ReportingReportPrints = null;
        }
        
        internal override bool SupportLazyLoading() {
            return true;
        }
        
        /// <summary>
        /// Reads only the non-lazy columns, so XMLPrintLayout and XMLPageLayout keep their current
        /// in-memory state. Name is cast without a DBNull check, so the row must hold a string in
        /// that column. Nullable Guid columns map DBNull to Guid.Empty, and IDs go through ToGuid
        /// on their string form.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDReportingFolder = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGFOLDER].ToString());
            m_Name = ((string)(dr[MEMBER_NAME]));
            if ((dr[MEMBER_DESCRIPTION] is System.DBNull)) {
                m_Description = null;
            }
            else {
                m_Description = ((string)(dr[MEMBER_DESCRIPTION]));
            }
            if ((dr[MEMBER_IDXMLPRINTLAYOUTDEFINITION] is System.DBNull)) {
                m_IDXMLPrintLayoutDefinition = System.Guid.Empty;
            }
            else {
                m_IDXMLPrintLayoutDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLPRINTLAYOUTDEFINITION].ToString());
            }
            if ((dr[MEMBER_IDXMLPAGELAYOUTDEFINITION] is System.DBNull)) {
                m_IDXMLPageLayoutDefinition = System.Guid.Empty;
            }
            else {
                m_IDXMLPageLayoutDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLPAGELAYOUTDEFINITION].ToString());
            }
        }
        
        /// <summary>
        /// LoadLazyProperties runs first when the lazy values are not loaded, so the XML fields
        /// hold the stored text instead of an unloaded null that would be written over the column.
        /// Guid.Empty definitions become DBNull. For example, with no print layout definition the
        /// IDXMLPrintLayoutDefinition cell gets DBNull.Value, not an all-zero Guid.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
            if ((LazyLoaded() == false)) {
                LoadLazyProperties(true);
            }
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDER)] = m_IDReportingFolder;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_XMLPRINTLAYOUT)] = m_XMLPrintLayout;
            if ((m_IDXMLPrintLayoutDefinition == System.Guid.Empty)) {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLPRINTLAYOUTDEFINITION)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLPRINTLAYOUTDEFINITION)] = m_IDXMLPrintLayoutDefinition;
            }
            arr[dt.Columns.IndexOf(MEMBER_XMLPAGELAYOUT)] = m_XMLPageLayout;
            if ((m_IDXMLPageLayoutDefinition == System.Guid.Empty)) {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLPAGELAYOUTDEFINITION)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLPAGELAYOUTDEFINITION)] = m_IDXMLPageLayoutDefinition;
            }
        }
        
        /// <summary>
        /// Runs after the row is written: the XML values now match the store, so clearing the flags
        /// lets FreeUnchangedLazyProperties release them.
        /// </summary>
        protected override void UpdateMemberFinished() {
            m_Changed_XMLPrintLayout = false;
            m_Changed_XMLPageLayout = false;
        }
        
        /// <summary>
        /// The condition reduces to "not yet loaded, or refresh requested". With refresh false, a
        /// value already in memory, including an unsaved edit, is kept. With refresh true, the
        /// stored column replaces it and its changed flag is cleared. Invalid objects are left
        /// untouched.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
            if ((this.IsValid == false)) {
                return;
            }
            if (((m_Lazy_XMLPrintLayout == false) 
                        || ((m_Lazy_XMLPrintLayout && (refresh == true))))) {
                if ((dr[MEMBER_XMLPRINTLAYOUT] is System.DBNull)) {
                    m_XMLPrintLayout = null;
                }
                else {
                    m_XMLPrintLayout = ((string)(dr[MEMBER_XMLPRINTLAYOUT]));
                }
                m_Lazy_XMLPrintLayout = true;
                m_Changed_XMLPrintLayout = false;
            }
            if (((m_Lazy_XMLPageLayout == false) 
                        || ((m_Lazy_XMLPageLayout && (refresh == true))))) {
                if ((dr[MEMBER_XMLPAGELAYOUT] is System.DBNull)) {
                    m_XMLPageLayout = null;
                }
                else {
                    m_XMLPageLayout = ((string)(dr[MEMBER_XMLPAGELAYOUT]));
                }
                m_Lazy_XMLPageLayout = true;
                m_Changed_XMLPageLayout = false;
            }
        }
        
        /// <summary>
        /// Example: a print layout that was loaded but not edited is set back to null and marked
        /// unloaded, so the next XMLPrintLayout read loads it again; an edited page layout stays.
        /// When recursive is true the request passes to the child print collection, if it was
        /// built.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive) {
            if (((m_Lazy_XMLPrintLayout == true) 
                        && (m_Changed_XMLPrintLayout == false))) {
                m_Lazy_XMLPrintLayout = false;
                m_XMLPrintLayout = null;
            }
            if (((m_Lazy_XMLPageLayout == true) 
                        && (m_Changed_XMLPageLayout == false))) {
                m_Lazy_XMLPageLayout = false;
                m_XMLPageLayout = null;
            }
            if (((recursive == true) 
                        && (m_ReportingReportPrints != null))) {
                m_ReportingReportPrints.UnloadLazyProperties(true);
            }
        }
        
        /// <summary>
        /// Returns true without writing when the object is not valid. Otherwise the object itself
        /// is updated only when it is checked out or new. The child collection is then saved when
        /// recursive is true and the collection exists. The first failing step returns false, and a
        /// failed own update skips the children.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if ((this.IsValid == true)) {
                if (((this.IsCheckedout == true) 
                            || (this.IsNew == true))) {
                    if ((this.Update(throwException) == false)) {
                        return false;
                    }
                }
                if (((recursive == true) 
                            && ((m_ReportingReportPrints != null) 
                            && (m_ReportingReportPrints.UpdateChilds(recursive, throwException) == false)))) {
                    return false;
                }
            }
            return true;
        }
        
        public System.Guid ID {
            get {
                return m_ID;
            }
        }
        
        /// <summary>
        /// The cast assumes the owning collection passed to the constructor is a
        /// ReportingFolderPrints.
        /// </summary>
        public ReportingFolderPrints Parent {
            get {
                this.OnAccess();
                return ((ReportingFolderPrints)(m_Parent));
            }
        }
        
        /// <summary>
        /// A new history collection is created by the factory on every read; the result is not
        /// cached in a field.
        /// </summary>
        public ReportingFolderPrintHistories History {
            get {
                ReportingFolderPrintHistories obj;
                obj = this.Root().Factory.CreateReportingFolderPrintHistories(this.Root(), this);
                return obj;
            }
        }
        
        /// <summary>
        /// OnAccess is called in the setter only when the root allows setters to refresh the
        /// member; otherwise the value is assigned over the current field without a refresh.
        /// </summary>
        public System.Guid IDReportingFolder {
            get {
                this.OnAccess();
                return m_IDReportingFolder;
            }
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                if ((this.CanChange(true) == true)) {
                    m_IDReportingFolder = value;
                    this.SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Reads m_IDReportingFolder without OnAccess. It first tries the root cache, and on a miss
        /// builds a ReportingFolders collection filtered on the upper-case Guid, with the same
        /// read-only mode, and indexes it by that ID. An empty ID returns null.
        /// </summary>
        public ReportingFolder ReportingFolder {
            get {
                if ((m_IDReportingFolder != System.Guid.Empty)) {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDReportingFolder);
                    if ((itreebase is ReportingFolder)) {
                        return ((ReportingFolder)(itreebase));
                    }
                    else {
                        ReportingFolders obj = this.Root().Factory.CreateReportingFolders(null, this.IsReadOnly);
                        obj.Init((DataObjectBase.WC_PREFIX 
                                        + ("ID=\'" 
                                        + (m_IDReportingFolder.ToString().ToUpper() + "\'"))));
                        return obj[m_IDReportingFolder];
                    }
                }
                else {
                    return null;
                }
            }
        }
        
        public string Name {
            get {
                this.OnAccess();
                return m_Name;
            }
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                if ((this.CanChange(true) == true)) {
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }
        
        public string Description {
            get {
                this.OnAccess();
                return m_Description;
            }
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                if ((this.CanChange(true) == true)) {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Loads the lazy columns only when this field is unloaded and the base class reports them
        /// not loaded, so repeated reads do not query again.
        /// </summary>
        public string XMLPrintLayout {
            get {
                this.OnAccess();
                if (((m_Lazy_XMLPrintLayout == false) 
                            && (this.LazyLoaded() == false))) {
                    this.LoadLazyProperties(true);
                }
                return m_XMLPrintLayout;
            }
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                // Marking the value as loaded and changed stops a later non-refresh LoadLazy from
                // overwriting it and stops FreeUnchangedLazyProperties from dropping it before it
                // is saved.
                if ((this.CanChange(true) == true)) {
                    m_XMLPrintLayout = value;
                    m_Lazy_XMLPrintLayout = true;
                    m_Changed_XMLPrintLayout = true;
                    this.SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Returns the raw key without OnAccess; the internal setter assigns it without CanChange
        /// or SetChanged, so the change is not marked for saving.
        /// </summary>
        public System.Guid XMLPrintLayoutDefinitionID {
            get {
                return m_IDXMLPrintLayoutDefinition;
            }
            internal set {
                m_IDXMLPrintLayoutDefinition = value;
            }
        }
        
        /// <summary>
        /// Resolved like ReportingFolder: cache hit first, otherwise an XMLTypes query filtered on
        /// the upper-case ID; Guid.Empty yields null.
        /// </summary>
        public XMLType XMLPrintLayoutDefinition {
            get {
                this.OnAccess();
                if ((m_IDXMLPrintLayoutDefinition != System.Guid.Empty)) {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDXMLPrintLayoutDefinition);
                    if ((itreebase is XMLType)) {
                        return ((XMLType)(itreebase));
                    }
                    else {
                        XMLTypes obj = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                        obj.Init((DataObjectBase.WC_PREFIX 
                                        + ("ID=\'" 
                                        + (m_IDXMLPrintLayoutDefinition.ToString().ToUpper() + "\'"))));
                        return obj[m_IDXMLPrintLayoutDefinition];
                    }
                }
                else {
                    return null;
                }
            }
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                if ((this.CanChange(true) == true)) {
                    // A null value, or a definition from a different root, clears the reference to
                    // Guid.Empty instead of storing a foreign ID, and the object is still marked
                    // changed.
                    if (((value == null) 
                                || (this.Root() != value.Root()))) {
                        m_IDXMLPrintLayoutDefinition = System.Guid.Empty;
                    }
                    else {
                        m_IDXMLPrintLayoutDefinition = value.Identification();
                    }
                    this.SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Same lazy handling as XMLPrintLayout, using the page layout flags.
        /// </summary>
        public string XMLPageLayout {
            get {
                this.OnAccess();
                if (((m_Lazy_XMLPageLayout == false) 
                            && (this.LazyLoaded() == false))) {
                    this.LoadLazyProperties(true);
                }
                return m_XMLPageLayout;
            }
            // Sets both page layout flags so the edit survives later lazy loads and unloads until
            // UpdateMemberFinished clears the changed flag.
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                if ((this.CanChange(true) == true)) {
                    m_XMLPageLayout = value;
                    m_Lazy_XMLPageLayout = true;
                    m_Changed_XMLPageLayout = true;
                    this.SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Raw key access without OnAccess; the internal setter does not mark the object changed.
        /// </summary>
        public System.Guid XMLPageLayoutDefinitionID {
            get {
                return m_IDXMLPageLayoutDefinition;
            }
            internal set {
                m_IDXMLPageLayoutDefinition = value;
            }
        }
        
        /// <summary>
        /// Same lookup as XMLPrintLayoutDefinition, keyed on the page layout definition ID.
        /// </summary>
        public XMLType XMLPageLayoutDefinition {
            get {
                this.OnAccess();
                if ((m_IDXMLPageLayoutDefinition != System.Guid.Empty)) {
                    ITreeBase itreebase = this.Root().Cache.GetObject(m_IDXMLPageLayoutDefinition);
                    if ((itreebase is XMLType)) {
                        return ((XMLType)(itreebase));
                    }
                    else {
                        XMLTypes obj = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                        obj.Init((DataObjectBase.WC_PREFIX 
                                        + ("ID=\'" 
                                        + (m_IDXMLPageLayoutDefinition.ToString().ToUpper() + "\'"))));
                        return obj[m_IDXMLPageLayoutDefinition];
                    }
                }
                else {
                    return null;
                }
            }
            set {
                if ((this.Root().AllowSetterToRefreshMember == true)) {
                    this.OnAccess();
                }
                if ((this.CanChange(true) == true)) {
                    // Clears the ID when the value is null or belongs to another root; otherwise
                    // stores the definition's Identification.
                    if (((value == null) 
                                || (this.Root() != value.Root()))) {
                        m_IDXMLPageLayoutDefinition = System.Guid.Empty;
                    }
                    else {
                        m_IDXMLPageLayoutDefinition = value.Identification();
                    }
                    this.SetChanged();
                }
            }
        }
        
        /// <summary>
        /// The one-to-many child collection of <see cref="ReportingReportPrint"/> objects represented by the property <see cref="ReportingReportPrint"/>
        /// </summary>
        public ReportingReportPrints ReportingReportPrints {
            get {
                // Built once, on the first read after the object has an ID, and filtered on
                // IDReportingFolderPrint with the upper-case Guid; while the ID is empty the
                // getter returns null. The second Init argument is !IsNew, so an object that is
                // still new passes false.
                if (((m_ReportingReportPrints == null) 
                            && (this.Identification() != System.Guid.Empty))) {
                    m_ReportingReportPrints = this.Root().Factory.CreateReportingReportPrints(this, this.IsReadOnly);
                    m_ReportingReportPrints.Init((DataObjectBase.WC_PREFIX 
                                    + ("IDReportingFolderPrint=\'" 
                                    + (this.Identification().ToString().ToUpper() + "\'"))), !this.IsNew);
                }
                return m_ReportingReportPrints;
            }
        }
    }
}
