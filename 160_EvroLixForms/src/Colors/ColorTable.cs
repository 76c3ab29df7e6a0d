using System.Collections.Generic;
using System.Drawing;

namespace EvroLix.Forms.Colors
{
    /// <summary>
    /// Създава и пази таблица с цветове - palette. Това е серия от цветове, към които 
    /// обекта може да се обръща с индекс - числото между 0 и 63.
    /// </summary>
    public class ColorTable : IColorTable
    {
        /// <summary>
        /// Shared instance handed out where no palette is configured; its behaviour is defined by
        /// ColorTableEmpty.
        /// </summary>
        public static readonly IColorTable Empty = new ColorTableEmpty();
        /// <summary>
        /// Capacity hint and the cap on how many known colours the default palette inspects; the
        /// indexer can still grow the table past it.
        /// </summary>
        private const int MaxColors = 64;
        private readonly List<Color> _colorTable;
        private readonly List<Brush> _brushTable;
        private readonly List<Pen> _penTable;
        /// <summary>
        /// Starts false, so the first read through any accessor replaces the default colours with
        /// those from the callback.
        /// </summary>
        private bool _isValid;
        private readonly IColorTableCallback _colorTableCallback;

        /// <summary>Създава таблицата с цветове по подразбиране</summary>
        public ColorTable(IColorTableCallback colorTableCallback)
        {
            _colorTableCallback = colorTableCallback;
            _colorTable = new List<Color>(MaxColors);
            _brushTable = new List<Brush>(MaxColors);
            _penTable = new List<Pen>(MaxColors);
            var defaultColors = GenerateDefaultColors();
            Initialize(defaultColors);
        }

        /// <summary>Извиква се, когато текущият колор-пелет е станал невалиден и трябва да се обнови.</summary>
        public event System.EventHandler<System.EventArgs> Invalidated;

        /// <summary>Индексъра се използва да се получи цвят по индекс от таблицата с цветове.</summary>
        public Color this[int index]
        {
            get
            {
                // The refresh runs first, so the bound is checked against the current palette;
                // out-of-range reads return Color.Empty.
                CheckAndRefilIfInvalid();
                if (index < 0 || index >= _colorTable.Count)
                    return Color.Empty;
                return _colorTable[index];
            }
            set
            {
                // Negative indexes are ignored; any index at or beyond Count appends one entry
                // rather than filling a gap, so writing index 100 to a 10-entry table lands at
                // index 10.
                if (index < 0)
                    return;
                if (index < _colorTable.Count)
                {
                    _colorTable[index] = value;
                    // The replaced brush and pen are not disposed here, unlike in Initialize.
                    _brushTable[index] = new SolidBrush(value);
                    _penTable[index] = new Pen(value);
                }
                else
                {
                    _colorTable.Add(value);
                    _brushTable.Add(new SolidBrush(value));
                    _penTable.Add(new Pen(value));
                }
            }
        }

        /// <summary>Пометва таблицата с цветове като невалидна.</summary>
        public void Invalidate()
        {
            // Only marks the table stale; the callback is queried lazily on the next read, not
            // here.
            _isValid = false;
            if (Invalidated != null)
                Invalidated(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Връща существуващия в таблицата индекс, 
        /// на подадения цвят или ColorIndex.InvalidColorIndex 
        /// при невъзможност за определяне на подходящ индекс.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public int GetIndex(Color color)
        {
            // Comparison uses Color equality, so a named colour and the same ARGB value built with
            // FromArgb do not match.
            CheckAndRefilIfInvalid();
            for (int index = 0; index < _colorTable.Count; index++)
                if (_colorTable[index] == color)
                    return index;

            return ColorIndex.InvalidColorIndex;
        }

        /// <summary>Връща цвета, отговарящ на подадения индекс. Ако colorIndex е null връща Transparent</summary>
        public Color GetColor(ColorIndex colorIndex)
        {
            CheckAndRefilIfInvalid();
            if (colorIndex == null)
                return Color.Transparent;

            // Indexed colours take the palette RGB with the ColorIndex transparency byte as alpha;
            // an index outside the palette yields Color.Empty's RGB.
            return colorIndex.IsIndex ? Color.FromArgb(colorIndex.TransparencyByte, this[colorIndex.Index]) : colorIndex.DirectColor;
        }

        /// <summary>Позволява задаването на набор от начални цветове.</summary>
        public void Initialize(IList<Color> initialColors)
        {
            // Existing brushes and pens are disposed before the lists are cleared, so references
            // previously returned by GetBrush or GetPen become unusable after a reinitialise.
            _colorTable.Clear();
            foreach (var item in _brushTable)
                item.Dispose();
            _brushTable.Clear();
            foreach (var item in _penTable)
                item.Dispose();
            _penTable.Clear();
            // Brushes and pens are rebuilt from _colorTable so the three lists always keep the
            // same length and order.
            _colorTable.InsertRange(index: 0, collection: initialColors);
            foreach (var color in _colorTable)
            {
                _brushTable.Add(new SolidBrush(color));
                _penTable.Add(new Pen(color));
            }
        }

        /// <summary>Позволява да се обиколи таблицата с цветове.</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            CheckAndRefilIfInvalid();
            foreach (var color in _colorTable)
                yield return color;
        }

        /// <summary>Връща Brush от brush-палетата. Четката е справка и не я освобождавайте чрез Dispose. Ако индексът е извън размера на палетата ще се върне Transparent</summary>
        public Brush GetBrush(int index)
        {
            CheckAndRefilIfInvalid();
            // Returned brushes are owned by the table and Brushes.Transparent is a shared system
            // brush; callers must not dispose either.
            return index >= 0 && index < _brushTable.Count ? _brushTable[index] : Brushes.Transparent;
        }

        /// <summary>Връща Pen от pen-палетата. Писалката е справка и не я освобождавайте чрез Dispose. Ако индексът е извън размера на палетата ще се върне Transparent</summary>
        public Pen GetPen(int index)
        {
            CheckAndRefilIfInvalid();
            return index >= 0 && index < _penTable.Count ? _penTable[index] : Pens.Transparent;
        }

        /// <summary>Създава помощен списък с набор от начални цветове.</summary>
        private IList<Color> GenerateDefaultColors()
        {
            var initialColors = new List<Color>(MaxColors);
            // The enum is walked in name order, and count also counts skipped entries, so fewer
            // than 64 colours may result.
            string[] names = System.Enum.GetNames(typeof(KnownColor));
            int count = 0;
            foreach (string name in names)
            {
                var kc = (KnownColor)System.Enum.Parse(typeof(KnownColor), name);
                // Known colour values up to 27 are left out of the default palette.
                if ((int)kc > 27)
                    initialColors.Add(Color.FromKnownColor(kc));
                count++;
                if (count >= MaxColors)
                    break;
            }
            return initialColors;
        }

        /// <summary>Позволява да се провери дали цветовата палета е валидна и при необходимост да я рефреши от IColorTableCallback callback</summary>
        private void CheckAndRefilIfInvalid()
        {
            if (!_isValid)
            {
                // Set before calling the callback so that a re-entrant read during Initialize does
                // not recurse into another refresh.
                _isValid = true;
                // The callback is required here; a null callback passed to the constructor fails
                // on the first read.
                var initialColors = _colorTableCallback.GetColors();
                Initialize(initialColors);
            }
        }
    }
}
