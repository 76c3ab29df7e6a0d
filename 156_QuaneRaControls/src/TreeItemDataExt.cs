/*
 * Mutable value type that bundles the data for one tree item: nesting level, id, name, tooltip,
 * user object, four icon indexes, a check-box flag and optional per-column texts and inheritance
 * flags. Each constructor sets every field, giving -1 to the id and the icons, an empty tooltip,
 * null user data and false to the check box. The overloads differ only in which column arrays they
 * accept. Being a struct, the value is copied on assignment, but both arrays are references, so
 * copies share their contents.
 */
using System;

namespace QuaneRaControls
{

    public struct TreeItemDataExt
    {
        private int    _level;
        private int    _id;
        private String _name;
        private String _tooltip;
        private Object _userData;

        private int _iconStandard;
        private int _iconHighlight;
        private int _iconOpened;
        private int _iconOpenedHighlight;
        private bool _iconCheckBox;

        /// <summary>
        /// Null after the two-argument constructor; otherwise it is the caller's array, stored
        /// without copying, so later edits to that array show through here.
        /// </summary>
        private String[] _columnTexts;
        /// <summary>
        /// Null unless the four-argument constructor supplies it; nothing here checks that its
        /// length matches _columnTexts.
        /// </summary>
        private bool[]  _columnInheritation;


        /// <summary>
        /// A struct constructor must assign every field before it returns, which is why each
        /// overload lists all defaults explicitly.
        /// </summary>
        public TreeItemDataExt(int level, String name, String[] columnTexts)
        {
            _level = level;
            _name = name;

            _columnTexts = columnTexts;

            _id = -1;
            _tooltip = String.Empty;
            _userData = null;

            // All four icon indexes start at -1 in every constructor. By contrast,
            // default(TreeItemDataExt) or new TreeItemDataExt() gives 0 for the id and icons and a
            // null name and tooltip.
            _iconStandard = -1;
            _iconHighlight = -1;
            _iconOpened = -1;
            _iconOpenedHighlight = -1;
            _iconCheckBox = false;

            _columnInheritation = null;
        }

        public TreeItemDataExt(int level, String name, String[] columnTexts, bool[] columnInheritation)
        {
            _level = level;
            _name = name;

            _columnTexts = columnTexts;
            _columnInheritation = columnInheritation;

            _id = -1;
            _tooltip = String.Empty;
            _userData = null;

            _iconStandard = -1;
            _iconHighlight = -1;
            _iconOpened = -1;
            _iconOpenedHighlight = -1;
            _iconCheckBox = false;
        }

        /// <summary>
        /// Name-only form: both column arrays are left null.
        /// </summary>
        public TreeItemDataExt(int level, String name)
        {
            _level = level;
            _name = name;

            _id = -1;
            _tooltip = String.Empty;
            _userData = null;

            _iconStandard = -1;
            _iconHighlight = -1;
            _iconOpened = -1;
            _iconOpenedHighlight = -1;
            _iconCheckBox = false;

            _columnTexts = null;
            _columnInheritation = null;
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value; }
        }

        public Object UserData
        {
            get { return _userData; }
            set { _userData = value; }
        }

        public int IconStandard
        {
            get { return _iconStandard; }
            set { _iconStandard = value; }
        }

        public int IconHighlight
        {
            get { return _iconHighlight; }
            set { _iconHighlight = value; }
        }

        public int IconOpened
        {
            get { return _iconOpened; }
            set { _iconOpened = value; }
        }

        public int IconOpenedHighlight
        {
            get { return _iconOpenedHighlight; }
            set { _iconOpenedHighlight = value; }
        }

        public bool IconCheckBox
        {
            get { return _iconCheckBox; }
            set { _iconCheckBox = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so changing its elements changes this value
        /// and any copies of it.
        /// </summary>
        public String[] ColumnTexts
        {
            get { return _columnTexts; }
            set { _columnTexts = value; }
        }

        public bool[] ColumnInheritation
        {
            get { return _columnInheritation; }
            set { _columnInheritation = value; }
        }
    }

}
