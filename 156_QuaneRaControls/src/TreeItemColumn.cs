/*
 * Holds one column's cell state in a tree item: its text, its column type, optional sub-control
 * data, and the value of the editing control. Setting the type resets the value to a default that
 * suits that type. Cloning copies every part into a given instance or a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using QuaneRaControls.Data;
using SD=System.Drawing;

namespace QuaneRaControls
{
    internal class TreeItemColumn
    {
        string _text;
        ColumnType _type;
        SubControlData _controlData;
        object _controlValue;


        public TreeItemColumn()
        {
            _controlData = null;
            _text = null;
            _type = ColumnType.Text;

            _controlValue = null;
        }

        /// <summary>
        /// The clone's type is set through its property, which resets the clone's value to the
        /// type's default; the source value replaces it only when the source value is not null.
        /// Control data is copied through its own Clone, but when the source has none, a passed-in
        /// clone keeps its own.
        /// </summary>
        public TreeItemColumn Clone(TreeItemColumn clone)
        {
            if (clone == null)
                clone = new TreeItemColumn();

            clone._text = _text;
            clone.Type = _type;

            if (_controlData != null)
                clone._controlData = _controlData.Clone(null);
            
            if (_controlValue != null)
                clone._controlValue = _controlValue;

            return clone;
        }

        public string Text
        {
            // Never returns null: unset text reads as an empty string.
            get { return _text ?? string.Empty; }
            set { _text = value; }
        }

        public ColumnType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                switch (_type)
                {
                    case ColumnType.ComboBox:
                    case ColumnType.CheckBox:
                    case ColumnType.ComboBoxWithButton:
                    case ColumnType.ExtendedComboBoxWithButton:
                    case ColumnType.ExtendedComboBox:
                        _controlValue = 0;
                        break;
                    case ColumnType.ColorSelector:
                        _controlValue = SD.Color.Empty;
                        break;
                    case ColumnType.NumericUpDown:
                        _controlValue = (decimal) 0;
                        break;
                    case ColumnType.DateTimeSelector:
                        _controlValue = DateTime.Now;
                        break;
                    default:
                        _controlValue = null;
                        break;
                }
            }
        }

        public SubControlData ControlData
        {
            get { return _controlData; }
            set { _controlData = value; }
        }

        public object ControlValue
        {
            get { return _controlValue; }
            set { _controlValue = value; }
        }
    }
}
