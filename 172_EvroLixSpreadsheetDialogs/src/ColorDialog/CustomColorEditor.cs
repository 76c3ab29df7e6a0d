/*
 * Keeps one color in step across RGB fields, HLS fields, a luminance chooser, a hue/saturation
 * chooser and a preview panel. Each entry point works out the color and its HLS form, then
 * rewrites the other views: SetColor, the choosers' colorPicked callback, or a ValueChanged or
 * KeyUp in a field. ValueChanged handlers are detached while fields are rewritten, so programmatic
 * writes do not re-enter the handlers. Every path except the public SetColor(Color) ends by
 * raising ColorChosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
    public class CustomColorEditor : UserControl
    {
        /// <summary>
        /// This is the upper bound of every RGB and HLS field. HLS components are fractions that
        /// are multiplied or divided by this value when shown or read.
        /// </summary>
        public const int ColorPartMaximalValue = 255;


        private IContainer components;
        private Label labelPreview;
        private Panel CurrentColor;
        private Label labelB;
        private Label labelG;
        private Label labelR;
        private LumChooser lumChooser;
        private HueSatChooser hueSatChooser;
        private Label labelS;
        private Label labelL;
        private Label labelH;
        private NumericUpDown editS;
        private NumericUpDown editL;
        private NumericUpDown editH;
        private NumericUpDown editB;
        private NumericUpDown editG;
        private NumericUpDown editR;

        public delegate void ColorDelegate(Color c);
        public event ColorDelegate ColorChosen;
        
        /// <summary>
        /// Writing this property directly changes only the stored value. SetColor also refreshes
        /// the fields, choosers and preview.
        /// </summary>
        public Color Color { get; set; }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomColorEditor));
            this.labelPreview = new System.Windows.Forms.Label();
            this.editS = new System.Windows.Forms.NumericUpDown();
            this.editL = new System.Windows.Forms.NumericUpDown();
            this.editH = new System.Windows.Forms.NumericUpDown();
            this.editB = new System.Windows.Forms.NumericUpDown();
            this.editG = new System.Windows.Forms.NumericUpDown();
            this.editR = new System.Windows.Forms.NumericUpDown();
            this.CurrentColor = new System.Windows.Forms.Panel();
            this.labelB = new System.Windows.Forms.Label();
            this.labelG = new System.Windows.Forms.Label();
            this.labelR = new System.Windows.Forms.Label();
            this.labelS = new System.Windows.Forms.Label();
            this.labelL = new System.Windows.Forms.Label();
            this.labelH = new System.Windows.Forms.Label();
            this.lumChooser = new LumChooser();
            this.hueSatChooser = new HueSatChooser();
            ((System.ComponentModel.ISupportInitialize)(this.editS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editR)).BeginInit();
            this.SuspendLayout();
            // 
            // labelPreview
            // 
            resources.ApplyResources(this.labelPreview, "labelPreview");
            this.labelPreview.Name = "labelPreview";
            // 
            // editS
            // 
            this.editS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.editS, "editS");
            this.editS.Maximum = new decimal(new int[] {
            ColorPartMaximalValue,
            0,
            0,
            0});
            this.editS.Name = "editS";
            this.editS.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditHlsKeyUp);
            // 
            // editL
            // 
            this.editL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.editL, "editL");
            this.editL.Maximum = new decimal(new int[] {
            ColorPartMaximalValue,
            0,
            0,
            0});
            this.editL.Name = "editL";
            this.editL.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditHlsKeyUp);
            // 
            // editH
            // 
            this.editH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.editH, "editH");
            this.editH.Maximum = new decimal(new int[] {
            ColorPartMaximalValue,
            0,
            0,
            0});
            this.editH.Name = "editH";
            this.editH.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditHlsKeyUp);
            // 
            // editB
            // 
            this.editB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.editB, "editB");
            this.editB.Maximum = new decimal(new int[] {
            ColorPartMaximalValue,
            0,
            0,
            0});
            this.editB.Name = "editB";
            this.editB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditRgbKeyUp);
            // 
            // editG
            // 
            this.editG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.editG, "editG");
            this.editG.Maximum = new decimal(new int[] {
            ColorPartMaximalValue,
            0,
            0,
            0});
            this.editG.Name = "editG";
            this.editG.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditRgbKeyUp);
            // 
            // editR
            // 
            this.editR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.editR, "editR");
            this.editR.Maximum = new decimal(new int[] {
            ColorPartMaximalValue,
            0,
            0,
            0});
            this.editR.Name = "editR";
            this.editR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditRgbKeyUp);
            // 
            // CurrentColor
            // 
            this.CurrentColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.CurrentColor, "CurrentColor");
            this.CurrentColor.Name = "CurrentColor";
            // 
            // labelB
            // 
            resources.ApplyResources(this.labelB, "labelB");
            this.labelB.Name = "labelB";
            // 
            // labelG
            // 
            resources.ApplyResources(this.labelG, "labelG");
            this.labelG.Name = "labelG";
            // 
            // labelR
            // 
            resources.ApplyResources(this.labelR, "labelR");
            this.labelR.Name = "labelR";
            // 
            // labelS
            // 
            resources.ApplyResources(this.labelS, "labelS");
            this.labelS.Name = "labelS";
            // 
            // labelL
            // 
            resources.ApplyResources(this.labelL, "labelL");
            this.labelL.Name = "labelL";
            // 
            // labelH
            // 
            resources.ApplyResources(this.labelH, "labelH");
            this.labelH.Name = "labelH";
            // 
            // lumChooser
            // 
            resources.ApplyResources(this.lumChooser, "lumChooser");
            this.lumChooser.Name = "lumChooser";
            this.lumChooser.TabStop = false;
            // 
            // hueSatChooser
            // 
            this.hueSatChooser.cursorSize = 2;
            resources.ApplyResources(this.hueSatChooser, "hueSatChooser");
            this.hueSatChooser.Name = "hueSatChooser";
            this.hueSatChooser.TabStop = false;
            // 
            // CustomColorEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelPreview);
            this.Controls.Add(this.editS);
            this.Controls.Add(this.editL);
            this.Controls.Add(this.editH);
            this.Controls.Add(this.editB);
            this.Controls.Add(this.editG);
            this.Controls.Add(this.editR);
            this.Controls.Add(this.CurrentColor);
            this.Controls.Add(this.labelB);
            this.Controls.Add(this.labelG);
            this.Controls.Add(this.labelR);
            this.Controls.Add(this.lumChooser);
            this.Controls.Add(this.hueSatChooser);
            this.Controls.Add(this.labelS);
            this.Controls.Add(this.labelL);
            this.Controls.Add(this.labelH);
            this.Name = "CustomColorEditor";
            ((System.ComponentModel.ISupportInitialize)(this.editS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Constructors

        public CustomColorEditor()
        {
            InitializeComponent();
            BindEvents();

            // Both choosers report a picked HLS through ColorChanged, which refreshes every view
            // and then raises ColorChosen.
            hueSatChooser.colorPicked += ColorChanged;
            lumChooser.colorPicked += ColorChanged;
        }

        private void BindEvents()
        {
            editR.ValueChanged += EditRgbValueChanged;
            editG.ValueChanged += EditRgbValueChanged;
            editB.ValueChanged += EditRgbValueChanged;

            editH.ValueChanged += EditHlsValueChanged;
            editL.ValueChanged += EditHlsValueChanged;
            editS.ValueChanged += EditHlsValueChanged;
        }
        /// <summary>
        /// This must stay paired with BindEvents. Every caller unbinds before writing field values
        /// and rebinds afterwards, since each write would otherwise fire the ValueChanged handlers
        /// mid-update. Binding without a prior unbind would attach each handler a second time.
        /// </summary>
        private void UnbindEvents()
        {
            editR.ValueChanged -= EditRgbValueChanged;
            editG.ValueChanged -= EditRgbValueChanged;
            editB.ValueChanged -= EditRgbValueChanged;

            editH.ValueChanged -= EditHlsValueChanged;
            editL.ValueChanged -= EditHlsValueChanged;
            editS.ValueChanged -= EditHlsValueChanged;
        }

        /// <summary>
        /// This serves the chooser callback. The given HLS goes to the choosers and HLS fields as
        /// is, while the RGB fields show its converted Color.
        /// </summary>
        private void SetColor(HLS hls)
        {
            Color = hls.getColor();

            UnbindEvents();

            SetColorChoosers(hls);
            SetRgbTextBoxes(Color);
            SetHlsTextBoxes(hls);

            BindEvents();
        }

        /// <summary>
        /// Refreshes all views from an outside color without raising ColorChosen.
        /// </summary>
        public void SetColor(Color c)
        {
            Color = c;
            HLS hls = new HLS(Color);

            UnbindEvents();

            SetColorChoosers(hls);
            SetRgbTextBoxes(Color);
            SetHlsTextBoxes(hls);

            BindEvents();
        }
        #endregion  Constructors
        #region Color Choosers Callback
        public void ColorChanged(HLS c)
        {
            SetColor(c);
            EmitColor();
        }

        private void EmitColor()
        {
            if (ColorChosen != null)
            {
                ColorChosen(Color);
            }
        }
        #endregion -- Color Choosers section ---

        #region RGB Edit Fields Callbacks

        #region Private Control Events
        /// <summary>
        /// Only digits, numpad digits, Backspace and Delete trigger a recompute, so typed edits are
        /// applied on each key release.
        /// </summary>
        void EditRgbKeyUp(object sender, KeyEventArgs e)
        {
            if ((((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9)) ||
               ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9))) ||
               ((Keys.Back == e.KeyCode) || ((Keys.Delete == e.KeyCode))))
            {
                OnEditRgbChange(sender);
            }
        }

        void EditRgbValueChanged(object sender, EventArgs e)
        {
            OnEditRgbChange(sender);
        }
        #endregion Private Control Events

        /// <summary>
        /// Reads all three RGB fields, not just the sender, and builds an opaque color with alpha
        /// 255. It then pushes the color's HLS form to the HLS fields, choosers and preview before
        /// emitting.
        /// </summary>
        private void OnEditRgbChange(object sender)
        {
            UnbindEvents();

            TrimEditValue(sender);

            int r = (int)editR.Value;
            int g = (int)editG.Value;
            int b = (int)editB.Value;

            Color = Color.FromArgb(ColorPartMaximalValue, r, g, b);
            HLS hls = new HLS(Color);

            SetHlsTextBoxes(hls);
            SetColorChoosers(hls);
            EmitColor();

            BindEvents();
        }

        /// <summary>
        /// Clamps the sender's typed text to its range before Value is read; typing 300 in an RGB
        /// field sets Value to 255. Text that is not a number, or a sender that is not a
        /// NumericUpDown, is left as it is.
        /// </summary>
        private static void TrimEditValue(object sender)
        {
            NumericUpDown edit = sender as NumericUpDown;
            decimal value;
            if (edit != null)
            {
                if (decimal.TryParse(edit.Text, out value))
                {
                    if (value > edit.Maximum)
                    {
                        edit.Value = edit.Maximum;
                    }
                    else if (value < edit.Minimum)
                    {
                        edit.Value = edit.Minimum;
                    }
                }
            }
        }
        #endregion -- RGB Edit Fields callbacks

        #region HSL Edit Fields Callbacks

        private void OnEditHlsChange(object sender)
        {
            UnbindEvents();

            TrimEditValue(sender);

            // Fields hold 0..255 while HLS takes fractions, so a field value of 128 becomes about
            // 0.502.
            double h = (double)editH.Value / ColorPartMaximalValue;
            double l = (double)editL.Value / ColorPartMaximalValue;
            double s = (double)editS.Value / ColorPartMaximalValue;

            HLS hls = new HLS(h, l, s);
            Color = hls.getColor();

            SetRgbTextBoxes(Color);
            SetColorChoosers(hls);
            EmitColor();

            BindEvents();
        }

        /// <summary>
        /// The scaled fraction is truncated, not rounded, so L = 0.5 is written as 127.
        /// </summary>
        private void SetHlsTextBoxes(HLS hls)
        {
            editH.Text = ((int)(hls.H * ColorPartMaximalValue)).ToString();
            editL.Text = ((int)(hls.L * ColorPartMaximalValue)).ToString();
            editS.Text = ((int)(hls.S * ColorPartMaximalValue)).ToString();
        }

        private void SetRgbTextBoxes(Color c)
        {
            editR.Text = c.R.ToString();
            editG.Text = c.G.ToString();
            editB.Text = c.B.ToString();
        }

        /// <summary>
        /// Установить цвет в выборщики цвета.
        /// </summary>
        private void SetColorChoosers(HLS hls)
        {
            // The preview shows the color converted from hls, not the Color property.
            lumChooser.hls = hls;
            hueSatChooser.hls = hls;
            CurrentColor.BackColor = hls.getColor();
        }

        #region Private Events
        /// <summary>
        /// This uses the same key filter as EditRgbKeyUp, but recomputes from the HLS fields.
        /// </summary>
        void EditHlsKeyUp(object sender, KeyEventArgs e)
        {
            if ((((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9)) ||
                 ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9)))||
                ((Keys.Back == e.KeyCode) || ((Keys.Delete == e.KeyCode))))
            {
                OnEditHlsChange(sender);
            }
        }


        void EditHlsValueChanged(object sender, EventArgs e)
        {
            OnEditHlsChange(sender);
        }

        #endregion -- Private Control Events
        #endregion -- HSL Edit Fields Callbacks
    }
}
