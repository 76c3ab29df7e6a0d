/*
 * Shows a modal message box styled by the CUX base form, with either an OK button or a Yes/No
 * pair. Show sets which buttons are visible, the caption and the message text, then blocks in
 * ShowDialog. Each button handler writes its answer into the shared static result and hides the
 * form, which ends the modal call so Show can return that answer. The resize handler keeps the
 * buttons centred.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixritra.PM.CUXStyling
{
	/// <summary>
	/// Class for creating CUX Style MesssageBox
	/// </summary>
	public class CUXMessageBoxImp : Ixritra.PM.CUXStyling.CUXStyleForm
	{
		/// <summary>
		/// Horizontal gap in pixels between the Yes and No buttons.
		/// </summary>
		private const int ButtonSpace = 8;

		#region Private fields
		/// <summary>
		/// Static, so every instance of the box reads and writes the same result.
		/// </summary>
		private static DialogResult s_result = DialogResult.OK;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button _buttonOK;
		private System.Windows.Forms.Button _buttonNo;
		private System.Windows.Forms.Button _buttonYes;
		private System.Windows.Forms.TextBox tbMessage;
		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public CUXMessageBoxImp()
		{
			InitializeComponent();
		}

		#region Public methods

		/// <summary>
		/// Show the message box
		/// </summary>
		/// <param name="message">message</param>
		/// <param name="title">title</param>
		/// <param name="buttons">buttons to show</param>
		/// <param name="icon">icon to show</param>
		/// <returns>DialogResult value</returns>
		public DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// Only OK or Yes no is supported at the moment
			if(buttons == MessageBoxButtons.OK)
			{
				_buttonOK.Visible = true;
				_buttonYes.Visible = false;
				_buttonNo.Visible = false;
			}
			else if(buttons == MessageBoxButtons.YesNo)
			{
				_buttonOK.Visible = false;
				_buttonYes.Visible = true;
				_buttonNo.Visible = true;
			}

			// For button sets other than OK or YesNo, visibility stays as the designer or an
			// earlier call left it.
			CUXBar.CUXCaption = title;
			tbMessage.Text = message;

			// Reset before showing, so closing without pressing a button returns Cancel.
			s_result = DialogResult.Cancel;
			ShowDialog();

			return s_result;
		}

		#endregion
		
		#region Private methods

		private void CUXMessageBox_Resize(object sender, System.EventArgs e)
		{
			_buttonOK.Left = this.Width / 2 - _buttonOK.Width / 2;

			// Centres the Yes/No pair as one block, using integer division: with width 300, both
			// buttons 75 wide and a gap of 8, Yes.Left = 150 - 158/2 = 71 and No.Left = 71 + 75 +
			// 8 = 154.
			_buttonYes.Left = this.Width / 2 - (_buttonYes.Width + ButtonSpace + _buttonNo.Width) / 2;
			_buttonNo.Left = _buttonYes.Left + _buttonYes.Width + ButtonSpace;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			s_result = DialogResult.OK;
			this.Hide();
		}

		private void buttonYes_Click(object sender, System.EventArgs e)
		{
			s_result = DialogResult.Yes;
			this.Hide();
		}

		private void buttonNo_Click(object sender, System.EventArgs e)
		{
			s_result = DialogResult.No;
			this.Hide();
		}

		/// <summary> 
		/// Dispose of Resources
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUXMessageBoxImp));
			this._buttonOK = new System.Windows.Forms.Button();
			this._buttonNo = new System.Windows.Forms.Button();
			this._buttonYes = new System.Windows.Forms.Button();
			this.tbMessage = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _buttonOK
			// 
			resources.ApplyResources(this._buttonOK, "_buttonOK");
			this._buttonOK.ForeColor = System.Drawing.Color.FromArgb(31, 58, 77);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.UseVisualStyleBackColor = true;
			this._buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// _buttonNo
			// 
			resources.ApplyResources(this._buttonNo, "_buttonNo");
			this._buttonNo.ForeColor = System.Drawing.Color.FromArgb(31, 58, 77);
			this._buttonNo.Name = "_buttonNo";
			this._buttonNo.UseVisualStyleBackColor = true;
			this._buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			// 
			// _buttonYes
			// 
			resources.ApplyResources(this._buttonYes, "_buttonYes");
			this._buttonYes.ForeColor = System.Drawing.Color.FromArgb(31, 58, 77);
			this._buttonYes.Name = "_buttonYes";
			this._buttonYes.UseVisualStyleBackColor = true;
			this._buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			// 
			// tbMessage
			// 
			resources.ApplyResources(this.tbMessage, "tbMessage");
			this.tbMessage.BackColor = System.Drawing.Color.White;
			this.tbMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbMessage.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.tbMessage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(85)), ((System.Byte)(85)), ((System.Byte)(85)));
			this.tbMessage.Name = "tbMessage";
			this.tbMessage.ReadOnly = true;
			// 
			// CUXMessageBoxImp
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tbMessage);
			this.Controls.Add(this._buttonYes);
			this.Controls.Add(this._buttonNo);
			this.Controls.Add(this._buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "CUXMessageBoxImp";
			this.Resize += new System.EventHandler(this.CUXMessageBox_Resize);
			this.Controls.SetChildIndex(this._buttonOK, 0);
			this.Controls.SetChildIndex(this._buttonNo, 0);
			this.Controls.SetChildIndex(this._buttonYes, 0);
			this.Controls.SetChildIndex(this.tbMessage, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
