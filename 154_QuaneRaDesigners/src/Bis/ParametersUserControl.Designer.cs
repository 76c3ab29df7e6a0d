namespace QuaneRa.Designers.Bis
{
	partial class ParametersUserControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersUserControl));
			this.container = new System.Windows.Forms.SplitContainer();
			this.lvParameters = new QuaneRaControls.ListViewTree();
			this.lvEditor = new QuaneRaControls.ListViewTree();
			this.tsEditor = new System.Windows.Forms.ToolStrip();
			this.tsbResetToDefaultValue = new System.Windows.Forms.ToolStripButton();
			this.sepEditorToolbar = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAddValue = new System.Windows.Forms.ToolStripButton();
			this.tsbRemoveValue = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.container)).BeginInit();
			this.container.Panel1.SuspendLayout();
			this.container.Panel2.SuspendLayout();
			this.container.SuspendLayout();
			this.tsEditor.SuspendLayout();
			this.SuspendLayout();
			// 
			// container
			// 
			resources.ApplyResources(this.container, "container");
			this.container.Name = "container";
			// 
			// container.Panel1
			// 
			this.container.Panel1.Controls.Add(this.lvParameters);
			// 
			// container.Panel2
			// 
			this.container.Panel2.Controls.Add(this.lvEditor);
			this.container.Panel2.Controls.Add(this.tsEditor);
			// 
			// lvParameters
			// 
			this.lvParameters.Caption = false;
			this.lvParameters.ClientAreaColumnSizing = true;
			this.lvParameters.ColumnLines = false;
			resources.ApplyResources(this.lvParameters, "lvParameters");
			this.lvParameters.FullColumnLines = false;
			this.lvParameters.Header = true;
			this.lvParameters.HelpIcons = false;
			this.lvParameters.Name = "lvParameters";
			this.lvParameters.ShowNodeIcon = false;
			this.lvParameters.ColumnSized += new System.EventHandler<QuaneRaControls.ListControlBoxEventArgs>(this.OnParametersColumnResized);
			this.lvParameters.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnParametersSelectionChanged);
			this.lvParameters.VisibleChanged += new System.EventHandler(this.OnParametersVisibleChanged);
			// 
			// lvEditor
			// 
			this.lvEditor.Caption = false;
			this.lvEditor.ClientAreaColumnSizing = true;
			resources.ApplyResources(this.lvEditor, "lvEditor");
			this.lvEditor.FitLastColumn = true;
			this.lvEditor.FullColumnLines = false;
			this.lvEditor.Header = true;
			this.lvEditor.HelpIcons = false;
			this.lvEditor.Name = "lvEditor";
			this.lvEditor.ShowNodeIcon = false;
			this.lvEditor.NodeEditing += new System.EventHandler<QuaneRaControls.ListControlTreeCancelEventArgs>(this.OnEditorNodeEditing);
			this.lvEditor.NodeEdited += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.OnEditorNodeEdited);
			this.lvEditor.NodeEditCanceled += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.OnEditorNodeEditCanceled);
			this.lvEditor.NodeDeleting += new System.EventHandler<QuaneRaControls.ListControlDeletingEventArgs>(this.OnEditorNodeDeleting);
			this.lvEditor.NodeDeleted += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnEditorNodeDeleted);
			this.lvEditor.ButtonSubControlClick += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.OnEditorSubControlClick);
			this.lvEditor.ColumnSized += new System.EventHandler<QuaneRaControls.ListControlBoxEventArgs>(this.OnEditorColumnResized);
			this.lvEditor.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.OnEditorSelectionChanging);
			this.lvEditor.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnEditorSelectionChanged);
			// 
			// tsEditor
			// 
			this.tsEditor.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbResetToDefaultValue,
			this.sepEditorToolbar,
			this.tsbAddValue,
			this.tsbRemoveValue});
			resources.ApplyResources(this.tsEditor, "tsEditor");
			this.tsEditor.Name = "tsEditor";
			// 
			// tsbResetToDefaultValue
			// 
			this.tsbResetToDefaultValue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbResetToDefaultValue, "tsbResetToDefaultValue");
			this.tsbResetToDefaultValue.Name = "tsbResetToDefaultValue";
			this.tsbResetToDefaultValue.Click += new System.EventHandler(this.OnResetToDeafultValueClicked);
			// 
			// sepEditorToolbar
			// 
			this.sepEditorToolbar.Name = "sepEditorToolbar";
			resources.ApplyResources(this.sepEditorToolbar, "sepEditorToolbar");
			// 
			// tsbAddValue
			// 
			this.tsbAddValue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbAddValue, "tsbAddValue");
			this.tsbAddValue.Name = "tsbAddValue";
			this.tsbAddValue.Click += new System.EventHandler(this.OnAddValueClick);
			// 
			// tsbRemoveValue
			// 
			this.tsbRemoveValue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbRemoveValue, "tsbRemoveValue");
			this.tsbRemoveValue.Name = "tsbRemoveValue";
			this.tsbRemoveValue.Click += new System.EventHandler(this.OnRemoveValueClick);
			// 
			// ParametersUserControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.container);
			this.Name = "ParametersUserControl";
			this.container.Panel1.ResumeLayout(false);
			this.container.Panel2.ResumeLayout(false);
			this.container.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.container)).EndInit();
			this.container.ResumeLayout(false);
			this.tsEditor.ResumeLayout(false);
			this.tsEditor.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.SplitContainer container;
		private QuaneRaControls.ListViewTree lvParameters;
		private QuaneRaControls.ListViewTree lvEditor;
		private System.Windows.Forms.ToolStrip tsEditor;
		private System.Windows.Forms.ToolStripButton tsbAddValue;
		private System.Windows.Forms.ToolStripButton tsbRemoveValue;
		private System.Windows.Forms.ToolStripButton tsbResetToDefaultValue;
		private System.Windows.Forms.ToolStripSeparator sepEditorToolbar;
	}
}
