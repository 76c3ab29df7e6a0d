/*
 * Lets the user edit one hyperblock output cell: its position, displayed value and filling style
 * (all hidden for header cells), plus the column-width options. The constructor fills the controls
 * from outputCell and the hyperblock data while the initializing flag mutes the value combo's
 * handler. After that, each control handler writes its value straight into outputCell, and
 * EnableDisableHeaderItems recomputes which width controls are usable. Position and number fields
 * report problems through separate ErrorProviders. The OK handler re-runs those checks and keeps
 * the dialog open if any of them fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using Torvodex.Olap.ObjectModel;
using EvroLix.ObjectModel;
using EvroLix.ObjectModel.DrawObjects;
using EvroLix.SpreadsheetDialogs.PropertyDialogs;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;
using QuaneRaControls;

namespace EvroLix.SpreadsheetDialogs
{
    public class HyperblockOutputProperties : System.Windows.Forms.Form
    {
        #region Private Fields

        /// <summary>
        /// Source of the display formats, filling styles, reference mode (A1RefMode) and OLAP block
        /// used throughout the form.
        /// </summary>
        private DrawHyperblockObject data;

        /// <summary>
        /// Output Cell that the Properties Dialog is associated to.
        /// This Output Cell data structure is modified according to user's input in this Dialog.
        /// </summary>
        private OutputCellData outputCell;

        /// <summary>
        /// Taken from data.OlapBlock; CheckPosition asks it whether a cell position is valid and
        /// free.
        /// </summary>
        private DrawOlapBlockData olapBlock;

        /// <summary>
        /// Conversion of engineer's measures.
        /// </summary>
        private MeasuresConversion measuresConversion;

        /// <summary>
        /// Dimension of point (collection with dimensionLabel)
        /// </summary>
        private IList selectedList;

        /// <summary>
        /// Initializing comboboxes etc. Because there are event handlers attached
        /// to them which should be called when user uses them.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Flag indicates if the comboValue is beeing updated
        /// </summary>
        private bool updatingComboValue;

        /// <summary>
        /// Set by CheckPosition; while true, the OK handler refuses to close the dialog.
        /// </summary>
        private bool isErrorCellPosition;
        private IApplicationConnection connection;
        private EngineContextID engine;
        private ErrorProvider errorCellValue;
        private ErrorProvider errorCellPosition;
        private ErrorProvider errorHeaderColMin;
        private ErrorProvider errorHeaderColPercentage;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxHeaderColumn;
        private RadioButton radioHeaderFitColumns;
        private RadioButton radioHeaderCurrentColWidth;
        private Label labelHeaderColMinUnit;
        private Label labelHeaderColPercentage;
        private TextBox textBoxHeaderColPercentage;
        private TextBox textBoxHeaderColMin;
        private CheckBox checkBoxfHeaderUseColPercentage;
        private CheckBox checkBoxHeaderUseColMin;
        private CheckBox checkBoxHeaderSameColWidth;
        private Button buttonOK;
        private Button buttonCancel;
        private ListDocBase listComboValue;
        private Label label1;
        private Label label2;
        private Label label5;
        private TextBox textBoxPosition;
        private ListViewCombo listViewComboValue;
        private Panel panelTopPart;
        private ListViewCombo listViewComboFillingStyle;
        #endregion

        #region Constructors (1)

        /// <summary>
        /// Constructor.
        /// </summary>
        public HyperblockOutputProperties(IApplicationConnection connection, EngineContextID engine, DrawHyperblockObject data, OutputCellData outputCell, IList selectedList)
        {
            // Display Format combo is updated by event selection changed but while initializing
            // there can happen unwanted selection changed events which cause messing the
            // data by updating. 
            this.initializing = true;
            // initializing is already true here, so value-combo selection events raised by the
            // designer code and the fill-in below are ignored.
            InitializeComponent();
            this.connection = connection;
            this.engine = engine;
            this.data = data;
            this.outputCell = outputCell;
            this.selectedList = selectedList;
            olapBlock = data.OlapBlock;
            measuresConversion = new MeasuresConversion();
            // Each field gets its own ErrorProvider, so clearing one field's error leaves the
            // others' icons in place.
            errorCellValue = new ErrorProvider(this);
            errorCellValue.SetIconAlignment(this.listViewComboValue, ErrorIconAlignment.MiddleLeft);
            errorCellValue.Icon = ImageManager.Singleton.GetImageAsIcon(Images.MissingData);
            errorCellPosition = new ErrorProvider(this);
            errorCellPosition.SetIconAlignment(this.textBoxPosition, ErrorIconAlignment.MiddleLeft);
            errorHeaderColMin = new ErrorProvider(this);
            errorHeaderColPercentage = new ErrorProvider(this);

            // Header cells have no position, value or filling style, so the top panel is hidden
            // and the form is shortened by the panel's height.
            if (this.outputCell.type == EOutputCellType.CellHeader)
            {
                panelTopPart.Visible = false;
                this.Height -= this.panelTopPart.Height;
            }
            else
            {
                textBoxPosition.Text = outputCell.cellPos.ToCellString(data.A1RefMode);

                // Validates the stored position at once, so an invalid or occupied position shows
                // its error icon as soon as the dialog opens.
                CheckPosition();
                // Nodes are added in DisplayFormats.StringList order, so UpdateListViewComboValue
                // can select an entry by its display-format index plus one.
                ListDocBase valDoc = new ListDocBase();
                foreach (string str in data.DisplayFormats.StringList)
                {
                    valDoc.RootNode.AddChild(str);
                }
                listViewComboValue.UsedDocument = valDoc;
                UpdateListViewComboValue();

                ListDocBase fillDoc = new ListDocBase();
                // Ends up holding ChildCount right after the matching style is added, which is
                // that style's 1-based position; 0 means no match. Example: styles A, B, C with
                // the stored style B gives 2. If a style appears twice, the later match wins.
                int nodeNbr = 0;
                foreach (string str in this.data.FillingStyles)
                {
                    fillDoc.RootNode.AddChild(str);
                    if (str == this.outputCell.strFillingStyle)
                    {
                        nodeNbr = fillDoc.RootNode.ChildCount;
                    }
                }
                listViewComboFillingStyle.UsedDocument = fillDoc;
                // Text is set even when the stored style is not in the list, so an unknown style
                // is still shown.
                listViewComboFillingStyle.Text = this.outputCell.strFillingStyle;
                if (nodeNbr > 0)
                {
                    listViewComboFillingStyle.UsedDocument.SelectNode(nodeNbr);
                }

            }//Columns width
            // lColMin is kept in logical units and shown in the unit that measuresConversion
            // reports.
            labelHeaderColMinUnit.Text = measuresConversion.GetMeasureUnit();
            // These assignments fire the CheckedChanged handlers, which do not check initializing;
            // they only write back the values just read from outputCell.
            radioHeaderFitColumns.Checked = outputCell.fFitColumns;
            checkBoxfHeaderUseColPercentage.Checked = outputCell.fUseColPercentage;
            checkBoxHeaderUseColMin.Checked = outputCell.fUseColMin;
            checkBoxHeaderSameColWidth.Checked = outputCell.fSameColWidth;
            textBoxHeaderColPercentage.Text = outputCell.lColPercentage.ToString();
            textBoxHeaderColMin.Text = measuresConversion.LogicalUnitsToString((int)outputCell.lColMin);
            EnableDisableHeaderItems();
            initializing = false;
        }
        #endregion

        #region Event Handlers (Non-Generated)

        /// <summary>
        /// Width options are usable only while fit-columns is on, and each number box also needs
        /// its own checkbox. Example: fFitColumns true and fUseColMin false enables the min
        /// checkbox but disables its text box and unit label. This reads outputCell rather than the
        /// controls, so handlers must update outputCell before calling it.
        /// </summary>
        private void EnableDisableHeaderItems()
        {
            // Same column width
            checkBoxHeaderSameColWidth.Enabled = outputCell.fFitColumns;

            // Minimium column width
            checkBoxHeaderUseColMin.Enabled = outputCell.fFitColumns;
            textBoxHeaderColMin.Enabled = outputCell.fFitColumns && outputCell.fUseColMin;
            labelHeaderColMinUnit.Enabled = textBoxHeaderColMin.Enabled;
            // Maximum column width
            checkBoxfHeaderUseColPercentage.Enabled = outputCell.fFitColumns;
            textBoxHeaderColPercentage.Enabled = outputCell.fFitColumns && outputCell.fUseColPercentage;
            labelHeaderColPercentage.Enabled = textBoxHeaderColPercentage.Enabled;
        }

        private void UpdateListViewComboValue()
        {
            // Keeps the SelectionChanged raised by SelectNode or a Text change from opening the
            // value editor or overwriting outputValue.
            updatingComboValue = true;
            // attribute = (captionR or captionC)
            string attribute = null;
            // Only these values depend on a caption; for all other values, attribute stays null.
            if (this.outputCell.outputValue == EOutputCellValue.FACTFromColumn
                || this.outputCell.outputValue == EOutputCellValue.FACTFromRow
                || this.outputCell.outputValue == EOutputCellValue.eOCVCustomAttrib)
            {
                attribute = this.data.GetCaption(this.outputCell, selectedList);
            }
            // Correct custom attribute = IndexD - dimensionLabel was found
            int IndexD = this.data.DisplayFormats.GetDisplayFormatIndex(this.outputCell.outputValue, attribute, false, null);
            // A negative index means no display format matched, for example when the caption is no
            // longer found.
            if (IndexD >= 0)
            {
                listViewComboValue.UsedDocument.SelectNode(IndexD + 1);
                switch (this.outputCell.outputValue)
                {
                    // For these values the combo shows the actual attribute or user text instead
                    // of the generic list entry.
                    case EOutputCellValue.eOCVCustomAttrib:
                        listViewComboValue.Text = attribute;
                        break;
                    case EOutputCellValue.eOCVUserDefined:
                        listViewComboValue.Text = this.outputCell.userDefinedValue;
                        break;
                }
            }
            else if (this.outputCell.outputValue == EOutputCellValue.FACTFromColumn || this.outputCell.outputValue == EOutputCellValue.FACTFromRow)
            {
                errorCellValue.SetError(listViewComboValue, Strings.HYPERBLOCK_ERRORCUSTOMATTRIB);
                listViewComboValue.Text = attribute;
            }
            updatingComboValue = false;
        }

        /// <summary>
        /// Parses the typed text using the current reference mode. On success, if the block accepts
        /// the position, it is stored and the text is rewritten in normalized form. Otherwise the
        /// error message tells a parse failure apart from an out-of-range or occupied position. The
        /// second argument tells the block whether the position equals the cell's current one.
        /// </summary>
        private void CheckPosition()
        {
            if (outputCell.type == EOutputCellType.CellHeader)
                return;
            LPointData newPos = new LPointData();
            bool converting = newPos.FromCellString(textBoxPosition.Text, data.A1RefMode);
            // Clears the previous error first, so a corrected entry loses its icon.
            errorCellPosition.SetError(textBoxPosition, "");
            if (converting && olapBlock.IsValidFreeCellPosition(newPos, newPos == outputCell.cellPos))
            {
                outputCell.cellPos = newPos;
                textBoxPosition.Text = outputCell.cellPos.ToCellString(data.A1RefMode);
                isErrorCellPosition = false;
            }
            else
            {
                if (converting)
                    errorCellPosition.SetError(textBoxPosition, Strings.HYPERBLOCK_PositionOutOfRangeOrOccupied);
                else
                    errorCellPosition.SetError(textBoxPosition, Strings.NOTAVALIDCELLREFFERENCE);
                isErrorCellPosition = true;
            }

        }

        /// <summary>
        /// The check runs on Leave, not Validating, so focus can move away from an invalid
        /// position; OK checks it again.
        /// </summary>
        private void textBoxPosition_Leave(object sender, EventArgs e)
        {
            CheckPosition();
        }

        private void listViewComboValue_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            //Show/Hide a Edit user encoded value dialog
            if (initializing || updatingComboValue)
                return;
            // Maps the clicked node's index to the output value it stands for.
            int index = e.Node.Index;
            EOutputCellValue outputValue = data.DisplayFormats.GetOutputCellValue(index);

            if (outputValue == EOutputCellValue.eOCVCustomAttrib || outputValue == EOutputCellValue.eOCVUserDefined)
            {
                string relativePath;
                // Writes the edited text into outputCell.userDefinedValue by reference and returns
                // the relative path for display. A false result means the editor was not shown.
                if (!data.DisplayFormats.GetUserDefinedValue(engine, data.ContextObject, ref outputCell.userDefinedValue, out relativePath, this, outputValue == EOutputCellValue.eOCVUserDefined))
                {
                    // The message editor was not shown, restore the list selection and return
                    UpdateListViewComboValue();
                    return;
                }
                listViewComboValue.Text = relativePath;

            }
            else if (outputValue == EOutputCellValue.FACTFromColumn || outputValue == EOutputCellValue.FACTFromRow)
            {
                data.SetCustomAttrib(outputCell, index);
            }
            // Committed only after the branch above succeeds, and it also clears any earlier value
            // error.
            outputCell.outputValue = outputValue;
            errorCellValue.SetError(listViewComboValue, "");
        }

        private void listViewComboFillingStyle_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            // Stores the combo's text, not a node index.
            outputCell.strFillingStyle = listViewComboFillingStyle.Text;
        }

        private void radioHeaderFitColumns_CheckedChanged(object sender, EventArgs e)
        {
            outputCell.fFitColumns = radioHeaderFitColumns.Checked;
            EnableDisableHeaderItems();
        }

        private void checkBoxHeaderSameColWidth_CheckedChanged(object sender, EventArgs e)
        {
            outputCell.fSameColWidth = checkBoxHeaderSameColWidth.Checked;
            EnableDisableHeaderItems();
        }

        private void checkBoxHeaderUseColMin_CheckedChanged(object sender, EventArgs e)
        {
            outputCell.fUseColMin = checkBoxHeaderUseColMin.Checked;
            EnableDisableHeaderItems();
        }

        private void checkBoxfHeaderUseColPercentage_CheckedChanged(object sender, EventArgs e)
        {
            outputCell.fUseColPercentage = checkBoxfHeaderUseColPercentage.Checked;
            EnableDisableHeaderItems();
        }


        /// <summary>
        /// Runs when focus leaves the box. The value is stored only when ValidateTextBox accepts
        /// the text. e.Cancel is never set, so focus may move on with the error icon showing.
        /// </summary>
        private void textBoxHeaderColMin_Validating(object sender, CancelEventArgs e)
        {
            errorHeaderColMin.SetError(textBoxHeaderColMin, "");
            if (measuresConversion.ValidateTextBox(textBoxHeaderColMin, errorHeaderColMin))
            {
                // Converted back to logical units, the same unit the constructor read lColMin in.
                outputCell.lColMin = measuresConversion.StringToLogicalUnits(textBoxHeaderColMin.Text);
            }
        }

        private void textBoxHeaderColPercentage_Validating(object sender, CancelEventArgs e)
        {
            errorHeaderColPercentage.SetError(textBoxHeaderColPercentage, "");
            if (measuresConversion.ValidateTextBox(textBoxHeaderColPercentage, errorHeaderColPercentage))
            {
                outputCell.lColPercentage = Convert.ToInt32(textBoxHeaderColPercentage.Text);
            }
        }

        /// <summary>
        /// The designer gives buttonOK a DialogResult of OK, so a click would close the form; this
        /// handler resets it to None when any check fails. The position is checked only for
        /// non-header cells.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (outputCell.type != EOutputCellType.CellHeader)
            {
                CheckPosition();
            }
            errorHeaderColMin.SetError(textBoxHeaderColMin, "");
            errorHeaderColPercentage.SetError(textBoxHeaderColPercentage, "");
            // Both boxes are validated before deciding, even when disabled, so both error icons
            // can appear at once.
            bool validHeaderMin = measuresConversion.ValidateTextBox(textBoxHeaderColMin, errorHeaderColMin);
            bool validHeaderPerc = measuresConversion.ValidateTextBox(textBoxHeaderColPercentage, errorHeaderColPercentage);
            if (validHeaderMin)
            {
                if (validHeaderPerc && !isErrorCellPosition)
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            // Overrides the button's OK result, so the dialog stays open for corrections.
            DialogResult = DialogResult.None;

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Nothing here undoes changes the handlers already wrote into outputCell.
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region Protected Methods (1)

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Designer-generated setup: creates the controls, applies localized text and layout from
        /// the form's resources, and wires the handlers above. radioHeaderCurrentColWidth starts
        /// checked. AcceptButton and CancelButton map Enter and Esc to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperblockOutputProperties));
            this.groupBoxHeaderColumn = new System.Windows.Forms.GroupBox();
            this.radioHeaderFitColumns = new System.Windows.Forms.RadioButton();
            this.radioHeaderCurrentColWidth = new System.Windows.Forms.RadioButton();
            this.labelHeaderColMinUnit = new System.Windows.Forms.Label();
            this.labelHeaderColPercentage = new System.Windows.Forms.Label();
            this.textBoxHeaderColPercentage = new System.Windows.Forms.TextBox();
            this.textBoxHeaderColMin = new System.Windows.Forms.TextBox();
            this.checkBoxfHeaderUseColPercentage = new System.Windows.Forms.CheckBox();
            this.checkBoxHeaderUseColMin = new System.Windows.Forms.CheckBox();
            this.checkBoxHeaderSameColWidth = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.listComboValue = new QuaneRaControls.ListDocBase();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxPosition = new System.Windows.Forms.TextBox();
            this.listViewComboValue = new QuaneRaControls.ListViewCombo();
            this.panelTopPart = new System.Windows.Forms.Panel();
            this.listViewComboFillingStyle = new QuaneRaControls.ListViewCombo();
            this.groupBoxHeaderColumn.SuspendLayout();
            this.panelTopPart.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxHeaderColumn
            // 
            resources.ApplyResources(this.groupBoxHeaderColumn, "groupBoxHeaderColumn");
            this.groupBoxHeaderColumn.Controls.Add(this.radioHeaderFitColumns);
            this.groupBoxHeaderColumn.Controls.Add(this.radioHeaderCurrentColWidth);
            this.groupBoxHeaderColumn.Controls.Add(this.labelHeaderColMinUnit);
            this.groupBoxHeaderColumn.Controls.Add(this.labelHeaderColPercentage);
            this.groupBoxHeaderColumn.Controls.Add(this.textBoxHeaderColPercentage);
            this.groupBoxHeaderColumn.Controls.Add(this.textBoxHeaderColMin);
            this.groupBoxHeaderColumn.Controls.Add(this.checkBoxfHeaderUseColPercentage);
            this.groupBoxHeaderColumn.Controls.Add(this.checkBoxHeaderUseColMin);
            this.groupBoxHeaderColumn.Controls.Add(this.checkBoxHeaderSameColWidth);
            this.groupBoxHeaderColumn.Name = "groupBoxHeaderColumn";
            this.groupBoxHeaderColumn.TabStop = false;
            // 
            // radioHeaderFitColumns
            // 
            resources.ApplyResources(this.radioHeaderFitColumns, "radioHeaderFitColumns");
            this.radioHeaderFitColumns.Name = "radioHeaderFitColumns";
            this.radioHeaderFitColumns.UseVisualStyleBackColor = true;
            this.radioHeaderFitColumns.CheckedChanged += new System.EventHandler(this.radioHeaderFitColumns_CheckedChanged);
            // 
            // radioHeaderCurrentColWidth
            // 
            resources.ApplyResources(this.radioHeaderCurrentColWidth, "radioHeaderCurrentColWidth");
            this.radioHeaderCurrentColWidth.Checked = true;
            this.radioHeaderCurrentColWidth.Name = "radioHeaderCurrentColWidth";
            this.radioHeaderCurrentColWidth.TabStop = true;
            this.radioHeaderCurrentColWidth.UseVisualStyleBackColor = true;
            // 
            // labelHeaderColMinUnit
            // 
            resources.ApplyResources(this.labelHeaderColMinUnit, "labelHeaderColMinUnit");
            this.labelHeaderColMinUnit.Name = "labelHeaderColMinUnit";
            // 
            // labelHeaderColPercentage
            // 
            resources.ApplyResources(this.labelHeaderColPercentage, "labelHeaderColPercentage");
            this.labelHeaderColPercentage.Name = "labelHeaderColPercentage";
            // 
            // textBoxHeaderColPercentage
            // 
            resources.ApplyResources(this.textBoxHeaderColPercentage, "textBoxHeaderColPercentage");
            this.textBoxHeaderColPercentage.Name = "textBoxHeaderColPercentage";
            this.textBoxHeaderColPercentage.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxHeaderColPercentage_Validating);
            // 
            // textBoxHeaderColMin
            // 
            resources.ApplyResources(this.textBoxHeaderColMin, "textBoxHeaderColMin");
            this.textBoxHeaderColMin.Name = "textBoxHeaderColMin";
            this.textBoxHeaderColMin.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxHeaderColMin_Validating);
            // 
            // checkBoxfHeaderUseColPercentage
            // 
            resources.ApplyResources(this.checkBoxfHeaderUseColPercentage, "checkBoxfHeaderUseColPercentage");
            this.checkBoxfHeaderUseColPercentage.Name = "checkBoxfHeaderUseColPercentage";
            this.checkBoxfHeaderUseColPercentage.UseVisualStyleBackColor = true;
            this.checkBoxfHeaderUseColPercentage.CheckedChanged += new System.EventHandler(this.checkBoxfHeaderUseColPercentage_CheckedChanged);
            // 
            // checkBoxHeaderUseColMin
            // 
            resources.ApplyResources(this.checkBoxHeaderUseColMin, "checkBoxHeaderUseColMin");
            this.checkBoxHeaderUseColMin.Name = "checkBoxHeaderUseColMin";
            this.checkBoxHeaderUseColMin.UseVisualStyleBackColor = true;
            this.checkBoxHeaderUseColMin.CheckedChanged += new System.EventHandler(this.checkBoxHeaderUseColMin_CheckedChanged);
            // 
            // checkBoxHeaderSameColWidth
            // 
            resources.ApplyResources(this.checkBoxHeaderSameColWidth, "checkBoxHeaderSameColWidth");
            this.checkBoxHeaderSameColWidth.Name = "checkBoxHeaderSameColWidth";
            this.checkBoxHeaderSameColWidth.UseVisualStyleBackColor = true;
            this.checkBoxHeaderSameColWidth.CheckedChanged += new System.EventHandler(this.checkBoxHeaderSameColWidth_CheckedChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listComboValue
            // 
            this.listComboValue.DataBufferSize = -1;
            this.listComboValue.ShowChildrensOfInvisibleNode = false;
            this.listComboValue.SortingComparer = null;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxPosition
            // 
            resources.ApplyResources(this.textBoxPosition, "textBoxPosition");
            this.textBoxPosition.Name = "textBoxPosition";
            this.textBoxPosition.Leave += new System.EventHandler(this.textBoxPosition_Leave);
            // 
            // listViewComboValue
            // 
            this.listViewComboValue.InitialIndent = 3;
            resources.ApplyResources(this.listViewComboValue, "listViewComboValue");
            this.listViewComboValue.Name = "listViewComboValue";
            this.listViewComboValue.ShowNodeIcon = false;
            this.listViewComboValue.ShowNodeIconEdit = false;
            this.listViewComboValue.SimpleComboMode = true;
            this.listViewComboValue.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.listViewComboValue_SelectionChanged);
            // 
            // panelTopPart
            // 
            this.panelTopPart.Controls.Add(this.listViewComboFillingStyle);
            this.panelTopPart.Controls.Add(this.listViewComboValue);
            this.panelTopPart.Controls.Add(this.textBoxPosition);
            this.panelTopPart.Controls.Add(this.label5);
            this.panelTopPart.Controls.Add(this.label2);
            this.panelTopPart.Controls.Add(this.label1);
            resources.ApplyResources(this.panelTopPart, "panelTopPart");
            this.panelTopPart.Name = "panelTopPart";
            // 
            // listViewComboFillingStyle
            // 
            this.listViewComboFillingStyle.InitialIndent = 3;
            resources.ApplyResources(this.listViewComboFillingStyle, "listViewComboFillingStyle");
            this.listViewComboFillingStyle.Name = "listViewComboFillingStyle";
            this.listViewComboFillingStyle.ShowNodeIcon = false;
            this.listViewComboFillingStyle.ShowNodeIconEdit = false;
            this.listViewComboFillingStyle.SimpleComboMode = true;
            this.listViewComboFillingStyle.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.listViewComboFillingStyle_SelectionChanged);
            // 
            // HyperblockOutputProperties
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelTopPart);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxHeaderColumn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HyperblockOutputProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBoxHeaderColumn.ResumeLayout(false);
            this.groupBoxHeaderColumn.PerformLayout();
            this.panelTopPart.ResumeLayout(false);
            this.panelTopPart.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
