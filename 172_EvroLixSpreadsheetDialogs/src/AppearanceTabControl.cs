/*
 * Shows a drawing object's width, height, left and top in display units, along with its print flag
 * and cell-anchoring mode, and writes edits back to that object when the owning
 * ObjectPropertiesDialog raises GetData. The constructor fills the controls from the object,
 * subscribes to GetData and then clears the four change flags. The TextChanged handlers set those
 * flags again as the user types. On GetData, parent_GetData validates and stores only the flagged
 * measures and reports a failure by setting the event's ErrorTab; unless an earlier tab already
 * failed, it also stores the print flag and position.
 */
using System;
using System.Windows.Forms;
using EvroLix.ObjectModel.DrawObjects;
using EvroLix.SpreadsheetDialogs.PropertyDialogs;

namespace EvroLix.SpreadsheetDialogs
{
    /// <summary>
    /// AppearanceTabControl - design and do the tasks from the Appearance tab of drawObject properties.
    /// </summary>
    public class AppearanceTabControl : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container _components;

        private CheckBox checkBoxPrint;
        private GroupBox groupBox1;
        private TextBox textBoxHeight;
        private TextBox textBoxWidth;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox textBoxLeft;
        private TextBox textBoxTop;
        private RadioButton radioButtonIndependentOfCells;
        private RadioButton radioButtonDependsCell;
        private RadioButton radioButtonDependsCellAndSize;
        private Label labelLeftUnit;
        private Label labelTopUnit;
        private Label labelWidthUnit;
        private Label labelHeightUnit;

        private DrawObjectData drawObject;

        private ErrorProvider errorLeft;
        private ErrorProvider errorTop;
        private ErrorProvider errorHeight;
        private ErrorProvider errorWidth;

        private ObjectPropertiesDialog parent;

