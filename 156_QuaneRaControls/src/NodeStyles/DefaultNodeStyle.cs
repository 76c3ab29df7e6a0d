/*
 * Supplies a fixed node style built from system colours and an 8.25-point regular font, and shares
 * it through one lazily created instance. Every property returns a value set once in the private
 * constructor, so callers get the same brushes and font on every read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.NodeStyles
{
    sealed class DefaultNodeStyle : AbstractNodeStyle
    {
        private readonly Brush background;
        private readonly Font font;

        private readonly SolidBrush textBrush;
        private readonly SolidBrush textBrushSelected;
        private readonly SolidBrush textBrushDisabled;

        private readonly HorizontalAlignment textHorizontalAlignment;

        /// <summary>
        /// Null until Instance is first read, then holds the object that Instance returns.
        /// </summary>
        private static AbstractNodeStyle _instance;


        private DefaultNodeStyle()
        {
            background = SystemBrushes.Window;
            font =
                new Font("Microsoft Sans Serif",
                    8.25f,
                    FontStyle.Regular);

            // These casts rely on SystemBrushes giving SolidBrush objects for these colours, or
            // the constructor throws InvalidCastException.
            textBrush = (SolidBrush)SystemBrushes.ControlText;
            textBrushSelected = (SolidBrush)SystemBrushes.HighlightText;
            textBrushDisabled = (SolidBrush)SystemBrushes.GrayText;

            textHorizontalAlignment = HorizontalAlignment.Left;
        }


        public static AbstractNodeStyle Instance
        {
            get
            {
                // The first read creates the style and stores it, and later reads return that
                // stored object.
                return _instance ?? (_instance = new DefaultNodeStyle());
            }
        }


        public override bool IsValid
        {
            // This style never reports itself invalid.
            get { return true; }
        }


        public override Brush Background
        {
            get { return this.background; }
        }

        public override Font Font
        {
            get { return this.font; }
        }

        public override SolidBrush TextBrush
        {
            get { return this.textBrush; }
        }

        public override SolidBrush TextBrushSelected
        {
            get { return this.textBrushSelected; }
        }

        public override SolidBrush TextBrushDisabled
        {
            get { return this.textBrushDisabled; }
        }

        public override HorizontalAlignment TextHorizontalAlignment
        {
            get { return this.textHorizontalAlignment; }
        }
    }
}
