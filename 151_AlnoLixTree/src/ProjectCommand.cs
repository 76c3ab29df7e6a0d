/*
 * Maps one command row of a data table to an object in the tree: RefreshMember reads the row's
 * columns into fields, and UpdateMember writes them back into an array laid out by the table's
 * columns. CommandStatement is left out of the normal row read. LoadLazy fills it on demand, a
 * pair of flags records whether it is loaded and whether it was edited, and
 * FreeUnchangedLazyProperties drops it again if it was not edited. The public setters share one
 * pattern: an optional OnAccess call, a CanChange(true) gate, the assignment, then SetChanged. The
 * reference properties turn stored Guid keys into Project and ProjectDataSource objects through
 * the root's cache, or else through a freshly initialised collection. For both provider columns,
 * Guid.Empty in memory corresponds to DBNull in the row.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectCommand : DataObjectBase
    {
        internal const string CLASSNAME = "ProjectCommand";
        internal const string OBJECT_TYPE = "ProjectCommand";
        internal const bool OBJECTGROUP_SSO = false;
        //Member names
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_COMMANDSTATEMENT = "CommandStatement";
        internal const string MEMBER_HASRESULT = "HasResult";
        internal const string MEMBER_IDSOURCEDATABASEPROVIDER = "IDSourceDatabaseProvider";
        internal const string MEMBER_IDTARGETDATABASEPROVIDER = "IDTargetDatabaseProvider";

        private System.Guid m_ID;
        private System.Guid m_IDProject;
        private string m_Description;
        private string m_CommandStatement;
        /// <summary>
        /// True once CommandStatement holds a loaded or assigned value; while false, the field's
        /// null means "not fetched yet" rather than a stored null.
        /// </summary>
        private bool m_Lazy_CommandStatement = false;
        /// <summary>
        /// Set only by the CommandStatement setter and cleared after a load or a finished update;
        /// it keeps FreeUnchangedLazyProperties from discarding an edit that has not been written.
        /// </summary>
        private bool m_Changed_CommandStatement = false;
        private bool m_HasResult = false;
        private System.Guid m_IDSourceDatabaseProvider;
        private System.Guid m_IDTargetDatabaseProvider;

        /// <summary>
        /// These static getters expose the column names so callers can refer to members without
        /// repeating the string literals.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDProject
        {
            get { return MEMBER_IDPROJECT; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_CommandStatement
        {
            get { return MEMBER_COMMANDSTATEMENT; }
        }

        public static string Property_HasResult
        {
            get { return MEMBER_HASRESULT; }
        }

        public static string Property_IDSourceDatabaseProvider
        {
            get { return MEMBER_IDSOURCEDATABASEPROVIDER; }
        }

        public static string Property_IDTargetDatabaseProvider
        {
            get { return MEMBER_IDTARGETDATABASEPROVIDER; }
        }

        /// <summary>
        /// Builds a new collection on every call, listing all eight column names in declaration
        /// order. CommandStatement is included even though RefreshMember does not read it.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection clt =
                new System.Collections.Specialized.StringCollection();
            clt.Add(MEMBER_ID);
            clt.Add(MEMBER_IDPROJECT);
            clt.Add(MEMBER_NAME);
            clt.Add(MEMBER_DESCRIPTION);
            clt.Add(MEMBER_COMMANDSTATEMENT);
            clt.Add(MEMBER_HASRESULT);
            clt.Add(MEMBER_IDSOURCEDATABASEPROVIDER);
            clt.Add(MEMBER_IDTARGETDATABASEPROVIDER);
            return clt;
        }

        /// <summary>
        /// Starts as string.Empty rather than null, and Clear restores it to string.Empty, so Name
        /// and IdentificationName return null only if a caller assigns null.
        /// </summary>
        private string m_Name = string.Empty;

        protected internal ProjectCommand(DataCollectionBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
        {
        }

        public override Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// Writes m_ID directly without CanChange or SetChanged, unlike the public setters.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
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

        public override string IdentificationName()
        {
            OnAccess();
            return this.m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }


        #region static methods

        /// <summary>
        /// Gets the class name
        /// </summary>
        /// <returns>class name</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion


        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets every data field except m_ID after base.Clear(). Both lazy flags go back to
        /// false, so the next CommandStatement read loads the statement again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDProject = Guid.Empty;
            this.m_Name = string.Empty;
            this.m_Description = null;
            this.m_CommandStatement = null;
            this.m_Lazy_CommandStatement = false;
            this.m_Changed_CommandStatement = false;
            this.m_HasResult = false;
            this.m_IDSourceDatabaseProvider = Guid.Empty;
            this.m_IDTargetDatabaseProvider = Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Fills every column except CommandStatement; that one arrives later through LoadLazy,
        /// which keeps the statement text out of ordinary row reads.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
            // Uses a direct cast with no DBNull check, so a null Name column throws
            // InvalidCastException here; Description and the provider columns, by contrast, are
            // checked.
            this.m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                this.m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                this.m_Description = null;
            }
            this.m_HasResult = DWConvertion.ToBoolean(dr[MEMBER_HASRESULT]);
            // A DBNull provider column becomes Guid.Empty, and UpdateMember turns Guid.Empty back
            // into DBNull, so an absent reference survives a read and write cycle unchanged.
            if (!(dr[MEMBER_IDSOURCEDATABASEPROVIDER] is System.DBNull))
            {
                this.m_IDSourceDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDSOURCEDATABASEPROVIDER].ToString());
            }
            else
            {
                this.m_IDSourceDatabaseProvider = Guid.Empty;
            }
            if (!(dr[MEMBER_IDTARGETDATABASEPROVIDER] is System.DBNull))
            {
                this.m_IDTargetDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDTARGETDATABASEPROVIDER].ToString());
            }
            else
            {
                this.m_IDTargetDatabaseProvider = Guid.Empty;
            }
        }

        /// <summary>
        /// The array is indexed through dt.Columns.IndexOf for each column name, so the values land
        /// in the right slots whatever the column order in the table.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded first. Otherwise an unloaded CommandStatement would still
            // be null here, and null would be written over the stored statement.
            if (!LazyLoaded())
                this.LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_COMMANDSTATEMENT)] = this.m_CommandStatement;
            arr[dt.Columns.IndexOf(MEMBER_HASRESULT)] = this.m_HasResult;
            // Guid.Empty is written as DBNull instead of a zero Guid, matching the DBNull-to-empty
            // mapping in RefreshMember.
            if (this.m_IDSourceDatabaseProvider == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDSOURCEDATABASEPROVIDER)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDSOURCEDATABASEPROVIDER)] = this.m_IDSourceDatabaseProvider;
            }
            if (this.m_IDTargetDatabaseProvider == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDTARGETDATABASEPROVIDER)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDTARGETDATABASEPROVIDER)] = this.m_IDTargetDatabaseProvider;
            }
        }

        /// <summary>
        /// Clearing the changed flag after a write lets FreeUnchangedLazyProperties release the
        /// statement again, since the stored copy now matches memory.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            this.m_Changed_CommandStatement = false;
        }

        /// <summary>
        /// Does nothing for an object whose IsValid is false.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
                // The condition reduces to "not yet loaded, or refresh requested". For example,
                // with m_Lazy_CommandStatement true and refresh false, the current value is kept;
                // with refresh true, it is re-read from dr.
                if (!this.m_Lazy_CommandStatement || (this.m_Lazy_CommandStatement && refresh != false))
                {
                    if (!(dr[MEMBER_COMMANDSTATEMENT] is System.DBNull))
                    {
                        this.m_CommandStatement = (string)dr[MEMBER_COMMANDSTATEMENT];
                    }
                    else
                    {
                        this.m_CommandStatement = null;
                    }
                    this.m_Lazy_CommandStatement = true;
                    this.m_Changed_CommandStatement = false;
                }
            }
        }

        /// <summary>
        /// Frees the statement only when it is loaded and unedited; an edited statement stays in
        /// memory until UpdateMemberFinished clears its changed flag. The recursive argument is not
        /// consulted.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (this.m_Lazy_CommandStatement && !this.m_Changed_CommandStatement)
            {
                this.m_Lazy_CommandStatement = false;
                this.m_CommandStatement = null;
            }
        }

        /// <summary>
        /// Calls Update only for a valid object that is checked out or new, and returns false only
        /// when that Update returns false. An invalid object, or one that is neither checked out
        /// nor new, returns true without any write. The recursive argument is not consulted.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (this.Update(throwException) == false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the field without calling OnAccess, unlike most getters here.
        /// </summary>
        public System.Guid ID
        {
            get { return this.m_ID; }
        }

        public ProjectCommands Parent
        {
            get
            {
                OnAccess();
                return (ProjectCommands)(object)m_Parent;
            }
        }

        /// <summary>
        /// Asks the factory for a new history collection on every access; nothing is cached in this
        /// object, so repeated reads build repeated collections.
        /// </summary>
        public ProjectCommandHistories History
        {
            get
            {
                ProjectCommandHistories ColRead = Root().Factory.CreateProjectCommandHistories(Root(), this);
                return ColRead;
            }
        }

        public System.Guid IDProject
        {
            get
            {
                OnAccess();
                return m_IDProject;
            }
            set
            {
                // OnAccess runs before the assignment only when the root's
                // AllowSetterToRefreshMember is set. The same gate appears in every public setter
                // below.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                // If CanChange(true) is false, the assignment and SetChanged are both skipped, so
                // the value is silently left as it was.
                if (CanChange(true))
                {
                    m_IDProject = value;
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Returns null for an empty key. Unlike the provider getters, it reads m_IDProject without
        /// calling OnAccess first.
        /// </summary>
        public Project Project
        {
            get
            {
                if (m_IDProject != Guid.Empty)
                {
                    // A cache hit that is not a Project, including a null result, falls through to
                    // a lookup through a new Projects collection.
                    ITreeBase Obj = Root().Cache.GetObject(m_IDProject);
                    if (Obj is Project)
                    {
                        return (Project)Obj;
                    }
                    else
                    {
                        Projects objProject = Root().Factory.CreateProjects(null, IsReadOnly);
                        // The filter compares on the upper-cased Guid text. For example, a key
                        // 0f8fad5b-d9cb-469f-a165-70867728950e is sent as
                        // ID='0F8FAD5B-D9CB-469F-A165-70867728950E' after WC_PREFIX; the
                        // collection is then indexed by the same Guid.
                        objProject.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
                        return objProject[m_IDProject];
                    }
                }

                return null;
            }
        }


        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        public string CommandStatement
        {
            get
            {
                OnAccess();
                // Loading is attempted only while the flag is false, and LoadLazyProperties(true)
                // is called only when LazyLoaded() also reports false.
                if (!m_Lazy_CommandStatement)
                {
                    if (!LazyLoaded())
                        this.LoadLazyProperties(true);
                }
                return m_CommandStatement;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // Marking the field both loaded and changed means a later LoadLazy without
                    // refresh will not overwrite the new text, and FreeUnchangedLazyProperties
                    // will not drop it.
                    m_CommandStatement = value;
                    this.m_Lazy_CommandStatement = true;
                    this.m_Changed_CommandStatement = true;
                    SetChanged();
                }
            }
        }

        public bool HasResult
        {
            get
            {
                OnAccess();
                return m_HasResult;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_HasResult = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Both accessors bypass OnAccess, CanChange and SetChanged; the internal setter changes
        /// the key without marking the object changed.
        /// </summary>
        public System.Guid SourceDatabaseProviderID
        {
            get { return this.m_IDSourceDatabaseProvider; }
            internal set { this.m_IDSourceDatabaseProvider = value; }
        }

        /// <summary>
        /// Resolves the key the same way as Project: first a cache lookup, then a freshly
        /// initialised ProjectDataSources collection filtered on the upper-cased Guid. An empty key
        /// yields null.
        /// </summary>
        public ProjectDataSource SourceDatabaseProvider
        {
            get
            {
                OnAccess();
                if (m_IDSourceDatabaseProvider != Guid.Empty)
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDSourceDatabaseProvider);
                    if (Obj is ProjectDataSource)
                    {
                        return (ProjectDataSource)Obj;
                    }
                    else
                    {
                        ProjectDataSources objConnection = Root().Factory.CreateProjectDataSources(null, IsReadOnly);
                        objConnection.Init(WC_PREFIX + "ID='" + m_IDSourceDatabaseProvider.ToString().ToUpper() + "'");
                        return objConnection[m_IDSourceDatabaseProvider];
                    }
                }

                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // A null value clears the key to Guid.Empty, which UpdateMember later writes
                    // as DBNull.
                    if (value != null)
                    {
                        // Only an object from the same Root is referenced; one from another tree
                        // also clears the key to Guid.Empty. SetChanged runs in every branch.
                        if (Root() == value.Root())
                            m_IDSourceDatabaseProvider = value.Identification();
                        else
                            m_IDSourceDatabaseProvider = Guid.Empty;
                    }
                    else
                        m_IDSourceDatabaseProvider = Guid.Empty;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Mirrors SourceDatabaseProviderID: no OnAccess, no CanChange, and no SetChanged on the
        /// internal setter.
        /// </summary>
        public System.Guid TargetDatabaseProviderID
        {
            get { return this.m_IDTargetDatabaseProvider; }
            internal set { this.m_IDTargetDatabaseProvider = value; }
        }

        /// <summary>
        /// Works the same way as SourceDatabaseProvider, using the target key: a cache lookup
        /// first, then a filtered ProjectDataSources collection, with null for an empty key.
        /// </summary>
        public ProjectDataSource TargetDatabaseProvider
        {
            get
            {
                OnAccess();
                if (m_IDTargetDatabaseProvider != Guid.Empty)
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDTargetDatabaseProvider);
                    if (Obj is ProjectDataSource)
                    {
                        return (ProjectDataSource)Obj;
                    }
                    else
                    {
                        ProjectDataSources objConnection = Root().Factory.CreateProjectDataSources(null, IsReadOnly);
                        objConnection.Init(WC_PREFIX + "ID='" + m_IDTargetDatabaseProvider.ToString().ToUpper() + "'");
                        return objConnection[m_IDTargetDatabaseProvider];
                    }
                }

                return null;
            }
            // A null value, or a value from another Root, stores Guid.Empty. In either case
            // SetChanged still runs whenever CanChange(true) allows the change.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDTargetDatabaseProvider = value.Identification();
                        else
                            m_IDTargetDatabaseProvider = Guid.Empty;
                    }
                    else
                        m_IDTargetDatabaseProvider = Guid.Empty;
                    SetChanged();
                }
            }
        }


    }
}
