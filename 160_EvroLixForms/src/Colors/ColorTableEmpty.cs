using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace EvroLix.Forms.Colors
{
    /// <summary>
    /// Represents a color table that defines the colors for a single color set.
    /// </summary>
    public class ColorTableEmpty : IColorTable
    {
        /// <summary>
        /// Declared to satisfy IColorTable; this class never raises it.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Invalidated;

        /// <summary>
        /// Gets the <see cref="Color"/> at specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index of color set starting at 0.</param>
        /// <returns>The <see cref="Color"/> stored at specified <paramref name="index"/>.</returns>
        public Color this[int index]
        {
            // Every index, including negative or out-of-range ones, yields Color.Empty, and
            // assignments are discarded.
            get { return Color.Empty; }
            set { }
        }

        /// <summary>
        /// Invalidates <see cref="IColorTable"/>.
        /// </summary>
        public void Invalidate()
        { }

        /// <summary>
        /// Determines the color index of the current color set for the specified <see cref="Color"/>.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> to search for.</param>
        /// <returns>The index in the color set for the specified <paramref name="color"/>; 
        /// returns -1 if the <paramref name="color"/> is not found.</returns>
        public int GetIndex(Color color)
        {
            // No colour is ever found, so callers always get the invalid index.
            return ColorIndex.InvalidColorIndex;
        }

        /// <summary>
        /// Gets the <see cref="Color"/> at the specified <see cref="ColorIndex "/> of the current color set.
        /// </summary>
        /// <param name="colorIndex">One of the <see cref="ColorIndex"/> values.</param>
        /// <returns>The <see cref="Color"/> stored in the color set at the specified <paramref name="colorIndex"/>;
        /// returns <see cref="Color"/>.Empty if the <paramref name="colorIndex"/> is invalid.</returns>
        public Color GetColor(ColorIndex colorIndex)
        {
            return Color.Empty;
        }

        /// <summary>
        /// Gets the <see cref="Pen"/> at the specified color <paramref name="index"/> of the current color set.
        /// </summary>
        /// <param name="index">An index of color set to retrieve <see cref="Pen"/> from.</param>
        /// <returns>The <see cref="Pen"/> registered for the specified <paramref name="index"/> in the color set.</returns>
        public Pen GetPen(int index)
        {
            // Shared framework pen; callers must not dispose or modify it.
            return Pens.Transparent;
        }

        /// <summary>
        /// Gets the <see cref="Brush"/> at the specified color <paramref name="index"/> of the current color set.
        /// </summary>
        /// <param name="index">An index of color set to retrieve <see cref="Brush"/> from.</param>
        /// <returns>The <see cref="Brush"/> registered for the specified <paramref name="index"/> in the color set.</returns>
        public Brush GetBrush(int index)
        {
            // Shared framework brush; like the pen, it must not be disposed.
            return Brushes.Transparent;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the registered colors of current color set.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the colors of current color set.</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumeration yields exactly one Color.Empty rather than nothing, so a loop over this
            // table runs once.
            yield return Color.Empty;
        }

        /// <summary>
        /// Initializes <see cref="IColorTable"/>.
        /// </summary>
        /// <param name="initialColors">List of initial colors.</param>
        public void Initialize(IList<Color> initialColors)
        { }
    }
}
