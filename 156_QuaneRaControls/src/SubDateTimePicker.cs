using System;
using System.Windows.Forms;

namespace QuaneRaControls {

	/// <summary>
	/// The date/time editor a ListViewTree shows over a DateTimeSelector cell; like
	/// SubNumericUpDown it hands Enter and Escape to the view and hides itself when left.
	/// </summary>
	internal class SubDateTimePicker : DateTimePicker {
		readonly ListViewTree _view;

		public SubDateTimePicker(ListViewTree view) {
			_view = view;
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			Keys key = e.KeyCode;
			if (key == Keys.Enter || key == Keys.Escape) {
				_view.HideEditingSubControl(e.KeyCode);
				this.Parent.Focus();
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
