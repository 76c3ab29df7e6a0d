/*
 * A user control that shows an error message on a single read-only line, with a toolbar button
 * that shows or hides a multi-line, scrollable details box beneath it. Each button click flips the
 * private mode between brief and detailed, and UpdateControls then re-applies the box's visibility
 * and the button's icon, caption and tooltip for that mode. The constructor calls UpdateControls
 * once, so the control opens brief. SetError and SetDetails only replace text, and DisplayDetails
 * shows or hides the whole lower panel and the separator line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Controls.Resources;

namespace EltaNor.Controls {
	public partial class DetailedErrorMessage : UserControl {
		enum Mode {
			Brief,
			Detailed
		}

		/// <summary>
		/// Starts brief, so the details box is hidden until the first click.
		/// </summary>
		Mode _mode = Mode.Brief;

		public DetailedErrorMessage() {
			InitializeComponent();
			this.tsMain.Renderer = new TextsEditor.ControlRenderer();
			ToolStripImageListAssigner.AssignImageListSingleton(this.tsMain);
			this.BackColor = SystemColors.Control;
			this.tsbDetails.ForeColor = SystemColors.ControlText;
			UpdateControls();
		}

		/// <summary>
		/// Visibility, image index and texts always change together here, so a new mode needs a
		/// case of its own; any other value throws.
		/// </summary>
		private void UpdateControls(){
			switch (_mode) {
				case Mode.Brief:
					txBottom.Visible = false;
					tsbDetails.ImageIndex = 321;
					tsbDetails.ToolTipText = Strings.ShowMoreDetails;
					tsbDetails.Text = Strings.ShowMoreDetails;
					break;
				case Mode.Detailed:
					txBottom.Visible = true;
					tsbDetails.ImageIndex = 287;
					tsbDetails.ToolTipText = Strings.HideMoreDetails;
					tsbDetails.Text = Strings.HideMoreDetails;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void OnDetailsClick(object sender, EventArgs e) {
			_mode = _mode == Mode.Brief ? Mode.Detailed : Mode.Brief;
			UpdateControls();
		}

		public void SetError(string message) {
			txTop.Text = message;
		}

		public void SetDetails(string message) {
			txBottom.Text = message;
		}

		/// <summary>
		/// Write-only; hiding the panel also hides the toggle button, whatever the current mode.
		/// </summary>
		public bool DisplayDetails {
			set {
				pMessage.Visible = value;
				txLine.Visible = value;
			}
		}
	}
}
