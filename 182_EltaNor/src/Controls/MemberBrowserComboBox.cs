using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.DatabaseObjectModel;


namespace EltaNor.Controls
{
	/// <summary>
	/// Drop-down user control for browsing and selecting members.
	/// </summary>
	public class MemberBrowserComboBox : MemberBrowserBase
	{
		/// <summary>
		/// The only child control; it fills the whole user control.
		/// </summary>
		private ListViewCombo _listViewCombo;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MemberBrowserComboBox() : base()
		{
			//
			// The view options
			//

			this._listViewCombo = new ListViewCombo();
			// Shares the base browser's document, so Document must already be set by the base
			// constructor.
			this._listViewCombo.UsedDocument = this.Document.ListViewDocument;
			this._listViewCombo.Dock = DockStyle.Fill;
			this._listViewCombo.BorderStyle = BorderStyle.FixedSingle;
			this._listViewCombo.CheckBoxes = false;
			this._listViewCombo.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._listViewCombo.IconImageList = ImageManager.Singleton.ImageList;
			this._listViewCombo.BranchOpening += this.OnEventBranchOpening;
			this._listViewCombo.SelectionChanged += this.OnEventSelectionChanged;

			this.Controls.Add(this._listViewCombo);
		}

        /// <summary>
        /// Represents a text of the control.
        /// </summary>
        public string Text
		{
			// Reading returns only the base value, while setting updates both the inner combo and
			// the base. Because this hides rather than overrides Text, a base-typed reference
			// skips the inner combo.
			get{ return base.Text; }
			set 
			{ 
				this._listViewCombo.Text = value; 
				base.Text = value; 
			}
			
		}
		
		#region Event Handlers

		/// <summary>
		/// Indicate that a given node is going to be expanded, and collapsed.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void OnEventBranchOpening(object sender, QuaneRaControls.ListControlCancelEventArgs e)
		{
			ITreeNode node =  e.Node;

			if (node == null)
				return;


			// If the custom node is not populated yet (has no child data)

			if (node.IsParent == true && node.HasChildren == false && this.Document.IsCustomNode(node))
			{
				this.Document.CustomEnterBranch(node);
			}


			// If the node is populated (has child data available at the base)

			if (node.UserData != null)
			{
				this.EnterBranch(node);
				return;
			}

			//
			// The node is not populated (has no child data).

			this.Reload();
		}
		
		/// <summary>
		/// Occurs when selection has been changed.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void OnEventSelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			this.OnActiveItemChanged(e);
			
			// In checkbox selection mode only the active-item change is raised.
			if (this.CheckboxSelectionMode == false)
				this.OnSelectionChanged(e);
		}
		
		#endregion Event Handlers

		/// <summary>
		/// Column and visibility handling does nothing here, and SetFirstVisibleMember always
		/// returns false.
		/// </summary>
		protected override void RefreshColumns(bool delete)
		{	
		}

		protected override void SaveHiddenColumnsState()
		{
		}


		public override void AllowColumnsState( TypesOfView uniqueOwner )
		{
		}

		protected override void HideColumns()
		{
		}

		public override bool SetFirstVisibleMember(MemberData member)
		{
			return false;
		}

		public override void SetFirstVisibleNode(ITreeNode node)
		{
		}

		protected override void RemoveHideSettings()
		{
		
		}
	}
}
