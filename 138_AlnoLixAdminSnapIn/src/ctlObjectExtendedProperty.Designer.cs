namespace AlnoLix.Admin.SnapIn
{
    partial class ctlObjectExtendedProperty
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlObjectExtendedProperty));
			this.m_refListView = new QuaneRaControls.ListViewTree();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbNewExtProp = new System.Windows.Forms.ToolBarButton();
			this.tbDeleteExtProp = new System.Windows.Forms.ToolBarButton();
			this.tbSeperator1 = new System.Windows.Forms.ToolBarButton();
			this.tbExpandNodes = new System.Windows.Forms.ToolBarButton();
			this.tbCollapsNodes = new System.Windows.Forms.ToolBarButton();
			this.tbSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.tbRefresh = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// m_refListView
			// 
			this.m_refListView.AllowDrop = true;
			this.m_refListView.AllowSubColumns = false;
			resources.ApplyResources(this.m_refListView, "m_refListView");
			this.m_refListView.Appearance = QuaneRaControls.XPStyle.No;
			this.m_refListView.AutoFitRow = false;
			this.m_refListView.BackColor = System.Drawing.SystemColors.Window;
			this.m_refListView.BorderColor = System.Drawing.SystemColors.WindowText;
			this.m_refListView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_refListView.Caption = false;
			this.m_refListView.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_refListView.CaptionFont = new System.Drawing.Font("Tahoma", 8F);
			this.m_refListView.CaptionText = "ad";
			this.m_refListView.CaptionTextColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_refListView.ColumnLinesColor = System.Drawing.Color.Empty;
			this.m_refListView.CursorColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.m_refListView.EnableToolbar = false;
			this.m_refListView.FitLastColumn = true;
			this.m_refListView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_refListView.FullRowSelect = true;
			this.m_refListView.Header = true;
			this.m_refListView.HorizontalScrollBar = false;
			this.m_refListView.HyperLinkColor = System.Drawing.Color.Blue;
			this.m_refListView.InvertHierarchy = false;
			this.m_refListView.ItemFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_refListView.ItemFontColor = System.Drawing.SystemColors.WindowText;
			this.m_refListView.ItemFontColorSelected = System.Drawing.SystemColors.HighlightText;
			this.m_refListView.Name = "m_refListView";
			this.m_refListView.RowHeight = 17;
			this.m_refListView.RowLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
			this.m_refListView.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_refListView.TreeLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.m_refListView.TreeLinesForRootItem = true;
			// 
			// toolBar1
			// 
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbNewExtProp,
            this.tbDeleteExtProp,
            this.tbSeperator1,
            this.tbExpandNodes,
            this.tbCollapsNodes,
            this.tbSeparator2,
            this.tbRefresh});
			this.toolBar1.Divider = false;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbNewExtProp
			// 
			resources.ApplyResources(this.tbNewExtProp, "tbNewExtProp");
			// 
			// tbDeleteExtProp
			// 
			resources.ApplyResources(this.tbDeleteExtProp, "tbDeleteExtProp");
			// 
			// tbSeperator1
			// 
			resources.ApplyResources(this.tbSeperator1, "tbSeperator1");
			// 
			// tbExpandNodes
			// 
			resources.ApplyResources(this.tbExpandNodes, "tbExpandNodes");
			// 
			// tbCollapsNodes
			// 
			resources.ApplyResources(this.tbCollapsNodes, "tbCollapsNodes");
			// 
			// tbSeparator2
			// 
			resources.ApplyResources(this.tbSeparator2, "tbSeparator2");
			// 
			// tbRefresh
			// 
			resources.ApplyResources(this.tbRefresh, "tbRefresh");
			// 
			// ctlObjectExtendedProperty
			// 
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.m_refListView);
			this.Name = "ctlObjectExtendedProperty";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        #endregion

        private QuaneRaControls.ListViewTree m_refListView;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton tbNewExtProp;
        private System.Windows.Forms.ToolBarButton tbSeperator1;
        private System.Windows.Forms.ToolBarButton tbSeparator2;
        private System.Windows.Forms.ToolBarButton tbRefresh;
        private System.Windows.Forms.ToolBarButton tbExpandNodes;
        private System.Windows.Forms.ToolBarButton tbCollapsNodes;
        private System.Windows.Forms.ToolBarButton tbDeleteExtProp;
    }
}
