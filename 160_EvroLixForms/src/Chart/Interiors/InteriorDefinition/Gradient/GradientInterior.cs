/*
 * Keeps a list of gradient stops, each a color index plus a position, together with an angle and a
 * common-center flag, and turns them into GDI+ ColorBlend objects for the concrete gradient kinds
 * derived from it. Stops are added, removed or copied through the public methods. AddColor,
 * CopyColorsFrom and the blend builders sort the list with GradientColor's own ordering.
 * ColorBlend and InvertedColorBlend pad the stops so the blend starts at 0 and ends at 1, then
 * resolve each color index through the color table inherited from Painter. The As… methods hand
 * this gradient to another gradient kind's constructor, and GetPen wraps whatever brush a subclass
 * returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient
{
    /// <summary>
    /// Колекция от GradientColor. Be careful don't change collection while enumerating it.
    /// </summary>
    /// <seealso cref="EvroLix.Forms.Colors.GradientColor"/>
    [Serializable]
    [DataContract]
    public abstract class GradientInterior : Painter, IGradientInterior
    {
        /// <summary>
        /// Serialized under the name CommonCenter; CopyColorsFrom carries it over together with the
        /// stops.
        /// </summary>
        [DataMember(Name = "CommonCenter")]
        public bool HasCommonCenter { get; set; }

        [DataMember(Name = "Angle")]
        private float _angle;

        /// <summary>
        /// The list object itself is never replaced, only cleared and refilled, so every method
        /// works on this one instance.
        /// </summary>
        [DataMember(Name = "GradientColors")]
        private readonly List<GradientColor> _gradientColors = new List<GradientColor>(0);

        /// <summary>
        /// Defaults to true; the copying constructor does not take it from the source gradient.
        /// </summary>
        [DataMember(Name = "Enabled")]
        private bool _isEnabled = true;

        /// <summary>Създава обект от клас GradientInterior с два цвята - черен и бял</summary>
        internal GradientInterior(IColorTable colorTable)
            : base(colorTable)
        {
            // A new gradient starts with two stops, black at 0 and white at 1, so
            // CreateColorAfterIndex and the blend builders have a pair to work with.
            TwoColors();
        }

        /// <summary>Създава обект от клас GradientInterior с ъгъла и цветовете на друг градиент</summary>
        internal GradientInterior(IColorTable colorTable, IGradientInterior other)
            : base(colorTable)
        {
            // Copies the angle here, and the stops plus HasCommonCenter through CopyColorsFrom;
            // Enabled and Cutting keep their defaults.
            _angle = other.Angle;
            CopyColorsFrom(other);
        }

        /// <summary>
        /// Връща колко цветови интервала участват в изчисляване на градиента
        /// </summary>
        public int Count
        {
            get
            {
                // Counts the stored stops only, not the padding stops that GetSaveColors adds at 0
                // and 1.
                return _gradientColors.Count;
            }
        }

        /// <summary>
        /// Премахва всички цветови интерали.
        /// </summary>
        public void ClearColors()
        {
            _gradientColors.Clear();
        }

        /// <summary>
        /// Копира цветовите интервали от дадения градиент в текущия, като текущите се премахват.
        /// </summary>
        public void CopyColorsFrom(IGradientInterior other)
        {
            // other must be a GradientInterior or the cast below throws InvalidCastException; the
            // current stops are cleared first, then replaced by the other's stops and re-sorted.
            _gradientColors.Clear();
            _gradientColors.AddRange(((GradientInterior)other)._gradientColors);
            _gradientColors.Sort();
            this.HasCommonCenter = other.HasCommonCenter;
        }

        /// <summary>
        /// Добавя цвят в градиента на допустимото място според неговата позиция, която не трябва да е извън 0 и 1
        /// </summary>
        /// <param name="color"></param>
        public void AddColor(GradientColor color)
        {
            // Sorting after each add keeps the list in GradientColor order, so neighbouring
            // indexes in CreateColorAfterIndex are neighbouring stops.
            _gradientColors.Add(color);
            _gradientColors.Sort();
        }

        /// <summary>
        /// Премахва цвят от градиента.
        /// </summary>
        /// <param name="color"></param>
        public void RemoveColor(GradientColor color)
        {
            // List.Remove drops only the first entry equal to color and does nothing if none
            // matches; the remaining order is kept, so no sort is needed.
            _gradientColors.Remove(color);
        }

        /// <summary>
        /// Mетод за сътворяване на цвят на определена позиция между съществуващите цветове. Ако индексът е на последния цвят, новият цвят се определя
        /// между последните два цвята. Цветовите компоненти се получават при равно смесване на цветовите компоненти на съществуващите цветове.
        /// </summary>
        /// <param name="index"></param>
        public GradientColor CreateColorAfterIndex(int index)
        {
            // Pairs the stop at index with the next one, so stops at 0, 0.5 and 1 with index 0
            // give position 0.25. At least two stops are needed, or a list index is out of range
            // and throws.
            int secondColorIndex = index;
            int firstColorIndex = index + 1;
            // The last stop has no next one, so the pair moves back one place; with the same stops
            // and index 2 the position is 0.75.
            if (index == (_gradientColors.Count - 1))
            {
                secondColorIndex = index - 1;
                firstColorIndex = index;
            }
            float position = GetPositionBetweanColors(secondColorIndex, firstColorIndex);
            // Each ARGB channel is the integer midpoint of the two colors, so black and white give
            // 127 for each of R, G and B, with alpha 255.
            Color color = GetColorBetweanColors(secondColorIndex, firstColorIndex);
            // The new stop is returned with a direct color and is not put into the list; AddColor
            // must be called to insert it.
            return new GradientColor(new ColorIndex(color), position);
        }

        /// <summary>
        /// Ъгъл на наклон на цветовия интервал.
        /// </summary>
        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// Позволява да се обиколят градиентните цветове. Be careful don't change collection while enumerating it.
        /// </summary>
        public IEnumerator<GradientColor> GetEnumerator()
        {
            // Yields straight from the live list, so adding or removing stops during the loop
            // makes List throw InvalidOperationException.
            foreach (var gradientColor in _gradientColors)
                yield return gradientColor;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool HasTransparentColors
        {
            get
            {
                // True as soon as any stop resolves, through the color table, to an alpha below
                // 255; an empty list gives false.
                return _gradientColors.Any(clr => GetColor(clr.ColorIndex).A < 255);
            }
        }

        /// <summary>
        /// Each As… method passes the color table and this gradient to another gradient kind's
        /// constructor, so the result is always a new object.
        /// </summary>
        public IGradientInterior AsLinearGradient()
        {
            return new LinearGradientInterior(ColorTable, this);
        }

        public IGradientInterior AsRectangularGradient()
        {
            return new RectangularGradientInterior(ColorTable, this);
        }


        public IGradientInterior AsRectangularFixedGradient()
        {
            return new RectangularFixedGradientInterior(ColorTable, this);
        }

        public IGradientInterior AsTriangularGradient()
        {
            return new TriangularGradientInterior(ColorTable, this);
        }

        public IGradientInterior AsRadialGradient()
        {
            return new RadialGradientInterior(ColorTable, this);
        }

        public IGradientInterior AsRadialFixedGradient()
        {
            return new RadialFixedGradientInterior(ColorTable, this);
        }

        public IGradientInterior AsPathGradient()
        {
            return new PathGradientInterior(ColorTable, this);
        }

        #region IPainter member functions

        /// <summary>
        /// Връща pen с дебелина, отговаряща на подадения brush и потъпапер графичен обект и примитив, върху който рисува
        /// Това е помощен метод за съвместимост с обекти и интерфейсни методи, изискващи наличие на pen при попълване на графичен примитив
        /// </summary>
        public override Pen GetPen(Graphics graphics, GraphicsPath shapePath)
        {
            // The pen is built on a new brush from the subclass's GetBrush and gets the Pen
            // default width of 1.
            return new Pen(GetBrush(graphics, shapePath));
        }

        #endregion// IPainter member functions

        #region Protected

        protected ColorBlend ColorBlend()
        {
            // Sorting first keeps the positions in order; the padded copy is then split into
            // parallel color and position arrays of equal length.
            _gradientColors.Sort();

            var cb = new ColorBlend();
            List<GradientColor> gradientColors = GetSaveColors();
            cb.Colors = this.Colors(gradientColors);
            cb.Positions = Positions(gradientColors);
            return cb;
        }

        protected ColorBlend InvertedColorBlend()
        {
            _gradientColors.Sort();

            var cb = new ColorBlend();
            // Colors are reversed but positions are kept, so the padded stops (A,0), (B,0.3),
            // (C,1) become (C,0), (B,0.3), (A,1).
            List<GradientColor> gradientColors = InvertGradientColors(GetSaveColors());
            cb.Colors = this.Colors(gradientColors);
            cb.Positions = Positions(gradientColors);
            return cb;
        }

        protected Color[] Colors(List<GradientColor> saveColors)
        {
            IList<Color> colors = new List<Color>(saveColors.Count);
            foreach (var gradientColor in saveColors)
            {
                // Each color index is resolved through the color table at the time of the call,
                // not cached in the stop.
                colors.Add(GetColor(gradientColor.ColorIndex));
            }
            return colors.ToArray();
        }

        protected float[] Positions(List<GradientColor> saveColors)
        {
            IList<float> positions = new List<float>(saveColors.Count);
            foreach (var gradientColor in saveColors)
            {
                positions.Add(gradientColor.Position);
            }
            return positions.ToArray();
        }

        private List<GradientColor> GetSaveColors()
        {
            // Builds new GradientColor objects, so padding never changes the stored stops.
            var gradientColors = new List<GradientColor>(_gradientColors.Count);
            int lastIndex = _gradientColors.Count - 1;
            _gradientColors.Sort();
            for (int indexGradient = 0; indexGradient < _gradientColors.Count; indexGradient++)
            {
                GradientColor gradientColor = _gradientColors[indexGradient];
                // GDI+ needs a ColorBlend to start at 0 and end at 1, so a first stop past 0 is
                // repeated at 0 and a last stop short of 1 is repeated at 1. Stops at 0.2 and 0.7
                // give (c0,0), (c0,0.2), (c1,0.7), (c1,1).
                if (indexGradient == 0 && gradientColor.Position != 0)
                {
                    gradientColors.Add(new GradientColor(gradientColor.ColorIndex, 0));
                }
                gradientColors.Add(new GradientColor(gradientColor.ColorIndex, gradientColor.Position));
                // A single stop at 0.5 hits both checks and gives three entries at 0, 0.5 and 1;
                // an empty list returns an empty list.
                if (indexGradient == lastIndex && gradientColor.Position != 1)
                {
                    gradientColors.Add(new GradientColor(gradientColor.ColorIndex, 1));
                }
            }
            return gradientColors;
        }

        private List<GradientColor> InvertGradientColors(List<GradientColor> gradientColors)
        {
            var invertedColors = new List<GradientColor>(gradientColors.Count);
            int lastIndex = gradientColors.Count - 1;
            for (int index = 0; index <= lastIndex; index++)
            {
                // lastIndex - index walks the colors from the end, while index walks the positions
                // from the start.
                invertedColors.Add(new GradientColor(gradientColors[lastIndex - index].ColorIndex, gradientColors[index].Position));
            }
            return invertedColors;
        }

        private void GenerateRainbow()
        {
            _gradientColors.Clear();
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Red), 0.0f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Orange), 0.16666667f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Yellow), 0.33333333f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Lime), 0.5f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Blue), 0.66666666f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Indigo), 0.83333333f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Violet), 1.0f));
        }

        private void TwoColors()
        {
            // Replaces any existing stops with the default black-to-white pair.
            _gradientColors.Clear();
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Black), 0.0f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.White), 1));
        }

        private void ThreeColors()
        {
            _gradientColors.Clear();
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Black), 0.0f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.White), 0.5f));
            _gradientColors.Add(new GradientColor(new ColorIndex(Color.Black), 1));
        }

        private float GetPositionBetweanColors(int fromIndex, int toIndex)
        {
            float fromPosition = _gradientColors[fromIndex].Position;
            float topPosition = _gradientColors[toIndex].Position;
            // Midpoint of the two positions, so 0.5 and 1 give 0.75.
            return fromPosition + ((topPosition - fromPosition) / 2);
        }

        private Color GetColorBetweanColors(int fromIndex, int toIndex)
        {
            Color fromColor = ColorTable.GetColor(_gradientColors[fromIndex].ColorIndex);
            Color toColor = ColorTable.GetColor(_gradientColors[toIndex].ColorIndex);

            byte a = SubstractColor(fromColor.A, toColor.A);
            byte r = SubstractColor(fromColor.R, toColor.R);
            byte g = SubstractColor(fromColor.G, toColor.G);
            byte b = SubstractColor(fromColor.B, toColor.B);
            return Color.FromArgb(a, r, g, b);
        }

        private static byte SubstractColor(byte colorFrom, byte colorTo)
        {
            byte fromColor = colorFrom;
            byte toColor = colorTo;
            // Orders the pair so the smaller value is the base and the halved difference is never
            // negative. 200 and 50 give 50 + 75 = 125; odd differences round down, so 0 and 255
            // give 127.
            if (colorFrom > colorTo)
            {
                fromColor = colorTo;
                toColor = colorFrom;
            }
            return (byte)Math.Max(0, Math.Min(255, fromColor + ((toColor - fromColor) / 2)));
        }
        #endregion//Protected

        #region IInteriorDefinition members

            public InteriorDefinitionType InteriorDefinitionType
            {
                // Fixed value that reports every gradient kind as Gradient.
                get { return InteriorDefinitionType.Gradient; }
            }

            public bool Enabled
            {
                get { return _isEnabled; }
                set { _isEnabled = value; }
            }

            public IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory)
            {
                // Uses the first stop in current list order; with no stops it falls back to
                // CreateSimple(0).
                if (_gradientColors.Count > 0)
                    return interiorFactory.CreateSimple(_gradientColors[0].ColorIndex);
                return interiorFactory.CreateSimple(0);
            }
        #endregion//IInteriorDefinition members
    }
}
