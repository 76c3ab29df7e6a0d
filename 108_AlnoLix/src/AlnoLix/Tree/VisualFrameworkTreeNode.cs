/*
 * Maps database rows of a visual-framework tree model onto objects. The history classes copy one
 * DataRow into private fields, turn DBNull into Guid.Empty, null or a null double, and let every
 * getter call GetMembers while Loaded is false. The status-bar item action holds three Guids that
 * it reads from and writes back to rows, and it resolves its linked objects from the root cache or
 * else from a collection loaded with a one-ID filter. The two data collections build members from
 * rows through the root Factory, set their status from StampStatus, mark added members as
 * Inserted, and list deleted members from TrashCan, falling back to a refresh. The history
 * collection classes hand CreateHistory to the same factory.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;

using AlnoLix.Manage;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree
{
	/// <summary>
    /// Class VisualFrameworkTreeNodeHistory .
    /// </summary>
    public class VisualFrameworkTreeNodeHistory: HistoryBase
	{ 
        private Guid m_ID;
        private Guid m_IDVisualFramework;
        /// <summary>
        /// Created with DoubleValue.DefaultValue and false; RefreshMember then either assigns Value
        /// or calls SetNull on this same instance rather than replacing it.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        private Guid m_IDParentTreeNode;
        private Guid m_IDProjectSharedString;
        private Guid m_IDVisualFrameworkMenu;
        private String m_Query;
        private Guid m_IDSharedMediaIconExpanded;
        private Guid m_IDSharedMediaIconCollapsed;
        private int m_Identifier;

        /// <summary>
        /// Only hands the owner to HistoryBase; the fields keep their defaults until RefreshMember
        /// runs.
        /// </summary>
        internal VisualFrameworkTreeNodeHistory(DataObjectBase Parent) : base(Parent)
        { 
        }
		
        /// <summary>
        /// ID, IDVisualFramework and Identifier are read without a DBNull check, so the row must
        /// carry values for them. Each other column is tested for DBNull first and then falls back
        /// to Guid.Empty, null or SetNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);

            if(!(dr["ChildOrder"] is DBNull))
            {
                this.m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                this.m_ChildOrder.SetNull();
            }
            if(!(dr["IDParentTreeNode"] is DBNull))
            {
                this.m_IDParentTreeNode = DWConvertion.ToGuid(dr["IDParentTreeNode"]);
            }
            else
            {
                // Guid is a value type, so a missing parent link reads as Guid.Empty rather than
                // null.
                this.m_IDParentTreeNode = Guid.Empty;
            }
            if(!(dr["IDProjectSharedString"] is DBNull))
            {
                this.m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
            }
            else
            {
                this.m_IDProjectSharedString = Guid.Empty;
            }
            if(!(dr["IDVisualFrameworkMenu"] is DBNull))
            {
                this.m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
            }
            else
            {
                this.m_IDVisualFrameworkMenu = Guid.Empty;
            }
            if(!(dr["Query"] is DBNull))
            {
                // The direct cast needs the column to hold a string and throws
                // InvalidCastException otherwise.
                this.m_Query = (String)dr["Query"];
            }
            else
            {
                this.m_Query = null;
            }
            if(!(dr["IDSharedMediaIconExpanded"] is DBNull))
            {
                this.m_IDSharedMediaIconExpanded = DWConvertion.ToGuid(dr["IDSharedMediaIconExpanded"]);
            }
            else
            {
                this.m_IDSharedMediaIconExpanded = Guid.Empty;
            }
            if(!(dr["IDSharedMediaIconCollapsed"] is DBNull))
            {
                this.m_IDSharedMediaIconCollapsed = DWConvertion.ToGuid(dr["IDSharedMediaIconCollapsed"]);
            }
            else
            {
                this.m_IDSharedMediaIconCollapsed = Guid.Empty;
            }
            // Convert.ToInt32 throws on DBNull and throws OverflowException for a value outside
            // the int range.
            this.m_Identifier = Convert.ToInt32(dr["Identifier"]);
        }
		
        /// <summary>
        /// Every getter in this class follows the same pattern: if Loaded is false it calls
        /// GetMembers, then returns the field as it stands.
        /// </summary>
        public Guid ID
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_ID;
            }
        }
        public Guid IDVisualFramework
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_IDVisualFramework;
            }
        }
        public DoubleValue ChildOrder
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_ChildOrder;
            }
        }
        public Guid IDParentTreeNode
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_IDParentTreeNode;
            }
        }
        public Guid IDProjectSharedString
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_IDProjectSharedString;
            }
        }
        public Guid IDVisualFrameworkMenu
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_IDVisualFrameworkMenu;
            }
        }
        public String Query
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Query;
            }
        }
        public Guid IDSharedMediaIconExpanded
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_IDSharedMediaIconExpanded;
            }
        }
        public Guid IDSharedMediaIconCollapsed
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_IDSharedMediaIconCollapsed;
            }
        }
        public int Identifier
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Identifier;
            }
        }
	}
	
    /// <summary>
    /// Class VisualFrameworkToolBarHistories .
    /// </summary>
    public class VisualFrameworkToolBarHistories: HistoryCollectionBase<VisualFrameworkToolBarHistory> 
    { 
		protected override VisualFrameworkToolBarHistory CreateHistory()
		{
			// Lets the root's factory choose and build the concrete history object for the owning
			// parent.
			return Root.Factory.CreateVisualFrameworkToolBarHistory(Root, Parent);
		} 
	} 
    /// <summary>
    /// Class VisualFrameworkStatusBarItemAction .
    /// </summary>
    public class VisualFrameworkStatusBarItemAction: DataObjectBase
    {
        #region *** Class constants ***
        /// <summary>
        /// Name of the class or object type .
        /// </summary>
        internal const string CLASSNAME = "VisualFrameworkStatusBarItemAction";
        /// <summary>
        /// Name of the object type .
        /// </summary>
        internal const string OBJECT_TYPE = "VisualFrameworkStatusBarItemAction";
        /// <summary>
        /// Determinates if the object generated is into a SSO .
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Name of the member .
        /// </summary>
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Name of the member .
        /// </summary>
        internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
        /// <summary>
        /// Name of the member .
        /// </summary>
        internal const string MEMBER_IDVFSTATUSBARITEM = "IDVFStatusBarItem";
        #endregion

        #region *** Class member variables ***
        /// <summary>
        /// Variable used to control the access to the member ID .
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Variable containing the member IDVisualFrameworkAction .
        /// </summary>
        private Guid m_IDVisualFrameworkAction;
        /// <summary>
        /// Variable containing the member IDVFStatusBarItem .
        /// </summary>
        private Guid m_IDVFStatusBarItem;
        #endregion
        #region *** Constructors and basic operations ***
        
        /// <summary>
        /// Only passes the owning collection and the read-only flag to DataObjectBase.
        /// </summary>
        protected internal VisualFrameworkStatusBarItemAction(DataCollectionBase<VisualFrameworkStatusBarItemAction> Parent, bool ReadOnly): base(Parent,ReadOnly)
        {
        }
        #endregion

        /// <summary>
        /// The static Property_ accessors expose the member-name constants, so Property_ID returns
        /// "ID" for use in filters and column lookups.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        public static string Property_IDVisualFrameworkAction
        {
            get
            {
                return MEMBER_IDVISUALFRAMEWORKACTION;
            }
        }
        public static string Property_IDVFStatusBarItem
        {
            get
            {
                return MEMBER_IDVFSTATUSBARITEM;
            }
        }
        #region *** Class methods ***
        /// <summary>
        /// Names the same three columns that RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection members;
            members = new System.Collections.Specialized.StringCollection();
            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDVISUALFRAMEWORKACTION);
            members.Add(MEMBER_IDVFSTATUSBARITEM);
            return members;
        }

        /// <summary>
        /// Returns the member that works as identifier .
        /// </summary>
        /// <returns>the identifer value.</returns>
        public override System.Guid Identification()
        {
            return m_ID;
		}

        /// <summary>
        /// Sets the member that works as identifier .
        /// </summary>
        /// <param name="ID">The new value for the Identifier.</param>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
        /// <summary>
        /// Returns the name of the database column/member that work as identifier .
        /// </summary>
        /// <returns>The name of the column/member that work as identifier.</returns>
        internal override string IdentificationColumn()
        {
			return MEMBER_ID;
		}

        /// <summary>
        /// Returns if the object is SSO
        /// </summary>
        /// <returns>true is it is a SSO</returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns if this object type could be cointained into several parents .
        /// </summary>
        /// <returns>true if could contained into several parents.</returns>
        internal override bool MultipleParentType()
        {
            // Reports that instances may belong to more than one kind of parent collection.
            return true;
        }
        /// <summary>
        /// Returns the name of the member that is the name of the object to display .
        /// </summary>
        /// <returns>The name of the object to display.</returns>
        public override string IdentificationName()
        {
            return "";
        }

        /// <summary>
        /// Returns the class name .
        /// </summary>
        /// <returns>The name of the object type.</returns>
        public override string ObjectType()
        {
			return OBJECT_TYPE;
		}

        /// <summary>
        /// Returns the class name .
        /// </summary>
        /// <returns>The name of the object.</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Has no child collections to refresh; the test on ID performs no action.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
            {
            }
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets the two link IDs after the base reset; m_ID itself is not cleared by this method.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDVisualFrameworkAction = Guid.Empty;
            m_IDVFStatusBarItem = Guid.Empty;
        }
        /// <summary>
        /// All three members come straight from RefreshMember, so nothing is deferred and the
        /// lazy-load overrides below do no work.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        internal override void RefreshMember(DataRow dr)
        {
            // Unlike the history classes, each column goes through ToString before
            // DWConvertion.ToGuid.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());
            m_IDVFStatusBarItem = DWConvertion.ToGuid(dr[MEMBER_IDVFSTATUSBARITEM].ToString());
        }

        /// <summary>
        /// Each field goes into the arr slot whose index matches its column in dt, so arr must be
        /// laid out like dt.Columns; a missing column gives IndexOf -1, and writing at index -1
        /// throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
            arr[dt.Columns.IndexOf(MEMBER_IDVFSTATUSBARITEM)] = m_IDVFStatusBarItem;
        }
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(DataRow dr,bool refresh)
        {
            if (IsValid)
            { 
            }
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        /// <summary>
        /// Saves this object only when it is valid and either checked out or new; every other case
        /// counts as success. With no child collections, recursive is not used, and false comes
        /// back only when Update returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region *** Class Properties ***
        /// <summary>
        /// Gets the Id value for the Identifier of the object.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Built from m_ID on the first read of Oid and kept afterwards, so a later
        /// Identification(Guid) call does not change it.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        /// <summary>
        /// Gets the id of the object to use with the data converter to query and update for details.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
        }
        /// <summary>
        /// Gets the History object for this object.
        /// </summary>
        public VisualFrameworkStatusBarItemActionHistories History
        {
            get
            {
                // A new history collection is created by the factory on every read; nothing is
                // cached here.
                VisualFrameworkStatusBarItemActionHistories items = Root().Factory.CreateVisualFrameworkStatusBarItemActionHistories(Root(),this);
                return items;
            }
        }
        /// <summary>
        /// Gets and sets the member VisualFrameworkActionID .
        /// </summary>
        public Guid VisualFrameworkActionID
        {
            get
            {
                return m_IDVisualFrameworkAction;
            }
            // Writes the ID without CanChange or SetChanged, unlike the object-typed setter below,
            // so the object is not marked changed.
            internal set
            {
                m_IDVisualFrameworkAction = value;
            }
        }

        /// <summary>
        /// Gets and sets the member IDVisualFrameworkAction .
        /// </summary>
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                // An empty link throws EmptyMemberPropertyException instead of returning null.
                if (m_IDVisualFrameworkAction != Guid.Empty)
                {
                    // The root cache is checked first; the database load runs only when the cached
                    // entry is missing or of another type.
                    ITreeBase item = Root().Cache.GetObject(m_IDVisualFrameworkAction);
                    if (item is VisualFrameworkAction)
                    {
                        return ((VisualFrameworkAction) item);
                    }
                    else
                    {
                        // the objects is not in cache so get it
                        VisualFrameworkActions items;
                        // create the collection to load the object
                        items = Root().Factory.CreateVisualFrameworkActions(null,IsReadOnly);
                        // We get this as filter to prevent the creation of all members of the collection
                        items.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'"); 
                        // The collection was created with no parent and this object's read-only
                        // flag and filtered on ID='<upper-case GUID>'; the indexer returns the
                        // member it holds for that ID.
                        return items[m_IDVisualFrameworkAction];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkAction");
                }
            }
            set
            {
                // OnAccess runs before the change check only when the root's
                // AllowSetterToRefreshMember is set.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // When CanChange(true) returns false, the setter leaves the link unchanged and
                // marks nothing.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only an action from the same root is accepted; one from another root
                        // throws with both CosID values.
                        if (Root() == value.Root())
                        {
                            m_IDVisualFrameworkAction = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFrameworkAction");
                    }
                    // Reached only after a successful assignment, because the null and other-root
                    // cases both throw.
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets and sets the member VisualFrameworkStatusBarItemID .
        /// </summary>
        public Guid VisualFrameworkStatusBarItemID
        {
            get
            {
                return m_IDVFStatusBarItem;
            }
            internal set
            {
                m_IDVFStatusBarItem = value;
            }
        }

        /// <summary>
        /// Gets and sets the member IDVFStatusBarItem .
        /// </summary>
        public VisualFrameworkStatusBarItem VisualFrameworkStatusBarItem
        {
            get
            {
                // Same lookup as VisualFrameworkAction: cache first, then a load filtered on the
                // one ID, and an empty link throws.
                if (m_IDVFStatusBarItem != Guid.Empty)
                {
                    ITreeBase item = Root().Cache.GetObject(m_IDVFStatusBarItem);
                    if (item is VisualFrameworkStatusBarItem)
                    {
                        return ((VisualFrameworkStatusBarItem) item);
                    }
                    else
                    {
                        // the objects is not in cache so get it
                        VisualFrameworkStatusBarItems items;
                        // create the collection to load the object
                        items = Root().Factory.CreateVisualFrameworkStatusBarItems(null,IsReadOnly);
                        // We get this as filter to prevent the creation of all members of the collection
                        items.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDVFStatusBarItem.ToString().ToUpper() + "'"); 
                        return items[m_IDVFStatusBarItem];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkStatusBarItem");
                }
            }
            set
            {
                // Same rules as the VisualFrameworkAction setter: optional OnAccess, the CanChange
                // gate, same-root check, null rejected, then SetChanged.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDVFStatusBarItem = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFrameworkStatusBarItem");
                    }
                    SetChanged();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Class VisualFrameworkPreferredRoleHistories .
    /// </summary>
    public class VisualFrameworkPreferredRoleHistories: HistoryCollectionBase<VisualFrameworkPreferredRoleHistory> 
    { 
		protected override VisualFrameworkPreferredRoleHistory CreateHistory()
		{
			// Lets the root's factory build the concrete preferred-role history for the owning
			// parent.
			return Root.Factory.CreateVisualFrameworkPreferredRoleHistory(Root, Parent);
		} 
	} 

    /// <summary>
    /// Class VisualFrameworkMenuItems .
    /// </summary>
    public class VisualFrameworkMenuItems: DataCollectionBase<VisualFrameworkMenuItem>
    {

        #region *** Class constructors and basic operations ***
        /// <summary>
        /// Only passes the parent object and the read-only flag to DataCollectionBase.
        /// </summary>
        protected internal VisualFrameworkMenuItems(DataObjectBase Parent, bool ReadOnly): base(Parent,ReadOnly)
        {
        }
        #endregion

        #region *** Class methods ***
        /// <summary>
        /// Method to get the deleted objects collection .
        /// </summary>
        /// <returns>The list of deleted objects.</returns>
        public VisualFrameworkMenuItems RummageTrashcan()
        {
            // The time-stamp check and access hook run before TrashCan is read.
            CheckTimeStamp();
            OnAccess();
            // Builds a separate read-only collection with no parent and IsTrash set, sharing this
            // root and this WhereClause, so the refresh below runs under the same filter.
            VisualFrameworkMenuItems items = new VisualFrameworkMenuItems(null,true);
            items.IsTrash = true;
            items.Root(Root());
            items.WhereClause = WhereClause;
            // Entries already in TrashCan are copied first, and null values are skipped.
            foreach (KeyValuePair<Guid, VisualFrameworkMenuItem> member in TrashCan)
            {
                if (member.Value != null)
                {
                    items.InnerDictionary.Add(member.Value.Identification(), member.Value);
                }
            }
            // The database is queried only when TrashCan gave nothing, and each member found is
            // written back into TrashCan so the next call can use it.
            if (items.Count == 0)
            {
                try
                {
                    items.Refresh(true);
                    foreach (VisualFrameworkMenuItem one in items)
                    {
                        TrashCan[one.Identification()] = one;
                    }
                }
                catch (System.Exception err)
                {
                    // A failed refresh is logged and swallowed; the method then behaves as for an
                    // empty trash.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), err, null);
                }
            }

            // Callers get null, never an empty collection, when no deleted members are found.
            if (items.Count == 0)
            {
                return null;
            }
            else
            {
                return items;
            }
        }

        /// <summary>
        /// Name of the object type .
        /// </summary>
        /// <returns>The name of the object type.</returns>
        public override string ObjectType()
        {
            return "VisualFrameworkMenuItem";
        }

        /// <summary>
        /// Name of the column that should be used as identification .
        /// </summary>
        /// <returns>The name of the column/member that work as identifier.</returns>
        internal override string IdentificationColumn()
        {
            // CreateMember reads the new member's Guid from this column.
            return "ID";
        }

        /// <summary>
        /// Determinate if the members are SSO members .
        /// </summary>
        /// <returns>true if the members are SSO members.</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// Determinate if the collection has multiple parent types .
        /// </summary>
        /// <returns>return true if has multiple parents.</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// Returns the parent for this collection.
        /// </summary>
        internal DataObjectBase Parent
        {
            // Gives other classes internal read access to ParentObject; Add relies on it to link
            // new items.
            get
            {
                return ParentObject;
            }
        }

        /// <summary>
        /// The ID column text is parsed into a Guid, and a malformed value throws FormatException.
        /// The factory supplies the object, the row is applied only if the item is neither valid
        /// nor checked out, and the status then comes from StampStatus.
        /// </summary>
        protected internal override VisualFrameworkMenuItem CreateMember(DataRow dr)
        {
            // we instance the member according to the type to create
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            VisualFrameworkMenuItem item;
            item = Root().Factory.CreateVisualFrameworkMenuItem(id, this, IsReadOnly);

            if (item != null)
            {
                // A valid or checked-out item keeps its current field values, and the row is not
                // applied to it.
                if (!item.IsValid && !item.IsCheckedout)
                {
                    item.Refresh(dr);
                }
            }
            // Initialize the state
            try
            {
                // The column value is cast straight to the enum, for example 2 becomes the
                // EObjectStatus member with value 2. A missing column, a DBNull or a null item
                // throws here, and the empty catch then returns the item without InitStatus or
                // PostInitialize.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                item.InitStatus(status, false);
                item.PostInitialize();
            }
            catch
            { }

            return item;
        }
        /// <summary>
        /// Add an object .
        /// </summary>
        /// <returns>The memeber added in a class.</returns>
        public VisualFrameworkMenuItem Add()
        {
            // Uses a new random Guid as the member's ID.
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add an object .
        /// </summary>
        /// <param name="id">The Identifier for the new instance of the member.</param>
        /// <returns>The memeber added in a class.</returns>
        public VisualFrameworkMenuItem Add(Guid id)
        {
            OnAccess();
            VisualFrameworkMenuItem newMember = null;
            // On a read-only collection, OnAccess still runs first, and then
            // CollectionIsReadOnlyException is thrown.
            if (!IsReadOnly)
            {
                // we need to add it
                VisualFrameworkMenuItem item = Root().Factory.CreateVisualFrameworkMenuItem(id, this, IsReadOnly);
                if (item != null)
                {
                    // The item is marked Inserted before its links are set.
                    item.InitStatus(EObjectStatus.Inserted, true);
					
										// The runtime types must match exactly. Example: if the
										// parent is a VisualFrameworkMenuItem with ID P and
										// IDVisualFrameworkMenu M, the new item gets M as its menu
										// ID and P as IDParentMenuItem. For any other parent, its
										// own ID becomes the menu ID and IDParentMenuItem is not
										// set here.
										if ( this.ParentObject.GetType() == item.GetType() )
										{
											item.IDVisualFrameworkMenu = ((VisualFrameworkMenuItem)this.ParentObject).IDVisualFrameworkMenu;
										}
										else
										{
											item.IDVisualFrameworkMenu = this.ParentObject.Identification();
										}
										if ( this.ParentObject.GetType() == item.GetType() )
										{
											item.IDParentMenuItem = this.ParentObject.Identification();
										}
                    // Links are set before PostInitialize, and the item joins the collection only
                    // after it.
                    item.PostInitialize(); 
                    AddMemberToCollection(item);
                    newMember = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            // Null if the factory returned no item.
            return newMember;
        }
        #endregion

    }

    /// <summary>
    /// Class VisualFrameworkMainMenus .
    /// </summary>
    public class VisualFrameworkMainMenus: DataCollectionBase<VisualFrameworkMainMenu>
    {

        #region *** Class constructors and basic operations ***
        protected internal VisualFrameworkMainMenus(DataObjectBase Parent, bool ReadOnly): base(Parent,ReadOnly)
        {
        }
        #endregion

        #region *** Class methods ***
        /// <summary>
        /// Method to get the deleted objects collection .
        /// </summary>
        /// <returns>The list of deleted objects.</returns>
        public VisualFrameworkMainMenus RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            VisualFrameworkMainMenus items = new VisualFrameworkMainMenus(null,true);
            items.IsTrash = true;
            items.Root(Root());
            items.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, VisualFrameworkMainMenu> member in TrashCan)
            {
                if (member.Value != null)
                {
                    items.InnerDictionary.Add(member.Value.Identification(), member.Value);
                }
            }
            if (items.Count == 0)
            {
                try
                {
                    items.Refresh(true);
                    foreach (VisualFrameworkMainMenu one in items)
                    {
                        TrashCan[one.Identification()] = one;
                    }
                }
                catch (System.Exception err)
                {
                    // A failed refresh is logged and swallowed, and the empty result then returns
                    // null.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), err, null);
                }
            }

            if (items.Count == 0)
            {
                return null;
            }
            else
            {
                return items;
            }
        }

        /// <summary>
        /// Name of the object type .
        /// </summary>
        /// <returns>The name of the object type.</returns>
        public override string ObjectType()
        {
            return "VisualFrameworkMainMenu";
        }

        /// <summary>
        /// Name of the column that should be used as identification .
        /// </summary>
        /// <returns>The name of the column/member that work as identifier.</returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }

        /// <summary>
        /// Determinate if the members are SSO members .
        /// </summary>
        /// <returns>true if the members are SSO members.</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// Determinate if the collection has multiple parent types .
        /// </summary>
        /// <returns>return true if has multiple parents.</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// Same steps as VisualFrameworkMenuItems.CreateMember: parse the ID, ask the factory,
        /// apply the row unless valid or checked out, then apply StampStatus inside an empty catch.
        /// </summary>
        protected internal override VisualFrameworkMainMenu CreateMember(DataRow dr)
        {
            // we instance the member according to the type to create
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            VisualFrameworkMainMenu item;
            item = Root().Factory.CreateVisualFrameworkMainMenu(id, this, IsReadOnly);

            if (item != null)
            {
                if (!item.IsValid && !item.IsCheckedout)
                {
                    item.Refresh(dr);
                }
            }
            // Initialize the state
            try
            {
                // Any failure here, including a null item, is swallowed and leaves the item
                // without InitStatus and PostInitialize.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                item.InitStatus(status, false);
                item.PostInitialize();
            }
            catch
            { }

            return item;
        }
        /// <summary>
        /// Add an object .
        /// </summary>
        /// <returns>The memeber added in a class.</returns>
        public VisualFrameworkMainMenu Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add an object .
        /// </summary>
        /// <param name="id">The Identifier for the new instance of the member.</param>
        /// <returns>The memeber added in a class.</returns>
        public VisualFrameworkMainMenu Add(Guid id)
        {
            // OnAccess runs even on a read-only collection, before the exception is thrown.
            OnAccess();
            VisualFrameworkMainMenu newMember = null;
            if (!IsReadOnly)
            {
                // we need to add it
                VisualFrameworkMainMenu item = Root().Factory.CreateVisualFrameworkMainMenu(id, this, IsReadOnly);
                if (item != null)
                {
                    item.InitStatus(EObjectStatus.Inserted, true);
                    // Only a VisualFramework parent is linked through the VisualFramework
                    // property; any other parent leaves that link unset.
                    if (ParentObject is VisualFramework)
                    {
                        item.VisualFramework = (VisualFramework) ParentObject;
                    }
                    item.PostInitialize(); 
                    AddMemberToCollection(item);
                    newMember = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return newMember;
        }
        #endregion
    }




    /// <summary>
    /// Class SsoManualUserHistory .
    /// </summary>
    public class SsoManualUserHistory: HistoryBase
	{ 
        private Guid m_ID;
        private String m_Name;
        private String m_Description;
        private String m_Password;
        private DateTime m_PasswordDate;
        private bool m_ForcePasswordChange;
        private bool m_PasswordLifetimeCheckDisabled;
        private bool m_AccountDisabled;
        private int m_BadLoginCount;
        private String m_PasswordHistory;
        private String m_Culture;
        private String m_UserSecurity;
        private String m_Validity;

        /// <summary>
        /// Only hands the owner to HistoryBase; the fields stay at their defaults until
        /// RefreshMember runs.
        /// </summary>
        internal SsoManualUserHistory(DataObjectBase Parent) : base(Parent)
        { 
        }
		
        /// <summary>
        /// ID, Name, PasswordDate, the three flags and BadLoginCount are read without a DBNull
        /// check; the direct casts on Name and PasswordDate and Convert.ToInt32 throw
        /// InvalidCastException on DBNull. The remaining string columns become null on DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_Name = (String)dr["Name"];
            if(!(dr["Description"] is DBNull))
            {
                this.m_Description = (String)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            if(!(dr["Password"] is DBNull))
            {
                this.m_Password = (String)dr["Password"];
            }
            else
            {
                this.m_Password = null;
            }
            // Unboxing requires the column to hold exactly a DateTime; a string date in the row
            // throws InvalidCastException.
            this.m_PasswordDate = (DateTime)dr["PasswordDate"];
            this.m_ForcePasswordChange = DWConvertion.ToBoolean(dr["ForcePasswordChange"]);
            this.m_PasswordLifetimeCheckDisabled = DWConvertion.ToBoolean(dr["PasswordLifetimeCheckDisabled"]);
            this.m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
            // Accepts any numeric column type, for example a long 3 becomes 3, and throws
            // OverflowException beyond the int range.
            this.m_BadLoginCount = Convert.ToInt32(dr["BadLoginCount"]);
            if(!(dr["PasswordHistory"] is DBNull))
            {
                this.m_PasswordHistory = (String)dr["PasswordHistory"];
            }
            else
            {
                this.m_PasswordHistory = null;
            }
            if(!(dr["Culture"] is DBNull))
            {
                this.m_Culture = (String)dr["Culture"];
            }
            else
            {
                this.m_Culture = null;
            }
            if(!(dr["UserSecurity"] is DBNull))
            {
                this.m_UserSecurity = (String)dr["UserSecurity"];
            }
            else
            {
                this.m_UserSecurity = null;
            }
            if(!(dr["Validity"] is DBNull))
            {
                this.m_Validity = (String)dr["Validity"];
            }
            else
            {
                this.m_Validity = null;
            }
        }
		
        /// <summary>
        /// Every getter in this class calls GetMembers while Loaded is false, then returns the
        /// field as it stands.
        /// </summary>
        public Guid ID
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_ID;
            }
        }
        public String Name
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Name;
            }
        }
        public String Description
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Description;
            }
        }
        /// <summary>
        /// Returns the column value exactly as stored in the row; no conversion is applied here.
        /// </summary>
        public String Password
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Password;
            }
        }
        public DateTime PasswordDate
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_PasswordDate;
            }
        }
        public bool ForcePasswordChange
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_ForcePasswordChange;
            }
        }
        public bool PasswordLifetimeCheckDisabled
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_PasswordLifetimeCheckDisabled;
            }
        }
        public bool AccountDisabled
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_AccountDisabled;
            }
        }
        public int BadLoginCount
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_BadLoginCount;
            }
        }
        public String PasswordHistory
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_PasswordHistory;
            }
        }
        public String Culture
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Culture;
            }
        }
        public String UserSecurity
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_UserSecurity;
            }
        }
        public String Validity
        {
            get
            {
                if(!this.Loaded)
                { 
                    GetMembers();
                }
                return this.m_Validity;
            }
        } 
	}
	
}
