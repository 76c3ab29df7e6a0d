using System;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Runtime.Serialization;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition
{
    /// <summary>
    /// Класа представлява Pattern интериора.
    /// </summary>
    /// <remarks>
    /// <see cref="EvroLix.Forms.Chart.Interiors.InteriorDefinition.PatternInterior.Foreground">Foreground</see><br></br>
    /// <see cref="EvroLix.Forms.Chart.Interiors.InteriorDefinition.PatternInterior.Background">Background</see>
    /// </remarks>
    [Serializable]
    [DataContract]
    class PatternInterior : Painter, IPatternInterior
    {
        /// <summary>
        /// Създава обект от клас PatternInterior; цветовете са нови ColorIndex, стил HatchStyle.Horizontal
        /// </summary>
        /// <param name="colorTable">Color table use for intepretation of colot indexes</param>
        public PatternInterior(IColorTable colorTable)
            : this(colorTable, new ColorIndex(), new ColorIndex(), HatchStyle.Horizontal)
        { 
        }

        /// <summary>
        /// Създава обект от клас PatternInterior; цветовете са foreground и Color.White, с подадения стил
        /// </summary>
        /// <param name="colorTable">Color table use for intepretation of colot indexes</param>
        public PatternInterior(IColorTable colorTable, ColorIndex foreground, HatchStyle hatchStyle)
            : this(colorTable, foreground, new ColorIndex(Color.White), hatchStyle)
        {
        }

        /// <summary>
        /// Създава обект от клас PatternInterior; подадените цветове, с подадения стил
        /// </summary>
        /// <param name="colorTable">Color table use for intepretation of colot indexes</param>
        public PatternInterior(IColorTable colorTable, ColorIndex foreground, ColorIndex background, HatchStyle hatchStyle)
            :base(colorTable)
        {
            // Field initialisers run before this body, so these assignments replace the default
            // ColorIndex instances.
            _foreground = foreground;
            _background = background;
            _hatchStyle = hatchStyle;
        }

        /// <summary>
        /// Serialised as "DefaultCenter", unlike GradientInterior which uses "CommonCenter";
        /// renaming either breaks saved data.
        /// </summary>
        [DataMember(Name = "DefaultCenter")]
        public bool HasCommonCenter { get; set; }

        [DataMember(Name = "ForegroundColor")]
        private ColorIndex _foreground = new ColorIndex();

        [DataMember(Name = "BackgroundColor")]
        private ColorIndex _background = new ColorIndex();

        [DataMember(Name = "HatchStyle")]
        private HatchStyle _hatchStyle;

        /// <summary>
        /// Defaults to enabled for new objects; with DataContract deserialisation initialisers do
        /// not run, so a missing member loads as false.
        /// </summary>
        [DataMember(Name = "Enabled")]
        private bool _isEnabled = true;

        /// <summary>
        /// Цветът на първо плано
        /// </summary>
        public ColorIndex Foreground
        {
            get { return _foreground; }
            set { _foreground = value; }
        }

        /// <summary>
        /// Цветът на фона
        /// </summary>
        public ColorIndex Background
        {
            get { return _background; }
            set { _background = value; }
        }

        /// <summary>
        /// Стилът на попълване
        /// </summary>
        public HatchStyle HatchStyle
        {
            get { return _hatchStyle; }
            set { _hatchStyle = value; }
        }

        /// <summary>
        /// Връща pen с дебелина, отговаряща на подадения brush и потъпапер графичен обект и примитив, върху който рисува
        /// Това е помощен метод за съвместимост с обекти и интерфейсни методи, изискващи наличие на pen при попълване на графичен примитив
        /// </summary>
        public override Pen GetPen(Graphics graphics, GraphicsPath shapePath)
        {
            // A new pen is returned on each call; the caller owns and disposes it. Its width is
            // the Pen default, whatever the shape.
            return new Pen(GetColor(_foreground));
        }

        /// <summary>
        /// Връща brush, отговорен на подадения потъпапер графичен примитив, върху който рисува
        /// </summary>
        public override Brush GetBrush(Graphics graphics, GraphicsPath shapePath)
        {
            // Each call builds a new HatchBrush that the caller must dispose; colours are resolved
            // against the current palette at that moment.
            return new HatchBrush(_hatchStyle, GetColor(_foreground), GetColor(_background));
        }

        /// <summary>
        /// Тип на интериора
        /// </summary>
        public InteriorDefinitionType InteriorDefinitionType
        {
            get { return InteriorDefinitionType.Pattern; }
        }

        /// <summary>
        /// Указва дали интериора е enabled.
        /// </summary>
        public bool Enabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        /// <summary>
        /// Връща прост интериор с цвят, равен на background на текущия
        /// </summary>
        /// <returns></returns>
        public IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory)
        {
            // The solid fallback takes the background colour, not the foreground.
            return interiorFactory.CreateSimple(this.Background);
        }

        public bool HasTransparentColors
        {
            get
            {
                // Foreground is checked first so the background is resolved only when the
                // foreground is opaque.
                Color cf = GetColor(_foreground);

                if (cf.A < 255)
                    return true;

                Color cb = GetColor(_background);

                return cb.A < 255;
            }
        }
    }
}
