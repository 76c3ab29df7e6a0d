/*
 * Maps one row of the VisualFrameworkTreeNode table onto a tracked object: RefreshMember copies
 * columns into fields, turning DBNull into Guid.Empty, null or a null DoubleValue, and
 * UpdateMember writes the fields back into a row array by column position, turning those empty
 * values back into DBNull. Getters call OnAccess before returning a field. Setters change anything
 * only when CanChange(true) allows it, and then call SetChanged. Query is loaded lazily and
 * tracked by two flags through LoadLazy, FreeUnchangedLazyProperties and UpdateMemberFinished.
 * Referenced objects are looked up by ID in Root().Cache first, then through a collection filtered
 * to that ID. The child node and action collections are created on first read and are refreshed,
 * unloaded and saved together with this node.
 */
#pragma warning disable 108
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Class representing a VisualFrameworkTreeNode object.
	/// </summary>
	public class VisualFrameworkTreeNode : DataObjectBase
	{
		/// <summary>
		/// OBJECT_TYPE is what both ObjectType() and the static ObjectName() return.
		/// OBJECTGROUP_SSO is what IsSsoMember() reports.
		/// </summary>
		internal const string CLASSNAME = "VisualFrameworkTreeNode";
		internal const string OBJECT_TYPE = "VisualFrameworkTreeNode";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These column names serve as DataRow indexers in RefreshMember and LoadLazy. They are
		/// also used to find column positions in UpdateMember, and DataMembers lists them.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		internal const string MEMBER_IDPARENTTREENODE = "IDParentTreeNode";
		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
		internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";
		internal const string MEMBER_QUERY = "Query";
		internal const string MEMBER_IDSHAREDMEDIAICONEXPANDED = "IDSharedMediaIconExpanded";
		internal const string MEMBER_IDSHAREDMEDIAICONCOLLAPSED = "IDSharedMediaIconCollapsed";
		internal const string MEMBER_IDENTIFIER = "Identifier";

		/// <summary>
		/// Name of the ID property
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		/// <summary>
		/// Name of the IDVisualFramework property
		/// </summary>
		public static string Property_IDVisualFramework
		{
			get { return MEMBER_IDVISUALFRAMEWORK; }
		}
		/// <summary>
		/// Name of the ChildOrder property
		/// </summary>
		public static string Property_ChildOrder
		{
			get { return MEMBER_CHILDORDER; }
		}
		/// <summary>
		/// Name of the IDParentTreeNode property
		/// </summary>
		public static string Property_IDParentTreeNode
		{
			get { return MEMBER_IDPARENTTREENODE; }
		}
		/// <summary>
		/// Name of the IDProjectSharedString property
		/// </summary>
		public static string Property_IDProjectSharedString
		{
			get { return MEMBER_IDPROJECTSHAREDSTRING; }
		}
		/// <summary>
		/// Name of the IDVisualFrameworkMenu property
		/// </summary>
		public static string Property_IDVisualFrameworkMenu
		{
			get { return MEMBER_IDVISUALFRAMEWORKMENU; }
		}
		/// <summary>
		/// Name of the Query property
		/// </summary>
		public static string Property_Query
		{
			get { return MEMBER_QUERY; }
		}
		/// <summary>
		/// Name of the IDSharedMediaIconExpanded property
		/// </summary>
		public static string Property_IDSharedMediaIconExpanded
		{
			get { return MEMBER_IDSHAREDMEDIAICONEXPANDED; }
		}
		/// <summary>
		/// Name of the IDSharedMediaIconCollapsed property
		/// </summary>
		public static string Property_IDSharedMediaIconCollapsed
		{
			get { return MEMBER_IDSHAREDMEDIAICONCOLLAPSED; }
		}
		/// <summary>
		/// Name of the Identifier property
		/// </summary>
		public static string Property_Identifier
		{
			get { return MEMBER_IDENTIFIER; }
		}
		/// <summary>
		/// Builds a new collection on every call, listing all ten columns, including the lazily
		/// loaded Query.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDVISUALFRAMEWORK, MEMBER_CHILDORDER, MEMBER_IDPARENTTREENODE, MEMBER_IDPROJECTSHAREDSTRING, MEMBER_IDVISUALFRAMEWORKMENU, MEMBER_QUERY, MEMBER_IDSHAREDMEDIAICONEXPANDED, MEMBER_IDSHAREDMEDIAICONCOLLAPSED, MEMBER_IDENTIFIER };
		}
		/// <summary>
		/// Created from m_ID on the first read of Oid and then reused.
		/// </summary>
		private ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDVisualFramework;
		/// <summary>
		/// Starts as a DoubleValue built from DoubleValue.DefaultValue and false. Clear, and
		/// RefreshMember on a DBNull column, set it to null.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		private System.Guid m_IDParentTreeNode;
		private System.Guid m_IDProjectSharedString;
		private System.Guid m_IDVisualFrameworkMenu;
		private string m_Query;
		/// <summary>
		/// m_Lazy_Query is true once m_Query holds a loaded or assigned value. m_Changed_Query is
		/// true only between a Query assignment and the next UpdateMemberFinished or LoadLazy
		/// reload.
		/// </summary>
		private bool m_Lazy_Query;
		private bool m_Changed_Query;
		private System.Guid m_IDSharedMediaIconExpanded;
		private System.Guid m_IDSharedMediaIconCollapsed;
		private int m_Identifier;
		/// <summary>
		/// Both stay null until their getters first run with a non-empty ID, and Clear sets them
		/// back to null.
		/// </summary>
		private VisualFrameworkTreeNodes m_VisualFrameworkTreeNodes;
		private VisualFrameworkTreeNodeActions m_VisualFrameworkTreeNodeActions;
		protected internal VisualFrameworkTreeNode(DataCollectionBase<VisualFrameworkTreeNode> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
		public override System.Guid Identification() { return m_ID; }
		/// <summary>
		/// Only m_ID is replaced here. An ObjectId already cached in _id by Oid keeps the earlier
		/// value.
		/// </summary>
		internal override void Identification(System.Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
		internal override bool MultipleParentType() { return true; }
		/// <summary>
		/// No identifying name is offered for this type, and MakeNameUnique below returns false.
		/// </summary>
		public override string IdentificationName() { return ""; }
		public override string ObjectType() { return OBJECT_TYPE; }
		/// <summary>
		/// Return the name of the database table that holds VisualFrameworkTreeNode objects.
		/// </summary>
		public static string ObjectName() { return OBJECT_TYPE; }
		/// <summary>
		/// Does nothing for a node whose ID is Guid.Empty. Only collections that already exist are
		/// force-refreshed; none are created here.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (this.ID == System.Guid.Empty) { return; }
			if (m_VisualFrameworkTreeNodes != null) { m_VisualFrameworkTreeNodes.ForceRefresh(); }
			if (m_VisualFrameworkTreeNodeActions != null) { m_VisualFrameworkTreeNodeActions.ForceRefresh(); }
		}
		protected override bool MakeNameUnique() { return false; }
		/// <summary>
		/// Runs base.Clear first, then empties the data fields and drops both child collections.
		/// m_ID, _id and the two Query flags are not reset.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDVisualFramework = System.Guid.Empty;
			m_ChildOrder.SetNull();
			m_IDParentTreeNode = System.Guid.Empty;
			m_IDProjectSharedString = System.Guid.Empty;
			m_IDVisualFrameworkMenu = System.Guid.Empty;
			m_Query = null;
			m_IDSharedMediaIconExpanded = System.Guid.Empty;
			m_IDSharedMediaIconCollapsed = System.Guid.Empty;
			m_Identifier = 0;
			m_VisualFrameworkTreeNodes = null;
			m_VisualFrameworkTreeNodeActions = null;
		}
		internal override bool SupportLazyLoading() { return true; }
		/// <summary>
		/// ID, IDVisualFramework and Identifier are read without a DBNull check, while the other
		/// optional columns fall back to Guid.Empty or a null ChildOrder. Query is not read here;
		/// LoadLazy fills it.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
			if (!(dr[MEMBER_CHILDORDER] is DBNull)) { m_ChildOrder.Value = (Convert.ToDouble(dr[MEMBER_CHILDORDER])); } else { m_ChildOrder.SetNull(); }
			if (!(dr[MEMBER_IDPARENTTREENODE] is DBNull)) { m_IDParentTreeNode = DWConvertion.ToGuid(dr[MEMBER_IDPARENTTREENODE].ToString()); } else { m_IDParentTreeNode = System.Guid.Empty; }
			if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull)) { m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString()); } else { m_IDProjectSharedString = System.Guid.Empty; }
			if (!(dr[MEMBER_IDVISUALFRAMEWORKMENU] is DBNull)) { m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENU].ToString()); } else { m_IDVisualFrameworkMenu = System.Guid.Empty; }
			if (!(dr[MEMBER_IDSHAREDMEDIAICONEXPANDED] is DBNull)) { m_IDSharedMediaIconExpanded = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICONEXPANDED].ToString()); } else { m_IDSharedMediaIconExpanded = System.Guid.Empty; }
			if (!(dr[MEMBER_IDSHAREDMEDIAICONCOLLAPSED] is DBNull)) { m_IDSharedMediaIconCollapsed = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICONCOLLAPSED].ToString()); } else { m_IDSharedMediaIconCollapsed = System.Guid.Empty; }
			// Convert.ToInt32 accepts any numeric column type, so a stored long 7 becomes 7. A
			// DBNull value makes it throw InvalidCastException.
			m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);
		}
		/// <summary>
		/// Loads the lazy properties first unless they are already loaded. Otherwise an unloaded
		/// Query would be written back as null over the stored text. Each value goes to the slot
		/// dt.Columns.IndexOf returns for its name, so arr must match dt's column layout. For
		/// example, an IDParentTreeNode of Guid.Empty is written as DBNull.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded()) { LoadLazyProperties(true); }
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
			if (m_ChildOrder.Null) { arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value; }
			if (m_IDParentTreeNode == System.Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_IDPARENTTREENODE)] = System.DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_IDPARENTTREENODE)] = m_IDParentTreeNode; }
			if (m_IDProjectSharedString == System.Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = System.DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString; }
			if (m_IDVisualFrameworkMenu == System.Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = System.DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = m_IDVisualFrameworkMenu; }
			// Query is written as it stands, so a null m_Query is placed as null rather than
			// DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_QUERY)] = m_Query;
			if (m_IDSharedMediaIconExpanded == System.Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONEXPANDED)] = System.DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONEXPANDED)] = m_IDSharedMediaIconExpanded; }
			if (m_IDSharedMediaIconCollapsed == System.Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONCOLLAPSED)] = System.DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICONCOLLAPSED)] = m_IDSharedMediaIconCollapsed; }
			arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
		}
		/// <summary>
		/// Clearing the changed flag after a save lets FreeUnchangedLazyProperties release Query
		/// again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_Query = false;
		}
		/// <summary>
		/// Has an effect only while the object IsValid. Query is read when it has not been loaded,
		/// or when refresh is true. With m_Lazy_Query true and refresh false, the current value,
		/// even an unsaved edit, is kept.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				if (!m_Lazy_Query || (m_Lazy_Query && refresh))
				{
					if (!(dr[MEMBER_QUERY] is DBNull)) { m_Query = (String)dr[MEMBER_QUERY]; } else { m_Query = null; }
					m_Lazy_Query = true;
					m_Changed_Query = false;
				}
			}
		}
		/// <summary>
		/// Query is released only when it was loaded and not edited, so pending edits survive. The
		/// recursive flag passes the unload to any child collections already created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_Query && !m_Changed_Query)
			{
				m_Lazy_Query = false;
				m_Query = null;
			}
			if (recursive)
			{
				if (m_VisualFrameworkTreeNodes != null) { m_VisualFrameworkTreeNodes.UnloadLazyProperties(true); }
				if (m_VisualFrameworkTreeNodeActions != null) { m_VisualFrameworkTreeNodeActions.UnloadLazyProperties(true); }
			}
		}
		/// <summary>
		/// An invalid node returns true without saving anything. A valid node saves itself only
		/// when checked out or new, then its actions, then its child nodes. It returns false at the
		/// first failure, leaving the later steps unsaved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew) { if (!this.Update(throwException)) { return false; } }
				if (recursive) { if (m_VisualFrameworkTreeNodeActions != null && !m_VisualFrameworkTreeNodeActions.UpdateChilds(recursive, throwException)) { return false; } }
				if (recursive) { if (m_VisualFrameworkTreeNodes != null && !m_VisualFrameworkTreeNodes.UpdateChilds(recursive, throwException)) { return false; } }
			}
			return true;
		}
		/// <summary>
		/// ID of this <see cref="VisualFrameworkTreeNode"/>.
		/// </summary>
		public System.Guid ID
		{
			get { return m_ID; }
		}
		/// <summary>
		/// Gets object identificator.
		/// </summary>
		public ObjectId Oid
		{
			// The ObjectId is built once from m_ID and then reused by later reads.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}
		/// <summary>
		/// Get the history object representing the VisualFrameworkTreeNodeHistory object.
		/// </summary>
		public VisualFrameworkTreeNodeHistories History
		{
			get
			{
				// Every read asks the factory for a new history collection for this node; no
				// result is cached.
				VisualFrameworkTreeNodeHistories hs = this.Root().Factory.CreateVisualFrameworkTreeNodeHistories(this.Root(), this);
				return hs;
			}
		}
		/// <summary>
		/// IDVisualFramework of this <see cref="VisualFrameworkTreeNode"/>.
		/// </summary>
		public System.Guid IDVisualFramework
		{
			// The getter calls OnAccess first. In the setter, OnAccess runs only when the root's
			// AllowSetterToRefreshMember is set.
			get { OnAccess(); return m_IDVisualFramework; }
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_IDVisualFramework = value;
					// After the new ID is stored, the resolved VisualFramework is compared with
					// the current Parent. If Parent is not that framework's
					// VisualFrameworkTreeNodes collection, the node is moved there. Setting
					// Guid.Empty resolves to null and leaves Parent as it was.
					if (this.VisualFramework != null && !Parent.Equals(this.VisualFramework.VisualFrameworkTreeNodes))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "VisualFrameworkTreeNode {0} is changing Parent to {1}", this.Identification(), this.VisualFramework.Identification());
						this.Parent = this.VisualFramework.VisualFrameworkTreeNodes;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The VisualFramework whose ID (IDVisualFramework) is set to IDVisualFramework.
		/// This property returns Nothing if IDVisualFramework is set to System.Guid.Empty.
		/// </summary>
		public VisualFramework VisualFramework
		{
			// Unlike the other reference getters, this one does not call OnAccess before reading
			// m_IDVisualFramework.
			get
			{
				if (m_IDVisualFramework != System.Guid.Empty)
				{
					// A cached object of the right type is returned directly. Only on a cache
					// miss, or a different type, is a collection filtered on the uppercased ID
					// built and indexed by that ID.
					ITreeBase obj = this.Root().Cache.GetObject(m_IDVisualFramework);
					if ((obj is AlnoLix.Tree.VisualFramework))
					{
						return (AlnoLix.Tree.VisualFramework)obj;
					}
					VisualFrameworks ds = this.Root().Factory.CreateVisualFrameworks(null, this.IsReadOnly);
					ds.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");
					return ds[m_IDVisualFramework];
				}
				return null;
			}
		}
		/// <summary>
		/// ChildOrder of this <see cref="VisualFrameworkTreeNode"/>.
		/// </summary>
		public DoubleValue ChildOrder
		{
			get { OnAccess(); return m_ChildOrder; }
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// IDParentTreeNode of this <see cref="VisualFrameworkTreeNode"/>.
		/// </summary>
		public System.Guid IDParentTreeNode
		{
			get { OnAccess(); return m_IDParentTreeNode; }
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_IDParentTreeNode = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Returns or sets the raw field without OnAccess, CanChange or SetChanged, unlike the
		/// ProjectSharedString property.
		/// </summary>
		public System.Guid ProjectSharedStringID
		{
			get { return m_IDProjectSharedString; }
			internal set { m_IDProjectSharedString = value; }
		}
		/// <summary>
		/// The ProjectSharedString whose ID (IDProjectSharedString) is set to IDProjectSharedString.
		/// This property returns Nothing if IDProjectSharedString is set to System.Guid.Empty.
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectSharedString != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectSharedString);
					if ((obj is AlnoLix.Tree.ProjectSharedString))
					{
						return (AlnoLix.Tree.ProjectSharedString)obj;
					}
					ProjectSharedStrings ds = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
					ds.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
					return ds[m_IDProjectSharedString];
				}
				return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					// Stores an ID only for an object under the same Root. A null value or an
					// object from another root clears the reference to Guid.Empty.
					if (value != null) { if (this.Root() == value.Root()) { m_IDProjectSharedString = value.Identification(); } else { m_IDProjectSharedString = System.Guid.Empty; } } else { m_IDProjectSharedString = System.Guid.Empty; }
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Raw field access, like ProjectSharedStringID, with no OnAccess or change tracking.
		/// </summary>
		public System.Guid VisualFrameworkMenuID
		{
			get { return m_IDVisualFrameworkMenu; }
			internal set { m_IDVisualFrameworkMenu = value; }
		}
		/// <summary>
		/// The VisualFrameworkMenu whose ID (IDVisualFrameworkMenu) is set to IDVisualFrameworkMenu.
		/// This property returns Nothing if IDVisualFrameworkMenu is set to System.Guid.Empty.
		/// </summary>
		public VisualFrameworkMenu VisualFrameworkMenu
		{
			get
			{
				OnAccess();
				if (m_IDVisualFrameworkMenu != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDVisualFrameworkMenu);
					if ((obj is AlnoLix.Tree.VisualFrameworkMenu))
					{
						return (AlnoLix.Tree.VisualFrameworkMenu)obj;
					}
					VisualFrameworkMenus ds = this.Root().Factory.CreateVisualFrameworkMenus(null, this.IsReadOnly);
					ds.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFrameworkMenu.ToString().ToUpper() + "'");
					return ds[m_IDVisualFrameworkMenu];
				}
				return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					// Same rule as the other reference setters: an ID is kept only from a menu
					// with the same Root, and anything else stores Guid.Empty.
					if (value != null) { if (this.Root() == value.Root()) { m_IDVisualFrameworkMenu = value.Identification(); } else { m_IDVisualFrameworkMenu = System.Guid.Empty; } } else { m_IDVisualFrameworkMenu = System.Guid.Empty; }
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Query of this <see cref="VisualFrameworkTreeNode"/>.
		/// </summary>
		public string Query
		{
			get
			{
				OnAccess();
				// Loads lazily only when Query has not been filled and the object's lazy
				// properties are not already loaded.
				if (!m_Lazy_Query && !LazyLoaded()) { LoadLazyProperties(true); }
				return m_Query;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					// Marking Query as loaded and changed keeps a later getter from reloading it
					// and keeps FreeUnchangedLazyProperties from discarding it.
					m_Query = value;
					m_Lazy_Query = true;
					m_Changed_Query = true;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Raw field access to the expanded-icon ID, bypassing OnAccess and change tracking.
		/// </summary>
		public System.Guid SharedMediaIconExpandedID
		{
			get { return m_IDSharedMediaIconExpanded; }
			internal set { m_IDSharedMediaIconExpanded = value; }
		}
		/// <summary>
		/// The ProjectSharedMedia whose ID (IDSharedMediaIconExpanded) is set to IDSharedMediaIconExpanded.
		/// This property returns Nothing if IDSharedMediaIconExpanded is set to System.Guid.Empty.
		/// </summary>
		public ProjectSharedMedia SharedMediaIconExpanded
		{
			get
			{
				OnAccess();
				// Resolves through the cache, then through a one-ID ProjectSharedMedias
				// collection, the same way SharedMediaIconCollapsed does.
				if (m_IDSharedMediaIconExpanded != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDSharedMediaIconExpanded);
					if ((obj is AlnoLix.Tree.ProjectSharedMedia))
					{
						return (AlnoLix.Tree.ProjectSharedMedia)obj;
					}
					ProjectSharedMedias ds = this.Root().Factory.CreateProjectSharedMedias(null, this.IsReadOnly);
					ds.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSharedMediaIconExpanded.ToString().ToUpper() + "'");
					return ds[m_IDSharedMediaIconExpanded];
				}
				return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					if (value != null) { if (this.Root() == value.Root()) { m_IDSharedMediaIconExpanded = value.Identification(); } else { m_IDSharedMediaIconExpanded = System.Guid.Empty; } } else { m_IDSharedMediaIconExpanded = System.Guid.Empty; }
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Raw field access to the collapsed-icon ID, bypassing OnAccess and change tracking.
		/// </summary>
		public System.Guid SharedMediaIconCollapsedID
		{
			get { return m_IDSharedMediaIconCollapsed; }
			internal set { m_IDSharedMediaIconCollapsed = value; }
		}
		/// <summary>
		/// The ProjectSharedMedia whose ID (IDSharedMediaIconCollapsed) is set to IDSharedMediaIconCollapsed.
		/// This property returns Nothing if IDSharedMediaIconCollapsed is set to System.Guid.Empty.
		/// </summary>
		public ProjectSharedMedia SharedMediaIconCollapsed
		{
			get
			{
				OnAccess();
				if (m_IDSharedMediaIconCollapsed != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDSharedMediaIconCollapsed);
					if ((obj is AlnoLix.Tree.ProjectSharedMedia))
					{
						return (AlnoLix.Tree.ProjectSharedMedia)obj;
					}
					ProjectSharedMedias ds = this.Root().Factory.CreateProjectSharedMedias(null, this.IsReadOnly);
					ds.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSharedMediaIconCollapsed.ToString().ToUpper() + "'");
					return ds[m_IDSharedMediaIconCollapsed];
				}
				return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					// Only a ProjectSharedMedia from the same Root keeps its ID; null or a foreign
					// object stores Guid.Empty.
					if (value != null) { if (this.Root() == value.Root()) { m_IDSharedMediaIconCollapsed = value.Identification(); } else { m_IDSharedMediaIconCollapsed = System.Guid.Empty; } } else { m_IDSharedMediaIconCollapsed = System.Guid.Empty; }
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Identifier of this <see cref="VisualFrameworkTreeNode"/>.
		/// </summary>
		public int Identifier
		{
			// Plain integer member, zero after Clear, with the same OnAccess and CanChange
			// handling as ChildOrder.
			get { OnAccess(); return m_Identifier; }
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Identifier = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The VisualFrameworkTreeNodes collection where IDParentTreeNode property is set to this object's ID.
		/// </summary>
		public VisualFrameworkTreeNodes VisualFrameworkTreeNodes
		{
			get {
				// Returns null while this node's identification is Guid.Empty. Once created, the
				// collection is kept and reused.
				if (m_VisualFrameworkTreeNodes == null && this.Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkTreeNodes = this.Root().Factory.CreateVisualFrameworkTreeNodes(this, IsReadOnly);
					// Filters on IDParentTreeNode equal to this node's uppercased ID. The second
					// Init argument is false for a new node and true otherwise.
					m_VisualFrameworkTreeNodes.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.VisualFrameworkTreeNode.MEMBER_IDPARENTTREENODE + "='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkTreeNodes;
			}
		}
		/// <summary>
		/// The VisualFrameworkTreeNodeActions collection where IDVisualFrameworkTreeNode property is set to this object's ID.
		/// </summary>
		public VisualFrameworkTreeNodeActions VisualFrameworkTreeNodeActions
		{
			get {
				if (m_VisualFrameworkTreeNodeActions == null && this.Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkTreeNodeActions = this.Root().Factory.CreateVisualFrameworkTreeNodeActions(this, IsReadOnly);
					// Same pattern as the child node collection, but filtered on the
					// IDVisualFrameworkTreeNode column of the actions table.
					m_VisualFrameworkTreeNodeActions.Init(DataObjectBase.WC_PREFIX + "IDVisualFrameworkTreeNode='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkTreeNodeActions;
			}
		}
	}
}
#pragma warning restore 108
