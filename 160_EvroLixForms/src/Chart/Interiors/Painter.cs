using System;
using System.Reflection;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interiors.Cutting;
using EvroLix.Forms.Colors;
using System.Drawing;
using System.Drawing.Drawing2D;
using EltaNor.Common.ContractHelpers;

namespace EvroLix.Forms.Chart.Interiors
{
    /// <summary> 
    /// Базовият клас за представяне на интериора на някакъв елемент. Произхожда от
    /// DataSerializable, затова има възможността да се лодира и запише.
    /// </summary>
    /// <remarks>
    /// При необходимост, за използване на някои свойства, обекта трябва да се преобразува към желания производен клас.
    /// В зависимост от типа на интериора, производните класове притежават и различни свойства.
    /// </remarks>
    [DataContract]
    public abstract class Painter : DataSerializable<Painter>, IPainter
    {
        #region Static & Const

        /// <summary>Празен интериор</summary>
        [NonSerialized]
        public static readonly IPainter Empty = new EmptyInterior();

        /// <summary>
        /// Typographic points per inch, used to convert point widths to device pixels.
        /// </summary>
        private const float PointDpi = 72;

        #endregion// Static & Const

        #region Fields

        /// <summary>
        /// Defaults to uncut, so a deserialised painter without this member keeps the same value as
        /// a new one.
        /// </summary>
        [DataMember(Name = "Cutting")]
        private ICutting _cutting = Interiors.Cutting.Cutting.UnCut;

        /// <summary>
        /// Not serialised; after loading, ColorTable must be assigned before any colour is
        /// resolved.
        /// </summary>
        [NonSerialized]
        private IColorTable _colorTable;

        #endregion// Fields

        #region Constructors

        /// <summary>
        /// The executing assembly is handed to the serialisation base, presumably for resolving
        /// types while loading.
        /// </summary>
        internal Painter(IColorTable colorTable)
            : base(Assembly.GetExecutingAssembly())
        {
            _colorTable = colorTable;
        }

        #endregion// Constructors

        #region Properties

        /// <summary>Връща цвят от таблица, в която са дефинирани цветовите индекси</summary>
        protected Color GetColor(ColorIndex colorIndex)
        {
            // Throws if no colour table was set, for instance on a freshly deserialised instance.
            return _colorTable.GetColor(colorIndex);
        }

        /// <summary>Color table use for intepretation of colot indexes</summary>
        public IColorTable ColorTable
        {
            get { return _colorTable; }
            set { _colorTable = value; }
        }

        /// <summary>Данни отнасящи се до подрязване на интериора</summary>
        public ICutting Cutting
        {
            get { return _cutting; }
            set { _cutting = value; }
        }

        #endregion

        #region Public Miscellaneous Methods

        /// <summary>
        /// Връща pen с дебелина, отговаряща на подадения brush и потъпапер графичен обект и примитив, върху който рисува
        /// </summary>
        public abstract Pen GetPen(Graphics graphics, GraphicsPath shapePath);

        /// <summary>
        /// Връща brush, отговорен на подадения потъпапер графичен примитив, върху който рисува
        /// </summary>
        public abstract Brush GetBrush(Graphics graphics, GraphicsPath shapePath);

        #endregion// Public Miscellaneous Methods

        #region Protected Miscellaneous Methods

        internal static float TransformPointWidthToPixelWidth(Graphics graphics, float pointWidth)
        {
            // Scales by the horizontal DPI only; at 96 DPI a 3-point width gives 96 * 3 / 72 = 4
            // pixels.
            var pixelWidth = graphics.DpiX * pointWidth / PointDpi;
            // Rounded to whole pixels, so widths under half a pixel become 0.
            return (float)System.Math.Round(pixelWidth);
        }

        #endregion// Protected Miscellaneous Methods
    }
}
