/*
 * Data object for one project calculation row. It holds the columns in private fields, fills them
 * from a DataRow in RefreshMember, and writes them back into a column-ordered value array in
 * UpdateMember. Related Project, ProjectAlias and XMLType objects are resolved from their ids
 * through the root cache or a one-row query. The XML column is lazy: LoadLazy reads it on demand,
 * m_Lazy_XML marks it loaded and m_Changed_XML marks it edited since load or save, and an unedited
 * value can be freed again. Public setters go through CanChange and SetChanged, while the internal
 * id setters change fields directly.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.ComponentModel;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public partial class ProjectCalculation : DataObjectBase
    {
        internal const String CLASSNAME = "ProjectCalculation";
        internal const String OBJECT_TYPE = "ProjectCalculation";
        /// <summary>
        /// Value returned by IsSsoMember.
        /// </summary>
        internal const Boolean OBJECTGROUP_SSO = false;
        /// <summary>
        /// Cached ObjectId built from m_ID on first use of Oid. Once created it is kept even if
        /// Identification(Guid) later changes m_ID.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        /// <summary>
        /// Column names used both to read DataRow values and to find array positions in
        /// UpdateMember. DataMembers lists all nine.
        /// </summary>
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDPROJECT = "IDProject";
        internal const String MEMBER_IDPROJECTALIAS = "IDProjectAlias";
        internal const String MEMBER_NAME = "Name";
        internal const String MEMBER_DESCRIPTION = "Description";
        internal const String MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
        internal const String MEMBER_XML = "XML";
        internal const String MEMBER_OWNERID = "OwnerID";
        internal const String MEMBER_OLDNAME = "OldName";

        private Guid m_ID;
        /// <summary>
        /// Guid.Empty means no reference. UpdateMember turns an empty IDXMLDefinition into DBNull
        /// but writes IDProject and IDProjectAlias as they are.
        /// </summary>
        private Guid m_IDProject = Guid.Empty;
        private Guid m_IDProjectAlias = Guid.Empty;
        /// <summary>
        /// Name defaults to an empty string while the other strings default to null. Clear restores
        /// these same defaults.
        /// </summary>
        private String m_Name = "";
        private String m_Description = null;
        private Guid m_IDXMLDefinition = Guid.Empty;
        private String m_XML = null;
        /// <summary>
        /// m_Lazy_XML is true once XML has been read or assigned. m_Changed_XML is true only after
        /// the XML setter and until UpdateMemberFinished or a refreshing LoadLazy.
        /// </summary>
        private Boolean m_Lazy_XML = false;
        private Boolean m_Changed_XML = false;
        private String m_OwnerID = null;
        private String m_OldName = null;


        /// <summary>
        /// Static accessors that expose the column-name constants outside the assembly.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
        public static string Property_IDProjectAlias { get { return MEMBER_IDPROJECTALIAS; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_IDXMLDefinition { get { return MEMBER_IDXMLDEFINITION; } }
        public static string Property_XML { get { return MEMBER_XML; } }
        public static string Property_OwnerID { get { return MEMBER_OWNERID; } }
        public static string Property_OldName { get { return MEMBER_OLDNAME; } }

        /// <summary>
        /// Returns a new collection on every call, in the same order as the constants.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection list = new StringCollection();
            list.Add(MEMBER_ID);
            list.Add(MEMBER_IDPROJECT);
            list.Add(MEMBER_IDPROJECTALIAS);
            list.Add(MEMBER_NAME);
            list.Add(MEMBER_DESCRIPTION);
            list.Add(MEMBER_IDXMLDEFINITION);
            list.Add(MEMBER_XML);
            list.Add(MEMBER_OWNERID);
            list.Add(MEMBER_OLDNAME);

           return list;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectCalculation"/> class.
        /// </summary>
        /// <param name="Parent">The Parent.</param>
        /// <param name="ReadOnly">if set to <c>true</c> [ReadOnly].</param>
        protected internal ProjectCalculation(DataCollectionBase<ProjectCalculation> Parent, Boolean ReadOnly): base(Parent, ReadOnly)
        {

        }

        /// <summary>
        /// Returns an Id.
        /// </summary>
        /// <returns>Returns an Id.</returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets an ID.
        /// </summary>
        /// <param name="ID">The ID.</param>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override String IdentificationColumn()
        {
            return ProjectCalculation.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override Boolean MultipleParentType()
        {
            return true;
        }

        /// <summary>Returns the local name.</summary>
        /// <returns></returns>
        public override String IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Returns the object type.
        /// </summary>
        /// <returns></returns>
        public override String ObjectType()
        {
            return ProjectCalculation.OBJECT_TYPE;
        }

        public static String ObjectName()
        {
            return ProjectCalculation.OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            Boolean NewItem = (ID == Guid.Empty);
        }

        protected override Boolean MakeNameUnique()
        {
            return true;
        }

        /// <summary>
        /// Resets every data field to its declared default after the base clears its state. m_ID
        /// and the two XML flags keep their values.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProject = Guid.Empty;
            m_IDProjectAlias = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_IDXMLDefinition = Guid.Empty;
            m_XML = null;
            m_OwnerID = null;
            m_OldName = null;
         
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Refresh data within object.
        /// </summary>
        /// <param name="dr">The dr.</param>
        internal override void RefreshMember(DataRow dr)
        {
          
            // IDProject and IDProjectAlias are passed to DWConvertion.ToGuid without a DBNull
            // check. Name is cast directly, so a DBNull Name throws InvalidCastException. XML is
            // not read here; LoadLazy fills it.
            m_ID = DWConvertion.ToGuid( dr[MEMBER_ID].ToString() );
            m_IDProject = DWConvertion.ToGuid( dr[MEMBER_IDPROJECT].ToString() );
            m_IDProjectAlias = DWConvertion.ToGuid( dr[MEMBER_IDPROJECTALIAS].ToString() );
            m_Name = (String) dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
                m_Description = (String) dr[MEMBER_DESCRIPTION];
            }
            else {
                m_Description = null;
            }
            
            if (!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull)) {
                m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
            }
            else {
                m_IDXMLDefinition = Guid.Empty;
            }

            if (!(dr[MEMBER_OWNERID] is System.DBNull)) {
                m_OwnerID = (String) dr[MEMBER_OWNERID];
            }
            else {
                m_OwnerID = null;
            }

            if (!(dr[MEMBER_OLDNAME] is System.DBNull)) {
                m_OldName = (String) dr[MEMBER_OLDNAME];
            }
            else {
                m_OldName = null;
            }

           
        }

        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // Lazy properties are loaded first when not yet loaded, so the XML value written below
            // comes from the store rather than an unread field. Each value goes to the index of
            // its column found by name in dt, so arr must be sized to dt's columns.
            if (!LazyLoaded()) LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // Only IDXMLDefinition is turned into DBNull when empty. Null strings are written as
            // plain null.
            if (m_IDXMLDefinition == Guid.Empty) {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
            }

            arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;

            arr[dt.Columns.IndexOf(MEMBER_OWNERID)] = m_OwnerID;

            arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = m_OldName;

        }

        /// <summary>
        /// Runs after a save and clears the XML edit flag, so an unchanged XML value may then be
        /// freed.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            m_Changed_XML = false;
        }

        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            // Nothing is loaded on an invalid object. XML is read when not yet loaded or when
            // refresh is true. For example, after the setter stores a new value, LoadLazy(dr,
            // false) keeps it, while LoadLazy(dr, true) replaces it with the row's value and
            // clears the edit flag.
            if (IsValid) {
                if (m_Lazy_XML == false || (m_Lazy_XML == true && refresh != false)) {
                    if (!(dr[MEMBER_XML] is System.DBNull)) {
                        m_XML = (String) dr[MEMBER_XML];
                    }
                    else {
                        m_XML = null;
                    }
                    m_Lazy_XML = true;
                    m_Changed_XML = false;
                }
            }
        }

        /// <summary>
        /// Uppdaterar laddningen av properties som endast skall laddas "on demand"
        /// </summary>
        /// <param name="recursive">Om child-objekt skall hanteras</param>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            // Only a loaded XML value with no unsaved edit is dropped. The next XML get then
            // reloads it.
            if (m_Lazy_XML && !m_Changed_XML) {
                m_Lazy_XML = false;
                m_XML = null;
            }
        }

        /// <summary>
        /// Updates the object when it is checked out or new.</summary>
        /// <param name="recursive">If the update should be recursive.</param>
        /// <param name="throwException">If an application exception should be thrown
        /// in the event of a optimistc lock exception (concurrency exception)</param>
        /// <returns>Boolean indicating the success or failure of the update.</returns>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            // Update runs only for a valid object that is checked out or new. False is returned
            // only when that Update fails; when nothing needs saving the result is true.
            if (IsValid) {
                if (this.IsCheckedout || this.IsNew) {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }

        /// <summary> Gets the ID. </summary>
        public Guid ID
        {
            get {
                return m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }

        public ProjectCalculationHistories History 
        { 
            get {
                // Asks the factory for a new history collection, with root and this object, on
                // every get. Nothing is cached here.
                ProjectCalculationHistories list = Root().Factory.CreateProjectCalculationHistories(Root(),  this);

                return list;
            }
        }


        /// <summary>Gets the identification of the project where the calculation  </summary>
        public Guid ProjectID {
            // Reads and writes the raw project id without OnAccess, CanChange or SetChanged,
            // unlike the Project property.
            get {
                return m_IDProject;
            }
            internal set {
                m_IDProject = value;
            }
        }

        /// <summary>Gets the (parent) project where the calculation  </summary>
        public Project Project {
            get {
                OnAccess();
                // Checks the root cache for the id first. Otherwise it loads a collection filtered
                // on the upper-cased id string and returns the entry for that id. An empty id
                // throws EmptyMemberPropertyException instead of returning null.
                if (m_IDProject != Guid.Empty) {
                    ITreeBase cached = Root().Cache.GetObject(m_IDProject);
                    if (cached is Project) {
                        return (Project) cached;
                    }
                    
                    Projects list = Root().Factory.CreateProjects(null, IsReadOnly);
                    list.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
                    return list[m_IDProject];

                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
            }
            set {
                if (Root().AllowSetterToRefreshMember) OnAccess();

                // A null project throws DWCoreEmptyArgumentException, and one from another root
                // throws InconsistentMemberPropertyException with both roots' CosID. SetChanged is
                // reached only when the id was stored.
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDProject = value.Identification();
                        }
                        else {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        throw new DWCoreEmptyArgumentException("Project");
                    }
                    SetChanged();
                }
            }
        }
        /// <summary> Gets and sets the IDProjectAlias </summary>
        public Guid IDProjectAlias
        {
            get {
                OnAccess();
                return m_IDProjectAlias;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                // After the id is stored, ProjectAlias is resolved, which may run a query. If the
                // alias exists and its ProjectCalculations collection is not the current Parent,
                // this object moves to that collection and a debug line is logged. Setting
                // Guid.Empty leaves Parent unchanged because ProjectAlias then returns null.
                if (CanChange(true)) {
                    m_IDProjectAlias = value;
                    if (ProjectAlias != null) {
                        if (!Parent.Equals(ProjectAlias.ProjectCalculations)) {
                            ApplicationContext.Log.Debug(GetType(), 101, "ProjectCalculation {0} is changing Parent to {1}", Identification(), ProjectAlias.Identification());
                            Parent = ProjectAlias.ProjectCalculations;
                        }
                    }
                    
                    SetChanged();
                }
            }
        }

         /// <summary> Gets ProjectAlias </summary>
        public ProjectAlias ProjectAlias
        {
            get {
                // Unlike Project, this getter does not call OnAccess and returns null for an empty
                // id instead of throwing. Lookup is cache first, then a filtered one-row
                // collection.
                if (m_IDProjectAlias != Guid.Empty) {
                    ITreeBase cached = Root().Cache.GetObject(m_IDProjectAlias);
                    if (cached is ProjectAlias) {
                        return (ProjectAlias) cached;
                    }
                    
                    ProjectAliass list = Root().Factory.CreateProjectAliass(null, IsReadOnly);
                    list.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'");
                    return list[m_IDProjectAlias];

                }
				
                return null;
            }
        }

        /// <summary>Gets and sets the Name </summary>
        public String Name {
            get {
                OnAccess();
                return m_Name;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                // Any value, including null, is stored once CanChange passes. No uniqueness check
                // is done in this setter.
                if (CanChange(true)) {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Gets and sets the Description </summary>
        public String Description {
            get {
                OnAccess();
                return m_Description;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true)) {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>Gets and sets the IDXMLDefinition </summary>
        public Guid XMLDefinitionID {
            get {
                // Raw id access without OnAccess. The internal setter bypasses CanChange and
                // change tracking.
                return m_IDXMLDefinition;
            }
            internal set {
                m_IDXMLDefinition = value;
            }
        }

        /// <summary>Gets and sets XMLDefinition. </summary>
        public XMLType XMLDefinition {
            get {
                OnAccess();
                // Returns null for an empty id. Otherwise it uses the cached XMLType or a
                // collection filtered on the upper-cased id.
                if (m_IDXMLDefinition != Guid.Empty) {
                    ITreeBase cached = Root().Cache.GetObject(m_IDXMLDefinition);
                    if (cached is XMLType) {
                        return (XMLType) cached;
                    }
                    
                    XMLTypes list = Root().Factory.CreateXMLTypes(null, IsReadOnly);
                    list.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
                    return list[m_IDXMLDefinition];

                }
                return null;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                // Unlike the Project setter, a null value or one from a different root clears the
                // reference to Guid.Empty instead of throwing. SetChanged runs in every case once
                // CanChange passes.
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDXMLDefinition = value.Identification();
                        }
                        else {
                            m_IDXMLDefinition = Guid.Empty;
                        }
                    }
                    else {
                        m_IDXMLDefinition = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>Gets and sets the XML </summary>
        public String XML {
            get {
                OnAccess();
                // Loads lazily only when XML is not yet loaded and the base does not report lazy
                // loading as done.
                if (!m_Lazy_XML && !LazyLoaded()) LoadLazyProperties(true);
                return m_XML;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true)) {
                    // Marking the value as loaded and changed keeps it through a non-refreshing
                    // LoadLazy and through FreeUnchangedLazyProperties until it is saved.
                    m_XML = value;
                    m_Lazy_XML = true;
                    m_Changed_XML = true;
                    SetChanged();
                }
            }
        }
        /// <summary>Gets and sets the OwnerID </summary>
        public String OwnerID {
            get {
                OnAccess();
                return m_OwnerID;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true)) {
                    // Plain value setters: stored and marked changed only when CanChange allows
                    // it, with no validation.
                    m_OwnerID = value;
                    SetChanged();
                }
            }
        }
        /// <summary>Gets and sets the OldName </summary>
        public String OldName {
            get {
                OnAccess();
                return m_OldName;
            }
            set {
                if(Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true)) {
                    m_OldName = value;
                    SetChanged();
                }
            }
        }

    }
}
