/*
 * Shows a borderless, topmost popup filled by a TypeControl for choosing a sparkline type. While
 * active, it keeps its owner's caption painted active, passes Left and Right keys to the
 * TypeControl, hides on Up, Space, Escape or Return, and records whether arrow keys were used.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
	public class TypeControlDropdown : Form
	{
		private const int WM_NCACTIVATE = 134;

		private const int WM_KEYDOWN = 256;

		private IContainer components;

		private TypeControl typeControl;

		private bool _lastTypeChangeByKey;

		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern int SendMessage(nint handle, int msg, int wParam, nint lParam);

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			typeControl = new TypeControl();
			SuspendLayout();
			typeControl.BorderStyle = BorderStyle.FixedSingle;
			typeControl.Dock = DockStyle.Fill;
			typeControl.Location = new System.Drawing.Point(0, 0);
			typeControl.Margin = new System.Windows.Forms.Padding(0);
			typeControl.Name = "typeControl";
			typeControl.Size = new System.Drawing.Size(319, 70);
			typeControl.SparklineType = EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineType.Line;
			typeControl.TabIndex = 0;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Control;
			base.ClientSize = new System.Drawing.Size(319, 70);
			base.ControlBox = false;
			base.Controls.Add(typeControl);
			DoubleBuffered = true;
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "TypeControlDropdown";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.Text = "TypeControlDropdown";
			base.TopMost = true;
			ResumeLayout(false);
		}

		public TypeControlDropdown()
		{
			InitializeComponent();
		}

		protected override void WndProc(ref Message m)
		{
			// A WParam of 1 means this popup's frame is activating; echoing it to the owner stops
			// the owner's title bar from looking deactivated.
			if (m.Msg == WM_NCACTIVATE && m.WParam == (System.IntPtr)1 && base.Owner != null)
			{
				SendMessage(base.Owner.Handle, WM_NCACTIVATE, 1, System.IntPtr.Zero);
			}
			base.WndProc(ref m);
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			if (m.Msg == WM_KEYDOWN)
			{
				// The low word of WParam holds the virtual key code.
				Keys keys = (Keys)((int)m.WParam & 0xFFFF);
				if (keys == Keys.Left || keys == Keys.Right)
				{
					_lastTypeChangeByKey = true;
					typeControl.PreProcessMessage(ref m);
				}
				if (keys == Keys.Up || keys == Keys.Space || keys == Keys.Escape || keys == Keys.Return)
				{
					Hide();
					// Returning true consumes the key so nothing else handles it.
					return true;
				}
			}
			return base.ProcessKeyPreview(ref m);
		}

		protected override void OnDeactivate(System.EventArgs e)
		{
			// Reset here, so the flag only reflects arrow keys pressed during the current
			// activation.
			_lastTypeChangeByKey = false;
			base.OnDeactivate(e);
		}

		protected override bool ShowWithoutActivation => false;

		public TypeControl Types => typeControl;

		public bool LastTypeChangeByKeyboard => _lastTypeChangeByKey;
	}
}
