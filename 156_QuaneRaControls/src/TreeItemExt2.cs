using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using QuaneRaControls.Data;

namespace QuaneRaControls
{
	/// <summary>
	/// Item data of a node with typed columns (TreeNodeExt2): besides the texts, each column has
	/// a type, an optional sub-control and the value the sub-control edits (the selection); the
	/// item also keeps its own font style, colours and background.
	/// </summary>
	internal class TreeItemExt2 : TreeItemExt, ITreeItemColumnDataExt, ITreeItemUIData
	{
		private sealed class Column
		{
			public ColumnType Type = ColumnType.Text;
			public SubControlData SubControl;
			public object Value;
		}

		private readonly Dictionary<int, Column> _columns = new Dictionary<int, Column>();
		private FontStyle _fontStyle = FontStyle.Regular;
		private Color _fontColor = Color.Empty;
		private Color _selectedFontColor = SystemColors.HighlightText;
		private Brush _background;

		public TreeItemExt2(string name, int columnCount)
			: base(name, columnCount)
		{
		}

		public TreeItemExt2(TreeItemDataExt2 data, int columnCount)
			: this(data.Name, columnCount)
		{
			Tooltip = data.Tooltip ?? String.Empty;
			UserData = data.UserData;
			SetIcons(new[] { data.IconStandard, data.IconHighlight, data.IconOpened, data.IconOpenedHighlight });
		}

		#region ITreeItemUIData

		public FontStyle ItemFontStyle { get { return _fontStyle; } }
		public Color ItemFontColor { get { return _fontColor; } }
		public Color SelectedItemFontColor { get { return _selectedFontColor; } }
		public Brush BackgroundStyle { get { return _background; } }

		public void SetFont(FontStyle style) { _fontStyle = style; }
		public void SetFontColor(Color color) { _fontColor = color; }
		public void SetSelectionFontColor(Color color) { _selectedFontColor = color; }
		public void SetBackground(Brush brush) { _background = brush; }

		#endregion

		private Column GetColumn(int id)
		{
			Column column;
			if (!_columns.TryGetValue(id, out column))
			{
				column = new Column();
				_columns[id] = column;
			}
			return column;
		}

		public ColumnType GetColumnType(int id)
		{
			Column column;
			return _columns.TryGetValue(id, out column) ? column.Type : ColumnType.Text;
		}

		/// <summary>Sets the type and resets the value to the type's empty value.</summary>
		public void SetColumnType(int id, ColumnType type)
		{
			Column column = GetColumn(id);
			column.Type = type;
			column.Value = EmptyValue(type);
			// A column typed on its own (not from a shared sub-control) keeps its items and settings here.
			if (column.SubControl == null && type != ColumnType.Text)
				column.SubControl = new SubControlData(-1, type);
		}

		public SubControlData GetSubControl(int id)
		{
			Column column;
			return _columns.TryGetValue(id, out column) ? column.SubControl : null;
		}

		public void SetSubControl(int id, SubControlData subControl)
		{
			GetColumn(id).SubControl = subControl;
		}

		/// <summary>The value the column's sub-control edits: check state (0/1), item index
		/// (-1 for none), colour, number or date.</summary>
		public object GetSelection(int id)
		{
			Column column = GetColumn(id);
			return column.Value ?? EmptyValue(column.Type);
		}

		/// <summary>Stores the value and rebuilds the column's text from it.</summary>
		public void SetControlValue(int id, object value)
		{
			GetColumn(id).Value = value;
			UpdateColumnText(id, this[id], false);
		}

		/// <summary>
		/// Sets the column's text. With parseValue the value is read from the text (the index of
		/// the item of that text, a number, a date, a colour name); without it the text is
		/// rebuilt from the value where the column type shows its value as text. A text that
		/// gives no value leaves the value as it was, unless validate asks for an exception.
		/// </summary>
		public void UpdateColumnText(int id, string text, bool parseValue, bool validate = false)
		{
			Column column = GetColumn(id);
			if (parseValue)
			{
				object value = ParseValue(column, text);
				if (value != null)
					column.Value = value;
				else if (validate)
					throw new ArgumentException(string.Format("'{0}' is no valid value of column {1}.", text, id));
				SetColumnText(id, text);
			}
			else
				SetColumnText(id, FormatValue(column, text));
		}

