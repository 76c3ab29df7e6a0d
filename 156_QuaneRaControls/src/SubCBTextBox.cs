/*
 * Text box used as the in-place editor of a ListViewCombo; pressing Return or Escape, or losing
 * focus, ends the edit through the combo's EndEdit.
 */
using System;
using System.Windows.Forms;
using QuaneRaControls.Common;

namespace QuaneRaControls {
	class SubCBTextBox: TextBox {
		const int LeftPadding = 3;
		const int WM_KEYUP = 0x0101;
		const int EC_BOTHMARGINS = 0x0003; // EC_LEFTMARGIN | EC_RIGHTMARGIN

		readonly ListViewCombo _combo;
		bool _leaving;

		public SubCBTextBox(ListViewCombo combo) {
			_combo = combo;	
		}

		protected override void WndProc(ref Message msg) {
			// Once hidden, the box consumes key-up and character messages for Return and Escape
			// with a zero result instead of passing them on.
			if(!this.Visible) {
				if(msg.Msg == WM_KEYUP || msg.Msg == WinApi.WM.Char) {
					if((Int32)msg.WParam == WinApi.VK.Return || (Int32)msg.WParam == WinApi.VK.Escape) {
						msg.Result = IntPtr.Zero;
						return;
					}
				}
			}
			base.WndProc(ref msg);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);

			switch(e.KeyCode) {
				case Keys.Return:
				case Keys.Escape:
					_combo.EndEdit(e.KeyCode);
					break;
			}
		}


		protected override Boolean IsInputKey(Keys keyData) {
			// Return and Escape without Alt count as input keys, so they reach OnKeyDown instead
			// of the form's dialog-key handling.
			if((keyData & Keys.Alt) == 0)
				if((keyData & Keys.KeyCode) == Keys.Return ||
					(keyData & Keys.KeyCode) == Keys.Escape)
					return true;

			return base.IsInputKey(keyData);
		}

		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			// The margin value 3 goes in the low word, which sets a 3-pixel left margin and a zero
			// right margin.
			WinApi.SendMessage(this.Handle, WinApi.EM.SetMargins, EC_BOTHMARGINS, LeftPadding);
		}

		protected override void OnLeave(EventArgs e) {
			// Guards against a nested Leave while EndEdit runs.
			if(_leaving) return;
			_leaving = true;
			base.OnLeave(e);
			_combo.EndEdit(Keys.Return);
			_leaving = false;
		}
	}
}
