/*
 * Pairs a display text with an integer index for one drop-down entry; ToString returns the text,
 * so a list control shows it as the item's label.
 */
using System;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    /// <summary>
    /// Item for drop-down list
    /// </summary>
    internal class DifferentBetweenItem
    {
        private string _text;

        internal DifferentBetweenItem(string text, int index)
        {
            _text = text;
            Index = index;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int Index { get; set; }

        public override string ToString()
        {
            return _text;
        }
    }
}
