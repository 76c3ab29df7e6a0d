/*
 * A user control that edits a pattern fill: hatch style, foreground and background colours, and
 * each colour's transparency shown as a percentage. Assigning PatternInterior loads the current
 * values into the controls and hands the same interior to the preview. After that, each control's
 * change handler writes straight back into that interior object, so edits alter the caller's
 * object in place. Set ColorTable so the colour combos have a palette. Set PatternInterior before
 * the user can touch the controls, because every handler dereferences it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	/// <summary>
	/// Summary description for PatternSettings.
	/// </summary>
	public class PatternSettings : UserControl
	{
		#region Fields 

		/// <summary>
		/// The interior being edited, shared with the preview control and changed in place by the
		/// handlers.
		/// </summary>
		private IPatternInterior _interior;

		private IColorTable _colorTable;

		private IContainer components;

		#region UI

		#region Controls

		private Label lblHatch;

		private Label lblForeground;

		private Label lblBackground;

		private Label lblTransparency1;

		private Label lblTransparency2;

		private NumericUpDown numUDTranspForegr;

		private NumericUpDown numUDTranspBackgr;

		private Common.ColorComboBox colorCBForeground;

		private Common.ColorComboBox colorCBBackground;

		private PreviewControl previewControl;

		private Panel pnlPreview;

		private HatchStyleComboBox cbHatchStyle;

		#endregion Controls

		#endregion UI

		#endregion Fields

		#region Construction 

		public PatternSettings()
		{
			InitializeComponent();
		}

		#endregion Construction

		#region Properties

		#region PatternInterior

		public IPatternInterior PatternInterior
		{
			get
			{
				return _interior;
			}
			set
			{
				_interior = value;

				// Handlers are unhooked while the controls are filled, so setting a combo's colour
				// cannot write the still-stale spinner transparency back into the newly assigned
				// interior.
				DetachEvents();

				colorCBForeground.Color = _interior.Foreground;
				// Transparency is held as a fraction and shown as a percent, so 0.25 appears as
				// 25.
				numUDTranspForegr.Value = (decimal)(_interior.Foreground.Transparency * 100);

				colorCBBackground.Color = _interior.Background;
				numUDTranspBackgr.Value = (decimal)(_interior.Background.Transparency * 100);

				cbHatchStyle.SelectedItem = _interior.HatchStyle;

				// The preview gets a one-element array holding this same interior instance, not a
				// snapshot of it.
				previewControl.Interiors = new IInteriorDefinition[1] 
										{ _interior };
				previewControl.WhiteBackground = true;

				// Handlers are hooked again only after every control shows the interior's values,
				// so later changes come from the user.
				AttachEvents();
			}
		}

		private void DetachEvents()
		{
			cbHatchStyle.SelectedIndexChanged -= cbHatchStyle_SelectedIndexChanged;
			numUDTranspForegr.ValueChanged -= numUDTranspForegr_ValueChanged;
			numUDTranspBackgr.ValueChanged -= numUDTranspBackgr_ValueChanged;
			colorCBForeground.SelectedColorChanged -= colorCBForeground_SelectedColorChanged;
			colorCBBackground.SelectedColorChanged -= colorCBBackground_SelectedColorChanged;
		}

		private void AttachEvents()
		{
			cbHatchStyle.SelectedIndexChanged += cbHatchStyle_SelectedIndexChanged;
			numUDTranspForegr.ValueChanged += numUDTranspForegr_ValueChanged;
			numUDTranspBackgr.ValueChanged += numUDTranspBackgr_ValueChanged;
			colorCBForeground.SelectedColorChanged += colorCBForeground_SelectedColorChanged;
			colorCBBackground.SelectedColorChanged += colorCBBackground_SelectedColorChanged;
		}

		#endregion PatternInterior

		#region ColorTable

		/// <summary>
		/// Gets or sets color table.
		/// </summary>
		public IColorTable ColorTable
		{
			get
			{
				return _colorTable;
			}
			set
			{
				_colorTable = value;
				// Both combos share one palette and receive it each time the table is replaced.
				colorCBForeground.ColorTable = _colorTable;
				colorCBBackground.ColorTable = _colorTable;
			}
		}

		#endregion ColorTable

		#endregion Properties

		#region Event Handling

		private void cbHatchStyle_SelectedIndexChanged(object sender, 
													   EventArgs e)
		{
			// The list items are loaded from resources, and the cast expects each selected item to
			// be a HatchStyle value.
			_interior.HatchStyle = (HatchStyle)cbHatchStyle.SelectedItem;
		}

		private void colorCBForeground_SelectedColorChanged(object sender, 
															EventArgs e)
		{
			_interior.Foreground = colorCBForeground.Color;
			// The spinner's percentage is applied again after the colour is replaced, so the
			// chosen transparency still holds for the new colour; for example, 40 becomes 0.4.
			_interior.Foreground.Transparency = 
								(float)decimal.Divide(numUDTranspForegr.Value, 100);
		}

		private void colorCBBackground_SelectedColorChanged(object sender, 
															EventArgs e)
		{
			_interior.Background = colorCBBackground.Color;
			_interior.Background.Transparency = 
								(float)decimal.Divide(numUDTranspBackgr.Value, 100);
		}

		private void numUDTranspForegr_ValueChanged(object sender, 
													EventArgs e)
		{
			// Only the transparency changes here, and the colour object stays as it is; for
			// example, 75 / 100 = 0.75.
			_interior.Foreground.Transparency = 
								(float)decimal.Divide(numUDTranspForegr.Value, 100);
		}

		private void numUDTranspBackgr_ValueChanged(object sender, 
													EventArgs e)
		{
			_interior.Background.Transparency = 
								(float)decimal.Divide(numUDTranspBackgr.Value, 100);
		}

		#endregion Event Handling

		#region Protected methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only when called from Dispose rather than
			// from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Protected methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatternSettings));
            this.cbHatchStyle = new EvroLix.SpreadsheetDialogs.ChartForms.HatchStyleComboBox();
            this.lblHatch = new System.Windows.Forms.Label();
            this.lblForeground = new System.Windows.Forms.Label();
            this.lblBackground = new System.Windows.Forms.Label();
            this.lblTransparency1 = new System.Windows.Forms.Label();
            this.lblTransparency2 = new System.Windows.Forms.Label();
            this.numUDTranspForegr = new System.Windows.Forms.NumericUpDown();
            this.numUDTranspBackgr = new System.Windows.Forms.NumericUpDown();
            this.colorCBForeground = new global::EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.colorCBBackground = new global::EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.previewControl = new EvroLix.SpreadsheetDialogs.ChartForms.PreviewControl();
            this.pnlPreview = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numUDTranspForegr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDTranspBackgr)).BeginInit();
            this.pnlPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbHatchStyle
            // 
            this.cbHatchStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbHatchStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHatchStyle.FormattingEnabled = true;
            this.cbHatchStyle.Items.AddRange(new object[] {
            resources.GetObject("cbHatchStyle.Items"),
            resources.GetObject("cbHatchStyle.Items1"),
            resources.GetObject("cbHatchStyle.Items2"),
            resources.GetObject("cbHatchStyle.Items3"),
            resources.GetObject("cbHatchStyle.Items4"),
            resources.GetObject("cbHatchStyle.Items5"),
            resources.GetObject("cbHatchStyle.Items6"),
            resources.GetObject("cbHatchStyle.Items7"),
            resources.GetObject("cbHatchStyle.Items8"),
            resources.GetObject("cbHatchStyle.Items9"),
            resources.GetObject("cbHatchStyle.Items10"),
            resources.GetObject("cbHatchStyle.Items11"),
            resources.GetObject("cbHatchStyle.Items12"),
            resources.GetObject("cbHatchStyle.Items13"),
            resources.GetObject("cbHatchStyle.Items14"),
            resources.GetObject("cbHatchStyle.Items15"),
            resources.GetObject("cbHatchStyle.Items16"),
            resources.GetObject("cbHatchStyle.Items17"),
            resources.GetObject("cbHatchStyle.Items18"),
            resources.GetObject("cbHatchStyle.Items19"),
            resources.GetObject("cbHatchStyle.Items20"),
            resources.GetObject("cbHatchStyle.Items21"),
            resources.GetObject("cbHatchStyle.Items22"),
            resources.GetObject("cbHatchStyle.Items23"),
            resources.GetObject("cbHatchStyle.Items24"),
            resources.GetObject("cbHatchStyle.Items25"),
            resources.GetObject("cbHatchStyle.Items26"),
            resources.GetObject("cbHatchStyle.Items27"),
            resources.GetObject("cbHatchStyle.Items28"),
            resources.GetObject("cbHatchStyle.Items29"),
            resources.GetObject("cbHatchStyle.Items30"),
            resources.GetObject("cbHatchStyle.Items31"),
            resources.GetObject("cbHatchStyle.Items32"),
            resources.GetObject("cbHatchStyle.Items33"),
            resources.GetObject("cbHatchStyle.Items34"),
            resources.GetObject("cbHatchStyle.Items35"),
            resources.GetObject("cbHatchStyle.Items36"),
            resources.GetObject("cbHatchStyle.Items37"),
            resources.GetObject("cbHatchStyle.Items38"),
            resources.GetObject("cbHatchStyle.Items39"),
            resources.GetObject("cbHatchStyle.Items40"),
            resources.GetObject("cbHatchStyle.Items41"),
            resources.GetObject("cbHatchStyle.Items42"),
            resources.GetObject("cbHatchStyle.Items43"),
            resources.GetObject("cbHatchStyle.Items44"),
            resources.GetObject("cbHatchStyle.Items45"),
            resources.GetObject("cbHatchStyle.Items46"),
            resources.GetObject("cbHatchStyle.Items47"),
            resources.GetObject("cbHatchStyle.Items48"),
            resources.GetObject("cbHatchStyle.Items49"),
            resources.GetObject("cbHatchStyle.Items50"),
            resources.GetObject("cbHatchStyle.Items51"),
            resources.GetObject("cbHatchStyle.Items52")});
            resources.ApplyResources(this.cbHatchStyle, "cbHatchStyle");
            this.cbHatchStyle.Name = "cbHatchStyle";
            this.cbHatchStyle.SelectedIndexChanged += new System.EventHandler(this.cbHatchStyle_SelectedIndexChanged);
            // 
            // lblHatch
            // 
            resources.ApplyResources(this.lblHatch, "lblHatch");
            this.lblHatch.Name = "lblHatch";
            // 
            // lblForeground
            // 
            resources.ApplyResources(this.lblForeground, "lblForeground");
            this.lblForeground.Name = "lblForeground";
            // 
            // lblBackground
            // 
            resources.ApplyResources(this.lblBackground, "lblBackground");
            this.lblBackground.Name = "lblBackground";
            // 
            // lblTransparency1
            // 
            resources.ApplyResources(this.lblTransparency1, "lblTransparency1");
            this.lblTransparency1.Name = "lblTransparency1";
            // 
            // lblTransparency2
            // 
            resources.ApplyResources(this.lblTransparency2, "lblTransparency2");
            this.lblTransparency2.Name = "lblTransparency2";
            // 
            // numUDTranspForegr
            // 
            resources.ApplyResources(this.numUDTranspForegr, "numUDTranspForegr");
            this.numUDTranspForegr.Name = "numUDTranspForegr";
            this.numUDTranspForegr.ValueChanged += new System.EventHandler(this.numUDTranspForegr_ValueChanged);
            // 
            // numUDTranspBackgr
            // 
            resources.ApplyResources(this.numUDTranspBackgr, "numUDTranspBackgr");
            this.numUDTranspBackgr.Name = "numUDTranspBackgr";
            this.numUDTranspBackgr.ValueChanged += new System.EventHandler(this.numUDTranspBackgr_ValueChanged);
            // 
            // colorCBForeground
            // 
            this.colorCBForeground.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorCBForeground.Color")));
            this.colorCBForeground.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorCBForeground.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorCBForeground.FormattingEnabled = true;
            resources.ApplyResources(this.colorCBForeground, "colorCBForeground");
            this.colorCBForeground.Name = "colorCBForeground";
            this.colorCBForeground.SupportKeys = true;
            this.colorCBForeground.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorCBForeground_SelectedColorChanged);
            // 
            // colorCBBackground
            // 
            this.colorCBBackground.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorCBBackground.Color")));
            this.colorCBBackground.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorCBBackground.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorCBBackground.FormattingEnabled = true;
            resources.ApplyResources(this.colorCBBackground, "colorCBBackground");
            this.colorCBBackground.Name = "colorCBBackground";
            this.colorCBBackground.SupportKeys = true;
            this.colorCBBackground.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorCBBackground_SelectedColorChanged);
            // 
            // previewControl
            // 
            this.previewControl.BackColor = System.Drawing.SystemColors.ButtonShadow;
            resources.ApplyResources(this.previewControl, "previewControl");
            this.previewControl.Name = "previewControl";
            this.previewControl.WhiteBackground = false;
            // 
            // pnlPreview
            // 
            resources.ApplyResources(this.pnlPreview, "pnlPreview");
            this.pnlPreview.BackColor = System.Drawing.SystemColors.Control;
            this.pnlPreview.Controls.Add(this.previewControl);
            this.pnlPreview.Name = "pnlPreview";
            // 
            // PatternSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.colorCBBackground);
            this.Controls.Add(this.colorCBForeground);
            this.Controls.Add(this.numUDTranspBackgr);
            this.Controls.Add(this.numUDTranspForegr);
            this.Controls.Add(this.lblTransparency2);
            this.Controls.Add(this.lblTransparency1);
            this.Controls.Add(this.lblBackground);
            this.Controls.Add(this.lblForeground);
            this.Controls.Add(this.lblHatch);
            this.Controls.Add(this.cbHatchStyle);
            this.Name = "PatternSettings";
            ((System.ComponentModel.ISupportInitialize)(this.numUDTranspForegr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDTranspBackgr)).EndInit();
            this.pnlPreview.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
