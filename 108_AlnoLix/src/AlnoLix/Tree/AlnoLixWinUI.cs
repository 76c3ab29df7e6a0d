#pragma warning disable 1591
namespace AlnoLix.Tree {
    
    
// ProjectDimensionAttributeHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// DataObject ProjectDimensionAttributeHistory (ReadOnly), Baseclass is HistoryBase.
	/// </summary>
	public class ProjectDimensionAttributeHistory : HistoryBase {
        /// <summary>
        /// Member m_ID, Type Guid.
        /// </summary>
        private System.Guid m_ID;
        /// <summary>
        /// Member m_IDProjectAlias, Type Guid.
        /// </summary>
        private System.Guid m_IDProjectAlias;
        /// <summary>
        /// Member m_IDDimension, Type Guid.
        /// </summary>
        private System.Guid m_IDDimension;
        /// <summary>
        /// Member m_CubeName, Type String.
        /// </summary>
        private string m_CubeName;
        /// <summary>
        /// Member m_DimensionName, Type String.
        /// </summary>
        private string m_DimensionName;
        /// <summary>
        /// Member m_LastAccess, Type DateTime.
        /// </summary>
        private System.DateTime m_LastAccess;
        /// <summary>
        /// Member m_DisplayLevel, Type Int32.
        /// </summary>
        private int m_DisplayLevel;
        /// <summary>
        /// Member m_IsAttributeCache, Type Boolean.
        /// </summary>
        private bool m_IsAttributeCache;
        /// <summary>
        /// Member m_PrimaryAttributeCubeName, Type String.
        /// </summary>
        private string m_PrimaryAttributeCubeName;
        /// <summary>
        /// Member m_PrimaryAttributeFieldName, Type String.
        /// </summary>
        private string m_PrimaryAttributeFieldName;
        /// <summary>
        /// Member m_SecondaryAttributeCubeName, Type String.
        /// </summary>
        private string m_SecondaryAttributeCubeName;
        /// <summary>
        /// Member m_SecondaryAttributeFieldName, Type String.
        /// </summary>
        private string m_SecondaryAttributeFieldName;
        /// <summary>
        /// Member m_IDProjectCacheType, Type Guid.
        /// </summary>
        private System.Guid m_IDProjectCacheType;
        /// <summary>
        /// Member m_RefreshDefinition, Type String.
        /// </summary>
        private string m_RefreshDefinition;
        internal ProjectDimensionAttributeHistory(DataObjectBase Parent) : 
                base(Parent) {
        }
        /// <summary>
        /// IDDimension, IDProjectAlias and IDProjectCacheType become Guid.Empty or pass through
        /// ToGuid. The nullable string columns become null. LastAccess, DisplayLevel and
        /// RefreshDefinition are cast with no DBNull check, so a null in those columns throws.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProjectAlias = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectAlias"]);
            // A null IDDimension is stored as Guid.Empty, so callers cannot tell a missing
            // dimension from an all-zero one.
            if ((dr["IDDimension"] is System.DBNull) == false) {
                this.m_IDDimension = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDDimension"]);
            }
            else {
                this.m_IDDimension = System.Guid.Empty;
            }
            if ((dr["CubeName"] is System.DBNull) == false) {
                this.m_CubeName = ((string)(dr["CubeName"]));
            }
            else {
                this.m_CubeName = null;
            }
            if ((dr["DimensionName"] is System.DBNull) == false) {
                this.m_DimensionName = ((string)(dr["DimensionName"]));
            }
            else {
                this.m_DimensionName = null;
            }
            // The direct cast requires the column to hold a DateTime. A string date throws
            // InvalidCastException.
            this.m_LastAccess = ((System.DateTime)(dr["LastAccess"]));
            this.m_DisplayLevel = System.Convert.ToInt32(dr["DisplayLevel"]);
            this.m_IsAttributeCache = AlnoLix.Tools.DWConvertion.ToBoolean(dr["IsAttributeCache"]);
            if ((dr["PrimaryAttributeCubeName"] is System.DBNull) == false) {
                this.m_PrimaryAttributeCubeName = ((string)(dr["PrimaryAttributeCubeName"]));
            }
            else {
                this.m_PrimaryAttributeCubeName = null;
            }
            if ((dr["PrimaryAttributeFieldName"] is System.DBNull) == false) {
                this.m_PrimaryAttributeFieldName = ((string)(dr["PrimaryAttributeFieldName"]));
            }
            else {
                this.m_PrimaryAttributeFieldName = null;
            }
            if ((dr["SecondaryAttributeCubeName"] is System.DBNull) == false) {
                this.m_SecondaryAttributeCubeName = ((string)(dr["SecondaryAttributeCubeName"]));
            }
            else {
                this.m_SecondaryAttributeCubeName = null;
            }
            if ((dr["SecondaryAttributeFieldName"] is System.DBNull) == false) {
                this.m_SecondaryAttributeFieldName = ((string)(dr["SecondaryAttributeFieldName"]));
            }
            else {
                this.m_SecondaryAttributeFieldName = null;
            }
            this.m_IDProjectCacheType = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectCacheType"]);
            this.m_RefreshDefinition = ((string)(dr["RefreshDefinition"]));
        }

