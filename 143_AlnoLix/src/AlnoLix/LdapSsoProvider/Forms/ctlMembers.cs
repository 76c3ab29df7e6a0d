/*
 * Shows directory members in a checkbox tree, optionally grouped under two header nodes for users
 * and groups, with a search filter strip above the tree. FillMembers loads everything from an
 * IMembersProvider. The IMembersChangedListener methods add or remove members one at a time
 * through the INodesUpdater methods. Totals set at fill time and visible counts kept by node
 * creation, removal and filtering together produce the header captions. Checking a member node
 * records it in selectedNodes, which GetSelection reads, and double-clicking a member raises
 * MemberDoubleClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

using AlnoLix.LdapSsoProvider.Classes;
using AlnoLix.SsoProvider;
using AlnoLix.LdapSsoProvider;
using System.Drawing;

namespace AlnoLix.LdapSsoProvider.Forms
{
	internal class ctlMembers : UserControl, IMembersChangedListener, MembersControlProperties, INodesUpdater
	{
        private IContainer components;
        private TreeView view;
		
		/// <summary>
		/// Header nodes, non-null only while CreateGroups is true; their Tag is null, so they
		/// cannot be checked and GetAll skips them.
		/// </summary>
		private TreeNode usersNode;
		private TreeNode groupsNode;
		
		private bool createGroups;
		private bool showCaption;
		
		private ctlSearchFilter filter;
		
		/// <summary>
		/// Totals are set by FillMembers. The visible counts rise and fall as nodes are created,
		/// removed or filtered out, and UpdateCountTexts compares the two.
		/// </summary>
		private int usersTotal;
		private int groupsTotal;

		private int usersVisible;
		private int groupsVisible;

		/// <summary>
		/// Expansion state of the header nodes, saved before a filter run and restored after it.
		/// </summary>
		private bool usersOpened;
		private bool groupsOpened;
		
		/// <summary>
		/// Checked member nodes in check order, kept in step by View_AfterCheck, node removal and
		/// Clear.
		/// </summary>
		private List<TreeNode> selectedNodes;

        private void InitializeComponent()
        {
            this.view = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.view.CheckBoxes = true;
            this.view.Location = new System.Drawing.Point(0, 23);
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(150, 121);
            this.view.TabIndex = 0;
            // 
            // ctlMembers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.view);
            this.Name = "ctlMembers";
            this.ResumeLayout(false);
        }

        public event EventHandler<TransferEventArgs> MemberDoubleClick;

		public ctlMembers()
		{
            this.InitializeComponent();
			this.InitializeComponents();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
            
			this.view.NodeMouseDoubleClick -= this.View_NodeDoubleClicked;
			this.view.BeforeCheck -= this.View_BeforeCheck;
			this.view.AfterCheck -= this.View_AfterCheck;
			
			if (this.filter != null) {
				this.filter.Filtered -= this.Document_Filtered;
				this.filter.Filtering -= this.Document_Filtering;
				this.filter.Dispose();
			}
		}
		
		public bool ShowFindControl {
			get {
				return this.filter != null;
			}
			set {
				// Any existing strip is detached first and the view takes the whole client area.
				// When enabled, a new strip is docked at the top and the view is placed below it,
				// with its height reduced by the strip's height.
				if (this.ShowFindControl != value)
				{
					this.SuspendLayout();
					if (this.filter != null) {
						this.filter.Parent = null;
						this.filter.Filtered -= this.Document_Filtered;
						this.filter.Filtering -= this.Document_Filtering;

						this.filter = null;
						this.view.Bounds = this.ClientRectangle;
					}
					
					if (value) {
						this.filter = new ctlSearchFilter(this.view, this);
						this.filter.Location = new Point(0, 0);
						this.filter.Width = this.ClientRectangle.Width;
						this.filter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
						this.filter.Parent = this;
						this.filter.Filtering += this.Document_Filtering;
						this.filter.Filtered += this.Document_Filtered;
						
						this.view.Location = new Point(this.filter.Left, this.filter.Bottom);
						this.view.Size = new System.Drawing.Size(this.ClientRectangle.Width, this.ClientRectangle.Height - this.filter.Height);
						this.view.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
					}
					this.ResumeLayout(true);
					this.view.Invalidate();
				}
			}
		}

		public IFilter FindFilter {
			get {
				if (this.filter == null)
					return null;
				return this.filter.Filter;
			}
			// Ignored while no search strip exists, so ShowFindControl must be true before a
			// filter is assigned.
			set {
				if (this.filter != null)
					this.filter.Filter = value;
			}
		}
		
		public bool CreateGroups {
			get {
				return this.createGroups;
			}
			set {
				// Turning grouping on creates the headers and moves each root member node under
				// the header for its MemberType. Turning it off moves the children back to the
				// root and drops the headers. ToList snapshots the nodes because they are moved
				// while being iterated.
				if (this.createGroups != value) {
					this.createGroups = value;
					this.view.ShowRootLines = value;

					if (value) {
						this.CreateGroupNodes();

						SsoMember ssoMember;
						foreach (TreeNode child in this.view.Nodes.Cast<TreeNode>().ToList()) {
							ssoMember = (child.Tag as SsoMember);
							if (ssoMember != null) {
								if (ssoMember.MemberType == SsoMemberType.User)
									{ child.Remove(); this.usersNode.Nodes.Add(child); }
								else if (ssoMember.MemberType == SsoMemberType.Group)
									{ child.Remove(); this.groupsNode.Nodes.Add(child); }
							}
						}
					}
					else {
						foreach (TreeNode child in this.groupsNode.Nodes.Cast<TreeNode>().ToList()) { child.Remove(); this.view.Nodes.Add(child); };
						foreach (TreeNode child in this.usersNode.Nodes.Cast<TreeNode>().ToList()) { child.Remove(); this.view.Nodes.Add(child); };
						
						((INodesUpdater)this).Remove(this.usersNode);
						((INodesUpdater)this).Remove(this.groupsNode);
						this.usersNode = null;
						this.groupsNode = null;
					}
				}
			}
		}
		
		public bool ShowCaption {
			get {
				return this.showCaption;
			}
			set {
				if (this.showCaption != value) {
					this.showCaption = value;
					this.view.Invalidate();
				}
			}
		}
		
		public String CaptionText {
			// The caption text is not stored; reads always give an empty string.
			get { return String.Empty; }
			set {}
		}

		private void InitializeComponents()
		{
			this.selectedNodes = new List<TreeNode>();
			
			this.SuspendLayout();
			// The order matters. The filter strip must exist before FindFilter is set, and
			// createGroups starts false, so setting it to true runs the setter and creates the
			// header nodes.
			this.ShowCaption = true;

			this.ShowFindControl = true;
			this.CreateGroups = true;
			this.FindFilter = new ContainsTextFilter();
			
			// Image index 0 is the group icon and index 1 the user icon, matching iconIdx in
			// CreateNode.
			var imageList = new ImageList();
			imageList.Images.Add(Images.Group);
			imageList.Images.Add(Images.User);
			this.view.TreeViewNodeSorter = new NodeComparer();
			this.view.ImageList = imageList;
			
			this.view.NodeMouseDoubleClick += this.View_NodeDoubleClicked;
			this.view.BeforeCheck += this.View_BeforeCheck;
			this.view.AfterCheck += this.View_AfterCheck;

			this.view.Parent = (Control)this;

			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// With clear left true, the tree, selection and counters are reset and the headers
		/// recreated before loading. With false, the nodes are appended, and the totals count only
		/// this load.
		/// </summary>
		public void FillMembers(IMembersProvider members, bool clear = true)
		{
			using (new UpdateDisabler(this.view))
			{
				if (clear)
					this.Clear();

				if (this.CreateGroups) {
					this.groupsTotal = this.FillMembers(members.GetAllGroups(), this.groupsNode.Nodes);
					this.usersTotal = this.FillMembers(members.GetAllUsers(), this.usersNode.Nodes);
				}
				else {
					this.groupsTotal = this.FillMembers(members.GetAllGroups(), this.view.Nodes);
					this.usersTotal = this.FillMembers(members.GetAllUsers(), this.view.Nodes);
				}
				
                // Update counts
                this.UpdateCountTexts();
			}
		}
		
		private Int32 FillMembers(IEnumerable<SsoMember> members, TreeNodeCollection root)
		{
			// CreateNode always returns a node, so each member adds 1 and the sum is the member
			// count; an empty sequence gives 0.
			return members.Any() ? members.Sum(ssoMember => this.CreateNode(ssoMember, root) ? 1 : 0) : 0;
		}
		
		#region INodesUpdater implementation

        /// <summary>
        /// Places the member under the header for its type, or at the root when grouping is off.
        /// </summary>
        Boolean INodesUpdater.Create(SsoMember member)
		{
			return this.CreateNode(member, this.GetParentOf(member));
		}
		
		private Boolean CreateNode(SsoMember member, TreeNodeCollection parent)
		{
			return (this.CreateNode(parent, member.Name, (member.MemberType == SsoMemberType.User ? 1 : 0), member) != null);
		}

		/// <summary>
		/// Header nodes pass a null member, which gives them an empty key and a null Tag and leaves
		/// the visible counts unchanged.
		/// </summary>
		private TreeNode CreateNode(TreeNodeCollection parent, string text, int iconIdx, SsoMember ssoMember = null)
		{
			var node = parent.Add(text);
			node.Name = CreateTreeNodeKey(ssoMember);
			node.ImageIndex = node.SelectedImageIndex = node.StateImageIndex = iconIdx;
			node.Tag = ssoMember;
			
			if (ssoMember is SsoUser)
				this.usersVisible++;
			else if (ssoMember is SsoGroup)
				this.groupsVisible++;
			
			return node;
		}

		/// <summary>
		/// Lowers the visible count that matches the Tag's runtime type; header nodes change no
		/// count.
		/// </summary>
		Boolean INodesUpdater.Remove(TreeNode node)
		{
			this.view.Nodes.Remove(node);
			this.selectedNodes.Remove(node);
            
			SsoMember ssoMember = (node.Tag as SsoMember);
			if (ssoMember is SsoUser)
				this.usersVisible--;
			else if (ssoMember is SsoGroup)
				this.groupsVisible--;

			return true;
		}

		private TreeNodeCollection GetParentOf(SsoMember ssoMember)
		{
			TreeNodeCollection parent = ((this.CreateGroups ? (ssoMember.MemberType == SsoMemberType.User ? this.usersNode : this.groupsNode).Nodes : this.view.Nodes));
			return parent;
		}
		
		#endregion

        /// <summary>
        /// Checked members take priority, and the highlighted node is used only when nothing is
        /// checked. A highlighted header node gives an empty list.
        /// </summary>
        internal IEnumerable<SsoMember> GetSelection()
		{
			// Get all checked
            List<SsoMember> selection = this.selectedNodes
				.Select(selected => selected.Tag)
				.OfType<SsoMember>()
				.ToList();
			
			// Or the one selected
			if (selection.Count == 0 && this.view.SelectedNode != null) {
				SsoMember asMember = this.view.SelectedNode.Tag as SsoMember;
				if (asMember != null)
					selection.Add(asMember);
			}
			
			return selection;
		}
		
		public IEnumerable<SsoMember> GetAll()
		{
			var list = new List<SsoMember>();
			GetAll(this.view.Nodes, list);
			return list;
		}
		
		/// <summary>
		/// Depth-first walk: header nodes are skipped but their children are still collected.
		/// </summary>
		private static void GetAll(TreeNodeCollection root, ICollection<SsoMember> collection)
		{
			foreach (TreeNode node in root) {
				SsoMember asMember = node.Tag as SsoMember;
				if (asMember != null)
					collection.Add(asMember);
				
				GetAll(node.Nodes, collection);
			}
		}
		
		/// <summary>
		/// Nodes.Clear also removes the header nodes, so CreateGroupNodes must run afterwards to
		/// recreate them.
		/// </summary>
		private void Clear()
		{
			using(new UpdateDisabler(this.view))
			{
				this.view.Nodes.Clear();
				this.selectedNodes.Clear();
				
				this.usersTotal = 0;
				this.groupsTotal = 0;
				this.usersVisible = 0;
				this.groupsVisible = 0;
				
	            this.CreateGroupNodes();
			}
		}
		
		private void CreateGroupNodes()
		{
			if (this.CreateGroups) {
				var strings = EmbeddedStringResourceManager.Singleton;
				this.usersNode = this.CreateNode(this.view.Nodes, strings.GetString("ctlMembersUsers"), 1, null);
				this.groupsNode = this.CreateNode(this.view.Nodes, strings.GetString("ctlMembersGroups"), 0, null);
				this.UpdateCountTexts();
			}
		}
		
		private void UpdateCountTexts()
		{
			var strings = EmbeddedStringResourceManager.Singleton;
            if (this.usersNode != null)
			{
				// Example: a total of 10 with 7 visible gives "(7/10)", and 10 visible gives
				// "(10)". A total of 0, as when members came only through
				// IMembersChangedListener.Add, shows the visible count.
				this.usersNode.Text = (this.usersTotal == 0)
					? String.Format("{0} ({1})", strings.GetString("ctlMembersUsers"), this.usersVisible)
					: ((this.usersVisible != this.usersTotal)
					   ? String.Format("{0} ({1}/{2})", strings.GetString("ctlMembersUsers"), this.usersVisible, this.usersTotal)
					   : String.Format("{0} ({1})", strings.GetString("ctlMembersUsers"), this.usersTotal));
			}

			if (this.groupsNode != null)
			{
				this.groupsNode.Text = (this.groupsTotal == 0)
					? String.Format("{0} ({1})", strings.GetString("ctlMembersGroups"), this.groupsVisible)
					: ((this.groupsVisible != this.groupsTotal)
					   ? String.Format("{0} ({1}/{2})", strings.GetString("ctlMembersGroups"), this.groupsVisible, this.groupsTotal)
					   : String.Format("{0} ({1})", strings.GetString("ctlMembersGroups"), this.groupsTotal));
			}
		}

		#region View events
		
		/// <summary>
		/// Fires only for member nodes; a header double-click raises nothing.
		/// </summary>
		private void View_NodeDoubleClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (this.MemberDoubleClick != null) {
				SsoMember asMember = e.Node.Tag as SsoMember;
				if (asMember != null) {
					TransferEventArgs args = new TransferEventArgs(new SsoMember[] { asMember });
					this.MemberDoubleClick(this, args);
				}
			}
		}

		private void Document_Filtering(object sender, EventArgs e)
		{
			// Saves each header's expansion and collapses it before the filter runs;
			// Document_Filtered re-expands the ones that were open.
			if (this.CreateGroups) {
				this.usersOpened = this.usersNode.IsExpanded;
				this.groupsOpened = this.groupsNode.IsExpanded;
				
				this.usersNode.Collapse();
				this.groupsNode.Collapse();
			}
		}
		
		private void Document_Filtered(object sender, FilterEventArgs e)
		{
			// Each filtered-out member lowers the visible count for its type before the captions
			// are refreshed; null entries are skipped.
			foreach (SsoMember node in e.FilteredNodes)
			{
				if (node != null)
				{
					if (node.MemberType == SsoMemberType.Group)
						this.groupsVisible--;
					else if (node.MemberType == SsoMemberType.User)
						this.usersVisible--;
				}
			}
			
			this.UpdateCountTexts();

			if (this.CreateGroups) {
				if (this.usersOpened) { this.usersNode.Expand(); }
				if (this.groupsOpened) { this.groupsNode.Expand(); }
			}
		}
		
		private void View_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Checked)
				this.selectedNodes.Add(e.Node);
			else
				this.selectedNodes.Remove(e.Node);
		}
		
		private void View_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			// Cancels the check on nodes without an SsoMember tag, so header nodes cannot be
			// checked and only member nodes reach selectedNodes.
			e.Cancel = ((e.Node.Tag as SsoMember) == null);
		}
		
		#endregion
		
		#region IMembersChangedListener implementation
		
		void IMembersChangedListener.Add(IEnumerable<SsoMember> members)
		{
            using(new UpdateDisabler(this.view))
			{
				foreach (var member in members)
				{
					// Searches every level by key and creates the node only if none exists, so
					// repeated adds do not duplicate a member.
					TreeNode[] result = this.view.Nodes.Find(CreateTreeNodeKey(member), true);
					if (result.Length == 0)
						((INodesUpdater)this).Create(member);
				}
				
				this.UpdateCountTexts();
			};
		}
		
		void IMembersChangedListener.Remove(IEnumerable<SsoMember> members)
		{
			using (new UpdateDisabler(this.view))
			{
				foreach(var member in members)
				{
					var type = member.MemberType;
					var identifier = member.Identifier;
                    
					// The key is built from type and name, so a found node is removed only if its
					// Identifier also matches. A different member sharing the name stays. Only the
					// first match is considered.
					TreeNode[] result = this.view.Nodes.Find(CreateTreeNodeKey(member), true);
					if (result.Length > 0)
					{
						TreeNode node = result[0];
						SsoMember treeMember = node.Tag as SsoMember;
						if (treeMember != null && treeMember.MemberType == type && treeMember.Identifier == identifier)
						{
							((INodesUpdater)this).Remove(result[0]);
						}
					}
				}
				
				this.UpdateCountTexts();
			}
		}
		
		#endregion

		#region Helpers
		
		/// <summary>
		/// Example: a member of type User named X gives "User\X", using the MemberType's string
		/// form. Header nodes get an empty key.
		/// </summary>
		private static String CreateTreeNodeKey(SsoMember ssoMember)
		{
			string treeNodeKey = string.Empty;
			
			// ssoMember can be NULL here for group nodes
			if (ssoMember != null)
				treeNodeKey = String.Format("{0}\\{1}", ssoMember.MemberType, ssoMember.Name);

			return treeNodeKey;
		}

		/// <summary>
		/// Sorts nodes by Text with String.Compare; arguments that are not TreeNodes sort after
		/// real nodes.
		/// </summary>
		private class NodeComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				TreeNode node1 = x as TreeNode;
				TreeNode node2 = y as TreeNode;
				if (node1 == null) return ((node2 == null) ? 0 : 1);
				if (node2 == null) return -1;
				return String.Compare(node1.Text, node2.Text);
			}
		}
		
		#endregion
	}
}
