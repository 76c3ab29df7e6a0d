/*
 * Lets a user hide the tree nodes the current filter accepts and later bring them back.
 * Filter_Click first restores the members hidden by the previous run through the updater. It then
 * copies the text box into the filter and walks the tree recursively, recording each accepted
 * node's SsoMember and removing the node. Clear_Click empties the text box and recreates the
 * recorded members. Filtering fires before a filter run, and Filtered fires after either button
 * with the members currently hidden. While the text box has focus, the parent form's accept button
 * is switched to Filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.LdapSsoProvider.Classes;
using AlnoLix.SsoProvider;

namespace AlnoLix.LdapSsoProvider.Forms
{
	internal class ctlSearchFilter : UserControl
	{
		private System.ComponentModel.IContainer components;
		private TextBox tbFilterText;
		private Button btnFilter;
		private Button btnClear;

		private readonly TreeView view;
		private readonly INodesUpdater updater;
		/// <summary>
		/// Members of the nodes removed by the last run. ClearFiltered recreates them through the
		/// updater and empties this list, which keeps it in step with what is missing from the
		/// tree.
		/// </summary>
		private readonly List<SsoMember> filteredNodes;
		/// <summary>
		/// Never null, because both the constructor and the Filter setter fall back to an
		/// EmptyFilter.
		/// </summary>
		private IFilter nodeFilter;
		/// <summary>
		/// The accept button the parent form had before the text box took focus; it is restored on
		/// LostFocus.
		/// </summary>
		private IButtonControl acceptButton;

		internal event EventHandler<EventArgs> Filtering;
		internal event EventHandler<FilterEventArgs> Filtered;

		public ctlSearchFilter(TreeView view, INodesUpdater updater)
		{
			this.view = view;
			this.updater = updater;
			filteredNodes = new List<SsoMember>();
			nodeFilter = new EmptyFilter();
			// InitializeComponent must run first because InitializeComponents attaches handlers to
			// the controls it creates.
			InitializeComponent();
			InitializeComponents();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			btnFilter.Click -= Filter_Click;
			btnClear.Click -= Clear_Click;
			tbFilterText.GotFocus -= FilterText_GotFocus;
			tbFilterText.LostFocus -= FilterText_LostFocus;
		}

		public IFilter Filter
		{
			get { return nodeFilter; }
			set
			{
				// Assigning null installs an EmptyFilter, so Filter_Click can call the filter
				// without a null check.
				IFilter filter = (value ?? new EmptyFilter());
				nodeFilter = filter;
			}
		}

		private void InitializeComponents()
		{
			btnFilter.Click += Filter_Click;
			btnClear.Click += Clear_Click;
			tbFilterText.GotFocus += FilterText_GotFocus;
			tbFilterText.LostFocus += FilterText_LostFocus;
		}

		private void ClearFiltered()
		{
			using (new UpdateDisabler(view))
			{
				foreach (SsoMember item in filteredNodes)
				{
					updater.Create(item);
				}
				filteredNodes.Clear();
			}
		}

		/// <summary>
		/// Recurses depth-first, including into the children of nodes it is about to remove.
		/// Removal waits for a second loop because removing from a collection while a foreach
		/// enumerates it would throw. A node the filter accepts stays in the tree if its Tag is not
		/// an SsoMember.
		/// </summary>
		private void ApplyFilter(TreeNodeCollection parent)
		{
			var nodesToRemove = new List<TreeNode>();
			foreach (TreeNode item in parent)
			{
				if (nodeFilter.Filter(item))
				{
					if (item.Tag is SsoMember)
					{
						var member = item.Tag as SsoMember;
						filteredNodes.Add(member);
						nodesToRemove.Add(item);
					}
				}
				ApplyFilter(item.Nodes);
			}
			foreach (TreeNode node in nodesToRemove)
			{
				view.Nodes.Remove(node);
			}
		}

		#region Firing events

		private void FireFiltering()
		{
			if (Filtering != null)
			{
				Filtering(this, EventArgs.Empty);
			}
		}

		private void FireFiltered()
		{
			if (Filtered != null)
			{
				Filtered(this, new FilterEventArgs(filteredNodes.ToArray()));
			}
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Handles Click event of Button "Filter"
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>

		private void Filter_Click(object sender, EventArgs e)
		{
			FireFiltering();
			Cursor cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				SuspendLayout();
				// Previously hidden members are put back first, so the new text is applied to the
				// complete set rather than to what the last run left.
				ClearFiltered();
				nodeFilter.Text = tbFilterText.Text;
				using (new UpdateDisabler(view))
				{
					ApplyFilter(view.Nodes);
				}
			}
			finally
			{
				// Cursor and layout are restored even if the filter or the updater throws; in that
				// case the exception propagates and FireFiltered is not reached.
				Cursor = cursor;
				ResumeLayout(true);
			}
			FireFiltered();
		}

		/// <summary>
		/// Handles Click event of Button "Clear"
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>

		private void Clear_Click(object sender, EventArgs e)
		{
			Cursor cursor = Cursor;
			Cursor = Cursors.WaitCursor;
			try
			{
				tbFilterText.Text = String.Empty;
				ClearFiltered();
			}
			finally
			{
				Cursor = cursor;
			}

			// ClearFiltered has just emptied the list, so listeners receive an empty array here.
			FireFiltered();
		}

		/// <summary>
		/// Handles GotFocus event of TextBox "tbFilterText"
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>

		private void FilterText_GotFocus(object sender, EventArgs e)
		{
			Form parent = ParentForm;
			if (parent != null)
			{
				// The form's current accept button is saved so that Enter in the text box triggers
				// Filter instead.
				acceptButton = parent.AcceptButton;
				parent.AcceptButton = btnFilter;
			}
		}


		/// <summary>
		/// Handles LostFocus event of TextBox "tbFilterText"
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>

		private void FilterText_LostFocus(object sender, EventArgs e)
		{
			Form parent = ParentForm;
			// Nothing is restored when no button was saved, so if the form had no accept button,
			// btnFilter remains its accept button.
			if ((parent != null) && (acceptButton != null))
			{
				parent.AcceptButton = acceptButton;
			}
		}

		#endregion

		#region Windows Forms Designer generated code

		private void InitializeComponent()
		{
			this.tbFilterText = new System.Windows.Forms.TextBox();
			this.btnFilter = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbFilterText
			// 
			this.tbFilterText.Anchor = (((((AnchorStyles.Top | AnchorStyles.Bottom)
									  | AnchorStyles.Left)
									  | AnchorStyles.Right)));
			this.tbFilterText.Location = new Point(1, 2);
			this.tbFilterText.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.tbFilterText.Name = "tbFilterText";
			this.tbFilterText.Size = new Size(102, 20);
			this.tbFilterText.TabIndex = 0;
			// 
			// btnFilter
			// 
			this.btnFilter.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Right)));
			this.btnFilter.Location = new Point(103, 1);
			this.btnFilter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Size = new Size(51, 21);
			this.btnFilter.TabIndex = 1;
			this.btnFilter.Text = "Filter";
			this.btnFilter.UseVisualStyleBackColor = true;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Right)));
			this.btnClear.Location = new Point(155, 1);
			this.btnClear.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(51, 21);
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			// 
			// $this
			// 
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnFilter);
			this.Controls.Add(this.tbFilterText);
			this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.MaximumSize = new Size(500, 23);
			this.MinimumSize = new Size(120, 23);
			this.Name = "ctlSearchFilter";
			this.Size = new Size(207, 23);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		  
		#endregion
	}
}
