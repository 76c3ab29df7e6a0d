/*
 * Enumerates the styles that apply to one draw call in a fixed order: the column's style, the
 * node's style, the view's style and then the default style. Any of these that is null is skipped.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls.NodeStyles {
	sealed class StylesEnumerable: IEnumerable<INodeStyle> {
		readonly IEnumerator<INodeStyle> _enumerator;

		public StylesEnumerable(INodeStyle viewStyle, ListViewBase.DrawInfo dinfo) {
			_enumerator = new StylesEnumerator(viewStyle, dinfo);
		}

		public IEnumerator<INodeStyle> GetEnumerator() {
			// Every call returns the same enumerator created in the constructor, so all
			// enumerations share one position.
			return _enumerator;
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		sealed class StylesEnumerator: IEnumerator<INodeStyle> {
			const int StylesCount = 4;

			readonly INodeStyle[] _styles;
			int _current;

			public StylesEnumerator(INodeStyle viewStyle, ListViewBase.DrawInfo dinfo) {
				_current = -1;
				_styles = new INodeStyle[StylesCount + 1];
				_styles[0] = dinfo.Column != null ? dinfo.Column.Style : null;
				_styles[1] = dinfo.Node != null ? dinfo.Node.Style : null;
				_styles[2] = viewStyle;
				_styles[3] = AbstractNodeStyle.Default;
				_styles[4] = null;
			}

			public bool MoveNext() {
				INodeStyle style = null;
				// The increment runs before the null test, so after a style is found the loop
				// still moves one slot past it and the decrement below steps back. After the last
				// slot the loop leaves _current at 3.
				while(++_current < StylesCount && style == null) {
					style= _styles[_current];
				}
				--_current;
				return style != null;
			}

			public void Reset() {
				_current = 0;
			}

			public INodeStyle Current {
				get { return _styles[_current]; }
			}

			object IEnumerator.Current {
				get { return Current; }
			}

			public void Dispose() { }
		}
	}
}