        /// <summary>
        /// Property ID<br/>
        /// </summary>
        public System.Guid ID {
            // Each getter loads the row on first access when the object is not yet loaded. Reading
            // any property may therefore hit the database.
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        /// <summary>
        /// Property IDProjectAlias<br/>
        /// </summary>
        public System.Guid IDProjectAlias {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDProjectAlias;
            }
        }

        /// <summary>
        /// Property IDDimension<br/>
        /// </summary>
        public System.Guid IDDimension {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDDimension;
            }
        }

        /// <summary>
        /// Property CubeName<br/>
        /// </summary>
        public string CubeName {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_CubeName;
            }
        }

        /// <summary>
        /// Property DimensionName<br/>
        /// </summary>
        public string DimensionName {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_DimensionName;
            }
        }

        /// <summary>
        /// Property LastAccess<br/>
        /// </summary>
        public System.DateTime LastAccess {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_LastAccess;
            }
        }

        /// <summary>
        /// Property DisplayLevel<br/>
        /// </summary>
        public int DisplayLevel {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_DisplayLevel;
            }
        }

        /// <summary>
        /// Property IsAttributeCache<br/>
        /// </summary>
        public bool IsAttributeCache {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IsAttributeCache;
            }
        }

        /// <summary>
        /// Property PrimaryAttributeCubeName<br/>
        /// </summary>
        public string PrimaryAttributeCubeName {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_PrimaryAttributeCubeName;
            }
        }

        /// <summary>
        /// Property PrimaryAttributeFieldName<br/>
        /// </summary>
        public string PrimaryAttributeFieldName {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_PrimaryAttributeFieldName;
            }
        }

        /// <summary>
        /// Property SecondaryAttributeCubeName<br/>
        /// </summary>
        public string SecondaryAttributeCubeName {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_SecondaryAttributeCubeName;
            }
        }

        /// <summary>
        /// Property SecondaryAttributeFieldName<br/>
        /// </summary>
        public string SecondaryAttributeFieldName {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_SecondaryAttributeFieldName;
            }
        }

        /// <summary>
        /// Property IDProjectCacheType<br/>
        /// </summary>
        public System.Guid IDProjectCacheType {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDProjectCacheType;
            }
        }

        /// <summary>
        /// Property RefreshDefinition<br/>
        /// </summary>
        public string RefreshDefinition {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_RefreshDefinition;
            }
        }
    }
#endif
    
// ProjectConsolidationHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// DataObject ProjectConsolidationHistory (ReadOnly), Baseclass is HistoryBase.
    /// </summary>
    public class ProjectConsolidationHistory : HistoryBase {
        /// <summary>
        /// Member m_ID, Type Guid.
        /// </summary>
        private System.Guid m_ID;
        /// <summary>
        /// Member m_IDProject, Type Guid.
        /// </summary>
        private System.Guid m_IDProject;
        /// <summary>
        /// Member m_IDApplicationBookingStore, Type Guid.
        /// </summary>
        private System.Guid m_IDApplicationBookingStore;
        /// <summary>
        /// Member m_Name, Type String.
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Member m_Description, Type String.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Member m_IDProjectNameSharedString, Type Guid.
        /// </summary>
        private System.Guid m_IDProjectNameSharedString;
        /// <summary>
        /// Member m_XML, Type String.
        /// </summary>
        private string m_XML;
        /// <summary>
        /// Member m_IDXMLObjectDefinition, Type Guid.
        /// </summary>
        private System.Guid m_IDXMLObjectDefinition;
        internal ProjectConsolidationHistory(DataObjectBase Parent) : 
                base(Parent) {
        }
        /// <summary>
        /// IDProject, IDProjectNameSharedString and IDXMLObjectDefinition map a null column to
        /// Guid.Empty. Name and IDApplicationBookingStore are read without a DBNull check.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            if ((dr["IDProject"] is System.DBNull) == false) {
                this.m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProject"]);
            }
            else {
                this.m_IDProject = System.Guid.Empty;
            }
            this.m_IDApplicationBookingStore = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
            this.m_Name = ((string)(dr["Name"]));
            if ((dr["Description"] is System.DBNull) == false) {
                this.m_Description = ((string)(dr["Description"]));
            }
            else {
                this.m_Description = null;
            }
            if ((dr["IDProjectNameSharedString"] is System.DBNull) == false) {
                this.m_IDProjectNameSharedString = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
            }
            else {
                this.m_IDProjectNameSharedString = System.Guid.Empty;
            }
            if ((dr["XML"] is System.DBNull) == false) {
                this.m_XML = ((string)(dr["XML"]));
            }
            else {
                this.m_XML = null;
            }
            if ((dr["IDXMLObjectDefinition"] is System.DBNull) == false) {
                this.m_IDXMLObjectDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDXMLObjectDefinition"]);
            }
            else {
                this.m_IDXMLObjectDefinition = System.Guid.Empty;
            }
        }

        /// <summary>
        /// Property ID<br/>
        /// </summary>
        public System.Guid ID {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        /// <summary>
        /// Property IDProject<br/>
        /// </summary>
        public System.Guid IDProject {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDProject;
            }
        }

        /// <summary>
        /// Property IDApplicationBookingStore<br/>
        /// </summary>
        public System.Guid IDApplicationBookingStore {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDApplicationBookingStore;
            }
        }

        /// <summary>
        /// Property Name<br/>
        /// Name of Consolidation.
        /// </summary>
        public string Name {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_Name;
            }
        }

        /// <summary>
        /// Property Description<br/>
        /// Description for Consolidation.
        /// </summary>
        public string Description {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_Description;
            }
        }

        /// <summary>
        /// Property IDProjectNameSharedString<br/>
        /// </summary>
        public System.Guid IDProjectNameSharedString {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDProjectNameSharedString;
            }
        }

        /// <summary>
        /// Property XML<br/>
        /// </summary>
        public string XML {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_XML;
            }
        }

        /// <summary>
        /// Property IDXMLObjectDefinition<br/>
        /// </summary>
        public System.Guid IDXMLObjectDefinition {
            get {
                if (!this.Loaded) {
                    this.GetMembers();
                }
                return this.m_IDXMLObjectDefinition;
            }
        }
    }
#endif

