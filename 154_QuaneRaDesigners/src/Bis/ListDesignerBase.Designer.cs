namespace QuaneRa.Designers.Bis
{
    partial class ListDesignerBase
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this._containerPanels = new EltaNor.CollapsiblePanels.CollapsiblePanelContainer();
			this._panelColumns = new EltaNor.CollapsiblePanels.CollapsiblePanel();
			this._panelParameters = new EltaNor.CollapsiblePanels.CollapsiblePanel();
			this._panelSorting = new EltaNor.CollapsiblePanels.CollapsiblePanel();
			this._panelAdvanced = new EltaNor.CollapsiblePanels.CollapsiblePanel();
			this._advancedUserControl = new AdvancedUserControl();
			this._sortingUserControl = new SortingUserControl();
			this._parametersUserControl = new ParametersUserControl();
			this._columnsUserControl = new ColumnsUserControl();
			this._containerPanels.SuspendLayout();
			this._panelColumns.SuspendLayout();
			this._panelParameters.SuspendLayout();
			this._panelSorting.SuspendLayout();
			this._panelAdvanced.SuspendLayout();
			this.SuspendLayout();
			// 
			// _containerPanels
			// 
			this._containerPanels.ActionOnAllCollapsed = EltaNor.CollapsiblePanels.CollapsiblePanelContainer.ActionOnAllCollapsedType.ExpandPreviousUsed;
			this._containerPanels.AllowLayoutChanges = true;
			this._containerPanels.AutoCollapse = true;
			this._containerPanels.AutoScrollMargin = new System.Drawing.Size(0, 2);
			this._containerPanels.BackColor = System.Drawing.SystemColors.Control;
			this._containerPanels.BottomBorder = 0;
			this._containerPanels.Controls.Add(this._panelColumns);
			this._containerPanels.Controls.Add(this._panelParameters);
			this._containerPanels.Controls.Add(this._panelSorting);
			this._containerPanels.Controls.Add(this._panelAdvanced);
			this._containerPanels.Cursor = System.Windows.Forms.Cursors.Default;
			this._containerPanels.Dock = System.Windows.Forms.DockStyle.Fill;
			this._containerPanels.LeftBorder = 0;
			this._containerPanels.Location = new System.Drawing.Point(0, 0);
			this._containerPanels.MaximizePanelsOnExpand = false;
			this._containerPanels.Name = "_containerPanels";
			this._containerPanels.PanelSpacing = 4;
			this._containerPanels.ResizeProportionalToCurrentSize = true;
			this._containerPanels.RightBorder = 0;
			this._containerPanels.Size = new System.Drawing.Size(665, 518);
			this._containerPanels.TabIndex = 0;
			this._containerPanels.TopBorder = 0;
			this._containerPanels.UseTotalClientAreaToDisplayPanels = true;
			// 
			// _panelColumns
			// 
			this._panelColumns.Active = false;
			this._panelColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._panelColumns.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._panelColumns.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panelColumns.CheckBoxText = null;
			this._panelColumns.Controls.Add(this._columnsUserControl);
			this._panelColumns.ImagesExpandCollapse = new int[] {
        282,
        251,
        284,
        252};
			this._panelColumns.Location = new System.Drawing.Point(0, 72);
			this._panelColumns.MinimalPanelHeight = 18;
			this._panelColumns.Name = "_panelColumns";
			this._panelColumns.PanelCheckState = EltaNor.CollapsiblePanels.PanelCheckState.EntireColumn;
			this._panelColumns.PanelExpandState = EltaNor.CollapsiblePanels.PanelExpandState.Expanded;
			this._panelColumns.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelColumns.RelativeSizeToParent = 0F;
			this._panelColumns.Resizable = true;
			this._panelColumns.ShowCheckBox = true;
			this._panelColumns.Size = new System.Drawing.Size(665, 20);
			this._panelColumns.TabIndex = 1;
			this._panelColumns.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
			this._panelColumns.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
			this._panelColumns.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
			this._panelColumns.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
			this._panelColumns.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
			this._panelColumns.TitleExpandedTextColour = System.Drawing.Color.White;
			this._panelColumns.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelColumns.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._panelColumns.TitleImageIndex = 206;
			this._panelColumns.TitleImageList = null;
			this._panelColumns.TitleText = "Columns";
			this._panelColumns.UseExpandCollapseHeader = true;
			// 
			// _panelParameters
			// 
			this._panelParameters.Active = false;
			this._panelParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._panelParameters.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._panelParameters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panelParameters.CheckBoxText = null;
			this._panelParameters.Controls.Add(this._parametersUserControl);
			this._panelParameters.ImagesExpandCollapse = new int[] {
        282,
        251,
        284,
        252};
			this._panelParameters.Location = new System.Drawing.Point(0, 48);
			this._panelParameters.MinimalPanelHeight = 18;
			this._panelParameters.Name = "_panelParameters";
			this._panelParameters.PanelCheckState = EltaNor.CollapsiblePanels.PanelCheckState.EntireColumn;
			this._panelParameters.PanelExpandState = EltaNor.CollapsiblePanels.PanelExpandState.Expanded;
			this._panelParameters.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelParameters.RelativeSizeToParent = 0F;
			this._panelParameters.Resizable = true;
			this._panelParameters.ShowCheckBox = true;
			this._panelParameters.Size = new System.Drawing.Size(665, 20);
			this._panelParameters.TabIndex = 1;
			this._panelParameters.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
			this._panelParameters.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
			this._panelParameters.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
			this._panelParameters.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
			this._panelParameters.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
			this._panelParameters.TitleExpandedTextColour = System.Drawing.Color.White;
			this._panelParameters.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelParameters.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._panelParameters.TitleImageIndex = 28;
			this._panelParameters.TitleImageList = null;
			this._panelParameters.TitleText = "Parameters";
			this._panelParameters.UseExpandCollapseHeader = true;
			// 
			// _panelSorting
			// 
			this._panelSorting.Active = false;
			this._panelSorting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._panelSorting.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._panelSorting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panelSorting.CheckBoxText = null;
			this._panelSorting.Controls.Add(this._sortingUserControl);
			this._panelSorting.ImagesExpandCollapse = new int[] {
        282,
        251,
        284,
        252};
			this._panelSorting.Location = new System.Drawing.Point(0, 24);
			this._panelSorting.MinimalPanelHeight = 18;
			this._panelSorting.Name = "_panelSorting";
			this._panelSorting.PanelCheckState = EltaNor.CollapsiblePanels.PanelCheckState.EntireColumn;
			this._panelSorting.PanelExpandState = EltaNor.CollapsiblePanels.PanelExpandState.Expanded;
			this._panelSorting.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelSorting.RelativeSizeToParent = 0F;
			this._panelSorting.Resizable = true;
			this._panelSorting.ShowCheckBox = true;
			this._panelSorting.Size = new System.Drawing.Size(665, 20);
			this._panelSorting.TabIndex = 3;
			this._panelSorting.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
			this._panelSorting.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
			this._panelSorting.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
			this._panelSorting.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
			this._panelSorting.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
			this._panelSorting.TitleExpandedTextColour = System.Drawing.Color.White;
			this._panelSorting.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelSorting.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._panelSorting.TitleImageIndex = 206;
			this._panelSorting.TitleImageList = null;
			this._panelSorting.TitleText = "Sorting";
			this._panelSorting.UseExpandCollapseHeader = true;
			// 
			// _panelAdvanced
			// 
			this._panelAdvanced.Active = false;
			this._panelAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._panelAdvanced.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._panelAdvanced.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panelAdvanced.CheckBoxText = null;
			this._panelAdvanced.Controls.Add(this._advancedUserControl);
			this._panelAdvanced.ImagesExpandCollapse = new int[] {
        282,
        251,
        284,
        252};
			this._panelAdvanced.Location = new System.Drawing.Point(0, 0);
			this._panelAdvanced.MinimalPanelHeight = 18;
			this._panelAdvanced.Name = "_panelAdvanced";
			this._panelAdvanced.PanelCheckState = EltaNor.CollapsiblePanels.PanelCheckState.EntireColumn;
			this._panelAdvanced.PanelExpandState = EltaNor.CollapsiblePanels.PanelExpandState.Expanded;
			this._panelAdvanced.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelAdvanced.RelativeSizeToParent = 0F;
			this._panelAdvanced.Resizable = true;
			this._panelAdvanced.ShowCheckBox = false;
			this._panelAdvanced.Size = new System.Drawing.Size(665, 20);
			this._panelAdvanced.TabIndex = 2;
			this._panelAdvanced.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
			this._panelAdvanced.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
			this._panelAdvanced.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
			this._panelAdvanced.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.Control;
			this._panelAdvanced.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.Control;
			this._panelAdvanced.TitleExpandedTextColour = System.Drawing.Color.White;
			this._panelAdvanced.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelAdvanced.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._panelAdvanced.TitleImageIndex = 380;
			this._panelAdvanced.TitleImageList = null;
			this._panelAdvanced.TitleText = "Advanced";
			this._panelAdvanced.UseExpandCollapseHeader = true;
			// 
			// _advancedUserControl
			// 
			this._advancedUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._advancedUserControl.Location = new System.Drawing.Point(0, 18);
			this._advancedUserControl.Name = "_advancedUserControl";
			this._advancedUserControl.Size = new System.Drawing.Size(663, 0);
			this._advancedUserControl.TabIndex = 1;
			// 
			// _sortingUserControl
			// 
			this._sortingUserControl.BackColor = System.Drawing.SystemColors.Control;
			this._sortingUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._sortingUserControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._sortingUserControl.Location = new System.Drawing.Point(0, 18);
			this._sortingUserControl.Name = "_sortingUserControl";
			this._sortingUserControl.Size = new System.Drawing.Size(663, 0);
			this._sortingUserControl.TabIndex = 1;
			// 
			// _parametersUserControl
			// 
			this._parametersUserControl.DataProvider = null;
			this._parametersUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._parametersUserControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._parametersUserControl.Location = new System.Drawing.Point(0, 18);
			this._parametersUserControl.Name = "_parametersUserControl";
			this._parametersUserControl.ParameterUniqueName = null;
			this._parametersUserControl.Size = new System.Drawing.Size(663, 0);
			this._parametersUserControl.TabIndex = 1;
			// 
			// _columnsUserControl
			// 
			this._columnsUserControl.BackColor = System.Drawing.SystemColors.Control;
			this._columnsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._columnsUserControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._columnsUserControl.Location = new System.Drawing.Point(0, 18);
			this._columnsUserControl.Name = "_columnsUserControl";
			this._columnsUserControl.Size = new System.Drawing.Size(663, 0);
			this._columnsUserControl.TabIndex = 1;
			// 
			// ListDesignerBase
			// 
			this.AutoScroll = true;
			this.Controls.Add(this._containerPanels);
			this.Name = "ListDesignerBase";
			this.Size = new System.Drawing.Size(665, 518);
			this._containerPanels.ResumeLayout(false);
			this._panelColumns.ResumeLayout(false);
			this._panelParameters.ResumeLayout(false);
			this._panelSorting.ResumeLayout(false);
			this._panelAdvanced.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

		private EltaNor.CollapsiblePanels.CollapsiblePanelContainer _containerPanels;
		private EltaNor.CollapsiblePanels.CollapsiblePanel _panelAdvanced;
		private EltaNor.CollapsiblePanels.CollapsiblePanel _panelColumns;
		private EltaNor.CollapsiblePanels.CollapsiblePanel _panelParameters;
		private EltaNor.CollapsiblePanels.CollapsiblePanel _panelSorting;
		private ColumnsUserControl _columnsUserControl;
		private AdvancedUserControl _advancedUserControl;
		private SortingUserControl _sortingUserControl;
		private ParametersUserControl _parametersUserControl;
    }
}
