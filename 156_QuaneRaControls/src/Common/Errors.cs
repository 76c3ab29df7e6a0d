/*
 * Holds the error markers of one tree node in a list view, keyed and ordered by column ID. The
 * constructor fills the collection from error descriptions. A column object is resolved only when
 * the view is a ListViewBox; otherwise each Error gets a null column. Dispose hides every error
 * and drops the list, after which enumeration yields an empty sequence and TryGet returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuaneRaControls.Common {
	public class Errors : IEnumerable<Error>, IDisposable {
		public const int ProviderImagePadding = 3;
		//default empty ennumeratable
		static readonly IEnumerable<Error> EmptyEnu = new EmptyEnumerable<Error>();

		readonly ListViewBase _view;
		readonly ITreeNode _node;
		/// <summary>
		/// Stays null while the node has no errors, so an empty description set creates no list.
		/// </summary>
		SortedList<int, Error> _list;

		internal Errors(ListViewBase view, ITreeNode node, IEnumerable<ErrorDescription> errors) {
			_view = view;
			_node = node;
			Fill(errors);
		}

		public void Dispose() {
			Clear();
		}

		/// <summary>
		/// Fill the current errors with the rows from the specified enumeration.
		/// </summary>
		void Fill(IEnumerable<ErrorDescription> errors) {
			Clear();
			if (errors.Any()) {
				EnsureCollection();

				foreach (ErrorDescription error in errors) {
					IColumnNode column = _view is ListViewBox ? ((ListViewBox)this._view).GetColumn(error.ColumnID) : null;
					// SortedList.Add throws ArgumentException on a duplicate key, so each
					// description must name a different column ID.
					_list.Add(error.ColumnID, new Error(_view, _node, column, error.Text));
				}
			}
		}

		void Clear() {
			if (_list != null) {
				foreach (Error error in _list.Values) {
					error.Hide();
				}
				_list.Clear();
				_list = null;
			}
		}
		void EnsureCollection() {
			if (_list == null)
				_list = new SortedList<int, Error>();
		}

		public bool TryGet(int id, out Error error) {
			error = null;
			bool r = _list != null && _list.TryGetValue(id, out error);
			return r;
		}

		//elements enumerator
		public IEnumerator<Error> GetEnumerator() { return (_list != null ? _list.Values : EmptyEnu).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