// ProjectCalculations: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// DataObjectCollection ProjectCalculations with Items of Type ProjectCalculation, Baseclass is DataCollectionBase.
    /// </summary>
    public class ProjectCalculations : DataCollectionBase<ProjectCalculation> {
        internal protected ProjectCalculations(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Function RummageTrashcan<br/>
        /// Returns a collection, which contains deleted members.
        /// </summary>
        /// <returns></returns>
        public ProjectCalculations RummageTrashcan() {
            this.CheckTimeStamp();
            this.OnAccess();
            // The trash view has no parent and is read-only. Root, IsTrash and WhereClause are
            // copied so that a refresh queries the deleted rows within the same filter as this
            // collection.
            ProjectCalculations myNewCollection = new ProjectCalculations(null, true);
            myNewCollection.IsTrash = true;
            myNewCollection.Root(this.Root());
            myNewCollection.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, ProjectCalculation> item in TrashCan) {
                if (item.Value != null) {
                    // Entries are keyed by the member's own identification, not by the trash-cache
                    // key. Two cache entries that report the same identification would make Add
                    // throw.
                    myNewCollection.InnerDictionary.Add(item.Value.Identification(), item.Value);
                }
            }
            // Deleted members are fetched from the database only when the trash cache had no
            // non-null entries. A non-empty cache is returned as it is, so deletions made
            // elsewhere after the first fetch do not appear until the cache is empty again.
            if (myNewCollection.Count == 0) {
                try {
                    // A failed fetch is logged and not rethrown, so callers see it the same way as
                    // an empty trash. The result is null in both cases.
                    myNewCollection.Refresh(true);
                    foreach (ProjectCalculation item in myNewCollection) {
                        // Fetched members are stored back into the trash cache under their
                        // identification, so the next call can answer from memory. The indexer
                        // assignment overwrites an existing key instead of throwing on a
                        // duplicate.
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (System.Exception ex) {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, ((string)(null)));
                }
            }
            // Callers get null rather than an empty collection when nothing is deleted, so they
            // must check for null before enumerating.
            if (myNewCollection.Count == 0) {
                return null;
            }
            return myNewCollection;
        }

        /// <summary>
        /// Indexer ProjectCalculation<br/>
        /// </summary>
        public ProjectCalculation this[string memberName] {
            get {
                this.CheckTimeStamp();
                this.OnAccess();
                ProjectCalculation returnValue = this.Name(memberName);
                // A missing name throws only when the root's IndexerThrowsException is set.
                // Otherwise the indexer returns null.
                if ((returnValue == null) 
                            && this.Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Function ContainsName<br/>
        /// </summary>
        public bool ContainsName(string name) {
            // ContainsName uses the same case-insensitive search as the indexer. Unlike the
            // indexer, it skips CheckTimeStamp and OnAccess, and it never throws for a missing
            // name.
            return !(this.Name(name) == null);
        }

        /// <summary>
        /// Matching ignores case through ToUpper on both sides and returns the first hit. Duplicate
        /// names that differ only in case therefore resolve to whichever comes first in
        /// enumeration. Members with a null name never match, and a null search name returns null.
        /// </summary>
        private ProjectCalculation Name(string membername) {
            if (membername == null) {
                return null;
            }
            foreach (ProjectCalculation current in this) {
                if (((current != null) 
                            && (current.Name != null)) 
                            && current.Name.ToUpper().Equals(membername.ToUpper())) {
                    return current;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Function ObjectType<br/>
        /// </summary>
        public override string ObjectType() {
            return "ProjectCalculation";
        }

        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        internal override bool CheckoutEnabled() {
            return true;
        }

        /// <summary>
        /// The cast assumes the parent object is a ProjectAlias. A different parent type makes the
        /// getter throw InvalidCastException.
        /// </summary>
        internal ProjectAlias Parent {
            get {
                return ((ProjectAlias)(this.ParentObject));
            }
        }

        internal protected override ProjectCalculation CreateMember(System.Data.DataRow dr) {
            // The ID column goes through ToString before parsing, so it may hold either a Guid or
            // its string form. A DBNull or malformed value throws here, before any member is
            // created.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ProjectCalculation newMember = this.Root().Factory.CreateProjectCalculation(id, this, this.IsReadOnly);
            // A member that the factory returns already valid or checked out is not overwritten
            // from the row. This keeps local edits on a checked-out member. Only fresh or invalid
            // members take the row's values.
            if (((newMember != null) 
                        && !newMember.IsValid) 
                        && !newMember.IsCheckedout) {
                newMember.Refresh(dr);
            }
            try {
                // Any failure while reading StampStatus or initialising the status is swallowed,
                // and the member is still returned. A row without a StampStatus column therefore
                // yields a member whose status and PostInitialize were both skipped. If the
                // factory returned null, the resulting NullReferenceException is swallowed the
                // same way, and null is returned.
                AlnoLix.ServerAPI.Database.EObjectStatus mystatus = ((AlnoLix.ServerAPI.Database.EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"])));
                newMember.InitStatus(mystatus, false);
                newMember.PostInitialize();
            }
            catch (System.Exception) {
            }
            return newMember;
        }

        /// <summary>
        /// Function Add<br/>
        /// </summary>
        public ProjectCalculation Add() {
            // Each call creates a new random Guid, so repeated parameterless Adds never collide on
            // identification.
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Function Add<br/>
        /// </summary>
        public ProjectCalculation Add(System.Guid id) {
            this.OnAccess();
            ProjectCalculation newMember = null;
            // Nothing is created on a read-only collection; the check throws first. When the
            // factory returns null, the method returns null without adding anything.
            if (!this.IsReadOnly) {
                newMember = this.Root().Factory.CreateProjectCalculation(id, this, this.IsReadOnly);
                if (newMember != null) {
                    // The status is set to Inserted before the parent keys are assigned. The
                    // property setters then act on an object that is already marked as new.
                    newMember.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    newMember.IDProjectAlias = this.ParentObject.Identification();
					// The cast requires the parent object to be a ProjectAlias. Any other parent
					// type throws InvalidCastException after the member is created but before it
					// is added to the collection.
					newMember.Project = ((ProjectAlias)(this.ParentObject)).Project;
                    newMember.PostInitialize();
                    // The member is added only after PostInitialize, so the collection never holds
                    // a half-initialised new item.
                    this.AddMemberToCollection(newMember);
                }
            }
            else {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return newMember;
        }

        /// <summary>
        /// Function GetObjectsWithOwnerID<br/>
        /// </summary>
        public ProjectCalculations GetObjectsWithOwnerID(string OwnerID) {
            // The result is a new collection from the factory with the same parent and read-only
            // flag, and this collection is not changed. Only the filter passed to Init differs.
            ProjectCalculations col = this.Root().Factory.CreateProjectCalculations(this.ParentObject, this.IsReadOnly);
            // Doubling each single quote keeps an owner ID such as O'Brien inside the quoted
            // literal, so the filter becomes @@OwnerID='O''Brien'. A null owner ID concatenates as
            // an empty string, giving @@OwnerID=''.
            string escapedOwnerID = (OwnerID == null) ? null : OwnerID.Replace("'", "''");
            // The existing where clause is wrapped in parentheses before the owner condition is
            // added. A clause that contains an "or" then still binds as one unit, so "a or b"
            // becomes "(a or b) and (@@OwnerID='x')".
            col.Init(("(" 
                            + (this.WhereClause + (") and (@@OwnerID=\'" 
                            + (escapedOwnerID + "\')")))));
            return col;
        }
    }
#endif

// PermissionType: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// DataObject PermissionType (ReadOnly), Baseclass is DataObjectBase.
    /// </summary>
    public class PermissionType : DataObjectBase {
        internal const string CLASSNAME = "PermissionType";

        internal const string OBJECT_TYPE = "PermissionType";

        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";

        internal const string MEMBER_NAME = "Name";

        internal const string MEMBER_DESCRIPTION = "Description";

        internal const string MEMBER_ENUM = "Enum";

        private ZalneZa.Common.ObjectId _id;

        /// <summary>
        /// Member m_ID, Type Guid.
        /// </summary>
        private System.Guid m_ID;
        /// <summary>
        /// Member m_Name, Type String.
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Member m_Description, Type String.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Member m_Enum, Type Int32.
        /// </summary>
        private int m_Enum;

        /// <summary>
        /// Attribute MemberId for enumerating members in SWITCH statements.<br/>
        /// </summary>
        public static string Property_ID {
            get {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// Attribute MemberId for enumerating members in SWITCH statements.<br/>
        /// </summary>
        public static string Property_Name {
            get {
                return MEMBER_NAME;
            }
        }

        /// <summary>
        /// Attribute MemberId for enumerating members in SWITCH statements.<br/>
        /// </summary>
        public static string Property_Description {
            get {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// Attribute MemberId for enumerating members in SWITCH statements.<br/>
        /// </summary>
        public static string Property_Enum {
            get {
                return MEMBER_ENUM;
            }
        }

        internal override System.Collections.Specialized.StringCollection DataMembers() {
            return new System.Collections.Specialized.StringCollection() {
                            MEMBER_ID,
                            MEMBER_NAME,
                            MEMBER_DESCRIPTION,
                            MEMBER_ENUM};
        }

        internal protected PermissionType(DataCollectionBase<PermissionType> Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Function Identification<br/>
        /// Returns the Unique Identification of the Member
        /// </summary>
        public override System.Guid Identification() {
            return this.m_ID;
        }

        internal override void Identification(System.Guid ID) {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn() {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        /// <summary>
        /// Function IdentificationName<br/>
        /// </summary>
        public override string IdentificationName() {
            this.OnAccess();
            return this.m_Name;
        }

        /// <summary>
        /// Function ObjectType<br/>
        /// </summary>
        public override string ObjectType() {
            return "PermissionType";
        }

        /// <summary>
        /// Function ObjectName<br/>
        /// </summary>
        public static string ObjectName() {
            return "PermissionType";
        }

        protected override void RefreshCollections() {
        }

        protected override bool MakeNameUnique() {
            return false;
        }

        internal protected override void Clear() {
            base.Clear();
            // Clear resets Name to an empty string, not null, to match the field initialiser. Code
            // that reads Name after Clear sees an empty string.
            this.m_Name = "";
            this.m_Description = null;
            this.m_Enum = 0;
        }

        internal override bool SupportLazyLoading() {
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr) {
            // The ID goes through ToString before conversion, so a DBNull here becomes an empty
            // string and not a null object.
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Name and Enum are read without a DBNull check, so a null in either column throws.
            // Description is the only column here that may be null.
            this.m_Name = ((string)(dr[MEMBER_NAME]));
            if ((dr[MEMBER_DESCRIPTION] is System.DBNull) == false) {
                this.m_Description = ((string)(dr[MEMBER_DESCRIPTION]));
            }
            else {
                this.m_Description = null;
            }
            this.m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Function UpdateMember<br/>
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
            // Column positions are looked up by name, so the order of columns in the table does
            // not matter. A missing column gives IndexOf -1, and the array write then throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = this.m_Enum;
        }

        protected override void UpdateMemberFinished() {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written. Anything else reports success
        /// without touching the database. The method has no child collections, so the recursive
        /// flag has no effect.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (this.IsValid) {
                if ((this.IsCheckedout || this.IsNew) 
                            && (this.Update(throwException) == false)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Property ID<br/>
        /// </summary>
        public System.Guid ID {
            get {
                return this.m_ID;
            }
        }

        /// <summary>
        /// All instances of class have an OID.<br/>
        /// </summary>
        public ZalneZa.Common.ObjectId Oid {
            get {
                // The ObjectId is built once, on first access, from the ID at that moment. A later
                // change to m_ID through Identification(Guid) or RefreshMember does not update it.
                return (this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID)));
            }
        }

        /// <summary>
        /// Property Name<br/>
        /// </summary>
        public string Name {
            get {
                this.OnAccess();
                return this.m_Name;
            }
            set {
                // The setter reloads members first only when the root allows it. Otherwise an
                // unloaded object may accept the value and later have it overwritten when it
                // loads.
                if (this.Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                // The value is stored and marked changed only when CanChange passes. With the true
                // argument, a disallowed change may throw rather than be silently dropped.
                if (this.CanChange(true)) {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Property Description<br/>
        /// </summary>
        public string Description {
            get {
                this.OnAccess();
                return this.m_Description;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Property Enum<br/>
        /// </summary>
        public int Enum {
            get {
                this.OnAccess();
                return this.m_Enum;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember) {
                    this.OnAccess();
                }
                if (this.CanChange(true)) {
                    this.m_Enum = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// The enum value's name is resolved by reflection to a public static field. The Guid comes
        /// from the first EnumMetaIdentificationAttribute on that field. A value with no such
        /// attribute, or one that is not a named field (such as a combined or out-of-range value),
        /// yields Guid.Empty.
        /// </summary>
        public static System.Guid GetEnumID(EPermissionType enumKey) {
            System.Guid tmpGuid = System.Guid.Empty;
            System.Type t = typeof(EPermissionType);
            System.Reflection.FieldInfo fieldInfo = t.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fieldInfo != null) {
                object[] attributes = fieldInfo.GetCustomAttributes(false);
                for (int i = 0; (i < attributes.Length); i++) {
                    // The exact type is compared, so a subclass of EnumMetaIdentificationAttribute
                    // is not recognised.
                    if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
                        // The attribute's ID must be in a format Guid accepts; otherwise the
                        // constructor throws.
                        tmpGuid = new System.Guid(((EnumMetaIdentificationAttribute)(attributes[i])).ID);
                        break;
                    }
                }
            }
            return tmpGuid;
        }
    }
#endif

// ModelSubcubeSteps: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// DataObjectCollection ModelSubcubeSteps with Items of Type ModelSubcubeStep, Baseclass is DataCollectionBase.
    /// </summary>
    public class ModelSubcubeSteps : DataCollectionBase<ModelSubcubeStep> {
        internal protected ModelSubcubeSteps(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Function RummageTrashcan<br/>
        /// Returns a collection, which contains deleted members.
        /// </summary>
        /// <returns></returns>
        public ModelSubcubeSteps RummageTrashcan() {
            this.CheckTimeStamp();
            this.OnAccess();
            ModelSubcubeSteps myNewCollection = new ModelSubcubeSteps(null, true);
            myNewCollection.IsTrash = true;
            myNewCollection.Root(this.Root());
            myNewCollection.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, ModelSubcubeStep> item in TrashCan) {
                if (item.Value != null) {
                    myNewCollection.InnerDictionary.Add(item.Value.Identification(), item.Value);
                }
            }
            if (myNewCollection.Count == 0) {
                try {
                    myNewCollection.Refresh(true);
                    foreach (ModelSubcubeStep item in myNewCollection) {
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (System.Exception ex) {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, ((string)(null)));
                }
            }
            if (myNewCollection.Count == 0) {
                return null;
            }
            return myNewCollection;
        }

        /// <summary>
        /// Function ObjectType<br/>
        /// </summary>
        public override string ObjectType() {
            return "ModelSubcubeStep";
        }

        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        internal override bool CheckoutEnabled() {
            return true;
        }

        internal ModelSubcube Parent {
            get {
                return ((ModelSubcube)(this.ParentObject));
            }
        }

        internal protected override ModelSubcubeStep CreateMember(System.Data.DataRow dr) {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ModelSubcubeStep newMember = this.Root().Factory.CreateModelSubcubeStep(id, this, this.IsReadOnly);
            if (((newMember != null) 
                        && !newMember.IsValid) 
                        && !newMember.IsCheckedout) {
                newMember.Refresh(dr);
            }
            try {
                AlnoLix.ServerAPI.Database.EObjectStatus mystatus = ((AlnoLix.ServerAPI.Database.EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"])));
                newMember.InitStatus(mystatus, false);
                newMember.PostInitialize();
            }
            catch (System.Exception) {
            }
            return newMember;
        }

        /// <summary>
        /// Function Add<br/>
        /// </summary>
        public ModelSubcubeStep Add() {
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Function Add<br/>
        /// </summary>
        public ModelSubcubeStep Add(System.Guid id) {
            this.OnAccess();
            ModelSubcubeStep newMember = null;
            if (!this.IsReadOnly) {
                newMember = this.Root().Factory.CreateModelSubcubeStep(id, this, this.IsReadOnly);
                if (newMember != null) {
                    newMember.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The new step is linked to its parent by the parent's identification.
                    // ParentObject must be set, otherwise this throws after the member has already
                    // been created.
                    newMember.IDModelSubcube = this.ParentObject.Identification();
                    newMember.PostInitialize();
                    this.AddMemberToCollection(newMember);
                }
            }
            else {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return newMember;
        }
    }
#endif
    
    /// <summary>
    /// DataObjectCollection ModelStoredProcedures with Items of Type ModelStoredProcedure, Baseclass is DataCollectionBase.
    /// </summary>
    public class ModelStoredProcedures : DataCollectionBase<ModelStoredProcedure> {
        internal protected ModelStoredProcedures(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Function RummageTrashcan<br/>
        /// Returns a collection, which contains deleted members.
        /// </summary>
        /// <returns></returns>
        public ModelStoredProcedures RummageTrashcan() {
            this.CheckTimeStamp();
            this.OnAccess();
            ModelStoredProcedures myNewCollection = new ModelStoredProcedures(null, true);
            myNewCollection.IsTrash = true;
            myNewCollection.Root(this.Root());
            myNewCollection.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, ModelStoredProcedure> item in TrashCan) {
                if (item.Value != null) {
                    myNewCollection.InnerDictionary.Add(item.Value.Identification(), item.Value);
                }
            }
            if (myNewCollection.Count == 0) {
                try {
                    myNewCollection.Refresh(true);
                    foreach (ModelStoredProcedure item in myNewCollection) {
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (System.Exception ex) {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }
            if (myNewCollection.Count == 0) {
                return null;
            }
            return myNewCollection;
        }

        /// <summary>
        /// Indexer ModelStoredProcedure<br/>
        /// </summary>
        public ModelStoredProcedure this[string memberName] {
            get {
                this.CheckTimeStamp();
                this.OnAccess();
                ModelStoredProcedure returnValue = this.Name(memberName);
                if ((returnValue == null) 
                            && this.Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Function ContainsName<br/>
        /// </summary>
        public bool ContainsName(string name) {
            return !(this.Name(name) == null);
        }

        private ModelStoredProcedure Name(string membername) {
            if (membername == null) {
                return null;
            }
            foreach (ModelStoredProcedure current in this) {
                if (((current != null) 
                            && (current.Name != null)) 
                            && current.Name.ToUpper().Equals(membername.ToUpper())) {
                    return current;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Function ObjectType<br/>
        /// </summary>
        public override string ObjectType() {
            return "ModelStoredProcedure";
        }

        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        internal override bool CheckoutEnabled() {
            return true;
        }

        internal Model Parent {
            get {
                return ((Model)(this.ParentObject));
            }
        }

        internal protected override ModelStoredProcedure CreateMember(System.Data.DataRow dr) {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ModelStoredProcedure newMember = this.Root().Factory.CreateModelStoredProcedure(id, this, this.IsReadOnly);
            if (((newMember != null) 
                        && !newMember.IsValid) 
                        && !newMember.IsCheckedout) {
                newMember.Refresh(dr);
            }
            try {
                AlnoLix.ServerAPI.Database.EObjectStatus mystatus = ((AlnoLix.ServerAPI.Database.EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"])));
                newMember.InitStatus(mystatus, false);
                newMember.PostInitialize();
            }
            catch (System.Exception) {
            }
            return newMember;
        }

        /// <summary>
        /// Function Add<br/>
        /// </summary>
        public ModelStoredProcedure Add() {
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Function Add<br/>
        /// </summary>
        public ModelStoredProcedure Add(System.Guid id) {
            this.OnAccess();
            ModelStoredProcedure newMember = null;
            if (!this.IsReadOnly) {
                newMember = this.Root().Factory.CreateModelStoredProcedure(id, this, this.IsReadOnly);
                if (newMember != null) {
                    newMember.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The new procedure is linked to its parent model by the model's
                    // identification before PostInitialize. A null parent throws here.
                    newMember.IDModel = this.ParentObject.Identification();
                    newMember.PostInitialize();
                    this.AddMemberToCollection(newMember);
                }
            }
            else {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return newMember;
        }
    }
}
#pragma warning restore 1591
