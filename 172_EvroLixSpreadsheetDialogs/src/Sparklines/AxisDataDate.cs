/*
 * Date axis in which a value's position is its whole-day offset from the earliest added date. Each
 * add recomputes the earliest and latest dates and clears the cache of looked-up indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvroLix.SpreadsheetDialogs.Sparklines {
	public class AxisDataDate : AxisData {
		private Dictionary<DateTime, int> _dateIndexMapper = new Dictionary<DateTime, int>(0);
		private List<DateTime> _items = new List<DateTime>(0);
		private DateTime _lower = DateTime.MinValue;
		private DateTime _upper = DateTime.MinValue;
		
		public override int Count {
			// Counts the whole days between the earliest and latest dates; with no items both are
			// DateTime.MinValue, so the count is 0.
			get { return (_upper - _lower).Days; }
		}

		public void Add(DateTime item) {
			_items.Add(item);
			FindLowerUpperVaues();
		}

		public void Add(IList<DateTime> items) {
			_items.AddRange(items);
			FindLowerUpperVaues();
		}

		public override int IndexOf(object value) {
			if (!(value is DateTime)) {
				throw new ArgumentException("DateTime requested");
			}

			DateTime dateValue = (DateTime)value;

			if (_dateIndexMapper.ContainsKey(dateValue)) {
				return _dateIndexMapper[dateValue];
			}

			int res = -1;
			// Dates outside the range get -1, and that -1 is cached as well; inside the range,
			// .Days drops any time of day, so a date 2.5 days after the earliest maps to 2.
			if (dateValue >= _lower && dateValue <= _upper) {
				res = (dateValue - _lower).Days; 
			}

			_dateIndexMapper.Add(dateValue, res);

			return res;
		}

		public override System.Collections.IEnumerator GetEnumerator() {
			foreach (var item in _items) {
				yield return item;
			}
		}

		private void FindLowerUpperVaues() {
			_dateIndexMapper.Clear();

			if (_items.Count == 0) {
				_lower = DateTime.MinValue;
				_upper = DateTime.MinValue;
				return;
			}

			_lower = DateTime.MaxValue;
			_upper = DateTime.MinValue;


			foreach (var item in _items) {
				if (item > _upper) {
					_upper = item;
				}
				if (item < _lower) {
					_lower = item;
				}
			}
		}
	}
}
