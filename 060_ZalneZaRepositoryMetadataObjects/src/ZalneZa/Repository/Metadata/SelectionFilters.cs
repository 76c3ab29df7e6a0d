/*
 * Collects filter items in order through chainable Add methods and joins them into one condition,
 * either as a string or as an ObjectFilters list. Both renderings insert an AND before a condition
 * whose previous item is a condition or a closing bracket. Brackets and explicit Or items
 * therefore control grouping. Items whose text is empty are skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata
{
	public sealed class SelectionFilters
	{
		public SelectionFilters()
		{
			_filters = new List<SelectionFilterBase>();
		}

		private List<SelectionFilterBase> _filters;

		public int Count
		{
			get { return _filters.Count; }
		}

		public SelectionFilters Add(SelectionFilterBase selectionFilter)
		{
			_filters.Add(selectionFilter);
			return this;
		}

		public SelectionFilters AddOpenBracket()
		{
			return Add(SelectionFilter.OpenBracket);
		}

		public SelectionFilters AddCloseBracket()
		{
			return Add(SelectionFilter.CloseBracket);
		}

		public SelectionFilters AddAnd()
		{
			return Add(SelectionFilter.And);
		}

		public SelectionFilters AddOr()
		{
			return Add(SelectionFilter.Or);
		}

		public SelectionFilters Add(PropertyDescriptor property, CompareLogic compareLogic, object value)
		{
			return Add(new SelectionFilter(property, compareLogic, value));
		}

		public SelectionFilters Add(PropertyDescriptor property, NullCompareLogic nullCompareLogic)
		{
			return Add(new SelectionFilter(property, nullCompareLogic));
		}
		
		/// <summary>
		/// An object array always becomes an IN list; for NOT IN, callers add a
		/// SelectionFilterNotIn directly.
		/// </summary>
		public SelectionFilters Add(PropertyDescriptor property, object[] values)
		{
			return Add(new SelectionFilterIn(property, values));
		}

		public bool Contains(SelectionFilterBase selectionBase)
		{
			return _filters.Contains(selectionBase);
		}

		private void Remove(SelectionFilterBase selectionBase)
		{
			_filters.Remove(selectionBase);
		}

		public void Clear()
		{
			_filters.Clear();
		}

		public SelectionFilterBase this[int index]
		{
			get
			{
				// An index at or past Count returns null instead of throwing.
				if (index < _filters.Count)
					return _filters[index];
				return null;
			}
		}

		public ObjectFilters Filter
		{
			get
			{
				var result = new List<ObjectFilter>();

				// Add AND operation when necessary
				for (var i = 0; i < Count; i++)
				{
					var filter = this[i].Filter;

					if (filter.FilterDefinition.Length > 0)
					{
						if (i > 0)
						{
							// The check looks at the previous item's type, not its text, so a
							// condition that follows one which rendered empty still gets an AND.
							// For example, OpenBracket, a, Or, b, CloseBracket, c gives (a OR b)
							// AND c.
							if (this[i] is SelectionFilter || this[i] is SelectionFilterList)
							{
								if (this[i - 1] is SelectionFilter || this[i - 1] is SelectionFilterList ||
									((this[i - 1].Equals(SelectionFilter.CloseBracket))))
								{
									result.Add(SelectionFilter.And.Filter);
								}
							}
						}

						result.Add(filter);
					}
				}   // end of 'for' statement.

				return new ObjectFilters(result);
			}
		}

		/// <summary>
		/// Applies the same AND rule as Filter, so the string and the ObjectFilters list describe
		/// the same condition.
		/// </summary>
		public override string ToString()
		{
			var result = new StringBuilder();

			// Add AND operation when necessary
			for (var i = 0; i < Count; i++)
			{
				var filter = this[i].ToString();

				if (filter.Length > 0)
				{
					if (i > 0)
					{
						if (this[i] is SelectionFilter || this[i] is SelectionFilterList)
						{
							if (this[i-1] is SelectionFilter || this[i-1] is SelectionFilterList || 
								((this[i-1].Equals(SelectionFilter.CloseBracket))))
							{
								result.Append(" AND ");
							}
						}
					}

					result.Append(filter);
				}

			}	// end of 'for' statement.

			return result.ToString();
		}

	}
}
