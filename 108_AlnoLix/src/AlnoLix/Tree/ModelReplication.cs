using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree {
    /// <summary>
    /// Replication of a model
    /// </summary>
    public class ModelReplication : DataObjectBase {
        /// <summary> Returns the name of the class managed by this wrapper</summary>
        internal const String CLASSNAME = "ModelReplication";
        /// <summary> Returns the object type of the object managed by this wrapper</summary>
        internal const String OBJECT_TYPE = "ModelReplication";
        /// <summary>Returns True if any values must come from the parent's parent</summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary> Returns the name of the ID member</summary>
        internal const String MEMBER_ID = "ID";
        /// <summary> Returns the name of the IDModel member</summary>
        internal const String MEMBER_IDMODEL = "IDModel";
        /// <summary> Returns the name of the Name member</summary>
        internal const String MEMBER_NAME = "Name";
        /// <summary> Returns the name of the Description member</summary>
        internal const String MEMBER_DESCRIPTION = "Description";
        /// <summary> Returns the name of the UseExternalFile member</summary>
        internal const String MEMBER_USEEXTERNALFILE = "UseExternalFile";
        /// <summary> Returns the name of the ExternalFilename member</summary>
        internal const String MEMBER_EXTERNALFILENAME = "ExternalFilename";
        /// <summary> Returns the name of the IDLastReplicationVariableSet member</summary>
        internal const String MEMBER_IDLASTREPLICATIONVARIABLESET = "IDLastReplicationVariableSet";
        /// <summary> Returns the name of the LastVariableInit member</summary>
        internal const String MEMBER_LASTVARIABLEINIT = "LastVariableInit";
        /// <summary> Returns the name of the LastParmeterFilename member</summary>
        internal const String MEMBER_LASTPARMETERFILENAME = "LastParmeterFilename";

        /// <summary>
        /// Cached wrapper around m_ID, built on first read of Oid and reused afterwards.
        /// </summary>
        ObjectId _id;
        /// <summary> Returns the name of the ID property</summary>
        public static String Property_ID { get { return MEMBER_ID; }}
        /// <summary> Returns the name of the IDModel property</summary>
        public static String Property_IDModel { get { return MEMBER_IDMODEL; }}
        /// <summary> Returns the name of the Name property</summary>
        public static String Property_Name { get { return MEMBER_NAME; }}
        /// <summary> Returns the name of the Description property</summary>
        public static String Property_Description { get { return MEMBER_DESCRIPTION; }}
        /// <summary> Returns the name of the UseExternalFile property</summary>
        public static String Property_UseExternalFile { get { return MEMBER_USEEXTERNALFILE; }}
        /// <summary> Returns the name of the ExternalFilename property</summary>
        public static String Property_ExternalFilename { get { return MEMBER_EXTERNALFILENAME; }}
        /// <summary> Returns the name of the IDLastReplicationVariableSet property</summary>
        public static String Property_IDLastReplicationVariableSet { get { return MEMBER_IDLASTREPLICATIONVARIABLESET; }}
        /// <summary> Returns the name of the LastVariableInit property</summary>
        public static String Property_LastVariableInit { get { return MEMBER_LASTVARIABLEINIT; }}
        /// <summary> Returns the name of the LastParmeterFilename property</summary>
        public static String Property_LastParmeterFilename { get { return MEMBER_LASTPARMETERFILENAME; }}

        /// <summary>
        /// The fields below hold the row values and are read and written only through
        /// RefreshMember, UpdateMember and Clear.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModel;
        /// <summary> Returns the name of the Name member</summary>
        private String m_Name = "";
        private String m_Description;
        private Boolean m_UseExternalFile;
        private String m_ExternalFilename;
        /// <summary>
        /// Guid.Empty stands for "no last variable set"; UpdateMember writes it as DBNull and
        /// RefreshMember reads DBNull back as Guid.Empty.
        /// </summary>
        private Guid m_IDLastReplicationVariableSet;
        private String m_LastVariableInit;
        private String m_LastParmeterFilename;
        /// <summary>
        /// Child collection, created on first read of ModelReplicationItems and set back to null by
        /// Clear.
        /// </summary>
        private ModelReplicationItems m_ModelReplicationItems;

        /// <summary> Return the names of the relation members, if there are any</summary>
        internal override StringCollection DataMembers() {
            // The order here follows the member constants; every name must match a column that
            // RefreshMember and UpdateMember index.
            StringCollection members = new StringCollection();
            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDMODEL);
            members.Add(MEMBER_NAME);
            members.Add(MEMBER_DESCRIPTION);
            members.Add(MEMBER_USEEXTERNALFILE);
            members.Add(MEMBER_EXTERNALFILENAME);
            members.Add(MEMBER_IDLASTREPLICATIONVARIABLESET);
            members.Add(MEMBER_LASTVARIABLEINIT);
            members.Add(MEMBER_LASTPARMETERFILENAME);
            return members;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        protected internal ModelReplication(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Returns the unique identification of the object
        /// </summary>
        public override Guid Identification() {
            return m_ID;
        }
         /// <summary>
        /// Sets the unique identification of the object
        /// </summary>
        internal override void Identification(Guid ID) {
            m_ID = ID;
        }
        /// <summary>
        /// Returns the name of the attribute that is used for identifying the member
        /// </summary>
        internal override String IdentificationColumn()
        { return MEMBER_ID; }

        /// <summary>Returns True if the member's value must come from the parent's parent</summary>
        internal override bool IsSsoMember()
        { return OBJECTGROUP_SSO; }

        /// <summary>
        /// Returns True if the object can be a member in multiple collections
        /// </summary>
        internal override bool MultipleParentType()
        { return true; }

        /// <summary>
        /// Returns a string identifying the object. For a STAR attribute it is the name.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Returns the object type, used when registrating changes
        /// </summary>
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Static method for returning the object type, used when registrating changes
        /// </summary>
        public static String ObjectName() {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Refreshes all child collections
        /// </summary>
        protected override void RefreshCollections() {
            // An object without an ID has no stored children, so there is nothing to refresh.
            if (ID == Guid.Empty)
                return;

            // Only an already loaded child collection is refreshed; an unloaded one is built fresh
            // on next access.
            if (m_ModelReplicationItems != null)
                m_ModelReplicationItems.ForceRefresh();

        }

       /// <summary> Ensures the name to be unique, returns true is name is changed, false otherwise </summary>
        protected override bool MakeNameUnique() {
            // Replication names are not forced to be unique; the name is never changed here.
            return false;
        }

        /// <summary>
        /// Clears the info concerning the object
        /// </summary>
        protected internal override void Clear() {
            // The base is cleared first, then every member goes back to its field default; m_ID is
            // kept, so identity survives a clear.
            base.Clear();
            m_IDModel = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_UseExternalFile = false;
            m_ExternalFilename = null;
            m_IDLastReplicationVariableSet = Guid.Empty;
            m_LastVariableInit = null;
            m_LastParmeterFilename = null;
            // Dropping the child collection forces it to be rebuilt from the database on next
            // access.
            m_ModelReplicationItems = null;
        }

        /// <summary>
        /// Returns true if the object supports the loading of properties on demand
        /// </summary>
        /// Since we populate lazy loaded properties in initialize method there is no need do lazy load
        internal override bool SupportLazyLoading()
        {
            // All members are read in full from the row in RefreshMember, so nothing is deferred.
            return false;
        }

        /// <summary>
        /// Sets the values for the attributes based on the row in the datatable
        /// </summary>
        /// <param name="dr">containing the data</param>
        internal override void RefreshMember(DataRow dr)
        {
            // ID and IDModel go through their string form so any Guid-like column value converts;
            // both columns are expected to be non-null.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            // A direct cast, so a DBNull Name column throws here.
            m_Name = (String) dr[MEMBER_NAME];
            if ( !(dr[MEMBER_DESCRIPTION] is DBNull) )
                m_Description = (String) dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            // UseExternalFile is read without a DBNull check and goes through
            // DWConvertion.ToBoolean.
            m_UseExternalFile = DWConvertion.ToBoolean(dr[MEMBER_USEEXTERNALFILE]);
            if ( !(dr[MEMBER_EXTERNALFILENAME] is DBNull) )
                m_ExternalFilename = (String) dr[MEMBER_EXTERNALFILENAME];
            else
                m_ExternalFilename = null;
            // A null foreign key becomes Guid.Empty, which the LastReplicationVariableSet getter
            // treats as "none".
            if ( !(dr[MEMBER_IDLASTREPLICATIONVARIABLESET] is DBNull) )
                m_IDLastReplicationVariableSet = DWConvertion.ToGuid(dr[MEMBER_IDLASTREPLICATIONVARIABLESET].ToString());
            else
                m_IDLastReplicationVariableSet = Guid.Empty;
            if ( !(dr[MEMBER_LASTVARIABLEINIT] is DBNull) )
                m_LastVariableInit = (String) dr[MEMBER_LASTVARIABLEINIT];
            else
                m_LastVariableInit = null;
            if ( !(dr[MEMBER_LASTPARMETERFILENAME] is DBNull) )
                m_LastParmeterFilename = (String) dr[MEMBER_LASTPARMETERFILENAME];
            else
                m_LastParmeterFilename = null;
        }

       /// <summary>
        /// Updates the attributes in the datatable
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="arr">array of row values</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            // Each value is placed by column name, so the table's column order does not matter;
            // IndexOf gives -1 for a missing column.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // Null strings are stored as plain null, not DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_USEEXTERNALFILE)] = m_UseExternalFile;
            arr[dt.Columns.IndexOf(MEMBER_EXTERNALFILENAME)] = m_ExternalFilename;
            // Guid.Empty is written as DBNull so the column stays null instead of holding an
            // all-zero key.
            if (m_IDLastReplicationVariableSet == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDLASTREPLICATIONVARIABLESET)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDLASTREPLICATIONVARIABLESET)] = m_IDLastReplicationVariableSet;
            arr[dt.Columns.IndexOf(MEMBER_LASTVARIABLEINIT)] = m_LastVariableInit;
            arr[dt.Columns.IndexOf(MEMBER_LASTPARMETERFILENAME)] = m_LastParmeterFilename;
        }

        /// <summary>
        /// Clears the thread stored info concering the last update
        /// </summary>
        protected override void UpdateMemberFinished() {}

        /// <summary>
        /// This method doesn't do anything by itself since there are no lazy loaded members.
        /// </summary>
        /// <param name="dr">a datarow with members</param>
        protected override void LoadLazy(DataRow dr, Boolean refresh) {
             // Nothing is loaded lazily; the test has no effect.
             if (IsValid) {}
        }

        /// <summary>
        /// Frees the memory taken by loaded, unchanged lazy properties
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive) {
            // Only the children hold lazy data, so without recursion there is nothing to free.
            if (recursive && m_ModelReplicationItems != null)
                m_ModelReplicationItems.UnloadLazyProperties(true);
        }

        /// <summary>
        /// Invokes Update on the object and all of the object's modified collection children
        /// </summary>
        /// <param name="recursive">True if changes to child object should be updated recursively</param>
        /// <param name="throwException">True if any exceptions should be thrown</param>
        /// <returns>True if update was successful</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            // An invalid object is skipped and counts as a success.
            if (IsValid) {
                // Only checked-out or new objects are saved; children are still updated even when
                // the parent was not saved.
                if (IsCheckedout || IsNew) {
                    if (!Update(throwException))
                        return false;
                }
                // Stops at the first child failure, after the parent may already have been saved.
                if ( recursive && m_ModelReplicationItems != null && !m_ModelReplicationItems.UpdateChilds(recursive, throwException) )
                    return false;
            }
            return true;
        }

        public Guid ID {
            get { return m_ID; }
        }

        public ObjectId Oid {
            // ObjectId is built from m_ID on first read; a later change of m_ID does not update
            // the cached value.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        public ModelReplicationHistories History {
            get { 
                // A new history collection is created on every read and is not cached.
                ModelReplicationHistories History = this.Root().Factory.CreateModelReplicationHistories(this.Root(), this);
                return History;
            }
        }

        /// <summary>
        /// ID att till en modell som replikeringen inriktar sig på. 
        /// </summary>
        public Guid IDModel {
            get {
                OnAccess();
                return m_IDModel;
            }
            // Changing the model may also move this object into that model's ModelReplications
            // collection.
            set {
                // Reloads the member first when the root allows it, so the change is applied on
                // current data.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_IDModel = value;
                    // Reparents only when the new model resolves and this object is not already in
                    // its collection; if the model is not found, the ID still changes but the
                    // parent stays.
                    if (this.Model != null && !this.m_Parent.Equals(this.Model.ModelReplications)) {
                        ApplicationContext.Log.Debug(GetType(), 101, "ModelReplication {0} is changing Parent to {1}", Identification(), Model.Identification());
                        m_Parent = Model.ModelReplications;
                    }
                    // Marks the object changed even when the parent is left unchanged.
                    SetChanged();
                }
            }
        }

         /// <summary>
         /// Looks up the model by IDModel, from the cache first and from the database after that;
         /// returns null for Guid.Empty.
         /// </summary>
         public Model Model {
            get {
                if (m_IDModel != Guid.Empty) {
                    ITreeBase obj;
                    obj = this.Root().Cache.GetObject(m_IDModel);
                    if (obj is Model)
                        return (Model) obj;
                    Model tmp;
                    Models objs;
                    // Loads a new parentless collection filtered on the single ID; the Guid is
                    // upper-cased to match the format the filter expects.
                    objs = this.Root().Factory.CreateModels(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
                    // Gives whatever the indexer returns when no row matches the ID.
                    tmp = objs[m_IDModel];
                    return tmp;
                } else
                    return null;
            }
        }

        public string Name {
            get {
                OnAccess();
                return m_Name;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Beskrivning av replikeringen.
        /// </summary>
        public string Description {
            get {
                OnAccess();
                return m_Description;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Anger om en extern laddfil är specificerad.
        /// </summary>
        public bool UseExternalFile {
            get {
                OnAccess();
                return m_UseExternalFile;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_UseExternalFile = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Namn på extern laddfil, som används vid replikering.
        /// </summary>
        public string ExternalFilename {
            get {
                OnAccess();
                return m_ExternalFilename;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_ExternalFilename = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Internal access to the variable set database value.
        /// NOTE: This should ONLY be used internally by the program. Modifying this might cause inconsistencies in the DataAPI framework!
        /// </summary>
        public Guid LastReplicationVariableSetID {
            // Raw access without OnAccess or SetChanged; writing it does not mark the object
            // changed.
            get {
                return m_IDLastReplicationVariableSet;
            }
            internal set {
                m_IDLastReplicationVariableSet = value;
            }
        }

        /// <summary>
        /// Senaste laddningen med variabelvärden.
        /// </summary>
        public ModelReplicationVariableSet LastReplicationVariableSet {
            // Resolves the set from the cache first, then by a single-ID database query;
            // Guid.Empty gives null.
            get {
                OnAccess();
                if (m_IDLastReplicationVariableSet != Guid.Empty) {
                    ITreeBase obj;
                    obj = this.Root().Cache.GetObject(m_IDLastReplicationVariableSet);
                    if (obj is ModelReplicationVariableSet)
                        return (ModelReplicationVariableSet) obj;
                    ModelReplicationVariableSet tmp;
                    ModelReplicationVariableSets objs;
                    objs = this.Root().Factory.CreateModelReplicationVariableSets(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDLastReplicationVariableSet.ToString().ToUpper() + "'");
                    tmp = objs[m_IDLastReplicationVariableSet];
                    return tmp;
                } else
                    return null;
            }

            // Null, or a set that belongs to a different root, clears the reference to Guid.Empty;
            // only a set from the same root is linked.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    if (value != null) {
                        if (this.Root() == value.Root())
                            m_IDLastReplicationVariableSet = value.Identification();
                        else
                            m_IDLastReplicationVariableSet = Guid.Empty;
                    } else
                         m_IDLastReplicationVariableSet = Guid.Empty;
                    // The object is marked changed even when the reference was cleared.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Variabelinitieringen som användes vid senaste laddningen.
        /// </summary>
        public string LastVariableInit {
            get {
                OnAccess();
                return m_LastVariableInit;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_LastVariableInit = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Parameterfilen som användes vid denna replikering.
        /// </summary>
        public string LastParmeterFilename {
            get {
                OnAccess();
                return m_LastParmeterFilename;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    m_LastParmeterFilename = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Repliker som utgör replikeringen.
        /// </summary>
        public ModelReplicationItems ModelReplicationItems {
            get {
                // Stays null until the object has an ID; after that it is built once and cached.
                if (m_ModelReplicationItems == null && Identification() != Guid.Empty) {
                    m_ModelReplicationItems = this.Root().Factory.CreateModelReplicationItems(this, IsReadOnly);
                    // A new object has no stored items, so the second argument is false and no
                    // database read is done for it.
                    m_ModelReplicationItems.Init(WC_PREFIX + "IDModelReplication='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ModelReplicationItems;
            }
        }
    }
}
