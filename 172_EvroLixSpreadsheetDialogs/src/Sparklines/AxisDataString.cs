/*
 * Text axis in which a value's position is the place where it was first added; items are kept in
 * insertion order, duplicates included.
 */
using System.Linq;
using System.Collections.Generic;

using System;

namespace EvroLix.SpreadsheetDialogs.Sparklines {
	public class AxisDataString : AxisData {
		private List<string> _items = new List<string>(0);

		public override int Count {
			get { return _items.Count; }
		}

		public void Add(string item) {
			_items.Add(item);
		}

		public void Add(IList<string> items) {
			_items.AddRange(items);
		}

		public override int IndexOf(object value) {
			if (!(value is string)) {
				throw new ArgumentException("string requested");
			}

			string stringValue = value as string;

			// A null or non-string value has already thrown above; a missing string gives -1, and
			// a repeated string gives its first position.
			if (!_items.Contains(stringValue)) {
				return -1;
			} else {
				return _items.IndexOf(stringValue);
			}
		}

		public override System.Collections.IEnumerator GetEnumerator() {
			foreach (var item in _items) {
				yield return item;
			}
		}
	}
}