		private static object EmptyValue(ColumnType type)
		{
			switch (type)
			{
				case ColumnType.CheckBox: return 0;
				case ColumnType.ComboBox:
				case ColumnType.ComboBoxWithButton:
				case ColumnType.ExtendedComboBox:
				case ColumnType.ExtendedComboBoxWithButton: return -1;
				case ColumnType.ColorSelector: return Color.Empty;
				case ColumnType.NumericUpDown: return 0m;
				case ColumnType.DateTimeSelector: return DateTime.Today;
				default: return null;
			}
		}

		private static object ParseValue(Column column, string text)
		{
			switch (column.Type)
			{
				case ColumnType.ComboBox:
				case ColumnType.ComboBoxWithButton:
					if (column.SubControl == null)
						return null;
					var items = column.SubControl.GetItems();
					for (int i = 0; i < items.Count; i++)
						if (Convert.ToString(items[i], CultureInfo.CurrentCulture) == text)
							return i;
					return null;
				case ColumnType.NumericUpDown:
					decimal number;
					return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : null;
				case ColumnType.DateTimeSelector:
					DateTime date;
					return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date : null;
				case ColumnType.ColorSelector:
					Color color = Color.FromName(text);
					return color.IsKnownColor ? color : null;
				default:
					return null;
			}
		}

		private static string FormatValue(Column column, string text)
		{
			object value = column.Value;
			switch (column.Type)
			{
				case ColumnType.ComboBox:
				case ColumnType.ComboBoxWithButton:
					if (column.SubControl == null || !(value is int) || (int)value < 0 || (int)value >= column.SubControl.GetItems().Count)
						return text;
					return Convert.ToString(column.SubControl.GetItems()[(int)value], CultureInfo.CurrentCulture);
				case ColumnType.ColorSelector:
					return value is Color && !((Color)value).IsEmpty ? ((Color)value).Name : text;
				case ColumnType.NumericUpDown:
					return value is decimal ? ((decimal)value).ToString(CultureInfo.CurrentCulture) : text;
				case ColumnType.DateTimeSelector:
					return value is DateTime ? ((DateTime)value).ToString(CultureInfo.CurrentCulture) : text;
				default:
					return text;
			}
		}

		public override void AddColumn(int id)
		{
			base.AddColumn(id);
			GetColumn(id);
		}

		public override void RemoveColumn(int id)
		{
			base.RemoveColumn(id);
			_columns.Remove(id);
		}

		/// <summary>Copies the parent's column: text, type, sub-control and value.</summary>
		public override void ColumnFromParent(int id, TreeItemExt parent)
		{
			base.ColumnFromParent(id, parent);
			var parent2 = parent as TreeItemExt2;
			Column source;
			if (parent2 != null && parent2._columns.TryGetValue(id, out source))
				_columns[id] = new Column { Type = source.Type, SubControl = source.SubControl, Value = source.Value };
		}

		public override TreeItem Clone(TreeItem clone)
		{
			var ext2 = (TreeItemExt2)base.Clone(clone ?? new TreeItemExt2(Name, _columns.Count));
			foreach (var pair in _columns)
				ext2._columns[pair.Key] = new Column
				{
					Type = pair.Value.Type,
					SubControl = pair.Value.SubControl == null ? null : pair.Value.SubControl.Clone(null),
					Value = pair.Value.Value
				};
			ext2._fontStyle = _fontStyle;
			ext2._fontColor = _fontColor;
			ext2._selectedFontColor = _selectedFontColor;
			ext2._background = _background;
			return ext2;
		}

		public TreeItemExt2 Clone(TreeItemExt2 clone)
		{
			return (TreeItemExt2)Clone((TreeItem)clone);
		}
	}
}
