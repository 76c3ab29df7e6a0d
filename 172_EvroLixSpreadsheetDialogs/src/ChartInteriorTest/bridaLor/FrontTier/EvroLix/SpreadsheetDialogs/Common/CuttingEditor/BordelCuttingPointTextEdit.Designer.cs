using System;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace ChartInteriorTest.bridaLor.FrontTier.EvroLix.SpreadsheetDialogs.Common.CuttingEditor
{
    public class BordelCuttingPointTextEdit : UserControl
    {
        private const string percent = "%";
        private const string pixels = "px";

        private CuttingPoint _cuttingPoint;
        private bool _isXValueUsed;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label labelXType;
        private System.Windows.Forms.NumericUpDown textBoxX;

        public BordelCuttingPointTextEdit()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> Changed;


        public CuttingPoint CuttingPoint
        {
            get
            {
                return _cuttingPoint;
            }

            set
            {
                _cuttingPoint = value;
                UpdateControlText();
            }
        }

        public virtual void UpdateControlText()
        {
            if (_cuttingPoint == null)
            {
                return;
            }
            _isXValueUsed = IsXValueUsed();
            SetXLabelText();
            if (_cuttingPoint is CuttingPointRelative)
            {
                SetTextPercent(GetValue());
            }
            else if(_cuttingPoint is CuttingPointFixedVertically)
            {
                if (IsXValueUsed())
                {
                    SetTextPercent(GetValue());
                }
                else
                {
                    SetTextPixels(GetValue());
                }
            }
        }

        private float GetValue()
        {
            if (IsXValueUsed())
            {
                return _cuttingPoint.Point.X;
            }
            else
            {
                return _cuttingPoint.Point.Y;
            }
        }

        private void SetXLabelText()
        {
            if (IsXValueUsed())
            {
                this.labelX.Text = "X";
            }
            else
            {
                this.labelX.Text = "Y";
            }
        }

        private void SetTextPixels(float value)
        {
            this.textBoxX.Text = value.ToString("#");
            this.labelXType.Text = pixels;
        }

        private void SetTextPercent(float value)
        {
            this.textBoxX.Text = (value * 100).ToString("#");
            this.labelXType.Text = percent;
        }

        private bool IsXValueUsed()
        {
            if (_cuttingPoint.Point.X <= 0 || _cuttingPoint.Point.X >= 1)
            {
                return false;
            }
            return true;
        }

        private void textBoxX_TextChanged(object sender, EventArgs e)
        {
            SetValueFromControl();
        }

        private void textBoxX_Leave(object sender, EventArgs e)
        {
            SetValueFromControl();           
        }

        private void SetValueFromControl()
        {
            if (_cuttingPoint == null)
            {
                return;
            }
            float value = GetValueFromControl();
            if (_isXValueUsed)
            {
                if (value != _cuttingPoint.Point.X)
                {
                    _cuttingPoint.Point = new PointF(value, _cuttingPoint.Point.Y);
                    OnChanged();
                }
            }
            else
            {
                if (value != _cuttingPoint.Point.Y)
                {
                    _cuttingPoint.Point = new PointF(_cuttingPoint.Point.X, value);
                    OnChanged();
                }
            }
        }

        private float GetValueFromControl()
        {
            bool isX = _isXValueUsed;
            float value = 0f;
            if (_cuttingPoint is CuttingPointRelative)
            {
                float.TryParse(this.textBoxX.Text, out value);
                value = value/ 100;
            }
            else if (_cuttingPoint is CuttingPointFixedVertically)
            {
                if (isX)
                {
                    float.TryParse(this.textBoxX.Text, out value);
                    value = value / 100;
                }
                else
                {
                    float.TryParse(this.textBoxX.Text, out value);
                }
            }
            return value;
        }

        private void OnChanged()
        {
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelX = new System.Windows.Forms.Label();
            this.labelXType = new System.Windows.Forms.Label();
            this.textBoxX = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxX)).BeginInit();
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
            // textBoxX
            // 
            this.textBoxX.Location = new System.Drawing.Point(13, 0);
            this.textBoxX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.textBoxX.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.textBoxX.Name = "textBoxX";
            this.textBoxX.Size = new System.Drawing.Size(40, 20);
            this.textBoxX.TabIndex = 0;
            this.textBoxX.TextChanged += new System.EventHandler(this.textBoxX_TextChanged);
            this.textBoxX.Leave += new System.EventHandler(this.textBoxX_Leave);
            // 
            // BordelCuttingPointTextEdit
            // 
            this.Controls.Add(this.textBoxX);
            this.Controls.Add(this.labelXType);
            this.Controls.Add(this.labelX);
            this.Name = "BordelCuttingPointTextEdit";
            this.Size = new System.Drawing.Size(233, 23);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
