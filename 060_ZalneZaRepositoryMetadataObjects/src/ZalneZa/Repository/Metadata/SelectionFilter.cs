/*
 * Builds SQL-style condition text for one property. SelectionFilter renders a single comparison or
 * null test, while SelectionFilterIn and SelectionFilterNotIn render a value list. Each
 * constructor fixes the property and operator, and ToString formats the value by its runtime type,
 * quoting strings, booleans, dates and ids. A null value becomes an IS NULL or IS NOT NULL test at
 * construction. The static And, Or and bracket expressions are shared instances that
 * SelectionFilters appends and recognises by reference.
 */
using System;
using System.Globalization;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata
{
	/// <summary>
	/// Cách so sánh
	/// </summary>
	public enum CompareLogic
	{
		/// <summary>
		/// Nhỏ hơn
		/// </summary>
		Less,

		/// <summary>
		/// Nhỏ hơn hoặc bằng
		/// </summary>
		LessOrEqual,

		/// <summary>
		/// Bằng
		/// </summary>
		Equal,

		/// <summary>
		/// Lớn hơn hoặc bàng
		/// </summary>
		GreaterOrEqual,

		/// <summary>
		/// Lớn hơn
		/// </summary>
		Greater,

		/// <summary>
		/// Không bằng
		/// </summary>
		NotEqual,

		/// <summary>
		/// Masked
		/// </summary>
		Like,

		/// <summary>
		/// Không Masked
		/// </summary>
		NotLike,

		/// <summary>
		/// Rơi vào tập IN
		/// </summary>
		SelectIn,

		/// <summary>
		/// Ko có gì
		/// </summary>
		Unknown,
	}

	public enum NullCompareLogic
	{
		/// <summary>
		/// Giá trị không tồn tại (Null)
		/// </summary>
		IsNull,

		/// <summary>
		/// Giá trị tồn tại (khác Null)
		/// </summary>
		IsNotNull,

		Unknown
	}

	public sealed class SelectionFilter : SelectionFilterBase
	{
		#region Internal

		internal SelectionFilter(string propertyName, CompareLogic compareLogic, object value)
		{
			Property = new PropertyDescriptor(propertyName);
			CompareLogic = compareLogic;
			NullCompareLogic = NullCompareLogic.Unknown;

			// Thử convert sang date nếu là string date
			InitValue(value);
		}

		public SelectionFilter(string propertyName, NullCompareLogic compareLogic)
		{
			Property = new PropertyDescriptor(propertyName);
			NullCompareLogic = compareLogic;
			CompareLogic = CompareLogic.Unknown;
		}

		public SelectionFilter(PropertyDescriptor property, CompareLogic compareLogic, object value)
		{
			Property = property;
			CompareLogic = compareLogic;
			NullCompareLogic = NullCompareLogic.Unknown;

			// Thử convert sang date nếu là string date
			InitValue(value);
		}

		public SelectionFilter(PropertyDescriptor property, NullCompareLogic compareLogic)
		{
			Property = property;
			CompareLogic = CompareLogic.Unknown;
			NullCompareLogic = compareLogic;
		}

		/// <summary>
		/// Runs after CompareLogic is set, because a null value turns that operator into a
		/// NullCompareLogic and resets CompareLogic to Unknown. For example, Equal with null
		/// renders as IS NULL, and NotEqual with null renders as IS NOT NULL.
		/// </summary>
		private void InitValue(object value)
		{
			DateTime dateValue;
			// Any string that DateTime.TryParse accepts under the current culture becomes a
			// DateTime, so date-like text goes through the database date converter rather than
			// being rendered as N'...'.
			if (value is string && DateTime.TryParse(value.ToString(), out dateValue))
				value = dateValue;

			Value = value;
			if (Value == null)
			{
				// LessOrEqual, Equal, GreaterOrEqual and Like map to IsNull; every other operator,
				// including Less, Greater, NotLike and SelectIn, maps to IsNotNull.
				NullCompareLogic = CompareLogic == CompareLogic.LessOrEqual ||
								   CompareLogic == CompareLogic.Equal ||
								   CompareLogic == CompareLogic.GreaterOrEqual ||
								   CompareLogic == CompareLogic.Like
					? NullCompareLogic.IsNull
					: NullCompareLogic.IsNotNull;
				CompareLogic = CompareLogic.Unknown;
			}
		}

		/// <summary>
		/// Lấy metadata của thuộc tính
		/// </summary>
		public PropertyDescriptor Property { get; private set; }

		/// <summary>
		/// Lấy logic so sánh
		/// </summary>
		public CompareLogic CompareLogic { get; private set; }

		/// <summary>
		/// Lấy logic khi so sánh giá trị Null
		/// </summary>
		public NullCompareLogic NullCompareLogic { get; private set; }

		/// <summary>
		/// Lấy giá trị khi so sánh
		/// </summary>
		public object Value { get; private set; }

		/// <summary>
		/// Static and shared by every SelectionFilter. The converter is a format string with {0}
		/// for the date text and {1} for the format, and it affects all later ToString calls. List
		/// filters do not use it.
		/// </summary>
		internal static void SetDatabaseDateConverter(string dateConverter, string dateFormat)
		{
			_databaseDateConverter = dateConverter;
			_databaseDateFormat = dateFormat;
		}

		#endregion

		#region Overrides of Object

		public override string ToString()
		{
			var result = string.Empty;

			// A property with an empty name yields an empty string, which SelectionFilters skips.
			if (Property.Name.Length > 0)
			{
				result = Property.Identifier;

				// A comparison takes precedence; the null test is used only when CompareLogic is
				// Unknown.
				if (CompareLogic != CompareLogic.Unknown)
				{
					// Booleans become '1' or '0'. Strings and chars become N'...' with single
					// quotes doubled, so it's renders as N'it''s'. Under SelectIn, a string is not
					// quoted and is emitted as written through Convert.ToString.
					string valueString;

					// Giá trị cho kiểu bool
					if (Value is Boolean)
					{
						valueString = (bool) Value ? "'1'" : "'0'";
					}
					else if ((Value is string || Value is char) && CompareLogic != CompareLogic.SelectIn)
					{
						// Chuyển từ 'text' thành N'text'
						valueString = "N'" + Value.ToString().Replace("'", "''") + "'";
					}
					else if (Value is DateTime)
					{
						// With the default converter '{0}' and an empty format, this yields the
						// invariant date text in single quotes.
						valueString = string.Format(_databaseDateConverter,
							((DateTime)Value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
							_databaseDateFormat);
					}
					else if (Value is Guid)
					{
						// Guids are upper-cased; ObjectId values are quoted using their own
						// ToString with no change of case.
						valueString = "'" + Value.ToString().ToUpper() + "'";
					}
					else if (Value is ObjectId)
					{
						// Mã Guid Metadata
						valueString = "'" + Value + "'";
					}
					else
					{
						// Invariant culture keeps numbers culture-neutral, so 1.5 stays 1.5
						// instead of becoming 1,5.
						valueString = Convert.ToString(Value, CultureInfo.InvariantCulture);
					}

					switch (CompareLogic)
					{
						case CompareLogic.Less:
							result += " < " + valueString;
							break;
						case CompareLogic.LessOrEqual:
							result += " <= " + valueString;
							break;
						case CompareLogic.Equal:
							result += " = " + valueString;
							break;
						case CompareLogic.GreaterOrEqual:
							result += " >= " + valueString;
							break;
						case CompareLogic.Greater:
							result += " > " + valueString;
							break;
						case CompareLogic.NotEqual:
							result += " != " + valueString;
							break;
						case CompareLogic.Like:
							result += " LIKE " + valueString;
							break;
						case CompareLogic.NotLike:
							result += " NOT LIKE " + valueString;
							break;
						case CompareLogic.SelectIn:
							result += " in (" + valueString + ")";
							break;
					}   // end of 'switch' statement.
				}

				else if (NullCompareLogic != NullCompareLogic.Unknown)
				{
					result += " IS " +
							  (NullCompareLogic == NullCompareLogic.IsNotNull ? "NOT " : "") +
							  "NULL";
				}
			}

			return result;
		}
			 
		#endregion

		/// <summary>
		/// SelectionFilters compares these instances by reference, so bracket and connector items
		/// must be these objects and not new expressions with the same text.
		/// </summary>
		internal static readonly SelectionFilterExpression And = new SelectionFilterExpression(" AND ");
		internal static readonly SelectionFilterExpression Or = new SelectionFilterExpression(" OR ");
		internal static readonly SelectionFilterExpression CloseBracket = new SelectionFilterExpression(")");
		internal static readonly SelectionFilterExpression OpenBracket = new SelectionFilterExpression("(");
		private static string _databaseDateConverter = "'{0}'";
		private static string _databaseDateFormat = string.Empty;
	}

	public abstract class SelectionFilterList : SelectionFilterBase
	{
		protected enum FilterListType
		{
			In,
			NotIn
		}

		#region Ctor & Leech Variables

		/// <summary>
		/// The values array is stored by reference, so later changes to it show up in the rendered
		/// text.
		/// </summary>
		protected SelectionFilterList(FilterListType type, PropertyDescriptor property, object[] values)
		{
			Type = type;
			Property = property;
			Values = values;
		}

		private FilterListType Type { get; set; }

		public PropertyDescriptor Property { get; private set; }

		public object[] Values { get; private set; }

		#endregion

		#region Overrides of Object

		public override string ToString()
		{
			var result = string.Empty;

			if (Property.Name.Length > 0)
			{
				result = Property.Identifier;

				var valuesText = new System.Text.StringBuilder();
				// Each item is formatted on its own. Null becomes NULL, dates are always quoted
				// invariant text without the date converter, and ObjectId values are upper-cased.
				// Items are joined by commas with no spaces, so {1, "a", null} gives IN
				// (1,N'a',NULL), and an empty array gives IN ().
				for (var i = 0; i < Values.Length; i++)
				{
					string valueString;

					var item = Values[i];
					if (item == null)
						valueString = "NULL";
					else if (item is Boolean)
						valueString = (bool)item ? "'1'" : "'0'";
					else if (item is string || item is char)
						// Chuyển từ 'text' thành N'text'
						valueString = "N'" + item.ToString().Replace("'", "''") + "'";
					else if (item is DateTime)
						valueString = "'" + ((DateTime)item).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
					else if (item is Guid)
						valueString = "'" + item.ToString().ToUpper() + "'";
					else if (item is ObjectId)
						valueString = "'" + item.ToString().ToUpper() + "'";
					else
						valueString = Convert.ToString(item, CultureInfo.InvariantCulture);

					if (i > 0)
						valuesText.Append(",");

					valuesText.Append(valueString);
				}

				result += string.Format(" {0} ({1})",
										 Type == FilterListType.In ? "IN" : "NOT IN",
										 valuesText);
			}

			return result;
		}

		#endregion
	}

	public sealed class SelectionFilterIn : SelectionFilterList
	{
		public SelectionFilterIn(PropertyDescriptor property, object[] values) : base(FilterListType.In, property, values)
		{
		}
	}

	public sealed class SelectionFilterNotIn : SelectionFilterList
	{
		public SelectionFilterNotIn(PropertyDescriptor property, object[] values) : base(FilterListType.NotIn, property, values)
		{
		}
	}
}
