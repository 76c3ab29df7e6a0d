/*
 * Produces axis names as MDX text. Five nested subclasses each return one fixed keyword from
 * GetAsString, a sixth formats AXIS(n) from an index, and GenerateMDX appends that text to an
 * MdxCommand. The static properties hand out shared instances, while Axis(index) builds a new
 * object on every call. All the static fields except _columns are set when the type is
 * initialised; _columns is created by its getter on first use.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes
{
    public abstract class AxisName : IAxisName
    {
        private class ANColumns : AxisName
        {
            public override string GetAsString()
            {
                return "COLUMNS";
            }
        }

        private class ANRows : AxisName
        {
            public override string GetAsString()
            {
                return "ROWS";
            }
        }

        private class ANPages : AxisName
        {
            public override string GetAsString()
            {
                return "PAGES";
            }
        }

        private class AxisNameChapters : AxisName
        {
            public override string GetAsString()
            {
                return "CHAPTERS";
            }
        }

        private class ANSections : AxisName
        {
            public override string GetAsString()
            {
                return "SECTIONS";
            }
        }

        /// <summary>
        /// Numbered form for any axis: Axis(3) yields "AXIS(3)". The index is written as given, so
        /// Axis(-1) yields "AXIS(-1)".
        /// </summary>
        private class AnAxisName : AxisName
        {
            private readonly int _index;

            public AnAxisName(int index)
            {
                _index = index;
            }

            public override string GetAsString()
            {
                return string.Format("AXIS({0})", _index);
            }
        }

        public abstract string GetAsString();

        /// <summary>
        /// Left null until the Columns getter first runs.
        /// </summary>
        private static AxisName _columns;
        private static AxisName _rows = new ANRows();
        private static AxisName _pages = new ANPages();
        private static AxisName _chapters = new AxisNameChapters();
        private static AxisName _sections = new ANSections();

        /// <summary>
        /// Writes only the keyword, with no surrounding spaces, so callers must add their own
        /// separators.
        /// </summary>
        public void GenerateMDX(MdxCommand command)
        {
            command.Append(GetAsString());
        }

        public static AxisName Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = new ANColumns();
                }
                return _columns;
            }
        }

        public static AxisName Rows
        {
            get
            {
                if( _rows == null)
                {
                    _rows = new ANColumns();
                }
                return _rows;
            }
        }

        public static AxisName Pages
        {
            get
            {
                if (_pages == null)
                {
                    _pages = new ANPages();
                }
                return _pages;
            }
        }

        public static AxisName Chapters
        {
            get
            {
                if (_chapters == null)
                {
                    _chapters = new AxisNameChapters();
                }
                return _chapters;
            }
        }

        public static AxisName Sections
        {
            get
            {
                if (_sections == null)
                {
                    _sections = new ANSections();
                }
                return _sections;
            }
        }

        /// <summary>
        /// Not cached: each call returns a new object, so compare results by GetAsString rather
        /// than by reference.
        /// </summary>
        public static AxisName Axis(int index)
        {
            return new AnAxisName(index);
        }
    }
}
