/*
 * Shows a fixed list of seven gradient types in a combo box and paints each entry as a small
 * gradient swatch followed by its localized name. The constructor fills Items once. Drawing asks
 * each GradientValue for an interior definition built with the Factory property and renders it
 * through ShapeRenderer. The draw and measure overrides run only when DrawMode is set to an
 * owner-draw mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Renderers;
using EvroLix.Forms.Chart.Shapes;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public class GradientTypeComboBox : ComboBox
    {
        #region Fields
        private IContainer components;
        /// <summary>
        /// Passed to each GradientValue when an item is drawn, so its value at paint time decides
        /// what the swatch shows.
        /// </summary>
        private IInteriorFactory _interiorFactory;
        #endregion

        #region Constructors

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
            components = new Container();
        }

        public GradientTypeComboBox()
        {
            InitializeComponent();
            InitializeGradientComboBox();
        }
        #endregion

        #region Properties
        public IInteriorFactory Factory
        {
            get { return _interiorFactory; }
            set { _interiorFactory = value; }
        }
        #endregion

        #region Public methods
        private void InitializeGradientComboBox()
        {
            Items.Add(new GradientValue(Strings.GRADIENT_LINEAR, GradientType.Linear));
            Items.Add(new GradientValue(Strings.GRADIENT_TRIANGULAR, GradientType.Triangular));
            Items.Add(new GradientValue(Strings.GRADIENT_RADIAL, GradientType.Radial));
            Items.Add(new GradientValue(Strings.GRADIENT_RECTANGULAR, GradientType.Rectangular));
            Items.Add(new GradientValue(Strings.GRADIENT_PATH, GradientType.Path));
            Items.Add(new GradientValue(Strings.GRADIENT_RADIAL_FIXED, GradientType.RadialFixed));
            Items.Add(new GradientValue(Strings.GRADIENT_RECTANGULAR_FIXED, GradientType.RectangularFixed));
        }

        /// <summary>
        /// Splits the item bounds into a swatch area on the left and a text area to its right. The
        /// text is painted with highlight colors when the item is focused or selected.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            // Index is -1 when there is no item to draw; then only the background and the focus
            // rectangle are painted.
            if (e.Index != -1)
            {
                Graphics g = e.Graphics;

                var itemBounds = e.Bounds;
                var interiorRect = new Rectangle(e.Bounds.Location,
                                                 e.Bounds.Size);
                // The swatch width is Left + 25, so for an item at X 0 the swatch is 25 pixels
                // wide and the text starts at X 30.
                interiorRect.Width = interiorRect.Left + 25;
                itemBounds.X = interiorRect.Right + 5;

                var interiorDefinition =
                    ((GradientValue) Items[e.Index]).GetInteriorDefinition(_interiorFactory);

                // If no definition comes back, the swatch area keeps only the item background.
                if (interiorDefinition != null)
                {
                    var rect = new Rectangle(interiorRect.X + 3,
                                         interiorRect.Y + 2,
                                         interiorRect.Width - 4,
                                         interiorRect.Height - 4);

                    var rectangle = new RectangleShape(rect, 0);

                    // Draw gradient
                    var fill = new Fill();
                    fill.Interiors.Add(interiorDefinition);

                    var format = new ShapeFormat {Fill = fill};

                    // Gray is painted first so that any transparent parts of the gradient show
                    // over gray rather than over the item background.
                    g.FillRectangle(new SolidBrush(Color.Gray), rect);
                    ShapeRenderer.Render(g, rectangle, format);
                }

                string type = ((GradientValue) Items[e.Index]).Name;

                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus
                    || (e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), itemBounds);
                    // The text is centered vertically: with ItemHeight 20 and a font height of 14,
                    // it is drawn 3 pixels below the item top.
                    e.Graphics.DrawString(type, Font, new SolidBrush(SystemColors.HighlightText), itemBounds.X,
                                          e.Bounds.Top + (ItemHeight - e.Font.GetHeight())/2);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Window), itemBounds);
                    e.Graphics.DrawString(type, Font, new SolidBrush(SystemColors.WindowText), itemBounds.X,
                                          e.Bounds.Top + (ItemHeight - e.Font.GetHeight())/2);
                }
            }
            e.DrawFocusRectangle();
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Called only in variable-height owner-draw mode. The height is the measured text plus
            // 5, truncated, so text 13.8 pixels tall gives an item 18 pixels high.
            string s = Items[e.Index].ToString();
            SizeF sSize = e.Graphics.MeasureString(s, Font);
            sSize.Height += 5;
            e.ItemHeight = (int) sSize.Height;
            e.ItemWidth = (int) sSize.Width;
        }
        #endregion
    }
}
