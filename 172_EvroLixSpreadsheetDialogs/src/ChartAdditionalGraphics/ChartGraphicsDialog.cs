/*
 * Edits an AdditionalGraphicsInfo in a dialog with two tabs: one for the global trend arrow and
 * its label, and one for a grid of line items. Assigning the AdditionalGraphicsInfo property
 * subscribes to its Changed event, rebuilds every control through InitializeDialog, and then
 * clears IsDirty. From then on, the control handlers write each edit straight into that info
 * object, and any Changed event re-enables Apply. In the grid, each row's UserData is the index of
 * its item in LineItems. The shared _conditionsTypes option list drops average, maximum, minimum,
 * first-category and last-category once a row uses them, and DeleteItem or a type change puts them
 * back.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using QuateTo.Controls;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EvroLix.Application;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ComboBoxes;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using QuaneRaControls;

using IVariable = QuateTo.ObjectModel.IVariable;
using EvroLix.Forms;

using BorderType = EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model.BorderType;
#endregion

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    public partial class ChartGraphicsDialog : Form
    {
        /// <summary>
        /// Data column IDs of the line grid. Several calls elsewhere use the literals 3, 4 and 5
        /// instead of these names, so renumbering here also means changing those literals.
        /// </summary>
        private const int columnID = 1;
        private const int columnPreview = 2;
        private const int columnType = 3;
        private const int columnDefinition = 4;
        private const int columnDifference = 5;
        /// <summary>
        /// Fixed pixel widths. The definition column has no constant; it takes whatever width
        /// remains, as computed in InitializeLVTreeLineGraphicsColumns.
        /// </summary>
        private const int columnIDWidth = 30;
        private const int columnPreviewWidth = 150;
        private const int columnTypeWidth = 100;
        private const int columnDifferenceWidth = 70;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TabPage tabGlobalTrend;
        private System.Windows.Forms.TabPage tabLineGraphics;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonNew;
        private System.Windows.Forms.ToolStripButton toolStripButtonEdit;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private QuaneRaControls.ListViewTree listViewBoxLineGraphics;
        private QuaneRaControls.ListDocTree listDocTreeLineGraphics;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private QuaneRaControls.ListDocBase listDocBase1;
        private ArrowSample arrowSample1;
        private System.Windows.Forms.GroupBox groupBoxArrow;
        private System.Windows.Forms.Label labelPositive;
        private ArrowTypeComboBox arrowTypeComboBox1;
        private System.Windows.Forms.Label labelNegativeTrend;
        private System.Windows.Forms.Label labelConstant;
        private System.Windows.Forms.Label labelArrowWidth;
        private System.Windows.Forms.CheckBox checkBoxUseGradient;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.NumericUpDown numericUpDownArrowWidth;
        private System.Windows.Forms.CheckBox checkBoxArrowlabelEnabled;
        private System.Windows.Forms.GroupBox groupBoxLabel;
        private System.Windows.Forms.Label labelArrowStyle;
        private System.Windows.Forms.GroupBox groupBoxAlignment;
        private System.Windows.Forms.RadioButton radioButtonAlignmentRight;
        private System.Windows.Forms.RadioButton radioButtonAlignmentCenter;
        private System.Windows.Forms.RadioButton radioButtonAlignmentLeft;
        private System.Windows.Forms.Label labelLabelBorderColor;
        private System.Windows.Forms.Label labelType;
        private ComboBoxes.BorderTypeCombo comboBoxBorderType;
        private System.Windows.Forms.NumericUpDown numericUpDownLabelWidth;
        private System.Windows.Forms.Label labelLabelWidth;
        private LabelPreview labelPreview1;
        private System.Windows.Forms.Label labelLabelFont;
        private System.Windows.Forms.Button buttonLabelFont;
        private System.Windows.Forms.Label labelForeColor;
        private System.Windows.Forms.Label labelBackgroundColor;
        private System.Windows.Forms.Panel panelArrowSample;
        private System.Windows.Forms.CheckBox checkBoxArrow;
        private System.Windows.Forms.CheckBox checkBoxDrawBehind;
        private System.Windows.Forms.Button buttonApply;
        private Common.ColorComboBox colorComboBoxPositiveColorTrend;
        private Common.ColorComboBox colorComboBoxNegativeColorTrend;
        private Common.ColorComboBox colorComboBoxConstantColorTrend;
        private Common.ColorComboBox colorComboBoxBackColor;
        private Common.ColorComboBox colorComboBoxForeColor;
        private Common.ColorComboBox colorComboBox3BorderColor;
        private System.Windows.Forms.GroupBox groupBoxCustomText;
        private QuaneRaControls.ListViewCombo comboBoxCustomLabel;
        private System.Windows.Forms.Button buttonHelp;

        /// <summary>
        /// The readonly fields are all assigned in the constructor. _reportContext can be null, and
        /// the code that reads it checks for that.
        /// </summary>
        readonly EltaNor.Common.IApplicationConnection _appConnection;                                     
        /// <summary>
        /// One option document shared by the condition combo of every row, so removing an entry
        /// here hides it from all rows at once.
        /// </summary>
        readonly QuaneRaControls.ListDocBase _conditionsTypes;                                                  
        /// <summary>
        /// Rebuilt by listViewBoxLineGraphics_NodeEditing each time a difference cell is edited, so
        /// it only lists the other rows that exist at that moment.
        /// </summary>
        readonly QuaneRaControls.ListDocBase _differenceBetween;                                                
        readonly EltaNor.ObjectModel.bridaLor.Engine.EngineContextID _engineContext;                      
        readonly QuaneRaControls.ListDocBase _ldComboCustomLabel;                                               
        readonly Pen _linePreviewPen;    
        readonly EltaNor.ObjectModel.bridaLor.IReportContext _reportContext;                              
        /// <summary>
        /// Holds global variables followed by report variables, each node carrying the variable
        /// object in UserData; variable-condition rows use it as their definition combo.
        /// </summary>
        readonly QuaneRaControls.ListDocBase _variables;                                                        

        /// <summary>
        /// Last node selected in the custom label combo; comboBoxCustomLabel_TextChanged uses it to
        /// tell picked variables or label types apart from typed text.
        /// </summary>
        private ITreeNode _actualNode;

        private Brush _brushControl;

        private Brush _brushControlSelected;

        /// <summary>
        /// The three folder nodes below are created by FillCustomLabelComboBox, and their children
        /// are added lazily by comboBoxCustomLabel_BranchOpening or when a saved label needs one of
        /// them selected.
        /// </summary>
        private ITreeNode _customStrings;

        private ITreeNode _globalVaraibles;

        private Font _font = new Font("Microsoft Sans Serif",12f);

        private AdditionalGraphicsInfo _graphicsInfo;

        /// <summary>
        /// Row whose LinePreview and DefinitionPreview are currently shown as selected; the
        /// selection handler clears those before marking the new row.
        /// </summary>
        private ITreeNodeExt2 _oldSelectedNode;

        private ITreeNode _reportVaraibles;

        private Pen _textControlBorder;

        /// <summary>
        /// Kept non-null: SetColorTable stores ColorTable.Empty instead of null, because new
        /// LinePreview and LineGraphicsItemInfo instances receive this value.
        /// </summary>
        private IColorTable _colorTable = ColorTable.Empty;

        /// <summary>
        /// Creates and lays out the controls from the form's resources and wires their event
        /// handlers. The width spinners accept 1 to 999 and start at 100, and the track bar spans
        /// -90 to 90 but only changes the arrow sample's angle. InitializeLVTreeLineGraphicsColumns
        /// later overwrites the NodeEditMode set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartGraphicsDialog));
            EvroLix.Forms.Colors.ColorIndex colorIndex3 = new EvroLix.Forms.Colors.ColorIndex();
            EvroLix.Forms.Colors.ColorIndex colorIndex4 = new EvroLix.Forms.Colors.ColorIndex();
            EvroLix.Forms.Colors.ColorIndex colorIndex1 = new EvroLix.Forms.Colors.ColorIndex();
            EvroLix.Forms.Colors.ColorIndex colorIndex2 = new EvroLix.Forms.Colors.ColorIndex();
            EvroLix.Forms.Colors.ColorIndex colorIndex5 = new EvroLix.Forms.Colors.ColorIndex();
            EvroLix.Forms.Colors.ColorIndex colorIndex6 = new EvroLix.Forms.Colors.ColorIndex();
            this.tabLineGraphics = new System.Windows.Forms.TabPage();
            this.listViewBoxLineGraphics = new QuaneRaControls.ListViewTree();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.tabGlobalTrend = new System.Windows.Forms.TabPage();
            this.checkBoxArrow = new System.Windows.Forms.CheckBox();
            this.checkBoxArrowlabelEnabled = new System.Windows.Forms.CheckBox();
            this.groupBoxLabel = new System.Windows.Forms.GroupBox();
            this.groupBoxCustomText = new System.Windows.Forms.GroupBox();
            this.comboBoxCustomLabel = new global::QuaneRaControls.ListViewCombo();
            this.colorComboBox3BorderColor = new Common.ColorComboBox();
            this.colorComboBoxBackColor = new Common.ColorComboBox();
            this.labelLabelBorderColor = new System.Windows.Forms.Label();
            this.colorComboBoxForeColor = new Common.ColorComboBox();
            this.comboBoxBorderType = new ComboBoxes.BorderTypeCombo();
            this.labelType = new System.Windows.Forms.Label();
            this.labelLabelFont = new System.Windows.Forms.Label();
            this.buttonLabelFont = new System.Windows.Forms.Button();
            this.labelLabelWidth = new System.Windows.Forms.Label();
            this.numericUpDownLabelWidth = new System.Windows.Forms.NumericUpDown();
            this.labelForeColor = new System.Windows.Forms.Label();
            this.labelPreview1 = new ChartAdditionalGraphics.LabelPreview(this.components);
            this.labelBackgroundColor = new System.Windows.Forms.Label();
            this.groupBoxAlignment = new System.Windows.Forms.GroupBox();
            this.radioButtonAlignmentRight = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignmentCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignmentLeft = new System.Windows.Forms.RadioButton();
            this.groupBoxArrow = new System.Windows.Forms.GroupBox();
            this.colorComboBoxNegativeColorTrend = new Common.ColorComboBox();
            this.colorComboBoxConstantColorTrend = new Common.ColorComboBox();
            this.colorComboBoxPositiveColorTrend = new Common.ColorComboBox();
            this.checkBoxDrawBehind = new System.Windows.Forms.CheckBox();
            this.panelArrowSample = new System.Windows.Forms.Panel();
            this.arrowSample1 = new ChartAdditionalGraphics.ArrowSample(this.components);
            this.labelArrowStyle = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.numericUpDownArrowWidth = new System.Windows.Forms.NumericUpDown();
            this.labelArrowWidth = new System.Windows.Forms.Label();
            this.checkBoxUseGradient = new System.Windows.Forms.CheckBox();
            this.arrowTypeComboBox1 = new ChartAdditionalGraphics.ArrowTypeComboBox(this.components);
            this.labelNegativeTrend = new System.Windows.Forms.Label();
            this.labelConstant = new System.Windows.Forms.Label();
            this.labelPositive = new System.Windows.Forms.Label();
            this.listDocTreeLineGraphics = new QuaneRaControls.ListDocTree();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.listDocBase1 = new QuaneRaControls.ListDocBase();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.tabLineGraphics.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabGlobalTrend.SuspendLayout();
            this.groupBoxLabel.SuspendLayout();
            this.groupBoxCustomText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLabelWidth)).BeginInit();
            this.groupBoxAlignment.SuspendLayout();
            this.groupBoxArrow.SuspendLayout();
            this.panelArrowSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownArrowWidth)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabLineGraphics
            // 
            this.tabLineGraphics.Controls.Add(this.listViewBoxLineGraphics);
            this.tabLineGraphics.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.tabLineGraphics, "tabLineGraphics");
            this.tabLineGraphics.Name = "tabLineGraphics";
            this.tabLineGraphics.UseVisualStyleBackColor = true;
            this.tabGlobalTrend.BackColor = Color.Transparent;
            // 
            // listViewBoxLineGraphics
            // 
            this.listViewBoxLineGraphics.Caption = false;
            resources.ApplyResources(this.listViewBoxLineGraphics, "listViewBoxLineGraphics");
            this.listViewBoxLineGraphics.Header = true;
            this.listViewBoxLineGraphics.HelpIcons = false;
            this.listViewBoxLineGraphics.Indent = 0;
            this.listViewBoxLineGraphics.Name = "listViewBoxLineGraphics";
            this.listViewBoxLineGraphics.RowHeight = 24;
            this.listViewBoxLineGraphics.NodeEditing += new System.EventHandler<QuaneRaControls.ListControlTreeCancelEventArgs>(this.listViewBoxLineGraphics_NodeEditing);
            this.listViewBoxLineGraphics.NodeEdited += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.listViewBoxLineGraphics_NodeEdited);
            this.listViewBoxLineGraphics.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.listViewBoxLineGraphics_SelectionChanging);
            this.listViewBoxLineGraphics.DoubleClick += new System.EventHandler(this.listViewBoxLineGraphics_DoubleClick);
            this.listViewBoxLineGraphics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewBoxLineGraphics_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonEdit,
            this.toolStripButtonDelete});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonEdit, "toolStripButtonEdit");
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // tabGlobalTrend
            // 
            this.tabGlobalTrend.Controls.Add(this.checkBoxArrow);
            this.tabGlobalTrend.Controls.Add(this.checkBoxArrowlabelEnabled);
            this.tabGlobalTrend.Controls.Add(this.groupBoxLabel);
            this.tabGlobalTrend.Controls.Add(this.groupBoxArrow);
            resources.ApplyResources(this.tabGlobalTrend, "tabGlobalTrend");
            this.tabGlobalTrend.Name = "tabGlobalTrend";
            this.tabGlobalTrend.UseVisualStyleBackColor = true;
            this.tabGlobalTrend.BackColor = Color.Transparent;
            // 
            // checkBoxArrow
            // 
            resources.ApplyResources(this.checkBoxArrow, "checkBoxArrow");
            this.checkBoxArrow.ForeColor = SystemColors.WindowText;
            this.checkBoxArrow.Name = "checkBoxArrow";
            this.checkBoxArrow.UseVisualStyleBackColor = true;
            this.checkBoxArrow.CheckedChanged += new System.EventHandler(this.checkBoxArrow_CheckedChanged);
            // 
            // checkBoxArrowlabelEnabled
            // 
            resources.ApplyResources(this.checkBoxArrowlabelEnabled, "checkBoxArrowlabelEnabled");
            this.checkBoxArrowlabelEnabled.ForeColor = SystemColors.WindowText;
            this.checkBoxArrowlabelEnabled.Name = "checkBoxArrowlabelEnabled";
            this.checkBoxArrowlabelEnabled.UseVisualStyleBackColor = true;
            this.checkBoxArrowlabelEnabled.CheckedChanged += new System.EventHandler(this.checkBoxArrowlabelEnabled_CheckedChanged);
            // 
            // groupBoxLabel
            // 
            this.groupBoxLabel.Controls.Add(this.groupBoxCustomText);
            this.groupBoxLabel.Controls.Add(this.colorComboBox3BorderColor);
            this.groupBoxLabel.Controls.Add(this.colorComboBoxBackColor);
            this.groupBoxLabel.Controls.Add(this.labelLabelBorderColor);
            this.groupBoxLabel.Controls.Add(this.colorComboBoxForeColor);
            this.groupBoxLabel.Controls.Add(this.comboBoxBorderType);
            this.groupBoxLabel.Controls.Add(this.labelType);
            this.groupBoxLabel.Controls.Add(this.labelLabelFont);
            this.groupBoxLabel.Controls.Add(this.buttonLabelFont);
            this.groupBoxLabel.Controls.Add(this.labelLabelWidth);
            this.groupBoxLabel.Controls.Add(this.numericUpDownLabelWidth);
            this.groupBoxLabel.Controls.Add(this.labelForeColor);
            this.groupBoxLabel.Controls.Add(this.labelPreview1);
            this.groupBoxLabel.Controls.Add(this.labelBackgroundColor);
            this.groupBoxLabel.Controls.Add(this.groupBoxAlignment);
            resources.ApplyResources(this.groupBoxLabel, "groupBoxLabel");
            this.groupBoxLabel.Name = "groupBoxLabel";
            this.groupBoxLabel.TabStop = false;
            // 
            // groupBoxCustomText
            // 
            this.groupBoxCustomText.Controls.Add(this.comboBoxCustomLabel);
            resources.ApplyResources(this.groupBoxCustomText, "groupBoxCustomText");
            this.groupBoxCustomText.Name = "groupBoxCustomText";
            this.groupBoxCustomText.TabStop = false;
            // 
            // comboBoxCustomLabel
            // 
            resources.ApplyResources(this.comboBoxCustomLabel, "comboBoxCustomLabel");
            this.comboBoxCustomLabel.Name = "comboBoxCustomLabel";
            this.comboBoxCustomLabel.ShowNodeIconEdit = false;
            this.comboBoxCustomLabel.TextChanged += new System.EventHandler<QuaneRaControls.ListControlTextChangedEventArgs>(this.comboBoxCustomLabel_TextChanged);
            this.comboBoxCustomLabel.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.comboBoxCustomLabel_SelectionChanging);
            this.comboBoxCustomLabel.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.comboBoxCustomLabel_SelectionChanged);
            this.comboBoxCustomLabel.BranchOpening += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.comboBoxCustomLabel_BranchOpening);
            // 
            // colorComboBox3BorderColor
            // 
            this.colorComboBox3BorderColor.Color = colorIndex3;
            this.colorComboBox3BorderColor.DrawMode = DrawMode.OwnerDrawVariable;
            this.colorComboBox3BorderColor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBox3BorderColor.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBox3BorderColor, "colorComboBox3BorderColor");
            this.colorComboBox3BorderColor.Name = "colorComboBox3BorderColor";
            this.colorComboBox3BorderColor.ShowCustomColor = true;
            this.colorComboBox3BorderColor.SupportKeys = true;
            this.colorComboBox3BorderColor.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBox3BorderColor_SelectedColorChanged);
            // 
            // colorComboBoxBackColor
            // 
            this.colorComboBoxBackColor.Color = colorIndex4;
            this.colorComboBoxBackColor.DrawMode = DrawMode.OwnerDrawVariable;
            this.colorComboBoxBackColor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBoxBackColor.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxBackColor, "colorComboBoxBackColor");
            this.colorComboBoxBackColor.Name = "colorComboBoxBackColor";
            this.colorComboBoxBackColor.ShowCustomColor = true;
            this.colorComboBoxBackColor.SupportKeys = true;
            this.colorComboBoxBackColor.SelectedColorChanged += new System.EventHandler<EventArgs>(this.colorComboBoxBackColor_SelectedColorChanged);
            // 
            // labelLabelBorderColor
            // 
            resources.ApplyResources(this.labelLabelBorderColor, "labelLabelBorderColor");
            this.labelLabelBorderColor.Name = "labelLabelBorderColor";
            // 
            // colorComboBoxForeColor
            // 
            this.colorComboBoxForeColor.Color = colorIndex1;
            this.colorComboBoxForeColor.DrawMode = DrawMode.OwnerDrawVariable;
            this.colorComboBoxForeColor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBoxForeColor.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxForeColor, "colorComboBoxForeColor");
            this.colorComboBoxForeColor.Name = "colorComboBoxForeColor";
            this.colorComboBoxForeColor.ShowCustomColor = true;
            this.colorComboBoxForeColor.SupportKeys = true;
            this.colorComboBoxForeColor.SelectedColorChanged += new System.EventHandler<EventArgs>(this.colorComboBoxForeColor_SelectedColorChanged);
            // 
            // comboBoxBorderType
            // 
            this.comboBoxBorderType.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBoxBorderType.DropDownHeight = 114;
            this.comboBoxBorderType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBorderType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBorderType, "comboBoxBorderType");
            this.comboBoxBorderType.Name = "comboBoxBorderType";
            this.comboBoxBorderType.SelectedIndexChanged += new System.EventHandler(this.comboBoxBorderType_SelectedIndexChanged);
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // labelLabelFont
            // 
            resources.ApplyResources(this.labelLabelFont, "labelLabelFont");
            this.labelLabelFont.Name = "labelLabelFont";
            // 
            // buttonLabelFont
            // 
            resources.ApplyResources(this.buttonLabelFont, "buttonLabelFont");
            this.buttonLabelFont.Name = "buttonLabelFont";
            this.buttonLabelFont.UseVisualStyleBackColor = true;
            this.buttonLabelFont.Click += new System.EventHandler(this.buttonLabelFont_Click);
            // 
            // labelLabelWidth
            // 
            resources.ApplyResources(this.labelLabelWidth, "labelLabelWidth");
            this.labelLabelWidth.Name = "labelLabelWidth";
            // 
            // numericUpDownLabelWidth
            // 
            resources.ApplyResources(this.numericUpDownLabelWidth, "numericUpDownLabelWidth");
            this.numericUpDownLabelWidth.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownLabelWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLabelWidth.Name = "numericUpDownLabelWidth";
            this.numericUpDownLabelWidth.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownLabelWidth.ValueChanged += new System.EventHandler(this.numericUpDownLabelWidth_ValueChanged);
            // 
            // labelForeColor
            // 
            resources.ApplyResources(this.labelForeColor, "labelForeColor");
            this.labelForeColor.Name = "labelForeColor";
            // 
            // labelPreview1
            // 
            this.labelPreview1.BorderStyle = BorderStyle.FixedSingle;
            this.labelPreview1.LabelInfo = null;
            resources.ApplyResources(this.labelPreview1, "labelPreview1");
            this.labelPreview1.Name = "labelPreview1";
            this.labelPreview1.TabStop = false;
            // 
            // labelBackgroundColor
            // 
            resources.ApplyResources(this.labelBackgroundColor, "labelBackgroundColor");
            this.labelBackgroundColor.Name = "labelBackgroundColor";
            // 
            // groupBoxAlignment
            // 
            this.groupBoxAlignment.Controls.Add(this.radioButtonAlignmentRight);
            this.groupBoxAlignment.Controls.Add(this.radioButtonAlignmentCenter);
            this.groupBoxAlignment.Controls.Add(this.radioButtonAlignmentLeft);
            resources.ApplyResources(this.groupBoxAlignment, "groupBoxAlignment");
            this.groupBoxAlignment.Name = "groupBoxAlignment";
            this.groupBoxAlignment.TabStop = false;
            // 
            // radioButtonAlignmentRight
            // 
            resources.ApplyResources(this.radioButtonAlignmentRight, "radioButtonAlignmentRight");
            this.radioButtonAlignmentRight.Name = "radioButtonAlignmentRight";
            this.radioButtonAlignmentRight.UseVisualStyleBackColor = true;
            this.radioButtonAlignmentRight.CheckedChanged += new System.EventHandler(this.radioButtonAlignmentRight_CheckedChanged);
            // 
            // radioButtonAlignmentCenter
            // 
            resources.ApplyResources(this.radioButtonAlignmentCenter, "radioButtonAlignmentCenter");
            this.radioButtonAlignmentCenter.Name = "radioButtonAlignmentCenter";
            this.radioButtonAlignmentCenter.UseVisualStyleBackColor = true;
            this.radioButtonAlignmentCenter.CheckedChanged += new System.EventHandler(this.radioButtonAlignmentCenter_CheckedChanged);
            // 
            // radioButtonAlignmentLeft
            // 
            this.radioButtonAlignmentLeft.Checked = true;
            resources.ApplyResources(this.radioButtonAlignmentLeft, "radioButtonAlignmentLeft");
            this.radioButtonAlignmentLeft.Name = "radioButtonAlignmentLeft";
            this.radioButtonAlignmentLeft.TabStop = true;
            this.radioButtonAlignmentLeft.UseVisualStyleBackColor = true;
            this.radioButtonAlignmentLeft.CheckedChanged += new System.EventHandler(this.radioButtonAlignmentLeft_CheckedChanged);
            // 
            // groupBoxArrow
            // 
            this.groupBoxArrow.Controls.Add(this.colorComboBoxNegativeColorTrend);
            this.groupBoxArrow.Controls.Add(this.colorComboBoxConstantColorTrend);
            this.groupBoxArrow.Controls.Add(this.colorComboBoxPositiveColorTrend);
            this.groupBoxArrow.Controls.Add(this.checkBoxDrawBehind);
            this.groupBoxArrow.Controls.Add(this.panelArrowSample);
            this.groupBoxArrow.Controls.Add(this.labelArrowStyle);
            this.groupBoxArrow.Controls.Add(this.trackBar1);
            this.groupBoxArrow.Controls.Add(this.numericUpDownArrowWidth);
            this.groupBoxArrow.Controls.Add(this.labelArrowWidth);
            this.groupBoxArrow.Controls.Add(this.checkBoxUseGradient);
            this.groupBoxArrow.Controls.Add(this.arrowTypeComboBox1);
            this.groupBoxArrow.Controls.Add(this.labelNegativeTrend);
            this.groupBoxArrow.Controls.Add(this.labelConstant);
            this.groupBoxArrow.Controls.Add(this.labelPositive);
            resources.ApplyResources(this.groupBoxArrow, "groupBoxArrow");
            this.groupBoxArrow.Name = "groupBoxArrow";
            this.groupBoxArrow.TabStop = false;
            // 
            // colorComboBoxNegativeColorTrend
            // 
            this.colorComboBoxNegativeColorTrend.Color = colorIndex2;
            this.colorComboBoxNegativeColorTrend.DrawMode = DrawMode.OwnerDrawVariable;
            this.colorComboBoxNegativeColorTrend.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBoxNegativeColorTrend.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxNegativeColorTrend, "colorComboBoxNegativeColorTrend");
            this.colorComboBoxNegativeColorTrend.Name = "colorComboBoxNegativeColorTrend";
            this.colorComboBoxNegativeColorTrend.ShowCustomColor = true;
            this.colorComboBoxNegativeColorTrend.SupportKeys = true;
            this.colorComboBoxNegativeColorTrend.SelectedColorChanged += new System.EventHandler<EventArgs>(this.colorComboBoxNegativeColorTrend_SelectedColorChanged);
            // 
            // colorComboBoxConstantColorTrend
            // 
            this.colorComboBoxConstantColorTrend.Color = colorIndex5;
            this.colorComboBoxConstantColorTrend.DrawMode = DrawMode.OwnerDrawVariable;
            this.colorComboBoxConstantColorTrend.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBoxConstantColorTrend.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxConstantColorTrend, "colorComboBoxConstantColorTrend");
            this.colorComboBoxConstantColorTrend.Name = "colorComboBoxConstantColorTrend";
            this.colorComboBoxConstantColorTrend.ShowCustomColor = true;
            this.colorComboBoxConstantColorTrend.SupportKeys = true;
            this.colorComboBoxConstantColorTrend.SelectedColorChanged += new System.EventHandler<EventArgs>(this.colorComboBoxConstantColorTrend_SelectedColorChanged);
            // 
            // colorComboBoxPositiveColorTrend
            // 
            this.colorComboBoxPositiveColorTrend.Color = colorIndex6;
            this.colorComboBoxPositiveColorTrend.DrawMode = DrawMode.OwnerDrawVariable;
            this.colorComboBoxPositiveColorTrend.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBoxPositiveColorTrend.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxPositiveColorTrend, "colorComboBoxPositiveColorTrend");
            this.colorComboBoxPositiveColorTrend.Name = "colorComboBoxPositiveColorTrend";
            this.colorComboBoxPositiveColorTrend.ShowCustomColor = true;
            this.colorComboBoxPositiveColorTrend.SupportKeys = true;
            this.colorComboBoxPositiveColorTrend.SelectedColorChanged += new System.EventHandler<EventArgs>(this.colorComboBoxPositiveColorTrend_SelectedColorChanged);
            // 
            // checkBoxDrawBehind
            // 
            resources.ApplyResources(this.checkBoxDrawBehind, "checkBoxDrawBehind");
            this.checkBoxDrawBehind.Name = "checkBoxDrawBehind";
            this.checkBoxDrawBehind.UseVisualStyleBackColor = true;
            this.checkBoxDrawBehind.CheckedChanged += new System.EventHandler(this.checkBoxDrawBehind_CheckedChanged);
            // 
            // panelArrowSample
            // 
            this.panelArrowSample.BorderStyle = BorderStyle.FixedSingle;
            this.panelArrowSample.Controls.Add(this.arrowSample1);
            resources.ApplyResources(this.panelArrowSample, "panelArrowSample");
            this.panelArrowSample.Name = "panelArrowSample";
            // 
            // arrowSample1
            // 
            this.arrowSample1.Angle = 0D;
            this.arrowSample1.BackColor = Color.Transparent;
            resources.ApplyResources(this.arrowSample1, "arrowSample1");
            this.arrowSample1.Name = "arrowSample1";
            this.arrowSample1.TabStop = false;
            this.arrowSample1.TrendInfo = null;
            // 
            // labelArrowStyle
            // 
            resources.ApplyResources(this.labelArrowStyle, "labelArrowStyle");
            this.labelArrowStyle.Name = "labelArrowStyle";
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.Maximum = 90;
            this.trackBar1.Minimum = -90;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // numericUpDownArrowWidth
            // 
            resources.ApplyResources(this.numericUpDownArrowWidth, "numericUpDownArrowWidth");
            this.numericUpDownArrowWidth.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownArrowWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownArrowWidth.Name = "numericUpDownArrowWidth";
            this.numericUpDownArrowWidth.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownArrowWidth.ValueChanged += new System.EventHandler(this.numericUpDownArrowWidth_ValueChanged);
            // 
            // labelArrowWidth
            // 
            resources.ApplyResources(this.labelArrowWidth, "labelArrowWidth");
            this.labelArrowWidth.Name = "labelArrowWidth";
            // 
            // checkBoxUseGradient
            // 
            resources.ApplyResources(this.checkBoxUseGradient, "checkBoxUseGradient");
            this.checkBoxUseGradient.Name = "checkBoxUseGradient";
            this.checkBoxUseGradient.UseVisualStyleBackColor = true;
            this.checkBoxUseGradient.CheckedChanged += new System.EventHandler(this.checkBoxUseGradient_CheckedChanged);
            // 
            // arrowTypeComboBox1
            // 
            this.arrowTypeComboBox1.DrawMode = DrawMode.OwnerDrawVariable;
            this.arrowTypeComboBox1.DropDownHeight = 122;
            this.arrowTypeComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.arrowTypeComboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.arrowTypeComboBox1, "arrowTypeComboBox1");
            this.arrowTypeComboBox1.Name = "arrowTypeComboBox1";
            this.arrowTypeComboBox1.Style = ArrowStyle.none;
            this.arrowTypeComboBox1.SelectedIndexChanged += new System.EventHandler(this.arrowTypeComboBox1_SelectedIndexChanged);
            // 
            // labelNegativeTrend
            // 
            resources.ApplyResources(this.labelNegativeTrend, "labelNegativeTrend");
            this.labelNegativeTrend.Name = "labelNegativeTrend";
            // 
            // labelConstant
            // 
            resources.ApplyResources(this.labelConstant, "labelConstant");
            this.labelConstant.Name = "labelConstant";
            // 
            // labelPositive
            // 
            resources.ApplyResources(this.labelPositive, "labelPositive");
            this.labelPositive.Name = "labelPositive";
            // 
            // listDocTreeLineGraphics
            // 
            this.listDocTreeLineGraphics.ContinueEditWhenInvalidate = false;
            this.listDocTreeLineGraphics.DataBufferSize = -1;
            this.listDocTreeLineGraphics.NodeEditMode = EditMode.SubControlEditOnly;
            this.listDocTreeLineGraphics.ShowChildrensOfInvisibleNode = false;
            this.listDocTreeLineGraphics.SortingComparer = null;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGlobalTrend);
            this.tabControl1.Controls.Add(this.tabLineGraphics);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // listDocBase1
            // 
            this.listDocBase1.DataBufferSize = -1;
            this.listDocBase1.ShowChildrensOfInvisibleNode = false;
            this.listDocBase1.SortingComparer = null;
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ChartGraphicsDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartGraphicsDialog";
            this.ShowInTaskbar = false;
            this.tabLineGraphics.ResumeLayout(false);
            this.tabLineGraphics.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabGlobalTrend.ResumeLayout(false);
            this.tabGlobalTrend.PerformLayout();
            this.groupBoxLabel.ResumeLayout(false);
            this.groupBoxCustomText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLabelWidth)).EndInit();
            this.groupBoxAlignment.ResumeLayout(false);
            this.groupBoxArrow.ResumeLayout(false);
            this.groupBoxArrow.PerformLayout();
            this.panelArrowSample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownArrowWidth)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hands the table to the sample, preview and color combo controls exactly as given,
        /// including null. Only the stored field gets the Empty substitute, so GetColorTable never
        /// returns null.
        /// </summary>
        public void SetColorTable(IColorTable colorTable)
        {
            this.arrowSample1.SetColorTable(colorTable);
            this.arrowTypeComboBox1.SetColorTable(colorTable);
            this.labelPreview1.SetColorTable(colorTable);
            this.colorComboBox3BorderColor.ColorTable = colorTable;
            this.colorComboBoxBackColor.ColorTable = colorTable;
            this.colorComboBoxForeColor.ColorTable = colorTable;
            this.colorComboBoxNegativeColorTrend.ColorTable = colorTable;
            this.colorComboBoxConstantColorTrend.ColorTable = colorTable;
            this.colorComboBoxPositiveColorTrend.ColorTable = colorTable;

            if (colorTable != null)
            {
                this._colorTable = colorTable;
            }
            else
            {
                this._colorTable = ColorTable.Empty;
            }
        }

        public IColorTable GetColorTable()
        {
            return this._colorTable;
        }


        /// <summary>
        /// Order matters here: the connection and report context are needed later by fills, the
        /// columns can only be set up once InitializeComponent has created the list view, and the
        /// color table goes last because it configures controls created above.
        /// </summary>
        public ChartGraphicsDialog(EvroLix.Application.OVSession session,
           EltaNor.ObjectModel.bridaLor.Engine.EngineContextID engineContext)
        {
            this._appConnection = session.Connection.Connection;
            this._engineContext = engineContext;
            this._reportContext = _appConnection.ReportCatalog.RealReporting.Engines.FindReportContext(engineContext);
            InitializeComponent();

            InitializeLVTreeLineGraphicsColumns();

            toolStripButtonNew.Image = ImageManager.Singleton.GetImage(Images.New);
            toolStripButtonDelete.Image = ImageManager.Singleton.GetImage(Images.Delete);
            toolStripButtonEdit.Image = ImageManager.Singleton.GetImage(Images.Edit);

            _conditionsTypes = new ListDocBase();
            _differenceBetween = new ListDocBase();
            _variables = new ListDocBase();
            _ldComboCustomLabel = new ListDocBase();

            _oldSelectedNode = null;
            _globalVaraibles = null;
            _reportVaraibles = null;
            _customStrings = null;
            _actualNode = null;            

            // The custom label combo is bound to its document before any fill, and
            // FillCustomLabelComboBox binds it again each time it runs.
            this.comboBoxCustomLabel.UsedDocument = _ldComboCustomLabel;
            _linePreviewPen = new Pen(Color.Black);
            _linePreviewPen.Width = 2;

            // With visual styles on, the grid cursor, selection and border colors follow the
            // theme; otherwise fixed fallback colors are used for the same three roles.
            if (VisualStyleInformation.IsSupportedByOS &&
                VisualStyleInformation.IsEnabledByUser)
            {
                this.listViewBoxLineGraphics.CursorColor = VisualStyleInformation.TextControlBorder;
                this.listViewBoxLineGraphics.SelectionColor = VisualStyleInformation.ControlHighlightHot;
                _textControlBorder = new Pen(VisualStyleInformation.TextControlBorder);
                _brushControl = new SolidBrush(SystemColors.Window);
                _brushControlSelected = new SolidBrush(VisualStyleInformation.ControlHighlightHot);
            }
            else
            {
                this.listViewBoxLineGraphics.CursorColor = Color.FromArgb(10, 36, 106);
                this.listViewBoxLineGraphics.SelectionColor = Color.FromArgb(182, 189, 210);
                _textControlBorder = new Pen(Color.FromArgb(10, 36, 106));
                _brushControl = new SolidBrush(SystemColors.Window);
                _brushControlSelected = new SolidBrush(Color.FromArgb(182, 189, 210));
            }

            // This is only the default border type shown before an info object is assigned;
            // InitializeDialog replaces it with the label's stored border type.
            this.comboBoxBorderType.SelectedItem = BorderType.oval;
            this.listViewBoxLineGraphics.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;

            SetColorTable(session.Application.Callbacks.GetSpreadsheetCallback(engineContext.Engine).GetColorTable(engineContext));
        }

        /// <summary>
        /// Unsubscribing drops the reference the info object holds to this dialog through the
        /// Changed handler, so a shared info object stops calling back into a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._graphicsInfo != null)
                {
                    this._graphicsInfo.Changed -= this._graphicsInfo_Changed;
                    this._graphicsInfo = null;
                }
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Setting null clears the grid and leaves the other controls as they were.
        /// </summary>
        public AdditionalGraphicsInfo AdditionalGraphicsInfo
        {
            get { return this._graphicsInfo; }
            set
            {
                if (this._graphicsInfo != value)
                {
                    if (this._graphicsInfo != null)
                    {
                        this._graphicsInfo.Changed -= this._graphicsInfo_Changed;
                    }
                }

                this._graphicsInfo = value;

                if (this._graphicsInfo != null)
                {
                    this.arrowSample1.TrendInfo = this._graphicsInfo.Trend;
                    this._graphicsInfo.Changed += this._graphicsInfo_Changed;
                }
                // InitializeDialog sets checkboxes, spinners and combos, and their change handlers
                // write those same values back into the info object.
                InitializeDialog();
                // IsDirty is reset after InitializeDialog so the write-backs caused by filling the
                // controls do not count as user edits.
                if (this._graphicsInfo != null)
                {
                    this._graphicsInfo.IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Raised by OnApply; if a subscriber sets Handled, the Apply button is disabled until the
        /// next Changed event from the info object.
        /// </summary>
        public event ApplyEventHandler Apply;

        private void _graphicsInfo_Changed(object sender)
        {
            this.buttonApply.Enabled = true;
        }

        /// <summary>
        /// Adds data columns 1 to 5 and hides column 0, the tree column, leaving a flat five-column
        /// grid. The definition column fills the remaining space: a list 500 pixels wide gives 500
        /// - (30 + 150 + 100 + 70 + 12) = 138 pixels.
        /// </summary>
        private void InitializeLVTreeLineGraphicsColumns()
        {
            this.listDocTreeLineGraphics.AddDataColumn(columnID);
            this.listDocTreeLineGraphics.AddDataColumn(columnPreview);
            this.listDocTreeLineGraphics.AddDataColumn(columnType);
            this.listDocTreeLineGraphics.AddDataColumn(columnDefinition);
            this.listDocTreeLineGraphics.AddDataColumn(columnDifference);
            this.listDocTreeLineGraphics.AllowSubControls = true;
            this.listDocTreeLineGraphics.AllowColumnEdit = true;
            this.listDocTreeLineGraphics.NodeEditMode = EditMode.EF_Enabled | EditMode.SubControlEditOnly;

            this.listViewBoxLineGraphics.UsedDocument = this.listDocTreeLineGraphics;

            this.listViewBoxLineGraphics.Columns.GetColumn(0).Visible = false;
            this.listViewBoxLineGraphics.Columns.AddColumn(columnID, Strings.LCHG_Id, columnIDWidth).IsSizable = false;
            this.listViewBoxLineGraphics.Columns.AddColumn(columnPreview, Strings.LCHG_Preview, columnPreviewWidth).IsSizable = false;
            this.listViewBoxLineGraphics.Columns.AddColumn(columnType, Strings.LCHG_ConditionType, columnTypeWidth).IsSizable = false;
            this.listViewBoxLineGraphics.Columns.AddColumn(columnDefinition, Strings.LCHG_Definition, this.listViewBoxLineGraphics.Width - (columnIDWidth + columnPreviewWidth + columnTypeWidth + columnDifferenceWidth + 12)).IsSizable = true;
            this.listViewBoxLineGraphics.Columns.AddColumn(columnDifference, Strings.LCHG_Difference, columnDifferenceWidth).IsSizable = false;
            this.listViewBoxLineGraphics.FitLastColumn = true;
        }


        /// <summary>
        /// Rebuilds the whole dialog from _graphicsInfo. The condition list is refilled with all
        /// eight options before any row is added, because AddLineInLVTree removes the single-use
        /// options that existing rows already hold. The types array gives the column kinds for
        /// columns 1 to 5: ID text, preview control, condition combo, definition text and
        /// difference combo.
        /// </summary>
        private void InitializeDialog()
        {
            if (this._graphicsInfo == null)
            {
                this.listDocTreeLineGraphics.RemoveAll();
                return;
            }

            this.listDocTreeLineGraphics.Update = false;
            this.listDocTreeLineGraphics.RemoveAll();

            string[] names = new string[5];
            ColumnType[] types = new ColumnType[5] {ColumnType.Text, ColumnType.CustomControl, ColumnType.ExtendedComboBox,
            ColumnType.Text, ColumnType.ExtendedComboBox};
            
            this._conditionsTypes.Update = false;
            this._conditionsTypes.RemoveAll();

            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Average);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Category);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_CategoryFirst);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_CategoryLast);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Custom);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Maximum);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Minimum);
            this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Variable);

            this._conditionsTypes.Update = true;
            // Sorting is switched on after Update is re-enabled so the refilled options appear
            // alphabetically in the combo.
            this._conditionsTypes.SortingOrder = QuaneRaControls.SortOrder.Ascending;

            FillVariables();

            this.listDocTreeLineGraphics.Update = false;

            this.toolStripButtonDelete.Enabled = (this._graphicsInfo.LineItems.Count > 0);
            this.toolStripButtonNew.Enabled = (this._graphicsInfo != null);
            this.comboBoxBorderType.SelectedItem = this._graphicsInfo.Trend.Label.BorderType;
            this.checkBoxUseGradient.Checked = this._graphicsInfo.Trend.Arrow.UseGradient;
            this.numericUpDownArrowWidth.Value = this._graphicsInfo.Trend.Arrow.Width;
            this.arrowTypeComboBox1.Style = this._graphicsInfo.Trend.Arrow.Style;
            this.checkBoxArrowlabelEnabled.Checked = this._graphicsInfo.Trend.Label.Enabled;

            this.groupBoxLabel.Enabled = this._graphicsInfo.Trend.Label.Enabled;

            this.numericUpDownLabelWidth.Value = this._graphicsInfo.Trend.Label.BorderWidth;
            this.comboBoxBorderType.SelectedItem = this._graphicsInfo.Trend.Label.BorderType;
            this.checkBoxArrow.Checked = this._graphicsInfo.Trend.Enabled;
            this.SuspendLayout();
            this.checkBoxArrowlabelEnabled.Enabled = this.checkBoxArrow.Checked;
            this.groupBoxArrow.Enabled = this.checkBoxArrow.Checked;
            // The label group is usable only when both the trend and its label are enabled, the
            // same rule checkBoxArrow_CheckedChanged applies; this overrides the value set a few
            // lines above.
            if (this._graphicsInfo.Trend.Enabled && this._graphicsInfo.Trend.Label.Enabled)
            {
                this.groupBoxLabel.Enabled = true;
            }
            else
            {
                this.groupBoxLabel.Enabled = false;
            }
            this.ResumeLayout(true);
            // The checkbox shows the inverse of DrawBehind, and checkBoxDrawBehind_CheckedChanged
            // inverts it back when storing.
            this.checkBoxDrawBehind.Checked = !this._graphicsInfo.Trend.Arrow.DrawBehind;
            switch (this._graphicsInfo.Trend.LabelAlignment)
            {
                case Alignment.left:
                    this.radioButtonAlignmentLeft.Checked = true;
                    break;
                case Alignment.center:
                    this.radioButtonAlignmentCenter.Checked = true;
                    break;
                case Alignment.right:
                    this.radioButtonAlignmentRight.Checked = true;
                    break;
            }

            this.labelPreview1.LabelInfo = this._graphicsInfo.Trend.Label;
            // The label preview always shows the sample text "100", whatever the label type.
            this.labelPreview1.Text = "100";

            // Rows are appended in list order, so each row's position, stored as its UserData,
            // matches its index in LineItems.
            for (int i = 0; i < this._graphicsInfo.LineItems.Count; i++)
            {
                AddLineInLVTree(this._graphicsInfo.LineItems[i], types, names);
            }

            this.listDocTreeLineGraphics.Update = true;

            this.colorComboBoxPositiveColorTrend.Color = this._graphicsInfo.Trend.Arrow.Positive;
            this.colorComboBoxConstantColorTrend.Color = this._graphicsInfo.Trend.Arrow.Constant;
            this.colorComboBoxNegativeColorTrend.Color = this._graphicsInfo.Trend.Arrow.Negative;
            this.colorComboBox3BorderColor.Color = this._graphicsInfo.Trend.Label.BorderColor;
            this.colorComboBoxForeColor.Color = this._graphicsInfo.Trend.Label.Forecolor;
            this.colorComboBoxBackColor.Color = this._graphicsInfo.Trend.Label.BackgroundColor;
            // The custom label combo is filled last, after all other trend controls are in place.
            FillCustomLabelComboBox(this._graphicsInfo.Trend.Label);
            this.Invalidate();
        }

        /// <summary>
        /// Lists every global variable, then every report variable when a report context exists,
        /// all in one sorted document; listViewBoxLineGraphics_NodeEdited reads the picked node's
        /// UserData back as IVariableBase.
        /// </summary>
        private void FillVariables()
        {
            ITreeNode node = null;

            this._variables.SortingOrder = QuaneRaControls.SortOrder.Ascending;

            this._variables.Update = false;
            this._variables.RemoveAll();

            foreach (IVariable variable in _appConnection.CommonSubSystem.Variables)
            {
                node = this._variables.RootNode.AddChild(variable.UniqueName);
                node.UserData = variable;
            }

            if (this._reportContext != null)
            {
                foreach (EltaNor.ObjectModel.bridaLor.IReportVariable item in this._reportContext.ReportVariables)
                {
                    node = this._variables.RootNode.AddChild(item.UniqueName);
                    node.UserData = item;
                }
            }

            this._variables.Update = true;
        }

        /// <summary>
        /// Appends one grid row for the item; names and types may be null when a single row is
        /// added, and fresh arrays are then built. The ID cell shows the item's Id plus one, so Id
        /// 0 shows "1.". The row's UserData is set to its position under the root, which matches
        /// the item's LineItems index as long as rows are appended in list order.
        /// </summary>
        private void AddLineInLVTree(LineGraphicsItemInfo item, ColumnType[] types, string[] names)
        {
            if(names == null)
            {
                names = new string[5];
            }

            if(types == null)
            {
                types = new ColumnType[5] {ColumnType.Text, ColumnType.CustomControl, ColumnType.ExtendedComboBox,
                ColumnType.Text, ColumnType.ExtendedComboBox};
            }

            ITreeNodeExt2 rootNode = listDocTreeLineGraphics.RootNode as ITreeNodeExt2;
            ITreeNodeExt2 treeNodeExt = null;            
            
            names[0] = (item.Id + 1).ToString() + ".";
            names[1] = string.Empty;
            names[2] = string.Empty;
            names[3] = string.Empty;
            names[4] = string.Empty;
            treeNodeExt = rootNode.AddChild(string.Empty, names, types);
            // Preview
            LinePreview linePreview = new LinePreview();
            // The preview is bound to the item itself, so it draws that item's current settings,
            // and double-clicking it opens the same editor as double-clicking the row.
            linePreview.SetColorTable(this._colorTable);
            linePreview.LineItemInfo = item;
            linePreview.BackColor = this.listViewBoxLineGraphics.BackColor;
            linePreview.DoubleClick += new EventHandler(listViewBoxLineGraphics_DoubleClick);
            treeNodeExt.SetCustomSubControl(columnPreview, linePreview, true);
            // Condition
            treeNodeExt.SetComboBoxExtControlData(3, this._conditionsTypes, false, false);
            // For average, maximum, minimum, first category and last category, the option is also
            // removed from the shared condition list so no other row can pick it.
            switch (item.Condition)
            {
                case ConditionType.custom:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_Custom);
                    break;
                case ConditionType.category:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_Category);
                    break;
                case ConditionType.categoryFirst:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_CategoryFirst);
                    this._conditionsTypes.RemoveNode(Strings.LCHG_CategoryFirst, false);
                    break;
                case ConditionType.categoryLast:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_CategoryLast);
                    this._conditionsTypes.RemoveNode(Strings.LCHG_CategoryLast, false);
                    break;
                case ConditionType.average:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_Average);
                    this._conditionsTypes.RemoveNode(Strings.LCHG_Average, false);
                    break;
                case ConditionType.maximum:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_Maximum);
                    this._conditionsTypes.RemoveNode(Strings.LCHG_Maximum, false);
                    break;
                case ConditionType.minimum:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_Minimum);
                    this._conditionsTypes.RemoveNode(Strings.LCHG_Minimum, false);
                    break;
                case ConditionType.variable:
                    treeNodeExt.SetColumnText(columnType, Strings.LCHG_Variable);
                    break;
            }
            // Definition
            switch (item.Condition)
            {
                // Custom and category rows show their numeric CustomValue as editable text,
                // variable rows get the variable combo, and average, maximum and minimum get a
                // DefinitionPreview control instead of text.
                case ConditionType.custom:
                case ConditionType.category:
                    treeNodeExt.SetColumnType(columnDefinition, ColumnType.Text);
                    treeNodeExt.SetColumnText(columnDefinition, item.CustomValue.ToString());
                    break;
                case ConditionType.variable:
                    treeNodeExt.SetColumnType(columnDefinition, ColumnType.ExtendedComboBox);
                    treeNodeExt.SetComboBoxExtControlData(4, this._variables, false, false);

                    // If the variable cannot be resolved in this engine context, the definition
                    // cell is left empty rather than failing.
                    IVariableBase variable = item.GetVariable(_appConnection, _engineContext);
                    if (variable != null)
                    {
                        treeNodeExt.SetColumnText(columnDefinition, variable.UniqueName);
                    }
                    break;
                case ConditionType.average:
                    SetColumnDefinition(treeNodeExt);
                    break;
                case ConditionType.maximum:
                    SetColumnDefinition(treeNodeExt);
                    break;
                case ConditionType.minimum:
                    SetColumnDefinition(treeNodeExt);
                    break;
            }
            // Difference
            if (item.Difference == -1)
            {
                treeNodeExt.SetColumnText(columnDifference, Strings.LCHG_DifferentNone);
            }
            else
            {
                treeNodeExt.SetColumnText(columnDifference, (item.Difference + 1).ToString());
            }
            treeNodeExt.SetComboBoxExtControlData(5, this._differenceBetween, false, false);
            treeNodeExt.UserData = rootNode.ChildCount - 1;
        }

        /// <summary>
        /// Before a difference cell opens, its options are rebuilt as "none" plus the one-based
        /// number of every other row. For example, with three items, editing the row with index 1
        /// offers none, "1" and "3", so a row can never be set to differ from itself.
        /// </summary>
        private void listViewBoxLineGraphics_NodeEditing(object sender, QuaneRaControls.ListControlTreeCancelEventArgs e)
        {
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;

            if (node == null)
            {
                return;
            }

            switch (e.CurrentColumnID)
            {
                case 5:

                    this._differenceBetween.Update = false;
                    this._differenceBetween.RemoveAll();
                    this._differenceBetween.RootNode.AddChild(Strings.LCHG_DifferentNone);

                    for (int i = 0; i < this._graphicsInfo.LineItems.Count; i++)
                    {
                        if (i != (int)node.UserData)
                        {
                            this._differenceBetween.RootNode.AddChild((i + 1).ToString());
                        }
                    }
                    this._differenceBetween.Update = true;
                    break;
            }
        }
    }
}
