using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Security;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Log;

namespace AlnoLix.Tree {
    /// <summary>
    /// Column in a row representing a column in a source table for import or export
    /// </summary>
    public class ModelImportExportColumn : DataObjectBase {
        /// <summary> Returns the name of the class managed by this wrapper</summary>
        internal const String CLASSNAME = "ModelImportExportColumn";
        /// <summary> Returns the object type of the object managed by this wrapper</summary>
        internal const String OBJECT_TYPE = "ModelImportExportColumn";
        /// <summary>Returns True if any values must come from the parent's parent</summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary> Returns the name of the ID member</summary>
        internal const String MEMBER_ID = "ID";
        /// <summary> Returns the name of the IDModelImportExport member</summary>
        internal const String MEMBER_IDMODELIMPORTEXPORT = "IDModelImportExport";
        /// <summary> Returns the name of the Name member</summary>
        internal const String MEMBER_NAME = "Name";
        /// <summary> Returns the name of the Description member</summary>
        internal const String MEMBER_DESCRIPTION = "Description";
        /// <summary> Returns the name of the Starting member</summary>
        internal const String MEMBER_STARTING = "Starting";
        /// <summary> Returns the name of the Width member</summary>
        internal const String MEMBER_WIDTH = "Width";

        /// <summary>
        /// Cached wrapper around m_ID, built on first read of Oid.
        /// </summary>
        ObjectId _id;
        /// <summary> Returns the name of the ID property</summary>
        public static String Property_ID { get { return MEMBER_ID; }}
        /// <summary> Returns the name of the IDModelImportExport property</summary>
        public static String Property_IDModelImportExport { get { return MEMBER_IDMODELIMPORTEXPORT; }}
        /// <summary> Returns the name of the Name property</summary>
        public static String Property_Name { get { return MEMBER_NAME; }}
        /// <summary> Returns the name of the Description property</summary>
        public static String Property_Description { get { return MEMBER_DESCRIPTION; }}
        /// <summary> Returns the name of the Starting property</summary>
        public static String Property_Starting { get { return MEMBER_STARTING; }}
        /// <summary> Returns the name of the Width property</summary>
        public static String Property_Width { get { return MEMBER_WIDTH; }}

        private Guid m_ID;
        /// <summary>
        /// Both positions start as the default IntValue with the flag false and become null through
        /// SetNull when the column is DBNull.
        /// </summary>
        private Guid m_IDModelImportExport;
        /// <summary> Returns the name of the Name member</summary>
        private String m_Name = "";
        private String m_Description;
        private IntValue m_Starting = new IntValue(IntValue.DefaultValue, false);
        private IntValue m_Width = new IntValue(IntValue.DefaultValue, false);

        /// <summary> Return the names of the relation members, if there are any</summary>
        internal override StringCollection DataMembers() {
            // Names must match the columns indexed in RefreshMember and UpdateMember.
            StringCollection members = new StringCollection();
            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDMODELIMPORTEXPORT);
            members.Add(MEMBER_NAME);
            members.Add(MEMBER_DESCRIPTION);
            members.Add(MEMBER_STARTING);
            members.Add(MEMBER_WIDTH);
            return members;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        protected internal ModelImportExportColumn(DataCollectionBase<ModelImportExportColumn> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
            // There are no child collections, so even with an ID nothing is refreshed.
            if (ID == Guid.Empty) 
                return;
        }

       /// <summary> Ensures the name to be unique, returns true is name is changed, false otherwise </summary>
        protected override bool MakeNameUnique() {
            // Column names are not forced to be unique.
            return false;
        }

        /// <summary>
        /// Clears the info concerning the object
        /// </summary>
        protected internal override void Clear() {
            // m_ID is kept; the positions are set to null, not replaced, so references that
            // callers hold see the change.
            base.Clear();
            m_IDModelImportExport = Guid.Empty;
            m_Name = "";
            m_Description = null;
            // Clear sets the existing IntValue instances to null in place.
            m_Starting.SetNull();
            m_Width.SetNull();
        }

        /// <summary>
        /// Returns true if the object supports the loading of properties on demand
        /// </summary>
        /// Since we populate lazy loaded properties in initialize method there is no need do lazy load
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Sets the values for the attributes based on the row in the datatable
        /// </summary>
        /// <param name="dr">containing the data</param>
        internal override void RefreshMember(DataRow dr)
        {
            // ID and the parent key go through their string form; both columns are expected to be
            // non-null.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelImportExport = DWConvertion.ToGuid(dr[MEMBER_IDMODELIMPORTEXPORT].ToString());
            // A direct cast, so a DBNull Name throws.
            m_Name = (String) dr[MEMBER_NAME];
            if ( !(dr[MEMBER_DESCRIPTION] is DBNull) )
                m_Description = (String) dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            // DBNull sets the existing IntValue to null; otherwise the value is converted with
            // Convert.ToInt32 and an overflow throws.
            if (!(dr[MEMBER_STARTING] is DBNull) )
                m_Starting.Value =  Convert.ToInt32(dr[MEMBER_STARTING]);
            else
                m_Starting.SetNull();
            if (!(dr[MEMBER_WIDTH] is DBNull) )
                m_Width.Value =  Convert.ToInt32(dr[MEMBER_WIDTH]);
            else
                m_Width.SetNull();
        }

