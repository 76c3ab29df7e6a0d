/*
 * Wraps an AbstractNodeStyle and forwards every drawing property to it. SetStyle swaps the wrapped
 * style in place, so holders of this wrapper see the new values without being given a new object.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Common;

namespace QuaneRaControls.NodeStyles {

	/// <summary>
	/// Default list view subitem style. Used if item has no style.
	/// </summary>
	internal class NodeStyle : INodeStyle {
		AbstractNodeStyle _style;

		public NodeStyle(AbstractNodeStyle style) {
			_style = style;
		}

		public bool IsValid { get { return _style.IsValid; } }
		public Brush Background { get { return _style.Background; } }
		public Font Font { get { return _style.Font; } }
		public SolidBrush TextBrush { get { return _style.TextBrush; } }
		public SolidBrush TextBrushSelected { get { return _style.TextBrushSelected; } }
		public SolidBrush TextBrushDisabled { get { return _style.TextBrushDisabled; } }
		public HorizontalAlignment TextHorizontalAlignment { get { return _style.TextHorizontalAlignment; } }

		/// <summary>
		/// Compares by reference and returns false, leaving the wrapped style unchanged, when the
		/// same instance is passed again.
		/// </summary>
		public bool SetStyle( AbstractNodeStyle newStyle ) {
			if( _style == newStyle ) 
				return false;
			_style = newStyle;
			return true;
		}
	}
}
