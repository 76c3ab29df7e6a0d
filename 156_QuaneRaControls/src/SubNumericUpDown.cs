using System;
using System.Windows.Forms;

namespace QuaneRaControls {

	/// <summary>
	/// Numeric editor for sub items. Hides on Enter or Escape and when it loses focus.
	/// </summary>
	internal class SubNumericUpDown : NumericUpDown {
		readonly ListViewTree _view;

		public SubNumericUpDown(ListViewTree view) {
			_view = view;
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			Keys key = e.KeyCode;
			if (key == Keys.Enter || key == Keys.Escape) {
				// The key is handed to the view so it can tell Enter from Escape.
				_view.HideEditingSubControl(e.KeyCode);
				// Moving focus to the parent raises Leave, which also hides this control.
				this.Parent.Focus();
				// The base handler is skipped for these keys so NumericUpDown does not handle them
				// itself.
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			this.Visible = false;
		}
	}
}