       /// <summary>
        /// Updates the attributes in the datatable
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="arr">array of row values</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            // Values are placed by column name; a missing column gives index -1.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELIMPORTEXPORT)] = m_IDModelImportExport;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // A null IntValue is written as DBNull.Value, otherwise as its int value.
            if (m_Starting.Null)
                arr[dt.Columns.IndexOf(MEMBER_STARTING)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_STARTING)] = m_Starting.Value;
            if (m_Width.Null)
                arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = m_Width.Value;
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
             if (IsValid) {}
        }

        /// <summary>
        /// Frees the memory taken by loaded, unchanged lazy properties
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive) {}

        /// <summary>
        /// Invokes Update on the object and all of the object's modified collection children
        /// </summary>
        /// <param name="recursive">True if changes to child object should be updated recursively</param>
        /// <param name="throwException">True if any exceptions should be thrown</param>
        /// <returns>True if update was successful</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            // An invalid object counts as a success; only checked-out or new objects are saved.
            if (IsValid) {
                if (IsCheckedout || IsNew) {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }

        public Guid ID {
            get { return m_ID; }
        }

        public ObjectId Oid {
            // Cached from the first m_ID read; a later change of the ID does not update it.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        public ModelImportExportColumnHistories History {
            get { 
                // A new history collection is created on every read.
                ModelImportExportColumnHistories History = this.Root().Factory.CreateModelImportExportColumnHistories(this.Root(), this);
                return History;
            }
        }

        /// <summary>
        /// Direktreferens till rader.
        /// </summary>
        public Guid IDModelImportExport {
            get {
                OnAccess();
                return m_IDModelImportExport;
            }
            // Changing the key may move this column into the resolved parent's
            // ModelImportExportColumns collection.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange()) {
                    m_IDModelImportExport = value;
                    // Reparents only when the parent resolves and this column is not already in
                    // its collection.
                    if (this.ModelImportExport != null && !this.Parent.Equals(this.ModelImportExport.ModelImportExportColumns)) {
                        ApplicationContext.Log.Debug(GetType(), 101, "ModelImportExportColumn {0} is changing Parent to {1}", Identification(), ModelImportExport.Identification());
                        Parent = ModelImportExport.ModelImportExportColumns;
                    }
                    SetChanged();
                }
            }
        }

         /// <summary>
         /// The parent comes from the cache first, then from a single-ID query with the Guid
         /// upper-cased; Guid.Empty gives null.
         /// </summary>
         public ModelImportExport ModelImportExport {
            get {
                if (m_IDModelImportExport != Guid.Empty) {
                    ITreeBase obj;
                    obj = this.Root().Cache.GetObject(m_IDModelImportExport);
                    if (obj is ModelImportExport)
                        return (ModelImportExport) obj;
                    ModelImportExport tmp;
                    ModelImportExports objs;
                    objs = this.Root().Factory.CreateModelImportExports(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDModelImportExport.ToString().ToUpper() + "'");
                    tmp = objs[m_IDModelImportExport];
                    return tmp;
                } else
                    return null;
            }
        }

        /// <summary>
        /// Anger kolumnnamnet som ska återanvändas.
        /// </summary>
        public string Name {
            get {
                OnAccess();
                return m_Name;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange()) {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Beskrivning av kolumnen.
        /// </summary>
        public string Description {
            get {
                OnAccess();
                return m_Description;
            }
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange()) {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Anger referensstartposition för radkolumnner med fast bredd och startposition.
        /// </summary>
        public IntValue Starting {
            get {
                OnAccess();
                return m_Starting;
            }
            // The setter replaces the IntValue instance; changing the returned instance in place
            // does not call SetChanged.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange()) {
                    m_Starting = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Bredden i en rad som kolumnen disponerar över. Gäller endast radkolumnner med fast bredd och startposition.
        /// </summary>
        public IntValue Width {
            get {
                OnAccess();
                return m_Width;
            }
            // The setter replaces the IntValue instance; changing the returned instance in place
            // does not call SetChanged.
            set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange()) {
                    m_Width = value;
                    SetChanged();
                }
            }
        }
    }
}
