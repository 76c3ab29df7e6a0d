/*
 * Computes the pixel margins kept around a sparkline inside its render area; all four margins stay
 * 0 until Initialize is called with that area.
 */
using System;
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    public class SparklineIndentation
    {
        private static readonly double _indentTopCoeficient = 0.1;
        private static readonly double _indentBottomCoeficient = 0.1;
        private static readonly double _indentLeftCoeficient = 0.05;
        private static readonly double _indentRightCoeficient = 0.05;

        private static readonly double _indentTopMax = 4;
        private static readonly double _indentBottomMax = 4;
        private static readonly double _indentLeftMax = 4;
        private static readonly double _indentRightMax = 4;

        private float _indentTop;
        private float _indentBottom;
        private float _indentLeft;
        private float _indentRight;

        public float Top
        {
            get { return _indentTop; }
        }
        public float Bottom
        {
            get { return _indentBottom; }
        }
        public float Left
        {
            get { return _indentLeft; }
        }
        public float Right
        {
            get { return _indentRight; }
        }

        /// <summary>
        /// Top and bottom are 10% of the height and left and right 5% of the width, each capped at
        /// 4 and rounded with Math.Round, which rounds halves to even. Height 30 gives 3, height 60
        /// gives 4, width 50 gives 2.5 which rounds to 2, and width 30 gives 1.5 which rounds to 2.
        /// </summary>
        internal void Initialize(Rectangle renderArea)
        {
            _indentTop = Convert.ToSingle(Math.Round(Math.Min(_indentTopMax, renderArea.Height * _indentTopCoeficient)));
            _indentBottom = Convert.ToSingle(Math.Round(Math.Min(_indentBottomMax, renderArea.Height * _indentBottomCoeficient)));
            _indentLeft = Convert.ToSingle(Math.Round(Math.Min(_indentLeftMax, renderArea.Width * _indentLeftCoeficient)));
            _indentRight = Convert.ToSingle(Math.Round(Math.Min(_indentRightMax, renderArea.Width * _indentRightCoeficient)));
        }
    }
}
