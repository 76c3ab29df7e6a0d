/*
 * Maps one tree-node row of a visual framework to an object. RefreshMember copies the columns into
 * fields, and UpdateMember writes them back into a row array; Guid.Empty and a null ChildOrder
 * travel to and from the database as DBNull. Query is loaded lazily: m_Lazy_Query records that it
 * is present and m_Changed_Query that it was edited, so LoadLazy and FreeUnchangedLazyProperties
 * can skip or drop it without losing edits. Reference properties turn stored Guids into objects,
 * trying the Root cache first and then a one-row collection query. Child nodes and actions are
 * fetched on first access and then refreshed, unloaded and saved recursively.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
	/// <summary>The base class of the class tree.</summary>
	public class VisualFrameworkTreeNode : DataObjectBase
	{
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same string; ObjectType and ObjectName return
        /// OBJECT_TYPE.
        /// </summary>
        internal const string CLASSNAME						= "VisualFrameworkTreeNode";
        internal const string OBJECT_TYPE					= "VisualFrameworkTreeNode";
        /// <summary>
        /// Returned by IsSsoMember, so this type always reports itself as not an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;


        /// <summary>
        /// These are the database column names: they index DataRows in RefreshMember and LoadLazy,
        /// locate array slots in UpdateMember, and build the ID filters for lookups.
        /// </summary>
        internal const string MEMBER_ID						= "ID";
        internal const string MEMBER_IDVISUALFRAMEWORK      = "IDVisualFramework";
        internal const string MEMBER_CHILDORDER             = "ChildOrder";
        internal const string MEMBER_IDPARENTTREENODE       = "IDParentTreeNode";
        internal const string MEMBER_IDPROJECTSHAREDSTRING  = "IDProjectSharedString";
        internal const string MEMBER_IDVISUALFRAMEWORKMENU  = "IDVisualFrameworkMenu";
        internal const string MEMBER_QUERY                  = "Query";
        internal const string MEMBER_IDSHAREDMEDIAICONEXPANDED = "IDSharedMediaIconExpanded";
        internal const string MEMBER_IDSHAREDMEDIAICONCOLLAPSED = "IDSharedMediaIconCollapsed";
        internal const string MEMBER_IDENTIFIER              = "Identifier";


        /// <summary>
        /// Reference Guids use Guid.Empty to mean "no reference" and map to DBNull in the database.
        /// </summary>
        Guid m_ID = Guid.Empty;
        Guid m_IDVisualFramework = Guid.Empty;
        Guid m_IDParentTreeNode = Guid.Empty;
        Guid m_IDProjectSharedString = Guid.Empty;
        Guid m_IDVisualFrameworkMenu = Guid.Empty;
        /// <summary>
        /// Query is not read in RefreshMember; it is filled only by LoadLazy or the setter.
        /// </summary>
        string m_Query;
        /// <summary>
        /// True once m_Query holds the stored or assigned text; while false, the Query getter
        /// triggers a lazy load.
        /// </summary>
        bool m_Lazy_Query;
        /// <summary>
        /// Set by the Query setter and cleared after a load or a successful update; while true,
        /// FreeUnchangedLazyProperties keeps the text.
        /// </summary>
        bool m_Changed_Query;
        Guid m_IDSharedMediaIconExpanded = Guid.Empty;
        Guid m_IDSharedMediaIconCollapsed = Guid.Empty;
        int m_Identifier;
        /// <summary>
        /// Both child collections stay null until their getters run, and Clear resets them to null.
        /// </summary>
        VisualFrameworkTreeNodes m_VisualFrameworkTreeNodes;
        VisualFrameworkTreeNodeActions m_VisualFrameworkTreeNodeActions;

        /// <summary>
        /// The static Property_ accessors expose the column names for callers that cannot see the
        /// internal constants.
        /// </summary>
        public static string Property_ID			        { get { return MEMBER_ID; } }
        public static string Property_IDVisualFramework     { get { return MEMBER_IDVISUALFRAMEWORK; } }
        public static string Property_ChildOrder            { get { return MEMBER_CHILDORDER; } }
        public static string Property_IDParentTreeNode      { get { return MEMBER_IDPARENTTREENODE; } }
        public static string Property_IDProjectSharedString { get { return MEMBER_IDPROJECTSHAREDSTRING; } }
        public static string Property_IDVisualFrameworkMenu { get { return MEMBER_IDVISUALFRAMEWORKMENU; } }

        public static string Property_Query                 { get { return MEMBER_QUERY; } }
        public static string Property_IDSharedMediaIconExpanded      { get { return MEMBER_IDSHAREDMEDIAICONEXPANDED; } }
        public static string Property_IDSharedMediaIconCollapsed      { get { return MEMBER_IDSHAREDMEDIAICONCOLLAPSED; } }
        public static string Property_Identifier             { get { return MEMBER_IDENTIFIER; } }


        /// <summary>To Retrieve which ObjectMembers are supported by the class, to be used by Reporting</summary>
        internal override StringCollection DataMembers()
        {
            // Lists every column, including the lazy Query, in the same order as the constants.
            StringCollection members = new StringCollection();

            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDVISUALFRAMEWORK);
            members.Add(MEMBER_CHILDORDER);
            members.Add(MEMBER_IDPARENTTREENODE);
            members.Add(MEMBER_IDPROJECTSHAREDSTRING);
            members.Add(MEMBER_IDVISUALFRAMEWORKMENU);
            members.Add(MEMBER_QUERY);
            members.Add(MEMBER_IDSHAREDMEDIAICONEXPANDED);
            members.Add(MEMBER_IDSHAREDMEDIAICONCOLLAPSED);
            members.Add(MEMBER_IDENTIFIER);

            return members;
        }

        /// <summary>
        /// A DoubleValue rather than a double, so a NULL ChildOrder column can be held through
        /// SetNull and tested through Null.
        /// </summary>
        DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

        /// <summary>Constructor</summary>
        /// <param name="Parent">The collection containing this object</param>
        protected internal VisualFrameworkTreeNode(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

        /// <summary>Returns the ID of the object</summary>
        public override Guid Identification()
        {
            // Returns the field directly, with no OnAccess call.
            return m_ID;
        }


        /// <summary>Changes the ID internally</summary>
        internal override void Identification(Guid ID)
        {
            // Replaces only the key; it neither calls SetChanged nor touches the child
            // collections, which were built with the old ID in their filters.
            m_ID = ID;
        }

        /// <summary>Name of the ID column in the database</summary>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }


        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }


        /// <summary>Can this object exists in more than one collection, needed to resolve parentType</summary>
        internal override bool MultipleParentType()
        {
            // Returns true, marking that instances of this type may sit in more than one kind of
            // collection.
            return true;
        }

        /// <summary>Returns the name of the identification, mostly "ID" but for Genes the GeneID</summary>
        public override string IdentificationName()
        {
            // Returns an empty name, unlike the "ID" that the base comment mentions.
            return String.Empty;
        }


        /// <summary>Returns the name of the object, mostly its type but for Dyanamic objects the DyanamicType-ObjectName</summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>Returns the type of the object</summary>
        public static string ObjectName()
        {
            // Static twin of ObjectType, usable without an instance.
            return OBJECT_TYPE;
        }

        /// <summary>Forces a refresh of all child collections</summary>
        protected override void RefreshCollections()
        {
            // A node without an ID cannot be referenced by child rows, so there is nothing to
            // refresh.
            if (ID.Equals(Guid.Empty))
            {
                return;
            }

            // Only collections already created are refreshed; none are created here.
            if (m_VisualFrameworkTreeNodes != null)
            {
                m_VisualFrameworkTreeNodes.ForceRefresh();
            }
            if (m_VisualFrameworkTreeNodeActions != null)
            {
                m_VisualFrameworkTreeNodeActions.ForceRefresh();
            }

        }

        /// <summary>Checks if unique naming is activated and also if name has to be modified</summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        #region NoSSO2  Implementation
        /// <summary>Clear all Variable</summary>
        protected internal override void Clear()
        {
            // The base Clear runs first, then every column field except m_ID is reset; ChildOrder
            // becomes null rather than a number.
            base.Clear();

            m_IDVisualFramework = Guid.Empty;
            m_ChildOrder.SetNull();
            m_IDParentTreeNode = Guid.Empty;
            m_IDProjectSharedString = Guid.Empty;
            m_IDVisualFrameworkMenu = Guid.Empty;
            m_Query = null;
            m_IDSharedMediaIconExpanded = Guid.Empty;
            m_IDSharedMediaIconCollapsed = Guid.Empty;
            m_Identifier = 0;

            // Dropping the references makes the next access to VisualFrameworkTreeNodes or
            // VisualFrameworkTreeNodeActions build fresh collections.
            m_VisualFrameworkTreeNodes = null;
            m_VisualFrameworkTreeNodeActions = null;
        }

        /// <summary>Check if your Object support Lazy Loading ()</summary>
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>Update our Member from the DataBase Row </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // ID and IDVisualFramework are read with no DBNull test, because these two columns are
            // expected to be filled.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
            if (!(dr[MEMBER_CHILDORDER] is DBNull))
            {
                m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
            }
            else
            {
                m_ChildOrder.SetNull();
            }

            // Each optional Guid column follows one rule: DBNull becomes Guid.Empty, and anything
            // else is parsed from its string form.
            if (!(dr[MEMBER_IDPARENTTREENODE] is DBNull))
            {
                m_IDParentTreeNode = DWConvertion.ToGuid(dr[MEMBER_IDPARENTTREENODE].ToString());
            }
            else
            {
                m_IDParentTreeNode = Guid.Empty;
            }
            if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull))
            {
                m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
            }
            else
            {
                m_IDProjectSharedString = Guid.Empty;
            }
            if (!(dr[MEMBER_IDVISUALFRAMEWORKMENU] is DBNull))
            {
                m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENU].ToString());
            }
            else
            {
                m_IDVisualFrameworkMenu = Guid.Empty;
            }

            if (!(dr[MEMBER_IDSHAREDMEDIAICONEXPANDED] is DBNull))
            {
                m_IDSharedMediaIconExpanded = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICONEXPANDED].ToString());
            }
            else
            {
                m_IDSharedMediaIconExpanded = Guid.Empty;
            }

            if (!(dr[MEMBER_IDSHAREDMEDIAICONCOLLAPSED] is DBNull))
            {
                m_IDSharedMediaIconCollapsed = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICONCOLLAPSED].ToString());
            }
            else
            {
                m_IDSharedMediaIconCollapsed = Guid.Empty;
            }

            // Identifier has no DBNull test; Convert.ToInt32 on DBNull.Value throws
            // InvalidCastException, so the column must never be NULL here.
            m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);

        }

        /// <summary>Update Datatable with the specific member variables, add new row if necessary</summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Query is written unconditionally further down. Loading lazy properties first keeps
            // an unloaded, null m_Query from overwriting the stored text with null.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // Each value goes into the slot whose position matches its column.
            // DataColumnCollection.IndexOf returns -1 for a missing column, which makes the
            // assignment throw, so the table must contain every member column.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
            if (m_ChildOrder.Null)
            {
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
            }
            // Inverse of RefreshMember: Guid.Empty goes out as DBNull, so a NULL read in comes
            // back out as NULL, and a set Guid is written as itself.
            if (m_IDParentTreeNode.Equals(Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTTREENODE)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTTREENODE)] = m_IDParentTreeNode;
            }
            if (m_IDProjectSharedString.Equals(Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
            }
            if (m_IDVisualFrameworkMenu.Equals(Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = m_IDVisualFrameworkMenu;
            }
            arr[dt.Columns.IndexOf(MEMBER_QUERY)] = m_Query;

            if (m_IDSharedMediaIconExpanded.Equals(Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONEXPANDED)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONEXPANDED)] = m_IDSharedMediaIconExpanded;
            }

            if (m_IDSharedMediaIconCollapsed.Equals(Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONCOLLAPSED)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONCOLLAPSED)] = m_IDSharedMediaIconCollapsed;
            }
            // Identifier is always written, with 0 after Clear.
            arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
        }


        /// <summary>Called after Update Check if Object has still to be flag to be dirty</summary>
        protected override void UpdateMemberFinished()
        {
            // Clearing the edit flag after a save lets FreeUnchangedLazyProperties release the
            // Query text again.
            m_Changed_Query = false;
        }

        /// <summary>Update our Lazy members from the DataBase Row </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // An invalid object loads nothing.
            if (IsValid)
            {
                // Reduces to "not loaded yet, or refresh requested". For example, a loaded Query
                // with refresh false is left alone, keeping any local edit; with refresh true the
                // row's text replaces it.
                if (!m_Lazy_Query || (m_Lazy_Query && refresh != false))
                {
                    if (!(dr[MEMBER_QUERY] is DBNull))
                    {
                        // The cast requires the Query column to hold a string.
                        m_Query = (string)dr[MEMBER_QUERY];
                    }
                    else
                    {
                        m_Query = null;
                    }

                    // After a load the text counts as present and unedited, even if an earlier
                    // setter had marked it changed.
                    m_Lazy_Query = true;
                    m_Changed_Query = false;
                }
            }
        }


        /// <summary>Call by UnloadLazyProperties, if Object is not Changed, it may remove Lazy Properties </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only text that is loaded and unedited is dropped; an edited Query stays in memory
            // until it is saved.
            if (m_Lazy_Query && !m_Changed_Query)
            {
                m_Lazy_Query = false;
                m_Query = null;
            }


            // With recursive set, the unload passes into child collections that already exist;
            // none are created for it.
            if (recursive)
            {
                if (m_VisualFrameworkTreeNodes != null)
                {
                    m_VisualFrameworkTreeNodes.UnloadLazyProperties(true);
                }
                if (m_VisualFrameworkTreeNodeActions != null)
                {
                    m_VisualFrameworkTreeNodeActions.UnloadLazyProperties(true);
                }
            }
        }

        /// <summary>Updates the object and all its ChildCollections</summary>
        /// <param name="recursive">True: Also updates all child objects, even unchanged ones</param>
        /// <param name="throwException">Throw an Exception if Update Failed</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object is skipped and reported as success.
            if (IsValid)
            {
                // The node itself is saved only when checked out or new; a failed Update stops
                // everything else and returns false.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

                // Actions are saved before child nodes, and the first collection that fails ends
                // the call with false. With recursive false, only this node is considered.
                if (recursive && m_VisualFrameworkTreeNodeActions != null)
                {
                    if (m_VisualFrameworkTreeNodeActions.UpdateChilds(recursive, throwException) == false)
                        return false;
                }
                if (recursive && m_VisualFrameworkTreeNodes != null)
                {
                    if (m_VisualFrameworkTreeNodes.UpdateChilds(recursive, throwException) == false)
                        return false;
                }
            }
            return true;
        }
        #endregion NoSSO2  Implementation

        /// <summary>Field ID</summary>
        public Guid ID
        {
            get
            {
                // Plain read with no OnAccess, like Identification().
                return m_ID;
            }
        }

        /// <summary>Property Parent refering to the collection containing this object</summary>
        public VisualFrameworkTreeNodes Parent
        {
            get
            {
                // Casts the base parent reference, so it assumes the containing collection is a
                // VisualFrameworkTreeNodes.
                OnAccess();
                return (VisualFrameworkTreeNodes)m_Parent;
            }
        }

        /// <summary>Returns the history collection of this object</summary>
        public VisualFrameworkTreeNodeHistories History
		{
			get 
			{
				// Nothing is cached here: each read asks the factory for a new history collection
				// for this node.
				VisualFrameworkTreeNodeHistories collection = Root().Factory.CreateVisualFrameworkTreeNodeHistories(Root(), this);
				return collection;
			}
		}

        /// <summary>Field IDVisualFramework</summary>
        public Guid IDVisualFramework
        {
            get
            {
                OnAccess();

                return m_IDVisualFramework;
            }
            set
            {
                // Shared setter pattern: refresh through OnAccess only if the Root allows it, then
                // store the value and mark the object dirty through SetChanged only when
                // CanChange(true) succeeds; otherwise the new value is dropped.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    m_IDVisualFramework = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Property VisualFramework</summary>
        /// <returns>Returns the parent object type VisualFramework, else null.</returns>
        public VisualFramework VisualFramework
        {
            get
            {
                // This getter skips OnAccess, unlike the other reference getters, and returns null
                // when no VisualFramework ID is stored.
                if (!m_IDVisualFramework.Equals(Guid.Empty))
                {
                    // An object already in the Root cache is used only if it has the expected
                    // type; otherwise it is fetched by ID.
                    ITreeBase Obj = Root().Cache.GetObject(m_IDVisualFramework);

                    if (Obj is VisualFramework)
                    {
                        return (VisualFramework)Obj;
                    }
                    else
                    {
                        VisualFrameworks Coll = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
                        // Builds a filter of the form WC_PREFIX + "ID='<upper-case guid>'", then
                        // indexes the resulting collection by the same Guid; IsReadOnly carries
                        // this node's read-only mode over to the fetched object.
                        Coll.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDVisualFramework.ToString().ToUpper() + "'");

                        return Coll[m_IDVisualFramework];
                    }
                }

                return null;
            }
        }

        /// <summary>Field ChildOrder</summary>
        public DoubleValue ChildOrder
        {
            get
            {
                OnAccess();

                return m_ChildOrder;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    // Replaces the whole DoubleValue held in m_ChildOrder; to store NULL, the
                    // caller passes a value whose Null is set.
                    m_ChildOrder = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Field IDParentTreeNode</summary>
        public Guid IDParentTreeNode
        {
            get
            {
                OnAccess();

                return m_IDParentTreeNode;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    m_IDParentTreeNode = value;
                    SetChanged();
                }
            }
        }


        /// <summary>Returns the ID Only, without querying full objects ProjectSharedString</summary>
        public Guid ProjectSharedStringID
        {
            // Reads the stored Guid with no OnAccess call and no query.
            get
            {
                return m_IDProjectSharedString;
            }
            // The internal setter writes the field directly, with no CanChange check and no
            // SetChanged, so the object is not marked dirty.
            internal set
            {
                m_IDProjectSharedString = value;
            }
        }


        /// <summary>Field IDProjectSharedString</summary>
        public ProjectSharedString ProjectSharedString
        {
            get
            {
                OnAccess();

                // Same lookup as VisualFramework, except that OnAccess runs first.
                if (!m_IDProjectSharedString.Equals(Guid.Empty))
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDProjectSharedString);

                    if (Obj is ProjectSharedString)
                    {
                        return (ProjectSharedString)Obj;
                    }
                    else
                    {
                        ProjectSharedStrings Coll = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                        Coll.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
                        return Coll[m_IDProjectSharedString];
                    }
                }

                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // Only an object from this same Root is accepted; one from another Root,
                        // like null, clears the reference to Guid.Empty, and the object is still
                        // marked changed.
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDProjectSharedString = value.Identification();
                        }
                        else
                        {
                            m_IDProjectSharedString = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectSharedString = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }


        /// <summary>Returns the ID Only, without querying full objects VisualFrameworkMenu</summary>
        public Guid VisualFrameworkMenuID
        {
            get
            {
                return m_IDVisualFrameworkMenu;
            }
            internal set
            {
                m_IDVisualFrameworkMenu = value;
            }
        }


        /// <summary>Field IDVisualFrameworkMenu</summary>
        public VisualFrameworkMenu VisualFrameworkMenu
        {
            get
            {
                OnAccess();

                if (!m_IDVisualFrameworkMenu.Equals(Guid.Empty))
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDVisualFrameworkMenu);

                    if (Obj is VisualFrameworkMenu)
                    {
                        return (VisualFrameworkMenu)Obj;
                    }
                    else
                    {
                        VisualFrameworkMenus Coll = Root().Factory.CreateVisualFrameworkMenus(null, IsReadOnly);
                        Coll.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDVisualFrameworkMenu.ToString().ToUpper() + "'");
                        return Coll[m_IDVisualFrameworkMenu];
                    }
                }

                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDVisualFrameworkMenu = value.Identification();
                        }
                        else
                        {
                            m_IDVisualFrameworkMenu = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDVisualFrameworkMenu = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }




        /// <summary>Field Query</summary>
        public string Query
        {
            get
            {
                OnAccess();

                // Loads lazy properties only when Query itself is absent and the object as a whole
                // is not lazy-loaded.
                if (!m_Lazy_Query && !LazyLoaded())
                {
                    LoadLazyProperties(true);
                }

                return m_Query;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))

                {
                    m_Query = value;
                    // Marking the text as loaded and changed stops a later LoadLazy without
                    // refresh from overwriting it, and stops FreeUnchangedLazyProperties from
                    // discarding it.
                    m_Lazy_Query = true;
                    m_Changed_Query = true;

                    SetChanged();
                }
            }
        }




        /// <summary>Returns the ID Only, without querying full objects ProjectSharedMedia</summary>
        public Guid SharedMediaIconExpandedID
        {
            // Like the other ID-only accessors, this reads and writes the field without OnAccess
            // or dirty marking.
            get
            {
                return m_IDSharedMediaIconExpanded;
            }
            internal set
            {
                m_IDSharedMediaIconExpanded = value;
            }
        }

        /// <summary>Field IDSharedMediaIconExpanded</summary>
        public ProjectSharedMedia SharedMediaIconExpanded
        {
            get
            {
                OnAccess();

                // Resolved like the other references, but through the ProjectSharedMedias factory.
                if (!m_IDSharedMediaIconExpanded.Equals(Guid.Empty))
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDSharedMediaIconExpanded);

                    if (Obj is ProjectSharedMedia)
                    {
                        return (ProjectSharedMedia)Obj;
                    }
                    else
                    {
                        ProjectSharedMedias Coll = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
                        Coll.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDSharedMediaIconExpanded.ToString().ToUpper() + "'");
                        return Coll[m_IDSharedMediaIconExpanded];
                    }
                }

                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // The same-Root rule of the other reference setters applies: an object
                        // from another Root leaves the expanded icon empty.
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDSharedMediaIconExpanded = value.Identification();
                        }
                        else
                        {
                            m_IDSharedMediaIconExpanded = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDSharedMediaIconExpanded = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }




        /// <summary>Returns the ID Only, without querying full objects ProjectSharedMedia</summary>
        public Guid SharedMediaIconCollapsedID
        {
            get
            {
                return m_IDSharedMediaIconCollapsed;
            }
            internal set
            {
                m_IDSharedMediaIconCollapsed = value;
            }
        }

        /// <summary>Field IDSharedMediaIconCollapsed</summary>
        public ProjectSharedMedia SharedMediaIconCollapsed
        {
            get
            {
                OnAccess();

                if (!m_IDSharedMediaIconCollapsed.Equals(Guid.Empty))
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDSharedMediaIconCollapsed);

                    if (Obj is ProjectSharedMedia)
                    {
                        return (ProjectSharedMedia)Obj;
                    }
                    else
                    {
                        ProjectSharedMedias Coll = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
                        Coll.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDSharedMediaIconCollapsed.ToString().ToUpper() + "'");
                        return Coll[m_IDSharedMediaIconCollapsed];
                    }
                }

                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // Same rule for the collapsed icon: null or another Root's media clears
                        // it.
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDSharedMediaIconCollapsed = value.Identification();
                        }
                        else
                        {
                            m_IDSharedMediaIconCollapsed = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDSharedMediaIconCollapsed = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>Field Identifier</summary>
        public int Identifier
        {
            get
            {
                OnAccess();

                return m_Identifier;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (this.CanChange(true))
                {
                    // Any int is accepted, with no range check.
                    m_Identifier = value;
                    SetChanged();
                }
            }
        }

        /// <summary>Array property of child objects that refere to this object as Parent</summary>
        public VisualFrameworkTreeNodes VisualFrameworkTreeNodes
        {
            get
            {
                // Built once, on the first read and only if the node has an ID; until then the
                // getter returns null. The filter selects nodes whose IDParentTreeNode is this
                // node's upper-case ID.
                if (m_VisualFrameworkTreeNodes == null && !Identification().Equals(Guid.Empty))
                {
                    m_VisualFrameworkTreeNodes = Root().Factory.CreateVisualFrameworkTreeNodes(this, IsReadOnly);
                    // The second argument passes !IsNew, so it differs between a stored node and
                    // one not yet saved.
                    m_VisualFrameworkTreeNodes.Init(WC_PREFIX + MEMBER_IDPARENTTREENODE + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_VisualFrameworkTreeNodes;
            }
        }

        /// <summary>Array property of child objects that refere to this object as Parent</summary>
        public VisualFrameworkTreeNodeActions VisualFrameworkTreeNodeActions
        {
            get
            {
                if (m_VisualFrameworkTreeNodeActions == null && !Identification().Equals(Guid.Empty))
                {
                    m_VisualFrameworkTreeNodeActions = Root().Factory.CreateVisualFrameworkTreeNodeActions(this, IsReadOnly);
                    // Actions are matched through their own IDVisualFrameworkTreeNode column,
                    // written as a literal because it is not one of this class's member constants.
                    m_VisualFrameworkTreeNodeActions.Init(WC_PREFIX + "IDVisualFrameworkTreeNode='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_VisualFrameworkTreeNodeActions;
            }
        }
	}
}
