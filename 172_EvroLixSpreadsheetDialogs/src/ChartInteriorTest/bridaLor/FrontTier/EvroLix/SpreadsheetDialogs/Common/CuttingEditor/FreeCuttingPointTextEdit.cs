/*
 * Edits the two coordinates of a CuttingPoint through two numeric fields limited to -200..200.
 * Assigning CuttingPoint fills the fields and unit labels from the point. Typing in either field
 * writes the parsed number back through SetXFromUI or SetYFromUI and raises Changed, but only
 * while a point is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace ChartInteriorTest.bridaLor.FrontTier.EvroLix.SpreadsheetDialogs.Common.CuttingEditor
{
    /// <summary>
    /// Тестовый класс!
    /// </summary>
    public class FreeCuttingPointTextEdit : System.Windows.Forms.UserControl
    {
        private const string percent = "%";
        private const string pixels = "px";
        private IContainer components;
        private Label labelX;
        private Label labelXType;
        private Label labelY;
        private Label labelYType;
        private NumericUpDown textBoxX;
        private NumericUpDown textBoxY;

        private CuttingPoint _cuttingPoint;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.labelX = new System.Windows.Forms.Label();
            this.labelXType = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.labelYType = new System.Windows.Forms.Label();
            this.textBoxX = new System.Windows.Forms.NumericUpDown();
            this.textBoxY = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxY)).BeginInit();
            this.SuspendLayout();
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(-3, 3);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(17, 13);
            this.labelX.TabIndex = 2;
            this.labelX.Text = "X:";
            // 
            // labelXType
            // 
            this.labelXType.AutoSize = true;
            this.labelXType.Location = new System.Drawing.Point(54, 3);
            this.labelXType.Name = "labelXType";
            this.labelXType.Size = new System.Drawing.Size(15, 13);
            this.labelXType.TabIndex = 3;
            this.labelXType.Text = "%";
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Location = new System.Drawing.Point(67, 3);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(17, 13);
            this.labelY.TabIndex = 4;
            this.labelY.Text = "Y:";
            // 
            // labelYType
            // 
            this.labelYType.AutoSize = true;
            this.labelYType.BackColor = System.Drawing.SystemColors.Control;
            this.labelYType.Location = new System.Drawing.Point(124, 3);
            this.labelYType.Name = "labelYType";
            this.labelYType.Size = new System.Drawing.Size(15, 13);
            this.labelYType.TabIndex = 5;
            this.labelYType.Text = "%";
            // 
            // textBoxX
            // 
            this.textBoxX.Location = new System.Drawing.Point(13, 0);
            this.textBoxX.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.textBoxX.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.textBoxX.Name = "textBoxX";
            this.textBoxX.Size = new System.Drawing.Size(40, 20);
            this.textBoxX.TabIndex = 0;
            this.textBoxX.TextChanged += new System.EventHandler(this.textBoxX_TextChanged);
            this.textBoxX.Leave += new System.EventHandler(this.textBoxX_Leave);
            // 
            // textBoxY
            // 
            this.textBoxY.Location = new System.Drawing.Point(84, 0);
            this.textBoxY.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.textBoxY.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.textBoxY.Name = "textBoxY";
            this.textBoxY.Size = new System.Drawing.Size(40, 20);
            this.textBoxY.TabIndex = 1;
            this.textBoxY.TextChanged += new System.EventHandler(this.textBoxY_TextChanged);
            this.textBoxY.Leave += new System.EventHandler(this.textBoxY_Leave);

            this.Controls.Add(this.textBoxY);
            this.Controls.Add(this.textBoxX);
            this.Controls.Add(this.labelYType);
            this.Controls.Add(this.labelY);
            this.Controls.Add(this.labelXType);
            this.Controls.Add(this.labelX);
            this.Name = "FreeCuttingPointTextEdit";
            this.Size = new System.Drawing.Size(140, 26);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Зпустить событие изменилась точка.
        /// </summary>
        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public FreeCuttingPointTextEdit()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Режущая точка.
        /// </summary>
        public CuttingPoint CuttingPoint
        {
            get { return _cuttingPoint; }
            set
            {
                _cuttingPoint = value;
                UpdateControlText();
            }
        }

        /// <summary>
        /// Only CuttingPointRelative and CuttingPointFixedVertically refresh the display. For any
        /// other point type the fields and unit labels keep whatever they showed before.
        /// </summary>
        public virtual void UpdateControlText()
        {
            if (_cuttingPoint == null)
                return;

            if (_cuttingPoint is CuttingPointRelative)
            {
                // Relative coordinates are fractions shown as percent, so X = 0.25 becomes 25.0
                // and displays "25". The "#" format gives an empty string for 0.
                textBoxX.Text = (_cuttingPoint.Point.X * 100.0F).ToString("#");
                labelXType.Text = percent;
                textBoxY.Text = (_cuttingPoint.Point.Y * 100.0F).ToString("#");
                labelYType.Text = percent;
            }
            else if (_cuttingPoint is CuttingPointFixedVertically)
            {
                textBoxX.Text = (_cuttingPoint.Point.X * 100).ToString("#");
                labelXType.Text = percent;
                // Here only X is a percentage. Y is shown unscaled with a pixel label, so Y = 12.6
                // is rounded by the "#" format and displays "13".
                textBoxY.Text = _cuttingPoint.Point.Y.ToString("#");
                labelYType.Text = pixels;
            }
        }

        private void textBoxX_TextChanged(object sender, EventArgs e)
        {
            if (_cuttingPoint == null)
                return;

            float value = 0.0F;
            // For unparseable or empty text TryParse sets value to 0, so clearing the field sends
            // 0 to the point.
            Single.TryParse(textBoxX.Text, out value);

            // The number passed is the one shown, such as 25 for 25%. Any conversion back to the
            // point's own units is left to SetXFromUI.
            _cuttingPoint.SetXFromUI(value);
            OnChanged();
        }

        private void textBoxY_TextChanged(object sender, EventArgs e)
        {
            if (_cuttingPoint == null)
                return;

            float value = 0.0F;
            Single.TryParse(textBoxY.Text, out value);

            // As with X, the shown number is passed unchanged, and SetYFromUI handles percent or
            // pixel units.
            _cuttingPoint.SetYFromUI(value);

            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private void textBoxY_Leave(object sender, EventArgs e)
        {
        }

        private void textBoxX_Leave(object sender, EventArgs e)
        {
        }
    }
}
