namespace FendeZo {
    using AlnoLix.Tools;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using Microsoft.Win32;
    
                /// <summary>
    ///     This class is responsible for logging entries. The output and the type of destination is defined by the current logging filter settings.
    /// </summary>
    [Description("This class is responsible for logging entries. The output and the type of destination is defined by the current logging filter settings.")]
    [Guid("20882056-31DA-4b61-9D24-AB22E7C22169")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public sealed class Logging {

        #region Constructors

        public Logging() {
        }
        #endregion Constructors

        #region API Functions

        /// <summary>
        ///     Create an critical error entry to the protocol.
        /// </summary>
        [Description("Create an critical error entry to the protocol.")]
        [DispId(300000)]
        public void WriteCriticalError(string Text) {
            // Every logging failure is swallowed, so a script calling through COM never sees an
            // exception from logging. A missing log entry therefore gives no error.
            try {
                AlnoLix.Tools.Log.LOG.WriteCriticalError(Text);
            } catch (System.Exception) {
            }
        }

        /// <summary>
        ///     Create an error entry to the protocol.
        /// </summary>
        [Description("Create an error entry to the protocol.")]
        [DispId(300001)]
        public void WriteError(string Text) {
            try {
                AlnoLix.Tools.Log.LOG.WriteError(Text);
            } catch (System.Exception) {
            }
        }

        /// <summary>
        ///     Create a warning entry to the protocol.
        /// </summary>
        [Description("Create a warning entry to the protocol.")]
        [DispId(300002)]
        public void WriteWarning(string Text) {
            try {
                AlnoLix.Tools.Log.LOG.WriteWarning(Text);
            } catch (System.Exception) {
            }
        }

        /// <summary>
        ///     Create a info entry to the protocol. The ID can be specified yourselve. It should be greater then 100000.
        /// </summary>
        [Description("Create a info entry to the protocol. The ID can be specified yourselve. It should be greater then 100000.")]
        [DispId(300003)]
        public void WriteInfo(int ID, string Text) {
            // Per the documented rule, script-chosen IDs should be greater than 100000. The ID is
            // passed on unchanged and is not checked here.
            try {
                AlnoLix.Tools.Log.LOG.WriteInfo((AlnoLix.Tools.Log.LogDWCore)ID, Text);
            } catch (System.Exception) {
            }
        }

        /// <summary>
        ///     Create a debug entry to the protocol. The ID can be specified yourselve. It should be greater then 100000.
        /// </summary>
        [Description("Create a debug entry to the protocol. The ID can be specified yourselve. It should be greater then 100000.")]
        [DispId(300004)]
        public void WriteDebug(int ID, string Text) {
            // Same as WriteInfo: the ID is not validated, and failures are swallowed.
            try {
                AlnoLix.Tools.Log.LOG.WriteDebug((AlnoLix.Tools.Log.LogDWCore)ID, Text);
            } catch (System.Exception) {
            }
        }
        #endregion API Functions
    }
    
                /// <summary>
    ///     Data type of the property definition
    /// </summary>
    [Description("Data type of the property definition")]
    [Guid("0cac2af3-b271-4254-b8b6-fb26e43fddf1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SsoPropertyDataType : DataObjectBase {
        internal const string OBJECT_TYPE = "SsoPropertyDataType";
        internal const bool OBJECTGROUP_SSO = true;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        #region Global Private Fields

        private System.Guid m_ID;
        private string m_Name = String.Empty;
        private string m_Description;
        private int m_Enum;
        #endregion Global Private Fields

        #region Constructors

        /// <summary>
        /// Creation is limited to this library and derived types, so scripts receive instances only
        /// through the parent collection.
        /// </summary>
        protected internal SsoPropertyDataType(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) {
        }
        #endregion Constructors

        #region Private & Internal Methods

        /// <summary>
        /// Returns the ID
        /// </summary>
        [ComVisible(false)]
        public override System.Guid Identification() {
            return this.m_ID;
        }

        /// <summary>
        /// Set up the ID
        /// </summary>
        internal override void Identification(System.Guid ID) {
            this.m_ID = ID;
        }

        /// <summary>
        /// ID column
        /// </summary>
        internal override string IdentificationColumn() {
            return SsoPropertyDataType.MEMBER_ID;
        }

        /// <summary>
        /// SSO
        /// </summary>
        internal override bool IsSsoMember() {
            return true;
        }

        /// <summary>
        /// MultipleParentObject
        /// </summary>
        internal override bool MultipleParentType() {
            return true;
        }

        /// <summary>
        /// Returns the Name which identfies the object
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName() {
            OnAccess();
            return this.m_Name;
        }

        /// <summary>
        /// Returns the type
        /// </summary>
        [ComVisible(false)]
        public override string ObjectType() {
            return SsoPropertyDataType.OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the type
        /// </summary>
        [ComVisible(false)]
        public static string ObjectName() {
            return SsoPropertyDataType.OBJECT_TYPE;
        }

        /// <summary>
        /// Refresh all collection members
        /// </summary>
        protected override void RefreshCollections() {
            // An unsaved object, whose ID is the empty GUID, has nothing to refresh. This type
            // holds no child collections, so the method has no further work either way.
            if (ID == System.Guid.Empty.ToString()) return;
        }

        /// <summary>
        /// Make sure the member value is unique
        /// </summary>
        protected override bool MakeNameUnique() {
            // Returning false means names are never adjusted automatically, so uniqueness of Name
            // has to be kept by the caller or the database.
            return false;
        }

        /// <summary>
        ///     Removes all members from this object.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            this.m_Name = String.Empty;
            this.m_Description = null;
            this.m_Enum = 0;
        }

        /// <summary>
        /// Refresh the properties from the database row
        /// </summary>
        /// <param name="dr">DataRow along the column name is part of the data set.</param>
        internal override void RefreshMember(DataRow dr) {
            // The ID column is read through its string form, so whatever column type is used, it
            // must convert to a GUID string.
            this.m_ID = DWConvertion.ToGuid(dr[SsoPropertyDataType.MEMBER_ID].ToString()); 
            // A direct cast: a DBNull Name throws here, unlike Description, which accepts nulls.
            this.m_Name = ((string)(dr[SsoPropertyDataType.MEMBER_NAME]));
            if (!(dr[SsoPropertyDataType.MEMBER_DESCRIPTION] is System.DBNull)) {
                this.m_Description = ((string)(dr[SsoPropertyDataType.MEMBER_DESCRIPTION]));
            }
            else {
                this.m_Description = null;
            }
            // Convert.ToInt32 accepts any numeric column type, but it throws on DBNull or on
            // values outside the int range.
            this.m_Enum = Convert.ToInt32(dr[SsoPropertyDataType.MEMBER_ENUM]);
        }

        /// <summary>
        /// Update the syste, tables
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="arr">array with updated data</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            // Lazy properties are loaded before the row array is filled, so fields that have not
            // been loaded yet are not written back as defaults.
            if (!this.LazyLoaded()) {
                this.LoadLazyProperties(true);
            }
            // Each value is placed by column name rather than position, so the table's column
            // order does not matter. Every one of the four columns must exist, though, because
            // IndexOf returns -1 for a missing column, which makes the array index fail.
            arr[dt.Columns.IndexOf(SsoPropertyDataType.MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(SsoPropertyDataType.MEMBER_NAME)] = this.m_Name;
            // A null Description is stored as null in the array.
            arr[dt.Columns.IndexOf(SsoPropertyDataType.MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(SsoPropertyDataType.MEMBER_ENUM)] = this.m_Enum;
        }

        /// <summary>
        /// Refresh the LAZY settings
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <param name="refresh">Pull or refresh</param>
        protected override void LoadLazy(DataRow dr, bool refresh) {
            if (IsValid) {
            }
        }

        /// <summary>
        /// Update the object with all children
        /// </summary>
        /// <param name="recursive">recursive update</param>
        /// <param name="throwException">throw exception</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (this.IsValid) {
                // Only objects that are checked out or new are written. Unchanged ones count as
                // success. Invalid objects are skipped and also report true.
                if ((this.IsCheckedout || this.IsNew)) {
                    if (!this.Update(throwException)) {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion Private & Internal Methods

        #region interface SsoPropertyDataType

        #region public Properties

        [Description("read-only ID of the data object")]
        [DispId(50000)]
        public string ID {
            get {
                // The ID is exposed in GUID "D" format, lower case, while the history lookup above
                // uses upper case.
                return this.m_ID.ToString();
            }
        }

        /// <summary>
        /// Parent
        /// </summary>
        [Description("Returns the parent object.")]
        [DispId(50001)]
        public SsoPropertyDataTypes Parent {
            get {
                OnAccess();
                return ((SsoPropertyDataTypes)(m_Parent));
            }
        }

        [Description("Unique name of the type")]
        [DispId(110)]
        public string Name {
            get {
                OnAccess();
                return this.m_Name;
            }
            set {
                // The value is applied and marked changed only when CanChange allows it. Otherwise
                // the assignment is silently ignored, with no error for the COM caller.
                if (this.CanChange(true)) {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }

        [Description("Description of the data type")]
        [DispId(120)]
        public string Description {
            get {
                OnAccess();
                return this.m_Description;
            }
            set {
                if (this.CanChange(true)) {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }

        [Description("Unique enum of the type")]
        [DispId(130)]
        public int Enum {
            get {
                OnAccess();
                return this.m_Enum;
            }
            set {
                if (this.CanChange(true)) {
                    this.m_Enum = value;
                    this.SetChanged();
                }
            }
        }
        #endregion public Properties

        #endregion interface SsoPropertyDataType
    }
    
                /// <summary>
    ///     The history collection object for data type SsoManualUserPropertyValue
    /// </summary>
    [Description("The history collection object for data type SsoManualUserPropertyValue")]
    [Guid("d37faf33-379a-42ce-a002-20d8dc6e51f3")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SsoManualUserPropertyValueHistories : DictionaryBase {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal SsoManualUserPropertyValueHistories(Root root) {
            // Both writes and lookups go through the IDictionary view of this same object, which
            // is DictionaryBase's own storage.
            this.m_diction = this;
            this.m_Root = root;
        }

        #region Public Methods

        /// <summary>
        ///     Tests if the member with the long/Key key is contained in this
        ///     collection.
        /// </summary>
        [Description("Tests if the member with the long/Key key is contained in this collection.")]
        [DispId(50000)]
        public new bool Contains(long key) {
            // Lookup is by StampVersion. The key is boxed as a long, while AddMemberToCollection
            // stores whatever type StampVersion has, so a match depends on both boxed keys
            // comparing equal.
            return this.m_diction.Contains(key);
        }

        /// <summary>
        ///     This method is empty and does nothing. It prevents from being executed.
        /// </summary>
        [Description("This method is empty and does nothing. It prevents from being executed.")]
        [DispId(50001)]
        public new void Clear() {
        }

        /// <summary>
        /// Init the collection with the object related to the parent only
        /// </summary>
        [Description("Init the collection with the object related to the parent only")]
        [DispId(50002)]
        public void Init(DataObjectBase Parent) {
            try {
                // A null Parent keeps the previous parent. If none was ever set, GetMembers
                // dereferences a null m_Parent.
                if (Parent != null) {
                    this.m_Parent = Parent;
                }
                this.InitializeCollection();
            }
            catch (System.Exception e) {
                throw new COMTreeException(e);
            }
        }
        #endregion Public Methods

        /// <summary>
        /// Retrieve the collection from the database unless it already exists
        /// </summary>
        protected virtual bool InitializeCollection() {
            // Loading happens only while the collection is empty. Because the public Clear does
            // nothing, a second Init never reloads from the database, even after switching to
            // another parent.
            if ((this.Count == 0)) {
                this.GetMembers();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retrieve all the members
        /// </summary>
        private void GetMembers() {
            try {
                // The parent identifier is passed as an upper-case GUID string, for example
                // "1B4E28BA-2FA1-11D2-883F-0016D3CCA427", together with the parent's object type.
                System.Data.DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                SsoManualUserPropertyValueHistory csm;
                foreach (System.Data.DataRow dr in dt.Rows) {
                    csm = this.CreateMember(dr);
                    // CreateMember always returns a new instance, so this test never skips a row.
                    if (csm != null) {
                        AddMemberToCollection(csm);
                    }
                }
            }
            catch (System.Exception exc) {
                throw exc;
            }
        }

        /// <summary>
        ///     Add an SsoManualUserPropertyValueHistory object to the collection
        /// </summary>
        internal void AddMemberToCollection(SsoManualUserPropertyValueHistory Obj) {
            // StampVersion is the dictionary key, so two history rows with the same version make
            // Add throw, and that exception leaves GetMembers and surfaces from Init wrapped in
            // COMTreeException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        #region Public API Functions

        /// <summary>
        ///     Returns a SsoManualUserPropertyValueHistory by index.
        ///     Returns null if no SsoManualUserPropertyValueHistory with the given
        ///     index was found.
        /// </summary>
        [Description("Returns a SsoManualUserPropertyValueHistory by index. Returns null if no SsoManualUserPropertyValueHistory with the given index was found.")]
        [DispId(50010)]
        public SsoManualUserPropertyValueHistory Item(int index) {
            // Positions follow the enumeration order of the underlying Hashtable, keyed by
            // StampVersion, not insertion or version order, so index 0 is not necessarily the
            // oldest or newest entry. Negative or out-of-range indexes walk the whole collection
            // and return null.
            int i = -1;
            SsoManualUserPropertyValueHistory csm = null;

            SsoManualUserPropertyValueHistoriesEnumerator en = this.GetEnumerator();

            while (en.MoveNext()) {
                i++;
                csm = en.Current;
                if (i == index) {
                    return csm;
                }
            }
            return null;
        }

        /// <summary>
        ///     Returns an Enumerator for this collection
        /// </summary>
        private SsoManualUserPropertyValueHistoriesEnumerator GetEnumerator() {
            return new SsoManualUserPropertyValueHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        ///     Returns a SsoManualUserPropertyValueHistory by time stamp.Returns null if no SsoManualUserPropertyValueHistory with the correct timestamp was found.
        /// </summary>
        [Description("Returns a SsoManualUserPropertyValueHistory by time stamp.Returns null if no SsoManualUserPropertyValueHistory with the correct timestamp was found.")]
        [DispId(50011)]
        public SsoManualUserPropertyValueHistory ItemByTime(System.DateTime Index) {
            return this.TimeStamp(Index);
        }

        /// <summary>
        ///     Returns a SsoManualUserPropertyValueHistory by time stamp.Returns null if no SsoManualUserPropertyValueHistory with the correct timestamp was found.
        /// </summary>
        private SsoManualUserPropertyValueHistory TimeStamp(System.DateTime TimeStamp) {
            SsoManualUserPropertyValueHistory csm = null;
            SsoManualUserPropertyValueHistoriesEnumerator en = this.GetEnumerator();
            while (en.MoveNext()) {
                csm = en.Current;
                if (csm != null) {
                    // This is an exact DateTime match, ticks included. A timestamp that differs by
                    // any fraction of a second, or that is stored with less precision, finds
                    // nothing.
                    if (csm.StampTime.Equals(TimeStamp)) {
                        return csm;
                    }
                }
            }
            return null;
        }

        /// <summary>
        ///     Returns a SsoManualUserPropertyValueHistory by version. 
        ///     Returns null if no SsoManualUserPropertyValueHistory with the given
        ///     version was found.
        /// </summary>
        [Description("Returns a SsoManualUserPropertyValueHistory by version. Returns null if no SsoManualUserPropertyValueHistory with the given version was found.")]
        [DispId(50012)]
        public SsoManualUserPropertyValueHistory GetHistoryByVersion(int Version) {
            SsoManualUserPropertyValueHistory csm = null;
            
            SsoManualUserPropertyValueHistoriesEnumerator en = this.GetEnumerator();
 
            while (en.MoveNext()) {
                csm = en.Current;
                // Version is widened to compare against StampVersion. The first match in
                // enumeration order is returned, and keys are unique, so at most one entry can
                // match.
                if ((csm.StampVersion == Version)) {
                    return csm;
                }
            }
            return null;
        }
        #endregion Public API Functions

        /// <summary>
        /// Create a new member
        /// </summary>
        protected internal SsoManualUserPropertyValueHistory CreateMember(DataRow dr) {
            SsoManualUserPropertyValueHistory csm = new SsoManualUserPropertyValueHistory(m_Root, m_Parent);
            if (csm != null) {
                // Only the stamp columns of the row are read here. The parent passed in is the one
                // current at load time.
                csm.RefreshStamp(dr);
            }
            return csm;
        }

        /// <summary>
        ///     This class provides an enumerator object for collection
        ///     SsoManualUserPropertyValueHistories
        /// </summary>
        public class SsoManualUserPropertyValueHistoriesEnumerator {
            private IEnumerator baseEnumerator;

            /// <summary>
            ///     Generated constructor
            /// </summary>
            public SsoManualUserPropertyValueHistoriesEnumerator(IEnumerator baseEnum) {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            ///     Returns the current SsoManualUserPropertyValueHistory of the collection
            /// </summary>
            public SsoManualUserPropertyValueHistory Current {
                get {
                    object obj = this.baseEnumerator.Current;
                    // Every entry in the underlying dictionary holds a
                    // SsoManualUserPropertyValueHistory as its value, so this cast relies on
                    // AddMemberToCollection being the only way entries are added.
                    return ((SsoManualUserPropertyValueHistory)(((DictionaryEntry)(obj)).Value));
                }
            }

            public void Reset() {
                this.baseEnumerator.Reset();
            }
        }
    }
}
