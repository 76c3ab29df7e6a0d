/*
 * Stores the editor settings for one column's sub-control, keyed by an id and a ColumnType that
 * are both fixed at construction. The constructor decides which backing store exists. ComboBox,
 * ColorSelector and ComboBoxWithButton get an item list. Extended combo boxes, date-time
 * selectors, numeric up-downs and custom controls get one matching ExtraControlData subclass.
 * Other types get neither. Every typed accessor first compares _type and throws
 * InvalidOperationException for a column of another kind, then casts _extraData to the subclass
 * the constructor made. Writing an item at or past the end of a list appends it, and Clone gives
 * the copy its own list and its own extra-data object.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Data
{

    internal class SubControlData : ISubControlData
    {
        /// <summary>
        /// Both are readonly, so the type chosen here fixes for the object's lifetime which
        /// accessors work and which throw.
        /// </summary>
        private readonly int _id;
        private readonly ColumnType _type;

        /// <summary>
        /// After construction this is non-null only for the three list-backed types; the ComboItems
        /// setter can later replace it with any list or with null.
        /// </summary>
        private ArrayList _comboData;
        /// <summary>
        /// Holds the single ExtraControlData subclass that matches the type. It stays null for the
        /// list-backed types and for types with no extra settings, so ExtraData returns null for
        /// them.
        /// </summary>
        private ExtraControlData _extraData;


        public SubControlData(int id, ColumnType type)
        {
            _id = id;
            _type = type;

            _comboData = null;
            _extraData = null;

            // Init optional param's
            if (type == ColumnType.ComboBox || type == ColumnType.ColorSelector || type == ColumnType.ComboBoxWithButton)
            {
                // ColorSelector shares this list with the plain combo types but fills it with
                // Color values, read back through GetItem.
                _comboData = new ArrayList(0);
            }

            // The types tested in these four blocks are distinct, so at most one block runs and
            // _extraData is assigned at most once.
            if (type == ColumnType.ExtendedComboBox || type == ColumnType.ExtendedComboBoxWithButton)
            {
                _extraData = new ComboBoxExtData();
            }

            if (type == ColumnType.DateTimeSelector)
            {
                _extraData = new DateTimeData();
            }

            if (type == ColumnType.NumericUpDown)
            {
                _extraData = new NumericData();
            }

            if (type == ColumnType.CustomControl)
            {
                _extraData = new CustomControlData();
            }
        }

        /// <summary>
        /// With a null argument, a new instance with the same id and type is built, so its
        /// constructor already creates matching empty stores. With an existing target, only the
        /// stores this object has are overwritten, and the target keeps its own id and type.
        /// </summary>
        public SubControlData Clone(SubControlData clone)
        {
            if (clone == null)
            {
                clone = new SubControlData(_id, _type);
            }

            if (_comboData != null)
            {
                // The list assigned here is replaced at once by ArrayList.Clone, which is a
                // shallow copy: the clone gets its own list, but the item objects in it are shared
                // with this instance.
                clone._comboData = new ArrayList(_comboData.Count);
                clone._comboData = _comboData.Clone() as ArrayList;
            }

            if (_extraData != null)
            {
                // The clone's extra settings come from the extra-data object's own Clone(null)
                // rather than from sharing this reference.
                clone._extraData = _extraData.Clone(null);
            }

            return clone;
        }


        // Specified data
        public int ID
        {
            get { return _id; }
        }

        public ColumnType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Get and set both throw InvalidOperationException unless the type is NumericUpDown. For
        /// that type the cast relies on the NumericData the constructor created.
        /// </summary>
        public decimal NumericMaximum
        {
            get
            {
                if (_type != ColumnType.NumericUpDown)
                    throw new InvalidOperationException();

                return (_extraData as NumericData).Maximum;
            }
            set
            {
                if (_type != ColumnType.NumericUpDown)
                    throw new InvalidOperationException();

                (_extraData as NumericData).Maximum = value;
            }
        }

        /// <summary>
        /// Same NumericUpDown guard and NumericData store as NumericMaximum; nothing here compares
        /// minimum with maximum.
        /// </summary>
        public decimal NumericMinimum
        {
            get
            {
                if (_type != ColumnType.NumericUpDown)
                    throw new InvalidOperationException();

                return (_extraData as NumericData).Minimum;
            }
            set
            {
                if (_type != ColumnType.NumericUpDown)
                    throw new InvalidOperationException();

                (_extraData as NumericData).Minimum = value;
            }
        }

        /// <summary>
        /// Same NumericUpDown guard; the value is stored unchanged, with no check for zero or
        /// negative steps.
        /// </summary>
        public decimal NumericStep
        {
            get
            {
                if (_type != ColumnType.NumericUpDown)
                    throw new InvalidOperationException();

                return (_extraData as NumericData).Step;
            }
            set
            {
                if (_type != ColumnType.NumericUpDown)
                    throw new InvalidOperationException();

                (_extraData as NumericData).Step = value;
            }
        }

        /// <summary>
        /// Only DateTimeSelector columns pass the guard; the start is read from and written to the
        /// DateTimeData the constructor made.
        /// </summary>
        public DateTime DateTimeStart
        {
            get
            {
                if (_type != ColumnType.DateTimeSelector)
                    throw new InvalidOperationException();

                return (_extraData as DateTimeData).StartTime;
            }
            set
            {
                if (_type != ColumnType.DateTimeSelector)
                    throw new InvalidOperationException();

                (_extraData as DateTimeData).StartTime = value;
            }
        }

        /// <summary>
        /// Stored separately from DateTimeStart; nothing here keeps the end after the start.
        /// </summary>
        public DateTime DateTimeEnd
        {
            get
            {
                if (_type != ColumnType.DateTimeSelector)
                    throw new InvalidOperationException();

                return (_extraData as DateTimeData).EndTime;
            }
            set
            {
                if (_type != ColumnType.DateTimeSelector)
                    throw new InvalidOperationException();

                (_extraData as DateTimeData).EndTime = value;
            }
        }

        /// <summary>
        /// Same DateTimeSelector guard; the WinForms DateTimePickerFormat value is passed straight
        /// through to DateTimeData.
        /// </summary>
        public DateTimePickerFormat DateTimeFormat
        {
            get
            {
                if (_type != ColumnType.DateTimeSelector)
                    throw new InvalidOperationException();

                return (_extraData as DateTimeData).DateTimeFormat;
            }
            set
            {
                if (_type != ColumnType.DateTimeSelector)
                    throw new InvalidOperationException();

                (_extraData as DateTimeData).DateTimeFormat = value;
            }
        }

        /// <summary>
        /// Both extended combo types pass the guard. The setter converts with "as ListDocBase", so
        /// an IListBaseDocument of any other class is stored as null rather than rejected.
        /// </summary>
        public IListBaseDocument ComboBoxDocument
        {
            get
            {
                if (_type != ColumnType.ExtendedComboBox && _type != ColumnType.ExtendedComboBoxWithButton)
                    throw new InvalidOperationException();

                return (_extraData as ComboBoxExtData).Document;
            }
            set
            {
                if (_type != ColumnType.ExtendedComboBox && _type != ColumnType.ExtendedComboBoxWithButton)
                    throw new InvalidOperationException();

                (_extraData as ComboBoxExtData).Document = value as ListDocBase;
            }
        }

        /// <summary>
        /// Maps to ViewEditable on the ComboBoxExtData; only the two extended combo types may read
        /// or write it.
        /// </summary>
        public bool ComboBoxAllowRename
        {
            get
            {
                if (_type != ColumnType.ExtendedComboBox && _type != ColumnType.ExtendedComboBoxWithButton)
                    throw new InvalidOperationException();

                return (_extraData as ComboBoxExtData).ViewEditable;
            }
            set
            {
                if (_type != ColumnType.ExtendedComboBox && _type != ColumnType.ExtendedComboBoxWithButton)
                    throw new InvalidOperationException();

                (_extraData as ComboBoxExtData).ViewEditable = value;
            }
        }

        /// <summary>
        /// Maps to ViewAddable on the ComboBoxExtData, behind the same extended-combo guard.
        /// </summary>
        public bool ComboBoxAllowAdd
        {
            get
            {
                if (_type != ColumnType.ExtendedComboBox && _type != ColumnType.ExtendedComboBoxWithButton)
                    throw new InvalidOperationException();

                return (_extraData as ComboBoxExtData).ViewAddable;
            }
            set
            {
                if (_type != ColumnType.ExtendedComboBox && _type != ColumnType.ExtendedComboBoxWithButton)
                    throw new InvalidOperationException();

                (_extraData as ComboBoxExtData).ViewAddable = value;
            }
        }

        /// <summary>
        /// Only CustomControl columns pass; the control reference is stored as given, and null is
        /// accepted.
        /// </summary>
        public Control CustomControl
        {
            get
            {
                if (_type != ColumnType.CustomControl)
                    throw new InvalidOperationException();

                return (_extraData as CustomControlData).CustomControl;
            }
            set
            {
                if (_type != ColumnType.CustomControl)
                    throw new InvalidOperationException();

                (_extraData as CustomControlData).CustomControl = value;
            }
        }

        /// <summary>
        /// Maps to ShowAlways on the CustomControlData, behind the same CustomControl guard.
        /// </summary>
        public bool CustomControlShowAlways
        {
            get
            {
                if (_type != ColumnType.CustomControl)
                    throw new InvalidOperationException();

                return (_extraData as CustomControlData).ShowAlways;
            }
            set
            {
                if (_type != ColumnType.CustomControl)
                    throw new InvalidOperationException();

                (_extraData as CustomControlData).ShowAlways = value;
            }
        }


        // ComboBox data
        public object this[int index]
        {
            // ColorSelector is refused here even though it has a list; it uses GetItem and SetItem
            // instead. Reading needs 0 <= index < Count, so with 3 items index 3 throws
            // ArgumentOutOfRangeException.
            get
            {
                if (_type != ColumnType.ComboBox && _type != ColumnType.ComboBoxWithButton)
                    throw new InvalidOperationException();

                if (index < 0 || index > _comboData.Count - 1)
                    throw new ArgumentOutOfRangeException();

                return _comboData[index];
            }
            // Only negative indexes throw. Any index at or past the end appends, so with 3 items,
            // setting index 10 stores the value at position 3.
            set
            {
                if (_type != ColumnType.ComboBox && _type != ColumnType.ComboBoxWithButton)
                    throw new InvalidOperationException();

                if (index < 0)
                    throw new ArgumentOutOfRangeException();

                if (index > _comboData.Count - 1)
                {
                    _comboData.Add(value);
                }
                else
                {
                    _comboData[index] = value;
                }
            }
        }

        // ColorSelector data
        public Color GetItem(int index)
        {
            // The final cast unboxes the stored object, so an entry that is not a Color, for
            // example one put in through SetItems or ComboItems, throws InvalidCastException.
            if ( _type != ColumnType.ColorSelector )
                throw new InvalidOperationException();

            if (index < 0 || index > _comboData.Count - 1)
                throw new ArgumentOutOfRangeException();

            return (Color)_comboData[index];
        }

        /// <summary>
        /// Uses the same append rule as the indexer setter: with 2 colours, SetItem(5, c) adds c as
        /// item 2.
        /// </summary>
        public void SetItem(int index, Color item)
        {
            if (_type != ColumnType.ColorSelector)
                throw new InvalidOperationException();

            if (index < 0)
                throw new ArgumentOutOfRangeException();

            if (index > _comboData.Count - 1)
            {
                _comboData.Add(item);
            }
            else
            {
                _comboData[index] = item;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes the caller makes show up in this
        /// object.
        /// </summary>
        public ArrayList GetItems()
        {
            if (_type != ColumnType.ColorSelector &&
                _type != ColumnType.ComboBox &&
                _type != ColumnType.ComboBoxWithButton)
                throw new InvalidOperationException();

            return _comboData;
        }

        /// <summary>
        /// An empty collection also throws ArgumentNullException, and the check comes before Clear,
        /// so a failed call leaves the old items in place and the list cannot be emptied this way.
        /// </summary>
        public void SetItems(ICollection items)
        {
            if (_type != ColumnType.ColorSelector &&
                _type != ColumnType.ComboBox &&
                _type != ColumnType.ComboBoxWithButton)
                throw new InvalidOperationException();

            if (items == null || items.Count == 0)
                throw new ArgumentNullException();

            _comboData.Clear();
            _comboData.AddRange(items);
        }

        /// <summary>
        /// Appends to whatever the list already holds without clearing it, so calling this twice
        /// lists each colour twice. Passing false for both flags returns before anything is added.
        /// </summary>
        public void GenerateColorItems(bool sysColors, bool webColors)
        {
            if (_type != ColumnType.ColorSelector)
                throw new InvalidOperationException();

            if (!sysColors && !webColors) return;

            Array values = Enum.GetValues(typeof(KnownColor));
            Color  color;

            // Each KnownColor goes through at most one branch. A system colour with alpha 0 fails
            // the first test and is then refused by the second, because that test excludes system
            // colours.
            foreach (KnownColor val in values)
            {
                color = Color.FromKnownColor(val);

                if (sysColors && color.IsSystemColor && color.A > 0)
                {
                    _comboData.Add(color);
                }
                else if (webColors && color.IsKnownColor && !color.IsSystemColor)
                {
                    _comboData.Add(color);
                }
            }
        }

        /// <summary>
        /// Unlike GetItems, neither accessor checks the type; the setter swaps the list reference
        /// that the indexer, SetItem and GetItems all use.
        /// </summary>
        public ArrayList ComboItems
        {
            get { return _comboData; }
            set { _comboData = value; }
        }

        /// <summary>
        /// Read-only view of the type-specific settings object; null when the type has none.
        /// </summary>
        public ExtraControlData ExtraData
        {
            get { return _extraData; }
        }
    }

}
