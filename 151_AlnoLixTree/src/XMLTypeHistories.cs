/*
 * Loads the history records that belong to one owning object and keeps them in dictionaries keyed
 * by version number. Each collection's Init stores the Root and the owner, then, while the
 * collection is empty, queries Root.Data.SelectHistoryIDs with the owner's object type and
 * identification. For each returned row, Root.Factory builds a record, RefreshStamp reads the row
 * into it, and the record is stored under its StampVersion. Lookups by position, by exact
 * timestamp or by version walk the underlying hashtable through a small typed enumerator, so their
 * cost grows with the entry count. Each record class copies its columns from a DataRow in
 * RefreshMember, and each of its property getters triggers the HistoryBase load while Loaded is
 * false before returning the cached field.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerConnect;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This collection contains all members of record type XMLTypeHistory.
    /// </summary>
    public class XMLTypeHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Refers to this same object typed as IDictionary; DictionaryBase implements Add and
        /// Contains explicitly, so going through this reference is what lets the members below call
        /// them.
        /// </summary>
        IDictionary m_diction;
        /// <summary>
        /// Supplies the data access used by GetMembers and the factory used by CreateMember; set by
        /// Init and needed before any load.
        /// </summary>
        Root m_Root;
        /// <summary>
        /// Owning object whose ObjectType and Identification select which history rows are loaded;
        /// it is also passed to the factory for each new member.
        /// </summary>
        DataObjectBase m_Parent;

        #region "Constructor"

        internal XMLTypeHistories()
        {
            // Assigned once here; every later add and key check goes through this reference into
            // the storage kept by DictionaryBase.
            m_diction = this;
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Just like method Contains from System.Collections.DictionaryBase
        /// - or RecordsetBase.Contains.
        /// </summary>
        /// <param name="key"></param>
        public bool Contains(long key)
        {
            // Checks keys only, and the keys are the StampVersion values stored by
            // AddMemberToCollection, not the members themselves.
            return m_diction.Contains(key);
        }
        /// <summary>
        /// Just like RecordsetBase.Clear.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Initializes the collection with the root and the owner.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="Parent"></param>
        public void Init(Root root, DataObjectBase Parent)
        {
            // The root is always replaced, but a null Parent keeps the owner stored by an earlier
            // Init, so Init(root, null) still queries against that previous owner.
            this.m_Root = root;
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            // Loads only while the dictionary is empty; a second Init on a filled collection swaps
            // the stored root and owner without fetching again.
            InitializeCollection();
        }
        /// <summary>
        /// This method is invoked in every property that returns sets of members.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Count comes from DictionaryBase. With 0 entries the rows are fetched and true is
            // returned; otherwise nothing is touched and false is returned. A load that found no
            // rows leaves Count at 0, so the next call queries again.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try
            {
                // Rows are chosen by the owner's object type together with its identification
                // turned into upper-case text; each row yields at most one member.
                DataTable tblMember = m_Root.Data.SelectHistoryIDs(
                                        m_Parent.ObjectType(),
                                        m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in tblMember.Rows)
                {
                    XMLTypeHistory newMember = CreateMember(dr);
                    // CreateMember returns null when the factory produces nothing, and such a row
                    // is skipped instead of being stored.
                    if (newMember != null)
                    {
                        // The key is StampVersion, so a second row carrying an already stored
                        // version makes Add throw ArgumentException; members added before that row
                        // stay in the collection.
                        AddMemberToCollection(newMember);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from the query, the factory or an add reaches the caller; entries
                // already added are not removed.
                throw (ex);
            }
        }

        #endregion

        #region "Operations"
        internal void AddMemberToCollection(XMLTypeHistory Obj)
        {
            // IDictionary.Add throws ArgumentException on a duplicate key, so each StampVersion
            // can be stored only once.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns a member of XMLTypeHistories giving its index.
        /// </summary>
        public XMLTypeHistory this[int index]
        {
            // Positions follow the order in which the underlying hashtable yields entries, which
            // is not insertion or version order; with members under versions 3 and 5, index 0 may
            // return either one.
            get
            {
                // Starts at -1 so the first MoveNext makes it 0; for index 2 the third entry
                // visited is returned. A negative index, or one at or past Count, walks the whole
                // table and yields null.
                int Cont = -1;
                XMLTypeHistory Current = null;
                XMLTypeHistoriesEnumerator Enumerator = GetEnumerator();
                while (Enumerator.MoveNext())
                {
                    Cont = Cont + 1;
                    Current = Enumerator.Current;
                    if (Cont == index)
                    {
                        return Current;
                    }
                }
                return null;
            }
        }

        private XMLTypeHistoriesEnumerator GetEnumerator()
        {
            // Wraps the DictionaryBase enumerator, which yields DictionaryEntry items over the
            // inner hashtable, so callers receive typed members.
            return new XMLTypeHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Returns a member of XMLTypeHistories giving its Timestamp.
        /// </summary>
        public XMLTypeHistory this[DateTime Index]
        {
            get
            {
                // Delegates to a linear search; when nothing matches the result is null, not an
                // exception.
                return TimeStamp(Index);
            }
        }

        XMLTypeHistory TimeStamp(DateTime TimeStamp)
        {
            // Returns the first member, in hashtable order, whose StampTime equals the argument
            // exactly. DateTime.Equals compares ticks, so a stamp of 10:00:00.0000001 does not
            // match a request for 10:00:00.
            XMLTypeHistory oXMLTypeHist = null;
            XMLTypeHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oXMLTypeHist = Enumerator.Current;
                // Null values are passed over; members added through AddMemberToCollection come
                // from a non-null factory result.
                if (oXMLTypeHist != null)
                {
                    if (oXMLTypeHist.StampTime.Equals(TimeStamp))
                    {
                        return oXMLTypeHist;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the history version giving the statement version
        /// </summary>
        /// <param name="version">statement version</param>
        public XMLTypeHistory GetHistoryByVersion(int Version)
        {
            // Compares StampVersion with the int argument for each entry instead of using a key
            // lookup, so it costs one pass over the collection; no match gives null.
            XMLTypeHistory oXMLTypeHist = null;
            XMLTypeHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oXMLTypeHist = Enumerator.Current;
                if (oXMLTypeHist.StampVersion == Version)
                {
                    return oXMLTypeHist;
                }
            }
            return null;
        }

        #endregion

        #region "CreateMember"
        /// <summary>
        /// CreateMember of the XMLTypeHistories
        /// </summary>
        protected internal XMLTypeHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory receives the root and the owner and may return null; only a non-null
            // member is stamped from the row, and GetMembers reads its StampVersion after this
            // call.
            XMLTypeHistory retVar = m_Root.Factory.CreateXMLTypeHistory(m_Root, m_Parent);
            if (retVar != null)
            {
                retVar.RefreshStamp(dr);
            }
            return retVar;
        }
        #endregion

        #region "XMLTypeHistoriesEnumerator"
        /// <summary>
        /// Enumerator of the XMLTypeHistories
        /// </summary>
        public class XMLTypeHistoriesEnumerator
        {
            // Private members
            // Enumerator is based on the internal hashtable of the dictionary
            private IEnumerator baseEnumerator;
            // Constructors
            public XMLTypeHistoriesEnumerator(IEnumerator baseEnum)
            {
                // Keeps the given enumerator unchanged; MoveNext, Current and Reset all forward to
                // it, so adding to the collection during a walk makes the next MoveNext throw
                // InvalidOperationException.
                baseEnumerator = baseEnum;
            }
            // Methods
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            // Properties
            public XMLTypeHistory Current
            {
                get
                {
                    object retVal = baseEnumerator.Current;
                    // Each item of a DictionaryBase enumerator is a DictionaryEntry whose Value is
                    // the member and whose Key is its StampVersion. Reading this before the first
                    // MoveNext or after the last one makes the underlying enumerator throw.
                    return (XMLTypeHistory)((DictionaryEntry)retVal).Value;
                }
            }
            // Methods
            public void Reset()
            {
                // Moves back before the first entry, so the next MoveNext yields the first entry
                // again.
                baseEnumerator.Reset();
            }
        }
        #endregion
    }

    /// <summary>
    /// History of entries in the table VisualFrameworkTreeNodeActionsHistory.
    /// </summary>
    public class VisualFrameworkTreeNodeActionHistory : HistoryBase
    {
        #region "Fields"
        /// <summary>
        /// Cached copies of three Guid columns; they hold Guid.Empty until RefreshMember reads a
        /// row.
        /// </summary>
        Guid m_ID;
        Guid m_IDVisualFrameworkAction;
        Guid m_IDVisualFrameworkTreeNode;
        #endregion
        #region "Constructor"
        /// <summary>
        /// Only hands the owner to HistoryBase; no data is read here.
        /// </summary>
        internal VisualFrameworkTreeNodeActionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion
        #region "Methods"
        internal override void RefreshMember(DataRow dr)
        {
            // Reads the three columns by name; a column missing from the row's table makes the
            // DataRow indexer throw ArgumentException.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
            m_IDVisualFrameworkTreeNode = DWConvertion.ToGuid(dr["IDVisualFrameworkTreeNode"]);
        }
        #endregion
        #region "Properties"
        public Guid ID
        {
            get
            {
                // Asks HistoryBase to load through GetMembers while Loaded is false, then returns
                // the cached field; the other getters of this class follow the same pattern.
                if (!Loaded)
                { GetMembers(); }
                return m_ID;
            }
        }
        public Guid IDVisualFrameworkAction
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDVisualFrameworkAction;
            }
        }
        public Guid IDVisualFrameworkTreeNode
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDVisualFrameworkTreeNode;
            }
        }
        #endregion
    }

    /// <summary>
    /// History record of type VisualFrameworkStatusBarItem.
    /// </summary>
    public class VisualFrameworkStatusBarItemHistory : HistoryBase
    {
        #region "Fields"
        Guid m_ID;
        Guid m_IDVisualFramework;
        Guid m_IDStatuBarItemType;
        /// <summary>
        /// Begins at DoubleValue.DefaultValue until a row is read; RefreshMember then either sets
        /// Value or marks it null.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

        /// <summary>
        /// Ends up as Guid.Empty when the column is NULL, so an empty Guid and a missing link read
        /// the same here.
        /// </summary>
        Guid m_IDProjectSharedString;
        string m_Name;

        #endregion
        #region "Constructor"
        internal VisualFrameworkStatusBarItemHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion
        #region "Methods"
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
            m_IDStatuBarItemType = DWConvertion.ToGuid(dr["IDStatuBarItemType"]);
            if (dr["ChildOrder"] is DBNull)
            {
                m_ChildOrder.SetNull();
            }
            else
            {
                m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }

            // This Guid column is checked for DBNull, unlike ID, IDVisualFramework and
            // IDStatuBarItemType, which go straight to DWConvertion.ToGuid.
            if (dr["IDProjectSharedString"] is DBNull)
            {
                m_IDProjectSharedString = Guid.Empty;
            }
            else
            {
                m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
            }

            // Has no DBNull check; a NULL Name makes the string cast throw InvalidCastException
            // and stops RefreshMember at this point.
            m_Name = (string)dr["Name"];
        }
        #endregion
        #region "Properties"
        public Guid ID
        {
            get
            {
                // Same lazy pattern as the other history records: load through HistoryBase while
                // Loaded is false, then return the field.
                if (!Loaded)
                { GetMembers(); }
                return m_ID;
            }
        }
        public Guid IDVisualFramework
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDVisualFramework;
            }
        }
        public Guid IDStatuBarItemType
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDStatuBarItemType;
            }
        }
        public DoubleValue ChildOrder
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_ChildOrder;
            }
        }
        public Guid IDProjectSharedString
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                // Gives Guid.Empty when the column was NULL in the row last read.
                return m_IDProjectSharedString;
            }
        }
        public string Name
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_Name;
            }
        }
        #endregion
    }

    /// <summary>
    /// This collection contains all members of record type VisualFrameworkStatusBarItemHistory.
    /// </summary>
    public class VisualFrameworkStatusBarItemHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// This object again, cast to IDictionary so the explicitly implemented Add and Contains
        /// can be reached.
        /// </summary>
        IDictionary m_diction;
        /// <summary>
        /// Provides Data for the query and Factory for building members; must be set by Init before
        /// loading.
        /// </summary>
        Root m_Root;
        /// <summary>
        /// Owner whose type and identification pick the rows; passed on to the factory for each
        /// member.
        /// </summary>
        DataObjectBase m_Parent;

        #region "Constructor"

        internal VisualFrameworkStatusBarItemHistories()
        {
            m_diction = this;
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Just like method Contains from System.Collections.DictionaryBase
        /// - or RecordsetBase.Contains.
        /// </summary>
        /// <param name="key"></param>
        public bool Contains(long key)
        {
            // Looks at keys, which are StampVersion values.
            return m_diction.Contains(key);
        }
        /// <summary>
        /// Just like RecordsetBase.Clear.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Initializes the collection with the root and the owner.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="Parent"></param>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            // A null Parent leaves the owner from an earlier Init in place.
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            InitializeCollection();
        }
        /// <summary>
        /// This method is invoked in every property that returns sets of members.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Fetches only while empty; a collection that already holds members is not refreshed,
            // and a load that found no rows runs again next time.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try
            {
                // Same query as the other history collections: the owner's object type plus its
                // upper-cased identification.
                DataTable tblMember = m_Root.Data.SelectHistoryIDs(
                                        m_Parent.ObjectType(),
                                        m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in tblMember.Rows)
                {
                    VisualFrameworkStatusBarItemHistory newMember = CreateMember(dr);
                    // Rows for which the factory returns null are skipped.
                    if (newMember != null)
                    {
                        AddMemberToCollection(newMember);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures reach the caller; members added before the failing row stay.
                throw (ex);
            }
        }

        #endregion

        #region "Operations"
        internal void AddMemberToCollection(VisualFrameworkStatusBarItemHistory Obj)
        {
            // A repeated StampVersion makes Add throw ArgumentException, which ends the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns a member of VisualFrameworkStatusBarItemHistories giving its index.
        /// </summary>
        public VisualFrameworkStatusBarItemHistory this[int index]
        {
            get
            {
                // Counts entries in hashtable order starting from -1; a negative or too large
                // index gives null.
                int Cont = -1;
                VisualFrameworkStatusBarItemHistory Current = null;
                VisualFrameworkStatusBarItemHistoriesEnumerator Enumerator = GetEnumerator();
                while (Enumerator.MoveNext())
                {
                    Cont = Cont + 1;
                    Current = Enumerator.Current;
                    if (Cont == index)
                    {
                        return Current;
                    }
                }
                return null;
            }
        }

        private VisualFrameworkStatusBarItemHistoriesEnumerator GetEnumerator()
        {
            // Typed wrapper over the DictionaryBase enumerator of DictionaryEntry items.
            return new VisualFrameworkStatusBarItemHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Returns a member of VisualFrameworkStatusBarItemHistories giving its Timestamp.
        /// </summary>
        public VisualFrameworkStatusBarItemHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        VisualFrameworkStatusBarItemHistory TimeStamp(DateTime TimeStamp)
        {
            VisualFrameworkStatusBarItemHistory oVisualFrameworkStatusBarItemHist = null;
            VisualFrameworkStatusBarItemHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oVisualFrameworkStatusBarItemHist = Enumerator.Current;
                if (oVisualFrameworkStatusBarItemHist != null)
                {
                    // Needs an exact tick match with StampTime; the first match in hashtable order
                    // wins.
                    if (oVisualFrameworkStatusBarItemHist.StampTime.Equals(TimeStamp))
                    {
                        return oVisualFrameworkStatusBarItemHist;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the history version giving the statement version
        /// </summary>
        /// <param name="version">statement version</param>
        public VisualFrameworkStatusBarItemHistory GetHistoryByVersion(int Version)
        {
            // One linear pass comparing StampVersion with the argument; null when nothing matches.
            VisualFrameworkStatusBarItemHistory oVisualFrameworkStatusBarItemHist = null;
            VisualFrameworkStatusBarItemHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oVisualFrameworkStatusBarItemHist = Enumerator.Current;
                if (oVisualFrameworkStatusBarItemHist.StampVersion == Version)
                {
                    return oVisualFrameworkStatusBarItemHist;
                }
            }
            return null;
        }

        #endregion

        #region "CreateMember"
        /// <summary>
        /// CreateMember of the VisualFrameworkStatusBarItemHistories
        /// </summary>
        protected internal VisualFrameworkStatusBarItemHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory may return null; only a non-null member is stamped from the row.
            VisualFrameworkStatusBarItemHistory retVar = m_Root.Factory.CreateVisualFrameworkStatusBarItemHistory(m_Root, m_Parent);
            if (retVar != null)
            {
                retVar.RefreshStamp(dr);
            }
            return retVar;
        }
        #endregion

        #region "VisualFrameworkStatusBarItemHistoriesEnumerator"
        /// <summary>
        /// Enumerator of the VisualFrameworkStatusBarItemHistories
        /// </summary>
        public class VisualFrameworkStatusBarItemHistoriesEnumerator
        {
            // Private members
            // Enumerator is based on the internal hashtable of the dictionary
            private IEnumerator baseEnumerator;
            // Constructors
            public VisualFrameworkStatusBarItemHistoriesEnumerator(IEnumerator baseEnum)
            {
                // Forwards all calls to this enumerator, so the collection must not change during
                // a walk.
                baseEnumerator = baseEnum;
            }
            // Methods
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            // Properties
            public VisualFrameworkStatusBarItemHistory Current
            {
                get
                {
                    object retVal = baseEnumerator.Current;
                    // Takes the Value of the DictionaryEntry; the Key is the StampVersion.
                    return (VisualFrameworkStatusBarItemHistory)((DictionaryEntry)retVal).Value;
                }
            }
            // Methods
            public void Reset()
            {
                // The next MoveNext starts from the first entry again.
                baseEnumerator.Reset();
            }
        }
        #endregion
    }

    /// <summary>
    /// History record of type VisualFrameworkRole.
    /// </summary>
    public class VisualFrameworkRoleHistory : HistoryBase
    {
        #region "Fields"
        /// <summary>
        /// Guid and string caches filled by RefreshMember; Guid fields stay Guid.Empty until then.
        /// </summary>
        Guid m_ID;
        Guid m_IDProjectOrModel;
        string m_Name;
        string m_Description; // may be null
        /// <summary>
        /// Starts at DoubleValue.DefaultValue until RefreshMember either sets it or marks it null.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        #endregion
        #region "Constructor"
        /// <summary>
        /// Passes the owner to HistoryBase and reads nothing.
        /// </summary>
        internal VisualFrameworkRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion
        #region "Methods"
        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDProjectOrModel and Name are read without DBNull checks, so a NULL Name makes
            // the cast throw InvalidCastException; Description and ChildOrder are checked below.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            m_Name = (string)dr["Name"];
            if (dr["Description"] is DBNull)
            {
                m_Description = null;
            }
            else
            {
                m_Description = (string)dr["Description"];
            }
            // A NULL ChildOrder is marked with SetNull; a stored value such as 2 becomes 2.0.
            if (dr["ChildOrder"] is DBNull)
            {
                m_ChildOrder.SetNull();
            }
            else
            {
                m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
        }
        #endregion
        #region "Properties"
        public Guid ID
        {
            get
            {
                // Loads through HistoryBase while Loaded is false, then returns the cached value;
                // the other getters here do the same.
                if (!Loaded)
                { GetMembers(); }
                return m_ID;
            }
        }
        public Guid IDProjectOrModel
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDProjectOrModel;
            }
        }
        public string Name
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                // Returns null when the column was NULL.
                return m_Description;
            }
        }
        public DoubleValue ChildOrder
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_ChildOrder;
            }
        }
        #endregion
    }

    /// <summary>
    /// This collection contains all members of record type VisualFrameworkRoleHistory.
    /// </summary>
    public class VisualFrameworkRoleHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Same object as IDictionary, used for the explicitly implemented Add and Contains.
        /// </summary>
        IDictionary m_diction;
        /// <summary>
        /// Holds Data and Factory; set by Init.
        /// </summary>
        Root m_Root;
        /// <summary>
        /// Selects the rows and is passed to the factory.
        /// </summary>
        DataObjectBase m_Parent;

        #region "Constructor"

        internal VisualFrameworkRoleHistories()
        {
            m_diction = this;
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Just like method Contains from System.Collections.DictionaryBase
        /// - or RecordsetBase.Contains.
        /// </summary>
        /// <param name="key"></param>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        /// <summary>
        /// Just like RecordsetBase.Clear.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Initializes the collection with the root and the owner.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="Parent"></param>
        public void Init(Root root, DataObjectBase Parent)
        {
            // The root is always replaced; a null Parent keeps the earlier owner.
            this.m_Root = root;
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            InitializeCollection();
        }
        /// <summary>
        /// This method is invoked in every property that returns sets of members.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Loads only while Count is 0 and reports whether a load was attempted.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try
            {
                // Selects the owner's history rows by object type and upper-cased identification.
                DataTable tblMember = m_Root.Data.SelectHistoryIDs(
                                        m_Parent.ObjectType(),
                                        m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in tblMember.Rows)
                {
                    VisualFrameworkRoleHistory newMember = CreateMember(dr);
                    if (newMember != null)
                    {
                        // Stored under StampVersion; a duplicate version throws and stops the
                        // loop.
                        AddMemberToCollection(newMember);
                    }
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        #endregion

        #region "Operations"
        internal void AddMemberToCollection(VisualFrameworkRoleHistory Obj)
        {
            // IDictionary.Add refuses a key that is already present.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns a member of VisualFrameworkRoleHistories giving its index.
        /// </summary>
        public VisualFrameworkRoleHistory this[int index]
        {
            get
            {
                // Index 0 is the first entry the hashtable yields; an index out of range yields
                // null.
                int Cont = -1;
                VisualFrameworkRoleHistory Current = null;
                VisualFrameworkRoleHistoriesEnumerator Enumerator = GetEnumerator();
                while (Enumerator.MoveNext())
                {
                    Cont = Cont + 1;
                    Current = Enumerator.Current;
                    if (Cont == index)
                    {
                        return Current;
                    }
                }
                return null;
            }
        }

        private VisualFrameworkRoleHistoriesEnumerator GetEnumerator()
        {
            // Turns DictionaryEntry items into typed members.
            return new VisualFrameworkRoleHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Returns a member of VisualFrameworkRoleHistories giving its Timestamp.
        /// </summary>
        public VisualFrameworkRoleHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        VisualFrameworkRoleHistory TimeStamp(DateTime TimeStamp)
        {
            VisualFrameworkRoleHistory oVisualFrameworkRoleHist = null;
            VisualFrameworkRoleHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oVisualFrameworkRoleHist = Enumerator.Current;
                if (oVisualFrameworkRoleHist != null)
                {
                    // Exact DateTime match by ticks; returns the first match in hashtable order.
                    if (oVisualFrameworkRoleHist.StampTime.Equals(TimeStamp))
                    {
                        return oVisualFrameworkRoleHist;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the history version giving the statement version
        /// </summary>
        /// <param name="version">statement version</param>
        public VisualFrameworkRoleHistory GetHistoryByVersion(int Version)
        {
            // Scans all entries by StampVersion rather than looking up the key.
            VisualFrameworkRoleHistory oVisualFrameworkRoleHist = null;
            VisualFrameworkRoleHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oVisualFrameworkRoleHist = Enumerator.Current;
                if (oVisualFrameworkRoleHist.StampVersion == Version)
                {
                    return oVisualFrameworkRoleHist;
                }
            }
            return null;
        }

        #endregion

        #region "CreateMember"
        /// <summary>
        /// CreateMember of the VisualFrameworkRoleHistories
        /// </summary>
        protected internal VisualFrameworkRoleHistory CreateMember(System.Data.DataRow dr)
        {
            // The factory result may be null; only a non-null member is stamped from the row.
            VisualFrameworkRoleHistory retVar = m_Root.Factory.CreateVisualFrameworkRoleHistory(m_Root, m_Parent);
            if (retVar != null)
            {
                retVar.RefreshStamp(dr);
            }
            return retVar;
        }
        #endregion

        #region "VisualFrameworkRoleHistoriesEnumerator"
        /// <summary>
        /// Enumerator of the VisualFrameworkRoleHistories
        /// </summary>
        public class VisualFrameworkRoleHistoriesEnumerator
        {
            // Private members
            // Enumerator is based on the internal hashtable of the dictionary
            private IEnumerator baseEnumerator;
            // Constructors
            public VisualFrameworkRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                // MoveNext, Current and Reset all pass through to this enumerator.
                baseEnumerator = baseEnum;
            }
            // Methods
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            // Properties
            public VisualFrameworkRoleHistory Current
            {
                get
                {
                    object retVal = baseEnumerator.Current;
                    // The Value of each DictionaryEntry is the member.
                    return (VisualFrameworkRoleHistory)((DictionaryEntry)retVal).Value;
                }
            }
            // Methods
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
    }

    /// <summary>
    /// History of entries in the table VisualFrameworkRegisterredRolePermissionHistory.
    /// </summary>
    public class VisualFrameworkRegisterredRolePermissionHistory : HistoryBase
    {
        #region "Fields"
        /// <summary>
        /// Cached Guid columns, Guid.Empty until RefreshMember reads a row.
        /// </summary>
        Guid m_ID;
        Guid m_IDRolePerm;
        Guid m_IDRegisterredApplication;
        #endregion
        #region "Constructor"
        /// <summary>
        /// Only hands the owner to HistoryBase.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion
        #region "Methods"
        internal override void RefreshMember(DataRow dr)
        {
            // All three columns go through DWConvertion.ToGuid with no DBNull check in this
            // method; a missing column name makes the DataRow indexer throw ArgumentException.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
        }
        #endregion
        #region "Properties"
        public Guid ID
        {
            get
            {
                // Triggers the HistoryBase load while Loaded is false, then returns the field; the
                // other two getters follow the same pattern.
                if (!Loaded)
                { GetMembers(); }
                return m_ID;
            }
        }
        public Guid IDRolePerm
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDRolePerm;
            }
        }
        public Guid IDRegisterredApplication
        {
            get
            {
                if (!Loaded)
                { GetMembers(); }
                return m_IDRegisterredApplication;
            }
        }
        #endregion
    }

    /// <summary>
    /// This collection contains all members of record type SsoSettingHistory.
    /// </summary>
    public class SsoSettingHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// This object cast to IDictionary, giving access to its explicitly implemented members.
        /// </summary>
        IDictionary m_diction;
        /// <summary>
        /// Provides Data and Factory; set by Init.
        /// </summary>
        Root m_Root;
        /// <summary>
        /// Owner used for the query and for each factory call.
        /// </summary>
        DataObjectBase m_Parent;

        #region "Constructor"

        internal SsoSettingHistories()
        {
            m_diction = this;
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Just like method Contains from System.Collections.DictionaryBase
        /// - or RecordsetBase.Contains.
        /// </summary>
        /// <param name="key"></param>
        public bool Contains(long key)
        {
            // Key check against stored StampVersion values.
            return m_diction.Contains(key);
        }
        /// <summary>
        /// Just like RecordsetBase.Clear.
        /// </summary>
        public void Clear()
        {
        }
        /// <summary>
        /// Initializes the collection with the root and the owner.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="Parent"></param>
        public void Init(Root root, DataObjectBase Parent)
        {
            // The root is always replaced; a null Parent keeps whatever owner an earlier Init
            // stored.
            this.m_Root = root;
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            InitializeCollection();
        }
        /// <summary>
        /// This method is invoked in every property that returns sets of members.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Fetches only when empty, returning true; otherwise returns false and keeps the
            // current members.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }
        private void GetMembers()
        {
            try
            {
                // Owner's object type plus upper-cased identification select the rows.
                System.Data.DataTable tblMember = m_Root.Data.SelectHistoryIDs(
                                        m_Parent.ObjectType(),
                                        m_Parent.Identification().ToString().ToUpper());
                foreach (System.Data.DataRow dr in tblMember.Rows)
                {
                    // A null from CreateMember leaves that row out.
                    SsoSettingHistory newMember = CreateMember(dr);
                    if (newMember != null)
                    {
                        AddMemberToCollection(newMember);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors pass to the caller; members added before the failing row remain.
                throw (ex);
            }
        }

        #endregion

        #region "Operations"
        internal void AddMemberToCollection(SsoSettingHistory Obj)
        {
            // The key is StampVersion, which must be unique or Add throws ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        /// <summary>
        /// Returns a member of SsoSettingHistories giving its index.
        /// </summary>
        public SsoSettingHistory this[int index]
        {
            get
            {
                // Counts from -1 in hashtable order, so index 1 returns the second entry visited;
                // out of range gives null.
                int Cont = -1;
                SsoSettingHistory Current = null;
                SsoSettingHistoriesEnumerator Enumerator = GetEnumerator();
                while (Enumerator.MoveNext())
                {
                    Cont = Cont + 1;
                    Current = Enumerator.Current;
                    if (Cont == index)
                    {
                        return Current;
                    }
                }
                return null;
            }
        }

        private SsoSettingHistoriesEnumerator GetEnumerator()
        {
            // Wraps the base enumerator of DictionaryEntry items.
            return new SsoSettingHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Returns a member of SsoSettingHistories giving its Timestamp.
        /// </summary>
        public SsoSettingHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        SsoSettingHistory TimeStamp(DateTime TimeStamp)
        {
            SsoSettingHistory oSsoSettingHist = null;
            SsoSettingHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oSsoSettingHist = Enumerator.Current;
                if (oSsoSettingHist != null)
                {
                    // StampTime must equal the argument to the tick.
                    if (oSsoSettingHist.StampTime.Equals(TimeStamp))
                    {
                        return oSsoSettingHist;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the history version giving the statement version
        /// </summary>
        /// <param name="version">statement version</param>
        public SsoSettingHistory GetHistoryByVersion(int Version)
        {
            // Linear search by StampVersion; null when absent.
            SsoSettingHistory oSsoSettingHist = null;
            SsoSettingHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                oSsoSettingHist = Enumerator.Current;
                if (oSsoSettingHist.StampVersion == Version)
                {
                    return oSsoSettingHist;
                }
            }
            return null;
        }

        #endregion

        #region "CreateMember"
        /// <summary>
        /// CreateMember of the SsoSettingHistories
        /// </summary>
        protected internal SsoSettingHistory CreateMember(System.Data.DataRow dr)
        {
            // Builds the member through the factory with the root and owner, then stamps it from
            // the row only when it is non-null.
            SsoSettingHistory retVar = m_Root.Factory.CreateSsoSettingHistory(m_Root, m_Parent);
            if (retVar != null)
            {
                retVar.RefreshStamp(dr);
            }
            return retVar;
        }
        #endregion

        #region "SsoSettingHistoriesEnumerator"
        /// <summary>
        /// Enumerator of the SsoSettingHistories
        /// </summary>
        public class SsoSettingHistoriesEnumerator
        {
            // Private members
            // Enumerator is based on the internal hashtable of the dictionary
            private IEnumerator baseEnumerator;
            // Constructors
            public SsoSettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                // Forwards to the hashtable enumerator, which fails if the collection changes
                // during iteration.
                baseEnumerator = baseEnum;
            }
            // Methods
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            // Properties
            public SsoSettingHistory Current
            {
                get
                {
                    object retVal = baseEnumerator.Current;
                    // Casts each item to DictionaryEntry and returns its Value.
                    return (SsoSettingHistory)((DictionaryEntry)retVal).Value;
                }
            }
            // Methods
            public void Reset()
            {
                // Moves back before the first entry.
                baseEnumerator.Reset();
            }
        }
        #endregion
    }
}
