using EltaNor.Common;

namespace EltaNor.Controls
{
    partial class SearchBar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripTextBox txSearchText;
        private System.Windows.Forms.ToolStripLabel tlSearchFor;
        private System.Windows.Forms.ToolStripLabel tlSearchIn;
        private System.Windows.Forms.ToolStripComboBox cbSearchColumn;
        private System.Windows.Forms.ToolStripButton tbDeleteSearchResult;
        private System.Windows.Forms.ContextMenuStrip cmFind;
        private System.Windows.Forms.ToolStripMenuItem miPreviousResult;
        private System.Windows.Forms.ToolStripMenuItem miNext;
        private System.Windows.Forms.ToolStripMenuItem miPrevious;
        private System.Windows.Forms.ToolStripSplitButton tbFind;
        private SearchBar.ForwardLessToolStrip tsTop;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchBar));
            this.tsTop = new EltaNor.Controls.SearchBar.ForwardLessToolStrip();
            this.tlSearchFor = new System.Windows.Forms.ToolStripLabel();
            this.txSearchText = new System.Windows.Forms.ToolStripTextBox();
            this.tlSearchIn = new System.Windows.Forms.ToolStripLabel();
            this.cbSearchColumn = new System.Windows.Forms.ToolStripComboBox();
            this.tbFind = new System.Windows.Forms.ToolStripSplitButton();
            this.cmFind = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miPreviousResult = new System.Windows.Forms.ToolStripMenuItem();
            this.miNext = new System.Windows.Forms.ToolStripMenuItem();
            this.miPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.tbDeleteSearchResult = new System.Windows.Forms.ToolStripButton();
            this.tsTop.SuspendLayout();
            this.cmFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsTop
            // 
            this.tsTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlSearchFor,
            this.txSearchText,
            this.tlSearchIn,
            this.cbSearchColumn,
            this.tbFind,
            this.tbDeleteSearchResult});
            resources.ApplyResources(this.tsTop, "tsTop");
            this.tsTop.Name = "tsTop";
            this.tsTop.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tlSearchFor
            // 
            this.tlSearchFor.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.tlSearchFor.Name = "tlSearchFor";
            resources.ApplyResources(this.tlSearchFor, "tlSearchFor");
            // 
            // txSearchText
            // 
            this.txSearchText.Name = "txSearchText";
            resources.ApplyResources(this.txSearchText, "txSearchText");
            this.txSearchText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnSearchTextKeyPress);
            this.txSearchText.TextChanged += new System.EventHandler(this.OnSearchTextChanged);
            // 
            // tlSearchIn
            // 
            this.tlSearchIn.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tlSearchIn.Name = "tlSearchIn";
            resources.ApplyResources(this.tlSearchIn, "tlSearchIn");
            // 
            // cbSearchColumn
            // 
            this.cbSearchColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbSearchColumn, "cbSearchColumn");
            this.cbSearchColumn.Name = "cbSearchColumn";
            this.cbSearchColumn.SelectedIndexChanged += new System.EventHandler(this.OnSelectedColumnChanged);
            // 
            // tbFind
            // 
            this.tbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbFind.DropDown = this.cmFind;
            resources.ApplyResources(this.tbFind, "tbFind");
            this.tbFind.Margin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.tbFind.Name = "tbFind";
            this.tbFind.ButtonClick += new System.EventHandler(this.OnFindAllClick);
            // 
            // cmFind
            // 
            this.cmFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPreviousResult,
            this.miNext,
            this.miPrevious});
            this.cmFind.Name = "cmFind";
            this.cmFind.OwnerItem = this.tbFind;
            this.cmFind.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.cmFind, "cmFind");
            // 
            // miPreviousResult
            // 
            this.miPreviousResult.Name = "miPreviousResult";
            resources.ApplyResources(this.miPreviousResult, "miPreviousResult");
            this.miPreviousResult.Click += new System.EventHandler(this.OnFindInPreviousResultClick);
            // 
            // miNext
            // 
            this.miNext.Name = "miNext";
            resources.ApplyResources(this.miNext, "miNext");
            this.miNext.Click += new System.EventHandler(this.OnFindNextClick);
            // 
            // miPrevious
            // 
            this.miPrevious.Name = "miPrevious";
            resources.ApplyResources(this.miPrevious, "miPrevious");
            this.miPrevious.Click += new System.EventHandler(this.OnFindPreviousClick);
            // 
            // tbDeleteSearchResult
            // 
            this.tbDeleteSearchResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbDeleteSearchResult, "tbDeleteSearchResult");
            this.tbDeleteSearchResult.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.tbDeleteSearchResult.Name = "tbDeleteSearchResult";
            this.tbDeleteSearchResult.Click += new System.EventHandler(this.OnDiscardSearchResultClick);
            // 
            // SearchBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tsTop);
            this.Name = "SearchBar";
            this.tsTop.ResumeLayout(false);
            this.tsTop.PerformLayout();
            this.cmFind.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
