/*
 * Mutable value type with the same tree-item fields and defaults as TreeItemDataExt, plus an int
 * array of sub-control ids paired with the column texts. Each constructor sets every field: -1 for
 * the id and icons, an empty tooltip, null user data and false for the check box. The overloads
 * differ in which arrays they take. The arrays are stored and returned as references without
 * copying, so copies of the struct share their elements.
 */
using System;

namespace QuaneRaControls
{

    public struct TreeItemDataExt2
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

        private String[] _columnTexts;
        private bool[]   _columnInheritation;
        /// <summary>
        /// Stored as given; no code here checks its length against _columnTexts or whether each id
        /// refers to an existing sub-control.
        /// </summary>
        private int[]    _subControlIDs;


        /// <summary>
        /// Every field has to be assigned in a struct constructor, so the values not taken as
        /// parameters get fixed defaults here, including null inheritance flags.
        /// </summary>
        public TreeItemDataExt2(int level, String name, String[] columnTexts, int[] subControlIDs)
        {
            _level = level;
            _name = name;

            _columnTexts = columnTexts;
            _subControlIDs = subControlIDs;

            _id = -1;
            _tooltip = String.Empty;
            _userData = null;

            _iconStandard = -1;
            _iconHighlight = -1;
            _iconOpened = -1;
            _iconOpenedHighlight = -1;
            _iconCheckBox = false;

            _columnInheritation = null;
        }

        /// <summary>
        /// The widest overload: texts, sub-control ids and inheritance flags are all kept by
        /// reference.
        /// </summary>
        public TreeItemDataExt2(int level, String name, String[] columnTexts, int[] subControlIDs, bool[] columnInheritation)
        {
            _level = level;
            _name = name;

            _columnTexts = columnTexts;
            _columnInheritation = columnInheritation;
            _subControlIDs = subControlIDs;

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
        /// Name-only form: all three arrays stay null, so callers reading them must handle null.
        /// </summary>
        public TreeItemDataExt2(int level, String name)
        {
            _level = level;
            _name = name;

            _id = -1;
            _tooltip = String.Empty;
            _userData = null;

            // Icon indexes start at -1 in each constructor, but a default-constructed struct holds
            // 0 for these and for the id.
            _iconStandard = -1;
            _iconHighlight = -1;
            _iconOpened = -1;
            _iconOpenedHighlight = -1;
            _iconCheckBox = false;

            _columnTexts = null;
            _columnInheritation = null;
            _subControlIDs = null;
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

        /// <summary>
        /// Returns the stored array itself, so element edits made through it affect every copy of
        /// this value.
        /// </summary>
        public int[] SubControlIDs
        {
            get { return _subControlIDs; }
            set { _subControlIDs = value; }
        }
    }

}
