/*
 * Maintains a tree of browser nodes that loads lazily. Subclasses override LoadChildren to add the
 * children of a node, where null stands for the root level. Reload clears the tree and loads the
 * root level. BrowserEvents loads a node's children the first time it opens while empty. Selection
 * changes are forwarded to the Browser, which must be assigned before the user can select
 * anything. Selection and search helpers identify domain objects through each node's UserData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel;

namespace EltaNor.Controls.Browsers
{
	public class BrowserDocument : Component
	{
		protected readonly ListDocBase lvDocument;

		public BrowserDocument()
		{
			lvDocument = new ListDocBase( DocDataMode.Internal );
			// Routes branch-opening and selection callbacks from the list document back to this
			// component.
			lvDocument.Events = new BrowserEvents( this );
		}

		#region Properties

		[DefaultValue( null )]
		[Browsable( false )]
		public IApplicationConnection Connection { get; set; }
		[Browsable( true )]
		[DefaultValue( false )]
		public bool ExpandRootElements { get; set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Returns null when there is no active node or when its UserData is not a T.
		/// </summary>
		public T Selection<T>() where T : class
		{
			var node = lvDocument.GetSelection().ActiveNode;
			if ( node == null )
			{
				return null;
			}
			return node.UserData as T;
		}
		public IEnumerable<T> Selections<T>() where T : class
		{
			// Projects each selected node through Data<T>, one element per selected node.
			return from n in lvDocument.GetSelection() select n.Data<T>();
		}

		#endregion

		#region Methods

		public void Reload()
		{
			lvDocument.RemoveAll();
			Load( null );

			// Only the first root child is opened, and only when one exists.
			if ( ExpandRootElements && lvDocument.RootNode.ChildCount > 0 )
			{
				lvDocument.RootNode[0].Opened = true;
			}
		}

		#endregion

		internal ListDocBase LVDocument
		{
			get { return lvDocument; }
		}
		internal Browser Browser { get; set; }

		#region Node methods

		/// <summary>
		/// Uses the localized name as the node text and the description as its tooltip.
		/// </summary>
		protected ITreeNode AddNode( ITreeNode parent, ILocalizableRepositoryObject ro,
			Images icon, bool isParent, bool selectable )
		{
			return AddNode( parent, ro.LocalizedName,
				ro.Description, ro, icon, isParent, selectable );
		}
		protected ITreeNode AddNode( ITreeNode parent, string name, string tooltip, object userData,
			Images icon, bool isParent, bool selectable )
		{
			// The child's level is set one deeper than its parent's.
			var addNode = parent.AddChild( name, isParent, parent.Level + 1, userData );
			addNode.SetNodeIcon( icon );
			addNode.ToolTip = tooltip;

			return addNode;
		}
		/// <summary>
		/// Selects the node by ID, opens all of its ancestors, then scrolls the selection into
		/// view.
		/// </summary>
		protected void Select( ITreeNode node )
		{
			lvDocument.SelectNode( node.ID );
			node.OpenToRoot( true, false );
			lvDocument.EnsureSelectionVisible();
		}
		/// <summary>
		/// Walks up from inner to collect its ancestors, then walks down from the root, matching
		/// each level by reference on UserData. For example, if inner's parent is P1 and P1's
		/// parent is P0, the stack holds P0 on top of P1. The search matches P0 under the root,
		/// then P1 under P0, then inner under P1. It returns null if any level has no match.
		/// </summary>
		protected ITreeNode FindNode<TInner, TParent>( TInner inner, Func<TInner, TParent> getParent, Func<TParent, TParent> getParent2 )
			where TInner : class
			where TParent : class
		{
			if ( inner == null )
			{
				return null;
			}

			var parents = new Stack<TParent>();
			for ( var parent = getParent( inner ); parent != null; parent = getParent2( parent ) )
			{
				parents.Push( parent );
			}

			var node = lvDocument.RootNode;
			while ( parents.Count > 0 )
			{
				// Each level is opened before its children are searched.
				node.Opened = true;
				node = node.GetChilds( false ).Cast<ITreeNode>().FirstOrDefault( child => ReferenceEquals( child.UserData, parents.Peek() ) );
				if ( node == null )
				{
					return null;
				}
				parents.Pop();
			}
			node.Opened = true;
			return node.GetChilds( false ).Cast<ITreeNode>().FirstOrDefault( child => ReferenceEquals( child.UserData, inner ) );
		}

		protected virtual void LoadChildren( ITreeNode node )
		{
		}

		private void Load( ITreeNode node )
		{
			try
			{
				// Updates are suspended while children are added, and the finally block turns them
				// back on even if LoadChildren throws.
				lvDocument.Update = false;
				LoadChildren( node );
			}
			finally
			{
				lvDocument.Update = true;
			}
		}

		#endregion

		#region Helper classes

		private class BrowserEvents : ListDocumentEvents<BrowserDocument>
		{
			public BrowserEvents( BrowserDocument parent ) : base( parent )
			{
			}

			public override void BranchOpening( ITreeNode node )
			{
				// Loading only when the node is empty keeps a reopened branch from getting
				// duplicate children.
				if ( node.ChildCount == 0 )
				{
					Parent.Load( node );
				}
			}
			public override void SelectionChanged( ITreeNode newNode )
			{
				Parent.Browser.FireSelectionChanged( newNode );
			}
		}

		#endregion
	}
}
