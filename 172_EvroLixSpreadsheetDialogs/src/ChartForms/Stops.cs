/*
 * Edits the color stops of a gradient fill. A GradientStepsEditor shows the stops and which one is
 * selected, while a color combo box and two spinners show and change that stop's color,
 * transparency and position. Assigning GradientInterior loads the interior into the editor and
 * fills the controls. Adding or removing a stop, or applying a preset, then copies the editor's
 * stops back into that interior. Whenever the code itself writes to the controls it first detaches
 * the handlers and reattaches them afterwards, so the values it shows are not fed back into the
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using EvroLix.Forms.Colors;
using EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public partial class Stops : UserControl
    {
        /// <summary>
        /// Upper bound on the stop count; the plus button is disabled once the interior holds this
        /// many.
        /// </summary>
        public const int MaxStops = 20;

        /// <summary>
        /// Interior being edited; the plus, minus and preset handlers copy the editor's stops into
        /// it, so it must be set before the user uses them.
        /// </summary>
        private IGradientInterior gradientInterior;
        private IColorTable colorTable;

        public Stops()
        {
            this.InitializeComponent();
            this.colorComboBox.ShowNone = true;
            this.colorComboBox.ShowCustomColor = true;
            InitializePresetColors();
        }

        public IGradientInterior GradientInterior 
        {
            get
            {
                return this.gradientInterior;
            }
            set
            {
                this.gradientInterior = value;
                // A null value is stored but leaves the editor and controls showing the previous
                // interior.
                if (value != null)
                {
                    this.InitializeStopsEditor(value);
                }
            }
        }
        private void DetachEvents()
        {
            this.btnMinus.Click -= new System.EventHandler(this.btnMinus_Click);
            this.btnPlus.Click -= new System.EventHandler(this.btnPlus_Click);
            this.numUDPosition.ValueChanged -= new System.EventHandler(this.numUDPosition_ValueChanged);
            this.numUDTransparency.ValueChanged -= new System.EventHandler(this.numUDTrasparency_ValueChanged);
            this.colorComboBox.SelectedColorChanged -= new EventHandler<EventArgs>(this.colorComboBox_SelectedColorChanged);
            this.gradientStopsEditor.SelectionChanged -= new EventHandler<EvroLix.SpreadsheetDialogs.Common.GradientEditor.GradientColorSelectedEventArgs>(this.gradientStepsEditor_SelectionChanged);
        }
        private void AttachEvents()
        {
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            this.numUDPosition.ValueChanged += new System.EventHandler(this.numUDPosition_ValueChanged);
            this.numUDTransparency.ValueChanged += new System.EventHandler(this.numUDTrasparency_ValueChanged);
            this.colorComboBox.SelectedColorChanged += new EventHandler<EventArgs>(this.colorComboBox_SelectedColorChanged);
            this.gradientStopsEditor.SelectionChanged += new EventHandler<EvroLix.SpreadsheetDialogs.Common.GradientEditor.GradientColorSelectedEventArgs>(this.gradientStepsEditor_SelectionChanged);
        }

        private void InitializeStopsEditor(IGradientInterior interior)
        {
            // Handlers are detached so that filling the combo box and spinners below does not
            // write back into the selected stop or move it.
            DetachEvents();

            this.gradientStopsEditor.LinearGradientInterior = interior;

            GradientColor c = this.gradientStopsEditor.SelectedColor;
            this.colorComboBox.Color = c.ColorIndex;
            // Model fractions become percentages: a transparency of 0.25 shows as 25 and a
            // position of 0.3 as 30.0, since the spinner keeps one decimal place. A value outside
            // a spinner's Minimum and Maximum makes the assignment throw.
            this.numUDTransparency.Value = (decimal)(c.ColorIndex.Transparency * 100);
            this.numUDPosition.Value = (decimal)(c.Position * 100);
            // Keeps between two and MaxStops stops: with 3 stops minus is enabled, with 2 it is
            // disabled, and with 20 plus is disabled.
            btnMinus.Enabled = interior.Count > 2;
            btnPlus.Enabled = interior.Count < MaxStops;

            AttachEvents();
        }

        public IColorTable ColorTable
        {
            get
            {
                return this.colorTable;
            }
            set
            {
                // A null table is ignored, so the previous one stays in use by this control and by
                // the combo box.
                if (value != null)
                {
                    this.colorTable = value;
                    this.colorComboBox.ColorTable = this.colorTable;
                }
            }
        }

        private void colorComboBox_SelectedColorChanged(object sender, EventArgs e)
        {
            // Writes the picked color straight into the selected stop; Invalidate followed by
            // Update repaints the editor at once.
            gradientStopsEditor.SelectedColor.ColorIndex = colorComboBox.Color;
            UpdateNumUDTransparency();
            gradientStopsEditor.Invalidate();
            gradientStopsEditor.Update();
        }

        private void numUDTrasparency_ValueChanged(object sender, EventArgs e)
        {
            // Percent to fraction: 40 in the spinner becomes 0.4.
            gradientStopsEditor.SelectedColor.ColorIndex.Transparency = (float)(this.numUDTransparency.Value / 100);
            gradientStopsEditor.Invalidate();
            gradientStopsEditor.Update();
        }

        private void numUDPosition_ValueChanged(object sender, EventArgs e)
        {
            // The decimal is cast to float before dividing, so 30.0 becomes 0.3; the editor moves
            // the selected stop itself.
            gradientStopsEditor.ChangeSelectedColorPosition((float)this.numUDPosition.Value / 100);
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            // The editor changes its stops first, then the interior takes a copy, and both buttons
            // are recomputed from the interior's new count.
            gradientStopsEditor.RemoveCurrent();
            this.gradientInterior.CopyColorsFrom(gradientStopsEditor.LinearGradientInterior);
            btnMinus.Enabled = this.gradientInterior.Count > 2;
            btnPlus.Enabled = this.gradientInterior.Count < MaxStops;
        }

        private void btnPlus_Click(object sender, EventArgs e)
        {
            gradientStopsEditor.AddNewNearToCurrent();
            this.gradientInterior.CopyColorsFrom(gradientStopsEditor.LinearGradientInterior);
            btnMinus.Enabled = this.gradientInterior.Count > 2;
            btnPlus.Enabled = this.gradientInterior.Count < MaxStops;
        }

        private void gradientStepsEditor_SelectionChanged(object sender, EvroLix.SpreadsheetDialogs.Common.GradientEditor.GradientColorSelectedEventArgs e)
        {
            // Runs when the user selects another stop; handlers are off while the controls load
            // its values, so loading does not alter that stop.
            DetachEvents();
            colorComboBox.Color = e.GradientColor.ColorIndex;
            numUDPosition.Value = (decimal)(e.GradientColor.Position * 100);
            numUDTransparency.Value = (decimal)(e.GradientColor.ColorIndex.Transparency * 100);
            colorComboBox.Invalidate();
            AttachEvents();
        }

        /// <summary>
        /// Reconciles transparency after a color pick. For a transparent color the spinner is
        /// loaded from the stop; otherwise the spinner's current percentage is applied to the newly
        /// assigned color, so the stop keeps the transparency shown. Handlers are attached here, so
        /// setting the spinner raises ValueChanged, which applies that value to the stop again.
        /// </summary>
        private void UpdateNumUDTransparency()
        {
            if (this.colorComboBox.Color.IsTransparent)
            {
                this.numUDTransparency.Value = (decimal)(this.gradientStopsEditor.SelectedColor.ColorIndex.Transparency * 100);
            }
            else
            {
                gradientStopsEditor.SelectedColor.ColorIndex.Transparency = (float)(this.numUDTransparency.Value / 100);
            }
        }

        private void cbPresetColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each item is a list of stops, so the selected item is cast back and handed to the
            // editor, then copied into the interior.
            gradientStopsEditor.AddColors((List<GradientColor>)this.cbPresetColors.SelectedItem);
            this.gradientInterior.CopyColorsFrom(gradientStopsEditor.LinearGradientInterior);
            gradientStopsEditor.Invalidate();
            gradientStopsEditor.Update();
        }

        private void InitializePresetColors()
        {
            // Each preset is a list of GradientColor stops whose positions run from 0 to 1; the
            // combo box holds the lists themselves as items and draws them.
            this.cbPresetColors.Items.Clear();

            List<GradientColor> appearingColors0 = new List<GradientColor>() { new GradientColor(new ColorIndex(16, 0f), 0f),
                new GradientColor(new ColorIndex(21, 0f), 0.3f), new GradientColor(new ColorIndex(61, 0f), 1f)};
            this.cbPresetColors.Items.Add(appearingColors0);

            List<GradientColor> appearingColors1 = new List<GradientColor>() {new GradientColor(new ColorIndex(18, 0f), 0f),
                new GradientColor(new ColorIndex(51, 0f), 0.7f), new GradientColor(new ColorIndex(59, 0f), 1f)};
            this.cbPresetColors.Items.Add(appearingColors1);

            List<GradientColor> appearingColors2 = new List<GradientColor>() {new GradientColor(new ColorIndex(18, 0f), 0f),
                new GradientColor(new ColorIndex(42, 0f), 0.5f), new GradientColor(new ColorIndex(57, 0f), 1f)};
            this.cbPresetColors.Items.Add(appearingColors2);

            List<GradientColor> appearingColors3 = new List<GradientColor>() {new GradientColor(new ColorIndex(3, 0f), 0f),
                new GradientColor(new ColorIndex(42, 0f), 0.25f), new GradientColor(new ColorIndex(41, 0f), 0.75f), 
                new GradientColor(new ColorIndex(49, 0f), 1f) };
            this.cbPresetColors.Items.Add(appearingColors3);

            List<GradientColor> appearingColors4 = new List<GradientColor>() {new GradientColor(new ColorIndex(16, 0f), 0f),
                new GradientColor(new ColorIndex(24, 0f), 0.25f), new GradientColor(new ColorIndex(57, 0f), 1f)};
            this.cbPresetColors.Items.Add(appearingColors4);


        }

        /// <summary>
        /// Draws each preset as a horizontal gradient bar. A temporary LinearGradientInterior built
        /// on the current color table receives the preset's stops with angle 0, and its brush fills
        /// the bar.
        /// </summary>
        private void cbPresetColors_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index -1 means there is no item to draw, so only the background and focus rectangle
            // are painted.
            if (e.Index != -1)
            {
                IGradientInterior iG = 
                    new LinearGradientInterior(this.colorTable);

                if(this.cbPresetColors.Items[e.Index] != null)
                {
                    iG.ClearColors();
                    iG.Angle = 0;
                    foreach(GradientColor gc in (List<GradientColor>)this.cbPresetColors.Items[e.Index])
                    {
                        iG.AddColor(gc);
                    }
                }

                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

                path.AddRectangle(e.Bounds);
                Rectangle rec1 = e.Bounds;
                Graphics g = e.Graphics;
                // Focused or selected items get the highlight background, others the window
                // background.
                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus ||
                    (e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    g.FillRectangle(new SolidBrush(SystemColors.Highlight), rec1);
                }
                else
                {
                    g.FillRectangle(new SolidBrush(SystemColors.Window), rec1);
                }
                // The bar is inset from the item bounds: bounds at (0, 0) of size 100 by 20 give a
                // bar at (3, 2) of size 96 by 16, outlined with a 2-pixel black pen and then
                // filled with the gradient.
                g.DrawRectangle(new Pen(Color.Black, 2), rec1.X + 3, rec1.Y + 2, rec1.Width -4, rec1.Height -4);
                g.FillRectangle(iG.GetBrush(g, path), new Rectangle(rec1.X + 3, rec1.Y + 2, rec1.Width -4, rec1.Height -4));
            }
            e.DrawFocusRectangle();
        }

    }
}