        /// <summary>
        /// Set by the TextChanged handlers. parent_GetData re-parses and stores a measure only when
        /// its flag is set, so untouched measures keep their original logical-unit values instead
        /// of a value read back from the formatted text.
        /// </summary>
        private bool LeftUnitChanged;
        private bool TopUnitChanged;
        private bool WidthUnitChanged;
        private bool HeightUnitChanged;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AppearanceTabControl(DrawObjectData drawObject, ObjectPropertiesDialog parent)
        {
            this.parent = parent;
            InitializeComponent();
            this.drawObject = drawObject;

            // init text boxes with objects measures
            PropertyDialogs.MeasuresConversion conversion = new PropertyDialogs.MeasuresConversion();
            // Each measure is held in logical units and shown as text in the current measure unit,
            // which the unit labels below display; StringToLogicalUnits converts the text back in
            // parent_GetData.
            textBoxWidth.Text = conversion.LogicalUnitsToString(drawObject.Obj.Width);
            textBoxHeight.Text = conversion.LogicalUnitsToString(drawObject.Obj.Height);
            textBoxLeft.Text = conversion.LogicalUnitsToString(drawObject.Obj.LeftCoordinate);
            textBoxTop.Text = conversion.LogicalUnitsToString(drawObject.Obj.TopCoordinate);
            checkBoxPrint.Checked = drawObject.State.Flags.HasFlag(DrawObjectFlags.Print);

            // init radiobuttons with objects positions
            switch (drawObject.State.Position)
            {
                // Position codes: 0 selects the cell-and-size button, 1 the cell button and 2 the
                // independent button, and parent_GetData writes the same codes back. Any other
                // value leaves all three unchecked.
                case 0:
                    radioButtonDependsCellAndSize.Checked = true;
                    break;
                case 1:
                    radioButtonDependsCell.Checked = true;
                    break;
                case 2:
                    radioButtonIndependentOfCells.Checked = true;
                    break;
                default:
                    break;
            }

            // init units
            labelLeftUnit.Text = conversion.GetMeasureUnit();
            labelTopUnit.Text = conversion.GetMeasureUnit();
            labelWidthUnit.Text = conversion.GetMeasureUnit();
            labelHeightUnit.Text = conversion.GetMeasureUnit();

            // connect to a parent event GetData
            parent.GetData += new GetDataDelegate(parent_GetData);

            // create error-checkers
            errorLeft = new ErrorProvider(this);
            errorTop = new ErrorProvider(this);
            errorWidth = new ErrorProvider(this);
            errorHeight = new ErrorProvider(this);

            // set that units wasn't changed
            LeftUnitChanged = false;
            // Assigning the text boxes above can raise TextChanged and set these flags, so they
            // are cleared only after that, leaving them true only for edits the user makes.
            TopUnitChanged = false;
            WidthUnitChanged = false;
            HeightUnitChanged = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearanceTabControl));
            this.checkBoxPrint = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelHeightUnit = new System.Windows.Forms.Label();
            this.labelWidthUnit = new System.Windows.Forms.Label();
            this.labelTopUnit = new System.Windows.Forms.Label();
            this.labelLeftUnit = new System.Windows.Forms.Label();
            this.radioButtonIndependentOfCells = new System.Windows.Forms.RadioButton();
            this.radioButtonDependsCell = new System.Windows.Forms.RadioButton();
            this.radioButtonDependsCellAndSize = new System.Windows.Forms.RadioButton();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.textBoxLeft = new System.Windows.Forms.TextBox();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.textBoxTop = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxPrint
            // 
            resources.ApplyResources(this.checkBoxPrint, "checkBoxPrint");
            this.checkBoxPrint.Name = "checkBoxPrint";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelHeightUnit);
            this.groupBox1.Controls.Add(this.labelWidthUnit);
            this.groupBox1.Controls.Add(this.labelTopUnit);
            this.groupBox1.Controls.Add(this.labelLeftUnit);
            this.groupBox1.Controls.Add(this.radioButtonIndependentOfCells);
            this.groupBox1.Controls.Add(this.radioButtonDependsCell);
            this.groupBox1.Controls.Add(this.radioButtonDependsCellAndSize);
            this.groupBox1.Controls.Add(this.textBoxHeight);
            this.groupBox1.Controls.Add(this.textBoxLeft);
            this.groupBox1.Controls.Add(this.textBoxWidth);
            this.groupBox1.Controls.Add(this.textBoxTop);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelHeightUnit
            // 
            resources.ApplyResources(this.labelHeightUnit, "labelHeightUnit");
            this.labelHeightUnit.Name = "labelHeightUnit";
            // 
            // labelWidthUnit
            // 
            resources.ApplyResources(this.labelWidthUnit, "labelWidthUnit");
            this.labelWidthUnit.Name = "labelWidthUnit";
            // 
            // labelTopUnit
            // 
            resources.ApplyResources(this.labelTopUnit, "labelTopUnit");
            this.labelTopUnit.Name = "labelTopUnit";
            // 
            // labelLeftUnit
            // 
            resources.ApplyResources(this.labelLeftUnit, "labelLeftUnit");
            this.labelLeftUnit.Name = "labelLeftUnit";
            // 
            // radioButtonIndependentOfCells
            // 
            resources.ApplyResources(this.radioButtonIndependentOfCells, "radioButtonIndependentOfCells");
            this.radioButtonIndependentOfCells.Name = "radioButtonIndependentOfCells";
            // 
            // radioButtonDependsCell
            // 
            resources.ApplyResources(this.radioButtonDependsCell, "radioButtonDependsCell");
            this.radioButtonDependsCell.Name = "radioButtonDependsCell";
            // 
            // radioButtonDependsCellAndSize
            // 
            resources.ApplyResources(this.radioButtonDependsCellAndSize, "radioButtonDependsCellAndSize");
            this.radioButtonDependsCellAndSize.Name = "radioButtonDependsCellAndSize";
            // 
            // textBoxHeight
            // 
            resources.ApplyResources(this.textBoxHeight, "textBoxHeight");
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.TextChanged += new System.EventHandler(this.textBoxHeight_TextChanged);
            // 
            // textBoxLeft
            // 
            resources.ApplyResources(this.textBoxLeft, "textBoxLeft");
            this.textBoxLeft.Name = "textBoxLeft";
            this.textBoxLeft.TextChanged += new System.EventHandler(this.textBoxLeft_TextChanged);
            // 
            // textBoxWidth
            // 
            resources.ApplyResources(this.textBoxWidth, "textBoxWidth");
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.TextChanged += new System.EventHandler(this.textBoxWidth_TextChanged);
            // 
            // textBoxTop
            // 
            resources.ApplyResources(this.textBoxTop, "textBoxTop");
            this.textBoxTop.Name = "textBoxTop";
            this.textBoxTop.TextChanged += new System.EventHandler(this.textBoxTop_TextChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // AppearanceTabControl
            // 
            this.Controls.Add(this.checkBoxPrint);
            this.Controls.Add(this.groupBox1);
            this.Name = "AppearanceTabControl";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Handler for the parent dialog's GetData. An ErrorTab of -1 means no tab has reported an
        /// error yet; if another tab already failed, this handler writes nothing.
        /// </summary>
        private void parent_GetData(object sender, GetDataEventArgs e)
        {
            // check if pagesource has error
            if (e.ErrorTab != -1)
                return;

            // Each measure is validated only when its change flag is set. A failure marks this tab
            // by setting ErrorTab to 1, but the remaining measures, the print flag and the
            // position are still processed.
            PropertyDialogs.MeasuresConversion conversion = new PropertyDialogs.MeasuresConversion();

            // check if input values are correct
            if(LeftUnitChanged)
                if (conversion.ValidateTextBox(textBoxLeft, errorLeft))
                    drawObject.Obj.LeftCoordinate = conversion.StringToLogicalUnits(textBoxLeft.Text);
                else
                    e.ErrorTab = 1;
            if(TopUnitChanged)
                if (conversion.ValidateTextBox(textBoxTop, errorTop))
                    drawObject.Obj.TopCoordinate = conversion.StringToLogicalUnits(textBoxTop.Text);
                else
                    e.ErrorTab = 1;
            // Width is validated and stored when either the left or the width text changed, and
            // height likewise when either the top or the height text changed.
            if(LeftUnitChanged || WidthUnitChanged)
                if (conversion.ValidateTextBox(textBoxWidth, errorWidth))
                    drawObject.Obj.Width = conversion.StringToLogicalUnits(textBoxWidth.Text);
                else
                    e.ErrorTab = 1;
            if(TopUnitChanged || HeightUnitChanged)
                if (conversion.ValidateTextBox(textBoxHeight, errorHeight))
                    drawObject.Obj.Height = conversion.StringToLogicalUnits(textBoxHeight.Text);
                else
                    e.ErrorTab = 1;
            if (checkBoxPrint.Checked)
                drawObject.State.Flags |= DrawObjectFlags.Print;
            else
                drawObject.State.Flags &= ~DrawObjectFlags.Print;

            // The three radio buttons share groupBox1, so at most one is checked; if none is
            // checked, State.Position keeps its previous value.
            if (radioButtonDependsCellAndSize.Checked)
                drawObject.State.Position = 0;
            if (radioButtonDependsCell.Checked)
                drawObject.State.Position = 1;
            if (radioButtonIndependentOfCells.Checked)
                drawObject.State.Position = 2;
        }

        private void textBoxLeft_TextChanged(object sender, EventArgs e)
        {
            LeftUnitChanged = true;
        }

        private void textBoxTop_TextChanged(object sender, EventArgs e)
        {
            TopUnitChanged = true;
        }

        private void textBoxWidth_TextChanged(object sender, EventArgs e)
        {
            WidthUnitChanged = true;
        }

        private void textBoxHeight_TextChanged(object sender, EventArgs e)
        {
            HeightUnitChanged = true;
        }
        #endregion
    }
}
