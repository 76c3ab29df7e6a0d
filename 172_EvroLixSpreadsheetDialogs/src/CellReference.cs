/*
 * Wraps a cell position as a Point whose X is the column and Y the row, with (-1, -1) marking an
 * empty reference. Only the Point is XML-serialized, and everything else is derived from it.
 */
using System.Xml;
using System.Drawing;
using QuateTo.Tools.Xml;
using System.Xml.Serialization;

namespace EvroLix.SpreadsheetDialogs
{
    public class CellReference
    {
        private static readonly Point _emptyPoint = new Point(-1, -1);
        /// <summary>
        /// Shared empty instance returned by Empty.
        /// </summary>
        private static readonly CellReference _empty = new CellReference();

        public static CellReference Empty { get { return CellReference._empty; } }
        private Point _cellRef;

        [XmlElement("CellRef")]
        public Point CellRef
        {
            get
            {
                return _cellRef;
            }
            set
            {
                _cellRef = value;
            }
        }

        [XmlIgnore]
        public int Row
        {
            get { return _cellRef.Y; }
        }

        [XmlIgnore]
        public int Column
        {
            get { return _cellRef.X; }
        }

        [XmlIgnore]
        public bool IsEmpty
        {
            // Compares positions, so any instance built with (-1, -1) is empty too, not just
            // Empty.
            get { return _cellRef == _emptyPoint; }
        }

        private CellReference()
        {
            _cellRef = _emptyPoint;
        }

        public CellReference(Point cellRef)
        {
            _cellRef = cellRef;
        }
    }
}
