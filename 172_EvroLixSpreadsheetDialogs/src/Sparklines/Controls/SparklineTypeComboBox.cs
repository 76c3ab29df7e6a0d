/*
 * An owner-drawn, drop-down-list combo box offers one item per SparklineType value and paints each
 * row as a centered preview image taken from embedded PNG resources. The constructor fills the
 * items with the enum's integer values and loads the five bitmaps. OnDrawItem picks a bitmap by
 * matching the row index against those integer values, and GetImageOriginPoint centers it in the
 * row. OnSelectedIndexChanged forwards the event only for indices inside the enum's range.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls {
    public class SparklineTypeComboBox : ComboBox
    {
        /// <summary>
        /// Counted once per type; it is the upper bound for valid indices in both selection and
        /// drawing.
        /// </summary>
        private static readonly int _numOfItems = Enum.GetValues(typeof(SparklineType)).Length;

        private Image _barSP;
        private Image _columnSP;
        private Image _lineSP;
        private Image _winlossSP;
        private Image _benchmarkSP;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SparklineTypeComboBox"/> class.
        /// </summary>
        public SparklineTypeComboBox()
        {
            // OwnerDrawFixed makes the control raise DrawItem for every row, so OnDrawItem does
            // all painting; DropDownList stops the user from typing free text.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
                        
            this.Items.Clear();
            foreach (int type in Enum.GetValues(typeof(SparklineType))) 
            {
                // Items are boxed ints in enum order, not SparklineType values.
                this.Items.Add(type);                
            }

            //get Images from Resources.
            Assembly sparklineUtilAssembly = Assembly.GetExecutingAssembly();
            Stream resStream = null;            
            // The resource names must match the embedded resource names exactly, or no stream is
            // found and the bitmap cannot be built.
            resStream = sparklineUtilAssembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.SparklineType_Bar.png");
            _barSP = new Bitmap(resStream);

            resStream = sparklineUtilAssembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.SparklineType_Column.png");            
            _columnSP = new Bitmap(resStream);
           
            resStream = sparklineUtilAssembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.SparklineType_Line.png");
            _lineSP = new Bitmap(resStream);
          
            resStream = sparklineUtilAssembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.SparklineType_WinLoss.png");            
            _winlossSP = new Bitmap(resStream);
           
            resStream = sparklineUtilAssembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.SparklineType_Benchmark.png");
            _benchmarkSP = new Bitmap(resStream);
            
        }

        /// <summary>
        /// Hides the base Items with `new` and adds the DesignOnly attribute; the getter still
        /// returns the base collection.
        /// </summary>
        [DesignOnly(true)]
        public new ObjectCollection Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Called when [selected index changed].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // An index of -1 means nothing is selected; the event is suppressed then and above the
            // last enum index.
            if ((this.SelectedIndex > -1) && (this.SelectedIndex <= (_numOfItems - 1)))
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        /// <summary>
        /// Raises the DrawItem event.
        /// </summary>
        /// <param name="e">A <see cref="DrawItemEventArgs"/> that contains the event data.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Background and focus are drawn before the range check, so even an out-of-range row
            // gets its cell cleared.
            e.DrawBackground();
            e.DrawFocusRectangle();
            if ((e.Index == -1) || (e.Index > (_numOfItems - 1)))
            {
                return;
            }

            // Each row is matched to an image by the enum constant's integer value, not by the
            // order of the cases.
            switch (e.Index)
            { 
                case (int)SparklineType.Bar:
                    e.Graphics.DrawImage(_barSP, GetImageOriginPoint(_barSP, e.Bounds));
                    break;
                case (int)SparklineType.Benchmark:
                    e.Graphics.DrawImage(_benchmarkSP, GetImageOriginPoint(_benchmarkSP, e.Bounds));                    
                    break;
                case (int)SparklineType.Column:
                    e.Graphics.DrawImage(_columnSP, GetImageOriginPoint(_columnSP, e.Bounds));
                    break;
                case (int)SparklineType.Line:
                    e.Graphics.DrawImage(_lineSP, GetImageOriginPoint(_lineSP, e.Bounds));                    
                    break;
                case (int)SparklineType.WinLoss:
                    e.Graphics.DrawImage(_winlossSP, GetImageOriginPoint(_winlossSP, e.Bounds));
                    break;
                default:
                    break;
            }
        }

        private Point GetImageOriginPoint(Image image, Rectangle bounds)
        {
            Point pt = Point.Empty;

            // Example: Left 0, Width 100, image width 60 gives X = 0 + 20 = 20; integer division
            // truncates odd gaps, and an image wider than the row gets a negative offset.
            pt.X = bounds.Left + ((bounds.Width - image.Size.Width) / 2);
            pt.Y = bounds.Top + ((bounds.Height - image.Size.Height) / 2);

            return pt;
        }
    }
}
